/*
 * Shows the events, documents and links that the data layer returns for a date range, each in its
 * own tab of a tab strip. The range comes from two day selectors. It is kept in view state, so it
 * survives postbacks, and it defaults to three days ago through now. Every page load runs the
 * three searches again with the stored range. The filter button first copies the selectors into
 * view state and then runs the searches once more. One item-bound handler, shared by all three
 * listings, fills the created and modified date and user labels. Each tab caption then shows its
 * listing's item count.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

using ASPNetPortal;
using ASPNetPortal.Components.UserControls;
using Microsoft.Web.UI.WebControls;

using Coral;
using System.Net.Mail;
using Ixleria.Torlafen.Contacts.Support;


namespace ASPNetPortal.DesktopModules {
  public abstract class PortalChangesWatcher : PortalModuleControl {

    #region Controls

    //Controls defined in ASCX file
    protected FullTextNodeTabbed FullTextNodeEvents;
    protected FullTextNodeTabbed FulltextNodeDocuments;
    protected FullTextNodeTabbed FulltextNodeLinks;

    protected Microsoft.Web.UI.WebControls.Tab TabEvents;
    protected Microsoft.Web.UI.WebControls.Tab TabDocuments;
    protected Microsoft.Web.UI.WebControls.Tab TabLinks;
    protected Microsoft.Web.UI.WebControls.TabStrip TabStripFullText;
    protected Microsoft.Web.UI.WebControls.MultiPage MultiPageFullText;

    protected DaySelector DaySelectorChooseDateFrom;
    protected DaySelector DaySelectorChooseDateSince;
    protected System.Web.UI.WebControls.Label LabelChooseDateFrom;
    protected System.Web.UI.WebControls.Label LabelChooseDateSince;
    protected System.Web.UI.WebControls.Button ButtonFilterRecordsByDates;

    #endregion

    protected override void OnPreRender(EventArgs e) {
      base.OnPreRender(e);
    }

    #region Page_Load
    private void Page_Load(object sender, EventArgs e) {

      // The selectors are linked to their labels on every load, because these links are not kept
      // across postbacks.
      DaySelectorChooseDateFrom.AttachedLabel = LabelChooseDateFrom;
      DaySelectorChooseDateSince.AttachedLabel = LabelChooseDateSince;

      // The search runs on postbacks too, so on a filter click it runs first with the old range
      // and again in the click handler, which follows Load.
      DoSearch();
    }
    #endregion

    #region Event handling methods
    /// <summary>
    /// Copies both selector values into view state before searching, so later postbacks reuse the
    /// new range.
    /// </summary>
    private void ButtonFilterRecordsByDates_Click(object source, EventArgs e) {

      DateFrom = DaySelectorChooseDateFrom.SelectedDateNullableDateTimeContacts;
      DateSince = DaySelectorChooseDateSince.SelectedDateNullableDateTimeContacts;
      DoSearch();
    }

    /// <summary>
    /// Shared by the grids of all three listings, so a row may lack some of the fields. The label
    /// text written in the markup works as a format template for the value, such as "Created {0}".
    /// </summary>
    private void FulltextNodeDocuments_ItemDataBound(object source, DataGridItemEventArgs e) {
      Label lblCreatedDate = e.Item.FindControl("LabelCreatedDate") as Label;
      Label lblModifiedDate = e.Item.FindControl("LabelModifiedDate") as Label;
      Label lblCreatedBy = e.Item.FindControl("LabelCreatedBy") as Label;
      Label lblModifiedBy = e.Item.FindControl("LabelModifiedBy") as Label;

      DataRowView d = e.Item.DataItem as DataRowView;
      if (d != null) {
        // A label is filled and shown only when its column holds a real value and the label exists
        // in the row template. Otherwise the label keeps its markup text and visibility.
        if (d["CreatedDate"]!=null && d["CreatedDate"].GetType() != typeof(System.DBNull) && lblCreatedDate!=null) {
          // The time of day is dropped, so only the short date, in the current culture, takes the
          // place of the placeholder.
          string createdDate = ((DateTime)d["CreatedDate"]).Date.ToShortDateString();
          lblCreatedDate.Text = string.Format(lblCreatedDate.Text, createdDate);
          lblCreatedDate.Visible = true;
        }
        if (d["ModifiedDate"] != null && d["ModifiedDate"].GetType() != typeof(System.DBNull) && lblModifiedDate != null) {
          string modifiedDate = ((DateTime)d["ModifiedDate"]).Date.ToShortDateString();
          lblModifiedDate.Text = string.Format(lblModifiedDate.Text, modifiedDate);
          lblModifiedDate.Visible = true;
        }

        if (d["CreatedByUser"] != null && d["CreatedByUser"].GetType() != typeof(System.DBNull) && lblCreatedBy != null) {
          // The user value is shown exactly as stored, with no lookup of a name.
          string createdUserId = Convert.ToString(d["CreatedByUser"]);
          lblCreatedBy.Text = string.Format(lblCreatedBy.Text, createdUserId);
          lblCreatedBy.Visible = true;
        }
        if (d["ModifiedByUser"] != null && d["ModifiedByUser"].GetType() != typeof(System.DBNull) && lblModifiedBy != null) {
          string modifiedUserId = Convert.ToString(d["ModifiedByUser"]);
          lblModifiedBy.Text = string.Format(lblModifiedBy.Text, modifiedUserId);
          lblModifiedBy.Visible = true;
        }
      }
    }
    #endregion

    /// <summary>
    /// The key is prefixed with ClientID so several copies of this control on one page keep
    /// separate ranges.
    /// </summary>
    private NullableDateTime DateFrom {
      get {
        NullableDateTime result = NullableDateTime.Null;
        // The first read with no stored value creates the default, three days before now. It saves
        // that default and puts it into the selector, so the page shows the range actually used.
        if (ViewState[this.ClientID + "_DateFrom"]==null) {
          result = new NullableDateTime(DateTime.Now.AddDays(-3));
          DateFrom = result;
          DaySelectorChooseDateFrom.SelectedDateNullableDateTimeContacts = result;
          return result; 
        } else
          return (NullableDateTime)ViewState[this.ClientID + "_DateFrom"];
      }
      set {
        ViewState[this.ClientID + "_DateFrom"] = value;
      }
    }

    private NullableDateTime DateSince {
      get {
        NullableDateTime result = NullableDateTime.Null;
        if (ViewState[this.ClientID + "_DateSince"] == null) {
          // Defaults to the current moment, so with no input the range covers the last three days.
          result = new NullableDateTime(DateTime.Now);
          DateSince = result;
          DaySelectorChooseDateSince.SelectedDateNullableDateTimeContacts = result;
          return result; 
        }
        else
          return (NullableDateTime)ViewState[this.ClientID + "_DateSince"];
      }
      set {
        ViewState[this.ClientID + "_DateSince"] = value;
      }
    }

    /// <summary>
    /// Any non-empty url yields a link to the document viewer keyed by documentId, and an empty one
    /// yields "". The size argument is not used.
    /// </summary>
    protected string GetBrowsePath(string url, object size, int documentId) {
      if (url.Length > 0)
        return @"~/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + documentId.ToString();
      else
        return "";
    }
    /// <summary>
    /// Builds captions such as "Documents (5)". It has to run after the searches have bound the
    /// listings, or the counts would be stale.
    /// </summary>
    private void ActualizeTabTexts() {
      TabEvents.Text = FullTextNodeEvents.NodeName + " (" + FullTextNodeEvents.NumberOfItems + ")";
      TabDocuments.Text = FulltextNodeDocuments.NodeName + " (" + FulltextNodeDocuments.NumberOfItems + ")";
      TabLinks.Text = FulltextNodeLinks.NodeName + " (" + FulltextNodeLinks.NumberOfItems + ")";
    }

    #region Search methods
    private void DoSearch() {
      TabStripFullText.Visible = true;
      MultiPageFullText.Visible = true;

      // The first search to read DateFrom and DateSince may be the call that creates their
      // defaults.
      SearchEvents();
      SearchDocuments();
      SearchLinks();

      ActualizeTabTexts();
    }

    private void SearchDocuments() {
      FulltextNodeDocuments.Visible = true;

      // Each search catches and shows its own error, so a failure in one source leaves the other
      // two tabs filled.
      try {
        FulltextNodeDocuments.DataSource = DocumentDB.GetChangedDocuments(DateFrom, DateSince);
        FulltextNodeDocuments.DataBind();
      } catch (Exception ex) {
        Functions.ShowException("FulltextNodeDocuments", ex);
      }
    }

    private void SearchEvents() {
      FullTextNodeEvents.Visible = true;

      try {
        FullTextNodeEvents.DataSource = EventsDB.GetChangedEvents(DateFrom, DateSince);
        FullTextNodeEvents.DataBind();
      } catch (Exception ex) {
        Functions.ShowException("FullTextNodeEvents", ex);
      }
    }

    private void SearchLinks() {
      FulltextNodeLinks.Visible = true;

      try {
        FulltextNodeLinks.DataSource = LinkDB.GetChangedLinks(DateFrom, DateSince);
        FulltextNodeLinks.DataBind();
      } catch (Exception ex) {
        Functions.ShowException("FullTextNodeLinks", ex);
      }
    }
    #endregion

    #region Web Form Designer generated code
    /// <summary>
    /// Handlers are wired before base.OnInit, so they are in place before Load fires.
    /// </summary>
    override protected void OnInit(EventArgs e) {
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
    private void InitializeComponent() {
      this.Load += new System.EventHandler(this.Page_Load);
      FulltextNodeDocuments.GetSuperListingControlFullTextNode.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(FulltextNodeDocuments_ItemDataBound);
      FullTextNodeEvents.GetSuperListingControlFullTextNode.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(FulltextNodeDocuments_ItemDataBound);
      FulltextNodeLinks.GetSuperListingControlFullTextNode.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(FulltextNodeDocuments_ItemDataBound);
      ButtonFilterRecordsByDates.Click += new System.EventHandler(ButtonFilterRecordsByDates_Click);

    }
    #endregion
  }
}
