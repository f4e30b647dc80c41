/*
 * Turns a web-service firm lookup into a parameter control for report definitions. It works like
 * the person version: on load the caption goes into the attached label, and "XXX" or no selection
 * reads as null. A non-empty string written to ControlValue is parsed as a Guid, the firm is
 * loaded by primary key, and its name is put into the lookup text.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;


namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	public abstract class ReportDefinitionWSLookUpControlFirms : ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionBaseControl
	{
		protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupFirms;

#region Web Form Designer generated code
		 /// <summary>
		 /// InitializeComponent has to run before base.OnInit so that Page_Load is already hooked
		 /// when Load is raised.
		 /// </summary>
		 override protected void OnInit(EventArgs e)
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

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			WebServiceLookupFirms.AttachedLabel = LblWSLookupFirms;
			LblWSLookupFirms.Text = this.Caption;
			WebServiceLookupFirms.UseNewDefaultListItem = false;
		}
		
		public override System.Web.UI.Control BaseControl
		{
			get { return this.WebServiceLookupFirms; }
		}
		protected System.Web.UI.WebControls.Label LblWSLookupFirms;

		
        public override object ControlValue
        {
            get
            {
                // "XXX" is matched in any case, and the setter writes it for null, so a null
                // written here reads back as null.
                if (WebServiceLookupFirms.DropDownListWSChooser.SelectedItem != null)
                    if (WebServiceLookupFirms.DropDownListWSChooser.SelectedItem.Value.ToLower().Equals("xxx"))
                        return null;
                    else
                        return WebServiceLookupFirms.DropDownListWSChooser.SelectedItem.Value;
                else
                    return null;
            }
            set
            {
                // Null selects the "XXX" entry instead of clearing the dropdown.
                if (value == null)
                    this.SetDDValue(this.WebServiceLookupFirms.DropDownListWSChooser, "XXX");
                else
                {
                    SetDDValue(this.WebServiceLookupFirms.DropDownListWSChooser, value);
                    // For non-string values only SetDDValue runs; no firm name is fetched.
                    if (value != null && value is String)
                    {
                        string s = (string)value;
                        if (s.Length > 0)
                        {
                            // A string that is not in Guid form throws FormatException; the length
                            // check above keeps empty strings from reaching this line.
                            Guid pid = new Guid(s);
                            IBasicFirm person = null;
                            person = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicFirmByPrimaryKey(pid);
                            // If no firm is found, the lookup text is left as it was.
                            if (person != null)
                                WebServiceLookupFirms.Text = person.Name;
                        }
                    }
                }
            }
        }
    }
}
