/*
 * Serves as the base for portal user controls that wrap one input control, held in BaseWebControl,
 * together with an error label and a line-break element. A subclass must assign BaseWebControl
 * before Load, because Page_Load and most properties here forward straight to it. On Load the
 * input gets autocomplete turned off, and the label and the line break are hidden by inline style.
 * The web service address, function name and parameter id are only stored here, for subclasses to
 * write into client script.
 */
namespace ASPNetPortal.Components.UserControls
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;

	using Dorledex;
	using Talteria.CRM.Core.Localization;
	
	public abstract class WebServiceBaseControl : System.Web.UI.UserControl
	{
		protected HtmlGenericControl DivBehaviorForWebService;
		protected Label LabelErrorMessage;
		protected string _OnClientChange;
		protected HtmlGenericControl HtmlBrNewLine;

		protected string _WebServiceParamUniqueId = String.Empty;
		protected string _WebServiceFunctionName = String.Empty;
		protected string WSPath = String.Empty;

		protected bool _Enabled = true;	
		protected bool _Required = false;
		protected string _WebServiceErrorMessage = "Nastala chyba při ukládání hodnoty!!!";

		/// <summary>
		/// Stays null until a subclass assigns it. Page_Load, DataBind, SetEnabledState and every
		/// forwarding property dereference it, so each of them throws a NullReferenceException
		/// before then.
		/// </summary>
		protected WebControl BaseWebControl = null;

    private void Page_Load(object sender, System.EventArgs e)
    {
			BaseWebControl.Attributes["autocomplete"] = "off";
			// Hidden by style rather than by Visible = false, so the label is still rendered and
			// client script can find it by id and show it.
			LabelErrorMessage.Attributes["style"] = "display:none";
			HtmlBrNewLine.Attributes["style"] = "display:none";
    }
	
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			
			base.Render (writer);
		}

		#region Implementovane vlastnoti
		public string OnClientChange
		{
			get { return this._OnClientChange; }
			set { this._OnClientChange = value; }
		}

		public bool Required
		{
			get { return this._Required; }
			set { this._Required = value; }
		}

		public bool Enabled
		{
			get { return this._Enabled; }
			set
			{ 
				this._Enabled = value;
				// The getter reads only the stored flag. The virtual SetEnabledState lets a
				// subclass carry the state onto its own controls.
				this.SetEnabledState(value);
			}
		}

		public bool NewLine
		{
			get { return HtmlBrNewLine.Visible; }
			// Unlike the style set in Page_Load, Visible = false leaves the break out of the
			// output entirely.
			set { HtmlBrNewLine.Visible = value; }
		}

		public System.Web.UI.CssStyleCollection Style
		{
			get { return BaseWebControl.Style; }
		}

		public System.Web.UI.AttributeCollection BaseWebControlAttributes
		{
			get { return BaseWebControl.Attributes; }
		}

		public string BaseWebControlClientID
		{
			get { return BaseWebControl.ClientID; }
		}
		public short TabIndex
		{
			get { return BaseWebControl.TabIndex; }
			set { BaseWebControl.TabIndex = value; }
		}

		public Unit Width
		{
			get { return BaseWebControl.Width; }
			set { BaseWebControl.Width = value; }
		}

		public Unit Height
		{
			get { return BaseWebControl.Height; }
			set { BaseWebControl.Height = value; }
		}

		public string CssClass
		{
			get { return BaseWebControl.CssClass; }
			set { BaseWebControl.CssClass = value; }
		}

		public string WebServiceErrorMessage
		{
			get { return _WebServiceErrorMessage; }
			// Stored after translation, so the getter returns the translated text. The default
			// value never passes through Translator.
			set { _WebServiceErrorMessage = Translator.ReturnLocString(value); }
		}

		public string ErrorMessage
		{
			get { return LabelErrorMessage.Text; }
			set { LabelErrorMessage.Text = Translator.ReturnLocString(value); }
		}

		public string ErrorMessageCssClass
		{
			get { return LabelErrorMessage.CssClass; }
			set { LabelErrorMessage.CssClass = value; }
		}

		public string WebServiceParamUniqueId
		{
			get	{	return this._WebServiceParamUniqueId;	}
			set	{	this._WebServiceParamUniqueId = value;	}
		}

		public string WebServiceUrl
		{
			get	{	return this.WSPath;	}
			set	{	
				// Each set prefixes the given value with the service root and appends ?WSDL unless
				// the text already ends in ?wsdl, in any letter case. For example, "Svc.asmx"
				// becomes root + "Svc.asmx?WSDL", while "Svc.asmx?wsdl" is kept as is after the
				// root.
				this.WSPath = Dorledex.Functions.GetWebServiceURLRoot + value;
				if(!WSPath.ToLower().EndsWith("?wsdl"))
					this.WSPath = this.WSPath + "?WSDL";
			}
		}

		public string WebServiceFunctionName
		{
			get {	return this._WebServiceFunctionName;	}
			set {	this._WebServiceFunctionName = value;	}
		}

		#endregion

		#region Overrided nebo nove methody
		public override void DataBind()
		{
			// Binds only the wrapped control and does not call the base DataBind, so other
			// children are not data-bound by this call.
			this.BaseWebControl.DataBind();
		}

		protected virtual void SetEnabledState(bool isEnabled)
		{
			this.BaseWebControl.Enabled = isEnabled;
		}
		#endregion

		#region Web Form Designer generated code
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
