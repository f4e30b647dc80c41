namespace ASPNetPortal.Components.UserControls
{
	using System;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Text box whose value is stored through the web service (WebServiceUrl, WebServiceFunctionName,
	/// WebServiceParamUniqueId) when the user changes it in the browser.
	/// </summary>
	public abstract class WebServiceTextBox : WebServiceBaseControl
	{
		protected TextBox TextBoxWebService;

		public string Text
		{
			get { return TextBoxWebService.Text; }
			set { TextBoxWebService.Text = value; }
		}

		protected override void OnInit(EventArgs e)
		{
			// Set before base.OnInit so that the base class works with this text box.
			BaseWebControl = TextBoxWebService;
			base.OnInit(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// A hidden or disabled box gets no onchange handler, so it stores nothing.
			if (Visible && Enabled)
			{
				// Registered under one key, so the script is included once per page however many
				// of these controls it has.
				Page.RegisterClientScriptBlock("WebServiceBaseControl", "<script type=\"text/javascript\" src=\"" + ResolveUrl("~/ClientScripts/WebServiceControls.js") + "\"></script>");
				TextBoxWebService.Attributes["onchange"] = string.Format("WebServiceControlStore(this, '{0}', '{1}', '{2}', '{3}', '{4}');",
					Dorledex.Functions.RepairInvalidCharactersInJSStrings(WebServiceUrl), Dorledex.Functions.RepairInvalidCharactersInJSStrings(WebServiceFunctionName),
					Dorledex.Functions.RepairInvalidCharactersInJSStrings(WebServiceParamUniqueId), LabelErrorMessage.ClientID,
					Dorledex.Functions.RepairInvalidCharactersInJSStrings(OnClientChange));
			}
		}
	}
}
