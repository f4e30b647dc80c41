namespace Dorledex.Admin
{
  using System;
  using System.Data;
  using System.Web.UI.WebControls;
  using Coral;


  /// <summary>
  ///	Summary description for ListOfImages.
  ///
  ///	Prerequisites: None
  ///
  ///	Description: 
  ///  This control lists the gif images of the current skin
  ///  and copies the selected image url into another form element.
  /// </summary>
  public abstract class ListOfImages : System.Web.UI.UserControl
  {
    protected System.Web.UI.WebControls.DropDownList DropDownListImages;
    protected System.Web.UI.WebControls.Label        LabelDescription;
    /// <summary>Event method. Initialize DropDownLoists, load data into drop down lists based on selected section</summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
      CheckPublicProperties();

      // nacitani obarazku
      string strImagePath = Server.MapPath( this.GetImagesFolder );

      // Lists only files whose name ends in ".gif" in the current skin folder.
      DataSet dsImages = Coral.Components.Functions.GetFilesFromDirectories( new string[] {strImagePath }, "^.+\\.gif$" );
      // With no files or no result the list stays as declared and no script is registered.
      if( dsImages != null )
      {
        DataTable dtImages = dsImages.Tables[0];
        if( dtImages.Rows.Count > 0 )
        {
          DropDownListImages.Visible = true;
          // A blank first row gives an empty choice at the top of the list.
          DataRow row = dtImages.NewRow();
          dtImages.Rows.InsertAt(row,0);

          this.DropDownListImages.DataSource = dtImages;
          this.DropDownListImages.DataTextField = "URLFromRoot";
          this.DropDownListImages.DataValueField = "URLFromRoot";
          // pokud jsou jeste nejake obrazky doplnuji se, pokud ne, pak se vytvori novy seznam
          this.DropDownListImages.DataBind();
          this.RegisterJS();
          // The handler name carries the ClientID so several instances on one page do not clash.
          DropDownListImages.Attributes["onchange"] = this.ClientID + "AddModuleUrlToFormElement();";
        }
      
      }

      // The description shows only when the image list is visible.
      if( _ControlDescription != null && _ControlDescription.Trim().Length != 0 )
      {
        LabelDescription.CssClass = _ControlDescriptionCssClass;
        LabelDescription.Text = _ControlDescription;
        LabelDescription.Visible = DropDownListImages.Visible;
      }
    }

  
   

    private string _FieldWithUrl = null;
    private System.Web.UI.Control FieldWithUrlControl = null;

    /// <summary>
    /// Skin folder from the session, or the default style when the session has none, e.g.
    /// "~/images/" + skin.
    /// </summary>
    public string GetImagesFolder
    {
        get
        {
          // ziskavani nazvu skinu - stejne implementovano v Page.cs
          System.Web.HttpContext context = System.Web.HttpContext.Current;
          // Concatenating with "" turns a missing session value into an empty string, never null.
          string currentStyle = "" + context.Session["SelectedSkin"];
          if (currentStyle == null || currentStyle.Length == 0)
            currentStyle = ASPNetPortal.Functions.DefaultStyle;
        
          return "~/images/" + currentStyle;
        }
    }
    /// <summary>Privatne public method. Check if public methods are initialized</summary>
    private void CheckPublicProperties()
    {
      if( _FieldWithUrl == null )
        throw new Exception( ("FieldWithUrl property wasn't specified in \"" + this.ID + "\" control") );

      if( _FieldWithUrl.Trim().Length == 0 )
        throw new Exception( ("FieldWithUrl property wasn't specified in \"" + this.ID + "\" control") );


      FieldWithUrlControl = ASPNetPortal.Functions.GetControlFromPageById( _FieldWithUrl, this.Page );

      if( FieldWithUrlControl == null )
        throw new Exception("Control \"" + _FieldWithUrl + "\" specified in FieldWithUrl wasn't found in \"" + this.ID + "\" control"  );

    }
    /// <summary>Event method. Register necessary client side scripts</summary>
    private void RegisterJS()
    {
      // Braces are doubled because the text passes through string.Format; {0} is this ClientID,
      // {1} the list, {2} the target field.
      string strScript = @"
      <SCRIPT language=""JavaScript"">
        function {0}AddModuleUrlToFormElement()
        {{
          var SelectedIndex = document.forms[0].elements['{1}'].selectedIndex;
          var FieldWithUrl = document.forms[0].elements['{2}'];
          var UrlCombo = document.forms[0].elements['{1}'];
          FieldWithUrl.value = UrlCombo.options[SelectedIndex].value;
        }}
      </SCRIPT>  
      ";

      // Keyed by ClientID so each instance registers its own script once.
      this.Page.RegisterClientScriptBlock( "AddModuleUrlToFormElement" + this.ClientID, string.Format(strScript
                                                                                                ,this.ClientID
                                                                                                ,this.DropDownListImages.ClientID
                                                                                                ,FieldWithUrlControl.ClientID) );  
    }

    /// <summary>Public method. Set url control where selected item value will be assigned</summary>
  public string FieldWithUrl
  {
    get{ return _FieldWithUrl;}
    set{ _FieldWithUrl = value;}
  }

    private string _ControlDescription = null;
    private string _ControlDescriptionCssClass = null;
    /// <summary>Public method. Set and display description above the control</summary>
    public string ControlDescription
    {
      get{ return _ControlDescription;}
      set{ _ControlDescription = value;}
    }

    /// <summary>Public method. Set and display description css class if desciption is filled</summary>
    public string ControlDescriptionCssClass
    {
      get{ return _ControlDescriptionCssClass;}
      set{ _ControlDescriptionCssClass = value;}
    }

    #region Web Form Designer generated code
    /// <summary>
    /// This call is required by the Web Form Designer.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }
		
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion
  }
}
