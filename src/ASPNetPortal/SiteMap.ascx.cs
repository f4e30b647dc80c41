/*
 * Renders a site map tree of tabs and modules and supplies the client-side script that runs when a
 * node is clicked. The names of the JavaScript functions called for tab and module clicks are
 * settable properties, with defaults. One script block defines a wrapper per tree that looks up
 * the clicked node and passes it to the named function when such a function exists. A second block
 * defines default functions under those same names that navigate to the page or module. Style
 * strings for the tree come from application settings when those are present.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Web.UI;

using Microsoft.Web.UI.WebControls;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode; // not the ASP.NET 2.0 one
using Dorledex;
using Coral;

namespace ASPNetPortal
{
  public abstract class SiteMap : PortalModuleControl
  {
    #region Controls

    //Controls defined in ASCX file
    public Microsoft.Web.UI.WebControls.TreeView TreeView1;


    #endregion

    /// <summary>
    /// Default client function names, used until a page sets its own through the properties below.
    /// </summary>
    private static string tabJS = "GoToTab";
    private static string moduleJS = "ShowModule";
    private string _ModuleNodeClickClientStript = moduleJS;
    private string _TabNodeClickClientStript = tabJS;

    /// <summary>
    /// Whatever name is set here must match a JavaScript function on the page.
    /// RegisterDefaultFuncionalityJScripts can define one under this name.
    /// </summary>
    public string ModuleNodeClickClientStript {
      get {
          return _ModuleNodeClickClientStript;
      }

      set { _ModuleNodeClickClientStript = value; }
    }

    public string TabNodeClickClientStript {
      get {
          return _TabNodeClickClientStript;
      }
      set { _TabNodeClickClientStript = value; }
    }

    // VISUAL PARAMETERS
    private string css_subHeading = "vertical-align : middle;font-size: 11px;color: #000000;font-weight: bold;";
    private string css_text = "font-size: 11px;color: #000000;";
    private string css_links = "font-size: 11px;color: #000000;";
    private string css_activeLinks;



    /// <summary>
    /// Uses the same style collection for the default, hover and selected states, so a node looks
    /// the same in all three.
    /// </summary>
    private void addStyles(TreeNode node, CssCollection coll) {
      node.DefaultStyle = coll;
      node.HoverStyle = coll;
      node.SelectedStyle = coll;
    }


    /// <summary>
    /// Each read checks application settings first. A non-empty configured value overwrites the
    /// field, so a value set through the setter only takes effect when the setting is missing or
    /// empty.
    /// </summary>
    public string CssSubHeading {
      get {
        string value = System.Configuration.ConfigurationSettings.AppSettings["siteMapCssSubHeading"];
        if (!Functions.IsEmptyString(value)) css_subHeading = value;
        return css_subHeading;
      }
      set { css_subHeading = value; }
    }

    public string CssText {
      get {
        string value = System.Configuration.ConfigurationSettings.AppSettings["siteMapCssText"];
        if (!Functions.IsEmptyString(value)) css_text = value;
        return css_text;
      }
      set { css_text = value; }
    }

    public string CssLinks {
      get {
        string value = System.Configuration.ConfigurationSettings.AppSettings["siteMapCssLinks"];
        if (!Functions.IsEmptyString(value)) css_links = value;
        return css_links;
      }
      set { css_links = value; }
    }
    /// <summary>
    /// Has no default and no configuration lookup, so it stays null until a value is set.
    /// </summary>
    public string Css_ActiveLinks {
      get { return css_activeLinks; }
      set { css_activeLinks = value; }
    }

    private void Page_Load(object sender, EventArgs e) {
    }


    protected override void OnPreRender(EventArgs e) {
    }

    private void RegisterJSScript() {

      string script = null;

      // The wrapper script is produced only for uplevel browsers. Other browsers get no script
      // block from this method.
      if (Portal.IsUpLevelBrowser) {
        script = @"
        <SCRIPT Language=JavaScript>
        function __{0}_ModuleNodeClick(clickedNodeIndex)
        {{
          if(typeof({1})=='function')
          {{
            var ClickedNode = {0}.getTreeNode(clickedNodeIndex);
						alert(ClickedNode);
alert(clickedNodeIndex);
            {1}(ClickedNode);
          }}  
        }}
				function __{0}_EntryNodeClick(url,target)
				{{
					window.open(url,target);
				}}
        
        function __{0}_TabNodeClick(clickedNodeIndex)
        {{
          if(typeof({2})=='function')
          {{
            var ClickedNode = {0}.getTreeNode(clickedNodeIndex);
            {2}(ClickedNode);
          }}  
        }}
        </SCRIPT>
      ";
        // In the template, {0} is the tree's client id, {1} the module function name and {2} the
        // tab function name. Doubled braces come out as single JavaScript braces. The generated
        // wrappers check typeof before calling, so a name with no matching function does nothing.
        script = string.Format(script, TreeView1.ClientID, _ModuleNodeClickClientStript, _TabNodeClickClientStript);
        // The key includes the tree's ID, so each tree registers its script once per page.
        Page.RegisterClientScriptBlock(this.TreeView1.ID + "TreeViewJSScripts", script);
        return;
      }
    }

    /// <summary>
    /// Defines the navigation functions under the configured names. For a tab node, NodeData gives
    /// the tab id. For a module node, NodeData gives the module id and the parent node's NodeData
    /// gives the tab id. location.replace keeps the site map page out of the browser history.
    /// </summary>
    private void RegisterDefaultFuncionalityJScripts() {
      string script2 = @"
                      <script language=""JavaScript"">
                      <!--
                      function {0}(node)
                      {{
                        document.location.replace('{2}/ShowPage.aspx?tabid=' + node.getAttribute('NodeData') + '&highlightTabId=' + node.getAttribute('NodeData'));
                      }}
                      function {1}(node)
                      {{
                        document.location.replace('{2}/DesktopModules/ShowModule.aspx?mid=' + node.getAttribute('NodeData') + '&tabid=' + node.getParent().getAttribute('NodeData') + '&highlightTabId=' + node.getParent().getAttribute('NodeData'));
                      }}
                      //-->
                      </script>
                      ";
      script2 = string.Format(script2, TabNodeClickClientStript, ModuleNodeClickClientStript, Functions.GetCurrentFullURL);
      // The key is fixed, so only the first site map on a page registers these defaults.
      this.Page.RegisterClientScriptBlock("DefaultActionScripts", script2);
    }

    /// <summary>
    /// Rejects a null, empty or whitespace-only function name. The null check has to come first,
    /// since Trim on null would throw.
    /// </summary>
    private void CheckControlInputParams() {
      if (_ModuleNodeClickClientStript == null)
        throw new Exception("ModuleNodeClickClientStript parameter wasn't specified in \"" + this.ID + "\" Site map control.");
      if (_ModuleNodeClickClientStript.Trim().Length == 0)
        throw new Exception("ModuleNodeClickClientStript parameter wasn't specified in \"" + this.ID + "\" Site map control.");

      if (_TabNodeClickClientStript == null)
        throw new Exception("TabNodeClickClientStript parameter wasn't specified in \"" + this.ID + "\" Site map control.");
      if (_TabNodeClickClientStript.Trim().Length == 0)
        throw new Exception("TabNodeClickClientStript parameter wasn't specified in \"" + this.ID + "\" Site map control.");
    }

    /// <summary>
    /// Keeps the tree's selected index on the node the user just chose.
    /// </summary>
    private void TreeView1_SelectedIndexChange(object sender, TreeViewSelectEventArgs e) {
      this.TreeView1.SelectedNodeIndex = e.NewNode;
    }

    #region Web Form Designer generated code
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
    }
    #endregion
  }
}
