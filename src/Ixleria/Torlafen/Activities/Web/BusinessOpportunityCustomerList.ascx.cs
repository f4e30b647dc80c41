/*
 * Shows one customer's business opportunities through the nested ListBusinessOpportunity list,
 * which pulls its rows by calling back into LoadData. InitializeComponent attaches LoadData to the
 * list's LoadBusinessOpportunities event. Page_Load passes the firm and person detail containers
 * to the list once a customer id is set. OnPreRender copies the editable flag onto the list. The
 * customer id is kept as a GUID string, and LoadData returns an empty array until one is set and
 * the control is visible.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;

namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	///		Summary description for BusinessOpportunityCustomerList.
	/// </summary>
	public abstract class BusinessOpportunityCustomerList : ActivityBaseWebUserControl
	{
		#region web controls			
		public ASPNetPortal.DesktopModules.Contacts.FirmDetail FirmDetailContainer = null;
		public ASPNetPortal.DesktopModules.Contacts.PersonDetail PersonDetailContainer = null;
		protected ListBusinessOpportunity BOList;		
		#endregion		
		#region web form events		
		public bool Editable
		{
			get{return editable;}
			set{editable = value;}
		}
		/// <summary>
		/// Showing or hiding this control does the same to the nested list, so the list's
		/// visibility always follows the container's.
		/// </summary>
		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				base.Visible = value;
				BOList.Visible = value;
			}
		}
		public string CustomerId
		{
			get{return customerId;}
			// The value is stored only if it parses as a GUID. Any other string, null included,
			// raises IncorrectParameterException and leaves the previous id in place.
			set
			{
				try
				{
					System.Guid guid = new Guid(value);
					customerId = value;
				}
				catch
				{
					throw new TALTERIA.CRM.Core.Exceptions.Activities.IncorrectParameterException("CustomerId");
				}
			}
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{			
			if(customerId != null)				
			{
				System.Guid thisCustomerId = new Guid(customerId);
				BOList.FirmDetailContainer = FirmDetailContainer;
				BOList.PersonDetailContainer = PersonDetailContainer;
			}		
		}
		/// <summary>
		/// Editable is copied here rather than in Load, so a value set by the host between Load and
		/// rendering still reaches the list.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e); 
			BOList.Editable = Editable;
		}		
		#endregion		
		
		/// <summary>
		/// This is the list's data callback. With no customer id, or while the control is hidden,
		/// it returns a zero-length array rather than null, so the list always has an array to
		/// bind.
		/// </summary>
		private IBusinessOpportunity[] LoadData()
		{
			if (customerId != null && Visible)			// we need to know a customerId
			{
				System.Guid thisCustomerId = new Guid(customerId);
				return BusinessOpportunityServices.ListBusinessOpportunitiesForCustomer(thisCustomerId);
			}
			else return new IBusinessOpportunity[0];
		}
		#region static methods
		/// <summary>
		/// Redirect to this Control
		/// </summary>
		/// <param name="control"></param>
		/// <param name="contextParams"></param>
		public static void Redirect(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams)
		{
			control.Redirect(typeof(BusinessOpportunityCustomerList),contextParams);
		}
		#endregion
		
		#region variables
		private bool editable = true;
		/// <summary>
		/// Null means no customer has been chosen. The setter only ever stores a string that parsed
		/// as a GUID.
		/// </summary>
		private string customerId = null;
		#endregion
		#region Web Form Designer generated code
		
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler and the list's data
		/// callback are attached before the base initialization runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load+=new System.EventHandler(this.Page_Load);
			BOList.LoadBusinessOpportunities+=new ListBusinessOpportunity.GetBOEventHandler(LoadData);
		}				
		#endregion
	}
}
