/*
 * Hosts the task editing control EditTask1 and resolves the context it works in: the business
 * opportunity, the headquarters and the contact person. These come from request parameters or from
 * the task being edited. HeadQuarter and Person keep their first non-null result in private
 * fields, so later reads on the same page instance reuse it, while BusinessOpportunity looks it up
 * again on every read. Page_Load hands the context string and the mass-contact flag to the
 * control, and pre-render locks the control when the headquarters is deleted.
 */
using System;
using System.Collections;
using System.Web;
using System.Threading;
using System.Resources;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Web;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Security;
using Ixleria.Torlafen.Activities.Web.Sessions;
using Ixleria.Torlafen.Contacts.Shared;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.PublicServices;
using Ixleria.Torlafen.Contacts.PublicFindArgs;
using Ixleria.Torlafen.Web.Sessions;
using Culture=System.Threading.Thread;


namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// Summary description for EditTask.
	/// </summary>
	public class EditTask : ActivityBaseWebForm
	{
		protected EditTaskControl EditTask1;

		/// <summary>
		/// The control's id is used first, where -1 means none. In that case a numeric
		/// IdBusinessOpportunity request value is used instead. Only ids above zero are looked up,
		/// so 0 or a non-numeric value gives null.
		/// </summary>
		public override IBusinessOpportunity BusinessOpportunity
		{
			get
			{
				int idBusinessOpportunity=EditTask1.IdBusinessOpportunity;
				if (idBusinessOpportunity==-1)
				{
					if(Functions.IsConvertibleToInt32(HttpContext.Current.Request["IdBusinessOpportunity"]))
						idBusinessOpportunity = int.Parse(HttpContext.Current.Request["IdBusinessOpportunity"]);
				}				

				if (idBusinessOpportunity>0) return BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(idBusinessOpportunity);												
				else return null;
			}
		}		

		/// <summary>
		/// Holds the resolved headquarters. A null result is not kept, so HeadQuarter searches
		/// again on the next read.
		/// </summary>
		private IBasicHeadQuarters headQuarter=null;

		public override IBasicHeadQuarters HeadQuarter
		{
			get
			{
				if (headQuarter!=null) return headQuarter;
				

				// Resolution order is the person's primary headquarters first. Next comes the
				// customer of the edited task, used only when IdTask is a positive number. Last is
				// the customer of the business opportunity named in the request.
				if (Person!=null && !((IBasicContact)Person).Id_PrimaryHQ.IsNull)
				{					
					headQuarter = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(((IBasicContact)Person).Id_PrimaryHQ.ToGuid()) as IBasicHeadQuarters;					
					return headQuarter;
				}
				else
				{
					Guid idCustomer=Guid.Empty;
					int idTask = 0;
					
					if (Functions.IsConvertibleToInt32(HttpContext.Current.Request["IdTask"]))
						idTask = int.Parse(HttpContext.Current.Request["IdTask"]);
				
					if (idTask > 0) 
					{
						ITask t=EditTask1.EditedTask; 	
						// CustomerId is turned into a Guid through its string form.
						if (((IActivity)t).CustomerId!=null) idCustomer = new Guid(((IActivity)t).CustomerId.ToString());
					} 
					if (idCustomer==Guid.Empty)
					{
						int idBusinessOpportunity=-1;

						if(Functions.IsConvertibleToInt32(HttpContext.Current.Request["IdBusinessOpportunity"]))
							idBusinessOpportunity = int.Parse(HttpContext.Current.Request["IdBusinessOpportunity"]);

						if (idBusinessOpportunity>0)													
						{												
							IBusinessOpportunity activityBusinessOpportunity = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(idBusinessOpportunity);
							idCustomer=activityBusinessOpportunity.CustomerId;
						}
					}
					if (idCustomer!=Guid.Empty)
					{
						IBasicContact basicContact=Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(idCustomer);						
						// The customer may itself be a headquarters. If it is some other contact
						// with a primary headquarters set, that headquarters is loaded instead.
						headQuarter = basicContact as IBasicHeadQuarters;
						if (headQuarter == null && basicContact != null)						
							if (basicContact.Id_PrimaryHQ != Ixleria.Torlafen.Contacts.Support.NullableGuid.Null)
								headQuarter = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey((Guid)basicContact.Id_PrimaryHQ) as IBasicHeadQuarters;

						return headQuarter;
					}
					else return null;
				}
			}
		}

		private IBasicPerson _Person=null;

		/// <summary>
		/// A non-empty idContactPerson request value takes priority and must be a Guid string, or
		/// the Guid constructor throws. Otherwise the edited task's contact person is used when
		/// set. With neither, the result stays null and is looked up again on the next read.
		/// </summary>
		public override IBasicPerson Person
		{
			get 
			{
				if (_Person!=null) return _Person;
				
				string idTask=Request["IdTask"];
				string p=Request["idContactPerson"];
				if (p!=null && p.Length > 0) 
				{
					_Person=Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicPersonById(new Guid(p));				
				}
				else if (idTask!=null && idTask.Length > 0) 
				{					
					ITask t=EditTask1.EditedTask;
					if (!((IActivity)t).ContactPersonId.IsNull) _Person=Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicPersonById(((IActivity)t).ContactPersonId.ToGuid());
				}
				return _Person;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{			
			EditTask1.GetContextString = GetContextString();
			EditTask1.IsForMassContacts=IsForMassContacts;
			// On the first request only, the session flag is set and focus goes to the control's
			// first field.
			if (!IsPostBack)
			{
				Session["NoRegisterFocusFunction"]="true";
				EditTask1.SetFocusToFirst();
			}
		}

		/// <summary>
		/// Navigates to this page through the portal module, passing the context parameters.
		/// GetRedirectURL builds the same target as a URL instead.
		/// </summary>
		public static void Redirect(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams)
		{
			control.Redirect(typeof(Ixleria.Torlafen.Activities.Web.EditTask), contextParams);
		}

		public static string GetRedirectURL(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams)
		{
			return control.GetRedirectURL(typeof(Ixleria.Torlafen.Activities.Web.EditTask), contextParams);
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Editable is cleared before base.OnPreRender. Child controls pre-render after their
			// parent, so EditTask1 already sees the flag by then.
			if (HeadQuarter!=null && ((IBasicContact)HeadQuarter).IsDeleted)
				EditTask1.Editable=false;
			base.OnPreRender (e);
		}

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
