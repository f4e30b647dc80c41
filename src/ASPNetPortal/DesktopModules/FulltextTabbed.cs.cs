/*
 * Runs a full-text search across events, HTML text modules, discussions and the directory, and
 * shows each source's hits in its own tab of a tab strip. The search criterion lives in ViewState
 * under a key built from ClientID. It is set from the SearchedText request value on first load, or
 * from the text box when the search button is clicked. Page_Load reruns the search on later
 * postbacks while the box still holds the same text. DoSearch binds each FullTextNodeTabbed result
 * node, then relabels and selects tabs from their item counts. OnPreRender wires client script
 * that toggles the search button while the user types, and shows or hides panels based on the
 * search state.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.DirectoryServices;
using Dorledex.Core;
using Microsoft.Web.UI.WebControls;

namespace ASPNetPortal.DesktopModules
{
	/// <summary>
    /// Summary description for FulltextTabbed.
	/// </summary>
	public abstract class FulltextTabbed : PortalModuleControl
	{
        /// <summary>
        /// When true, OnPreRender shows PanelSearchError and hides every result node; a button
        /// click that starts a new search resets it to false.
        /// </summary>
        protected bool showSearchExpressionWarning = false;
        protected TextBox SearchText;
        protected LinkButton SearchButton;
        protected FullTextNodeTabbed FullTextNodeEvents;
        protected FullTextNodeTabbed FulltextNodeHTMLTexts;
        protected FullTextNodeTabbed FulltextNodeDocuments;
        protected FullTextNodeTabbed FulltextNodeDiscussions;
        /// <summary>
        /// The contacts and directory nodes are optional: HideNodes and SearchAD check them for
        /// null, while the other four nodes are used without a check.
        /// </summary>
        protected FullTextNodeTabbed FulltextnodeContacts;
        protected FullTextNodeTabbed FulltextnodeAD;
        protected HyperLink ContactBestHit;
        
        protected Panel PanelContactBestHit;
        protected Panel PanelSearchError;
        protected Panel PanelAfterSearchSpace;

        protected TabStrip TabStripFullText;
        protected MultiPage MultiPageFullText;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            
            // Register JavaScript to disabling the search button during typing a search expression
            RegisterFunction();
            if(SearchText != null)
            {
                // The onkeydown and onkeyup handlers call functions from FullTextSearch.js and
                // pass the button's ClientID so the script can find the rendered button;
                // SearchButton must exist whenever SearchText does.
                SearchText.Attributes.Add("onkeydown", string.Format("DoSearchingForFullText('{0}');", SearchButton.ClientID));
                SearchText.Attributes.Add("onkeyup", string.Format("DisableSearchingForFullText(this,'{0}');", SearchButton.ClientID));
            }

            // Visualisation of user controls - visible only after the search operation was executed
            PanelAfterSearchSpace.Visible = WasSearched;

            // Visualisation the message about necessity the correction of search expression
            PanelSearchError.Visible = showSearchExpressionWarning;
            // A rejected expression hides the result nodes even after a search ran, so only the
            // error panel is left in view.
            if (showSearchExpressionWarning)
                HideNodes();

            // The place for BestHit follows the visibility of the BestHit link
            PanelContactBestHit.Visible = ContactBestHit.Visible;
        }

        /// <summary>
        /// On a postback this runs before SearchButton_Click. A SearchedText request value is
        /// copied in only on the first load, so later postbacks keep the ViewState value. The
        /// search reruns here only while the box still matches the stored text; when the text
        /// changed, the click handler searches instead, so the two paths don't both run for the
        /// same text.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // If the searched text is passed in the request,
            // get the searched text and execute the search operation

            string temp = "";
            if (!StringFunctions.IsEmptyString(this.Request["SearchedText"]))
                temp += Request["SearchedText"];

            // Example: a first request with SearchedText=budget stores budget and fills the box,
            // so IsSearchedTextChanged is false and the search runs just below.
            if (temp.Length > 0 && !IsPostBack)
            {
                SearchedText = temp;
                if (SearchText != null)
                    SearchText.Text = SearchedText;
            }
            if (WasSearched && !IsSearchedTextChanged)
                DoSearch();
        }
		#region Web Form Designer generated code

        /// <summary>
        /// Compares the stored criterion with the trimmed box text ignoring case, so a stored
        /// Report and a typed " report " count as unchanged and a click does nothing. Without a
        /// text box it always reports no change.
        /// </summary>
        private bool IsSearchedTextChanged
        {
            get
            {
                if (SearchText != null)
                    return (string.Compare(SearchedText, SearchText.Text.Trim(), true) != 0);
                else
                    return false;
            }
        }
        protected bool WasSearched
        {
            get
            {
                return !StringFunctions.IsEmptyString(SearchedText);
            }
        }

        /// <summary>
        /// Keyed by ClientID so several instances on one page keep separate criteria across
        /// postbacks; null until a search has been stored.
        /// </summary>
        private string SearchedText
        {
            get
            {
                return ViewState["FullTextSearch_Crit_" + ClientID] as string;
            }
            set
            {
                ViewState["FullTextSearch_Crit_" + ClientID] = value;
            }
        }
        protected string GetSearchText
        {
            get
            {
                return SearchedText;
            }
        }
        #region CReplace
        // Esta es la funcion la cual ejecuta el Replace o el Find&Replace segun el modo
        // seleccionado hara el remplazamiento con mayusculas y minusculas tal como venga
        public string CReplace(string strExpression, string strSearch, string strReplace, int intMode, int firstPositionToReplace)
        {
            string strResult;

            // Mode 1 wraps each case-insensitive occurrence of strSearch in a span with class
            // SearchedText, keeping the casing found in strExpression; every other mode is a plain
            // case-sensitive String.Replace of strSearch with strReplace.
            if (intMode == 1)   // Para Buscar y remplazar
            {
                int intStart;
                string strAux = strExpression.ToUpper();
                intStart = -1;

                // A start position at or past the end skips the search, so the string comes back
                // unchanged; this is what ends the recursion.
                if (firstPositionToReplace< strAux.Length)
                    intStart = strAux.IndexOf(strSearch.ToUpper(), firstPositionToReplace);

                if (intStart >= 0)
                {
                    strResult = strExpression.Substring(intStart, strSearch.Length);
                    string str = "<span class='SearchedText'>" + strResult + "</span>";

                    strAux = strExpression.Remove(intStart, strSearch.Length);
                    strAux = strAux.Insert(intStart, str);

                    // Recurses on the marked-up string and resumes at intStart plus the length of
                    // strReplace, so the caller's strReplace decides how far past the inserted
                    // markup the next match is looked for.
                    strResult = CReplace(strAux, strSearch, strReplace, intMode, intStart + strReplace.Length);
                }
                else
                {
                    strResult = strExpression;
                }
            }
            else
                strResult = strExpression.Replace(strSearch, strReplace);

            return strResult;
        }
		#endregion

        /// <summary>
        /// Used when the search expression is rejected; the contacts and directory nodes are
        /// skipped when they are absent.
        /// </summary>
        private void HideNodes()
        {
            FullTextNodeEvents.Visible = false;
            FulltextNodeHTMLTexts.Visible = false;
            FulltextNodeDocuments.Visible = false;
            FulltextNodeDiscussions.Visible = false;
            if(FulltextnodeContacts != null)
                FulltextnodeContacts.Visible = false;
            if(FulltextnodeAD != null)
                FulltextnodeAD.Visible = false;
        }

        /// <summary>
        /// Labels tabs 1, 3, 5 and 7 (items after the separators) as "NodeName (count)", then selects
        /// the first source with hits in this order: events, HTML, discussions, AD (the selected
        /// index counts tabs only). The index stays 0 when all counts are zero. Needs FulltextnodeAD
        /// to be present.
        /// </summary>
        protected virtual void ActualizeTabTexts()
        {
            TabStripFullText.Items[1].Text = FullTextNodeEvents.NodeName + " (" + FullTextNodeEvents.NumberOfItems + ")";
            TabStripFullText.Items[3].Text = FulltextNodeHTMLTexts.NodeName + " (" + FulltextNodeHTMLTexts.NumberOfItems + ")";
            TabStripFullText.Items[5].Text = FulltextNodeDiscussions.NodeName + " (" + FulltextNodeDiscussions.NumberOfItems + ")";
            TabStripFullText.Items[7].Text = FulltextnodeAD.NodeName + " (" + FulltextnodeAD.NumberOfItems + ")";

            // Calculate the numbers for the visualising the first visible tab

            int eventsNumber = Convert.ToInt32(FullTextNodeEvents.NumberOfItems);
            int htmlNumber = Convert.ToInt32(FulltextNodeHTMLTexts.NumberOfItems);
            int discussionNumber = Convert.ToInt32(FulltextNodeDiscussions.NumberOfItems);
            int adNumber = Convert.ToInt32(FulltextnodeAD.NumberOfItems);

            int selectedNodeIndex = 0;

            // The first source with hits wins. Example: counts of events 0, HTML 0, discussions 4
            // and directory 9 give index 2, even though the directory has more hits.
            if (eventsNumber > 0) selectedNodeIndex = 0; else
                if (htmlNumber > 0) selectedNodeIndex = 1; else
                    if (discussionNumber > 0) selectedNodeIndex = 2; else
                        if (adNumber > 0) selectedNodeIndex = 3;

            TabStripFullText.SelectedIndex = selectedNodeIndex;
        }

        /// <summary>
        /// All four searches must finish before ActualizeTabTexts, which reads each node's
        /// NumberOfItems to label and select tabs. Every search except SearchAD traces and swallows
        /// its exceptions, so one failing source leaves the others shown.
        /// </summary>
        protected virtual void DoSearch()
        {
            TabStripFullText.Visible = true;
            MultiPageFullText.Visible = true;

            SearchEvents();
            SearchHTML();
            SearchDiscusion();
            SearchAD();
            ActualizeTabTexts();
        }

        /// <summary>
        /// Queries every event module for events matching the criterion and appends each row as a
        /// MenuContainerBinderWithStrings, in module order and then row order. The whole array is
        /// bound at once. Nothing is bound when CheckNumberOfRecords rejects the module list, and
        /// any exception is traced and dropped, which leaves the node visible.
        /// </summary>
        private void SearchEvents()
        {
            FullTextNodeEvents.Visible = true;
            EventsDB edb = new EventsDB();

            // Get all available event modules
            DataSet dsEventModuleIDs = Components.FullTextSearchSupport.GetAllEventModules();
            System.Collections.ArrayList sortedResults = new System.Collections.ArrayList();

            try
            {
                if (Components.FullTextSearchSupport.CheckNumberOfRecords(dsEventModuleIDs))
                {
                    foreach (DataRow row in dsEventModuleIDs.Tables[0].Rows)
                    {
                        int moduleID = Convert.ToInt32(row["ModuleID"]);
                        DataSet eventModuleData = Components.FullTextSearchSupport.GetModuleEvents(moduleID, GetSearchText);
                        
                        foreach (DataRow dr in eventModuleData.Tables[0].Rows)
                        {
                            sortedResults.Add(new Components.MenuContainerBinderWithStrings(dr));
                        }
                    }

                    FullTextNodeEvents.DataSource = (Components.MenuContainerBinderWithStrings[])sortedResults.ToArray(typeof(Components.MenuContainerBinderWithStrings));
                    FullTextNodeEvents.DataBind();
                }
            }
            catch (Exception e)
            {
                TraceFunctions.AddExceptionToTrace(e);
            }
        }
        private void SearchHTML()
        {
            FulltextNodeHTMLTexts.Visible = true;
            try
            {
                HtmlTextDB db = new HtmlTextDB();

                DataTable dt;

                // MSDE installs use a separate query method; either way the returned DataTable is
                // bound directly to the node.
                if (!SqlFunctions.IsMSDEUsed())
                    dt  = db.GetHtmlTextByFulltextToDataTable(GetSearchText);
                else
                    dt  = db.GetHtmlTextByFulltextToDataTable_MSDE(GetSearchText);

                FulltextNodeHTMLTexts.DataSource = dt;
                FulltextNodeHTMLTexts.DataBind();
            }
            catch(Exception e)
            {
                TraceFunctions.AddExceptionToTrace(e); 
            }
        }
        // Discussions module
        private void SearchDiscusion()
        {
            this.FulltextNodeDiscussions.Visible = true;
            try
            {
                DataTable results;

                if (!SqlFunctions.IsMSDEUsed())
                    results = DiscussionDB.FindByFullText(GetSearchText);
                else
                    results = DiscussionDB.FindByFullText_MSDE(GetSearchText);

                this.FulltextNodeDiscussions.DataSource = results;
                this.FulltextNodeDiscussions.DataBind();
            }
            catch (Exception e)
            {
                TraceFunctions.AddExceptionToTrace(e); 
            }
        }
        private void SearchAD()
        {
            if(FulltextnodeAD == null)
                return;

            FulltextnodeAD.Visible = true;
            
            // Concatenating with an empty string turns a missing LimitFullTextMail setting into an
            // empty string instead of null.
            string domainField = "" + System.Configuration.ConfigurationSettings.AppSettings["LimitFullTextMail"];

            // The filter matches person objects whose surname or given name contains the escaped
            // criterion. They must also have a mail value containing the setting, or any home,
            // mobile or office phone, or a title. The search covers the whole subtree of the
            // current domain. Unlike the other searches, a failure here is not caught.
            DataTable dt = ActiveDirectory.GetObjects(
                    ActiveDirectory.GetCurrentDomain,
                    string.Format(
                    "(&(&(objectCategory=person)(|(sn=*{0}*)(givenname=*{0}*)))(|(mail=*{1}*)(homephone=*)(mobile=*)(telephoneNumber=*)(title=*)))",
                    EscapeLdapFilterValue(GetSearchText),
                    domainField),
                ActiveDirectory.GetProperiesToLoad,
                SearchScope.Subtree);

            FulltextnodeAD.DataSource = dt;
            FulltextnodeAD.DataBind();
            
            return;
        }

        /// <summary>
        /// Escapes the characters that are special in an LDAP filter value as a backslash plus two
        /// hex digits, so the criterion matches only as literal text; for example a*(b becomes
        /// a\2a\28b. A null value yields an empty string.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
                return string.Empty;

            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            if(SearchButton != null)
                this.SearchButton.Click += new EventHandler(this.SearchButton_Click);
            this.Load += new EventHandler(this.Page_Load);
		}

        #endregion

        /// <summary>
        /// Only a changed criterion starts a search; storing the trimmed text in ViewState also
        /// makes WasSearched true for OnPreRender.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Search will accomplished only if the text is changed
            if (IsSearchedTextChanged)
            {
                showSearchExpressionWarning = false;
                SearchedText = SearchText.Text.Trim();
                DoSearch();
            }
        }
        /// <summary>
        /// The script include is registered under a fixed key, so it is emitted once per page
        /// however many instances render.
        /// </summary>
        private void RegisterFunction()
        {
            // Register summary script
            string FullTextSearchScriptText = "<script type=\"text/javascript\" src=\"" + Dorledex.Functions.GetCurrentFullURL + "/ClientScripts/FullTextSearch.js\"></script>";
            this.Page.RegisterClientScriptBlock("FullTextSearchScript", FullTextSearchScriptText);
            
            // If nothing was searched yet disable the search button
            if (!WasSearched && SearchButton != null)
            {
                // Doubled braces are literal braces for string.Format, and {0} is the button's
                // ClientID. The script uses document.all and window.attachEvent to disable the
                // button when the page loads; it is registered only while nothing has been
                // searched.
                string AttachOnloadOn = @"
        <script language=""JavaScript"">
        // <![CDATA[  
        <!--
          function AttachOnloadOn_{0}()
          {{
            if(document.all['{0}'])
            {{
              var _SearchButton = document.all['{0}'];
              _SearchButton.disabled = true;
            }}
          }}
          window.attachEvent('onload',AttachOnloadOn_{0});
        //-->
        // ]]>
        </script>
        ";
                // Keyed by the button's ClientID so each instance gets its own onload function.
                this.Page.RegisterClientScriptBlock("AttachOnloadOn_" + SearchButton.ClientID, string.Format(AttachOnloadOn, SearchButton.ClientID));
            }
        }

	}
}
