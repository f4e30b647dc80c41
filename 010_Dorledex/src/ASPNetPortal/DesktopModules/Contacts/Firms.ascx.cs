using System;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal.Components.WebControls;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	/// List of firms and centres (AllFirms); the owner may give its own list through
	/// CustomLoadFirms, otherwise all undeleted firms and centres less ExcludedIds are listed.
	/// </summary>
	public abstract class Firms : PortalModuleControl
	{
		public delegate IBasicContact[] GetFirmsEventHandler();
		public event GetFirmsEventHandler CustomLoadFirms;

		public Dorledex.Components.UserControls.SuperListingControl AllFirms;
		protected ImageButtonExtended NewFirm;

		private Guid[] excludedIds = null;

		public Guid[] ExcludedIds
		{
			get { return excludedIds; }
			set { excludedIds = value; }
		}

		public bool SpecialFunctionsVisible
		{
			get { return AllFirms.SpecialFunctionsVisible; }
			set { AllFirms.SpecialFunctionsVisible = value; }
		}

		public string DHTMLItemSelectedEventHandler
		{
			get { return AllFirms.DHTMLItemSelectedEventHandler; }
			set { AllFirms.DHTMLItemSelectedEventHandler = value; }
		}

		public string[] SelectedIDs
		{
			get { return AllFirms.SelectedIDs; }
		}

		public void BindListingControl()
		{
			if (CustomLoadFirms != null)
				AllFirms.DataSource = CustomLoadFirms();
			else
			{
				BasicHQSearchExample example = new BasicHQSearchExample();
				example.IsDeleted = new NullableBool(false);
				AllFirms.DataSource = ContactServices.FindHQsByExample(example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Common, null, excludedIds);
			}
			AllFirms.DataBind();
		}

		protected virtual object Control_PropertyNotFound(object source, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
		{
			return null;
		}

		protected override void OnInit(EventArgs e)
		{
			AllFirms.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(Control_PropertyNotFound);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			BindListingControl();
		}
	}
}
