/*
 * Turns a web-service person lookup into a parameter control for report definitions. On load, the
 * caption goes into the attached label and the lookup's new default list item is switched off.
 * ControlValue reads the chooser dropdown, and both "XXX" and no selection read back as null. A
 * non-empty string written to ControlValue is parsed as a Guid, the person is fetched, and the
 * person's name is shown in the lookup text.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;


namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	public abstract class ReportDefinitionWSLookUpControl : ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionBaseControl
	{
		protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupPersons;
		protected System.Web.UI.WebControls.Label LblWSLookupPersons;

#region Web Form Designer generated code
		 /// <summary>
		 /// InitializeComponent runs first so that Page_Load is attached before the Load event
		 /// fires.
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
			this.Load += new EventHandler(Page_Load);
		}
#endregion

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			WebServiceLookupPersons.AttachedLabel = LblWSLookupPersons;
			LblWSLookupPersons.Text = this.Caption;
			WebServiceLookupPersons.UseNewDefaultListItem = false;
		}
		
		public override System.Web.UI.Control BaseControl
		{
			get { return this.WebServiceLookupPersons; }
		}

        public override object ControlValue
        {
            get
            {
                // The test is case-insensitive, so both "xxx" and the "XXX" written by the setter
                // read back as null; a null set followed by a get gives null again.
                if (WebServiceLookupPersons.DropDownListWSChooser.SelectedItem != null)
                    if (WebServiceLookupPersons.DropDownListWSChooser.SelectedItem.Value.ToLower().Equals("xxx"))
                        return null;
                    else
                        return WebServiceLookupPersons.DropDownListWSChooser.SelectedItem.Value;
                else
                    return null;
            }
            set
            {
                if (value == null)
                    this.SetDDValue(this.WebServiceLookupPersons.DropDownListWSChooser, "XXX");
                else
                {
                    SetDDValue(this.WebServiceLookupPersons.DropDownListWSChooser, value);
                    // A non-string value is still passed to SetDDValue, but no name is looked up
                    // for it.
                    if (value != null && value is String)
                    {
                        string s = (string)value;
                        if (s.Length > 0)
                        {
                            // Strings that are not in a Guid format throw FormatException here;
                            // empty strings never reach this line because of the length check.
                            Guid pid = new Guid(s);
                            IBasicPerson person = null;
                            person = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicPersonById(pid);
                            // When no person is found, the lookup text keeps its earlier value.
                            if (person != null)
                                WebServiceLookupPersons.Text = person.Name;
                        }
                    }
                }
            }
        }
    }
}
