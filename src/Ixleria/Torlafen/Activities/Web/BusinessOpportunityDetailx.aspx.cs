/*
 * Hosts BusinessOpportunityDetail as a page and resolves, from the Id request value, the
 * opportunity, its customer's headquarters and its person for the base web form. Page_Load passes
 * the required query id to the detail control. OnPreRender makes that control read-only when the
 * headquarters is marked deleted. The headquarters is cached in a field after its first successful
 * lookup, while BusinessOpportunity and Person query the services on every access. The static
 * helpers build redirects and URLs through the portal.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

using ASPNetPortal;

using Ixleria.Torlafen.Activities.Web;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Entities;

using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;

namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	/// Detail of Business Opportunity
	/// </summary>
	public class BusinessOpportunityDetailx : ActivityBaseWebForm
	{
		#region Web control
		protected BusinessOpportunityDetail BODetail;
		#endregion
		#region binding properties
		/// <summary>
		/// Prefixing "0" makes a missing value parse as 0, which yields null; for example, Id=15
		/// becomes "015" and parses to 15. A non-numeric value throws from int.Parse, and every
		/// access repeats the lookup.
		/// </summary>
		public override IBusinessOpportunity BusinessOpportunity
		{
			get
			{
				int boId = int.Parse("0" +HttpContext.Current.Request["Id"]);
				if (boId>0) 
				{
					return BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(boId);
				}
				else return null;
			}
		}
		private IBasicHeadQuarters headQuarter = null;
		/// <summary>
		/// Binding onto actual Company
		/// </summary>
		public override IBasicHeadQuarters HeadQuarter
		{
			// When the customer is itself a headquarters it is used directly; otherwise the
			// contact's primary headquarters is looked up. A null result is not cached, so later
			// reads try again.
			get
			{
				if(headQuarter !=null) return headQuarter;
				
				System.Guid customerId= System.Guid.Empty;
				int boId = int.Parse("0" +HttpContext.Current.Request["Id"]);
				if (boId>0)
				{
					IBusinessOpportunity bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(boId);
					customerId = bo.CustomerId;
				}

				if (customerId != System.Guid.Empty)
				{
					IBasicContact contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(customerId);
					headQuarter = contact as IBasicHeadQuarters;
					if(headQuarter==null)
						if(contact!=null && contact.Id_PrimaryHQ!=Ixleria.Torlafen.Contacts.Support.NullableGuid.Null) 
							headQuarter= Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey( (Guid)contact.Id_PrimaryHQ )as IBasicHeadQuarters;
					return headQuarter;
				}
                else
                    return null;
			}
		}
		/// <summary>
		/// Binding onto actual person
		/// </summary>
		public override IBasicPerson Person
		{
			// An explicit contact person takes precedence. Only when there is none, and the
			// customer type is a person, is the customer returned. Each BusinessOpportunity access
			// repeats its service lookup, up to four times on the person-customer path.
			get
			{
				if (BusinessOpportunity!=null)
				{
					Shared.NullableGuid contactPersonId = BusinessOpportunity.ContactPersonId;
					if (!contactPersonId.IsNull)
					{
						IBasicContact bContact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey((Guid)contactPersonId);
						return bContact as IBasicPerson;
					}
					if (BusinessOpportunity.CustomerType == (int)BusinessOpportunityCustomerType.CD_PRSN) // person is a customer
					{
						IBasicContact bContact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(BusinessOpportunity.CustomerId);
						return bContact as IBasicPerson;
					}
				}
				return null;
			}
		}
		#endregion
		#region web form events
		private void Page_Load(object sender, System.EventArgs e)
		{
			BODetail.BusinessOpportunityId = GetIdFromQueryString();
		}

		/// <summary>
		/// Editable is set before base.OnPreRender and before the child detail control's own
		/// OnPreRender, which then applies it to its edit button and activities list.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			#region When is Headquarter deleted we can't modify BO Detail
			IBasicHeadQuarters hq = HeadQuarter;
			if(hq!=null && hq.IsDeleted)
				BODetail.Editable = false;
			#endregion
			base.OnPreRender(e);
		}
		#endregion

		#region helper method
		/// <summary>
		/// A missing id raises IncorrectParameterException; an id that is present but not a number
		/// raises ActivityGeneralException with a localized message.
		/// </summary>
		private int GetIdFromQueryString()
		{
			if (Request.QueryString["id"]==null) throw new TALTERIA.CRM.Core.Exceptions.Activities.IncorrectParameterException("id");
			try
			{
				return Convert.ToInt32(Request.QueryString["id"].ToString());
			}
			catch
			{
				throw new TALTERIA.CRM.Core.Exceptions.Activities.ActivityGeneralException(_["BO_ShowBODetail_GeneralException"]);
			}
		}
		#endregion
		#region static methods
		/// <summary>
		/// Redirect to this webForm
		/// </summary>
		/// <param name="idBussinessOpurtunity"></param>
		public static void Redirect(int idBussinessOpurtunity)
		{
			Portal.Redirect(typeof(BusinessOpportunityDetail), "Id", idBussinessOpurtunity.ToString());
		}
		/// <summary>
		/// Redirect to this webForm
		/// </summary>
		/// <param name="control"></param>
		/// <param name="contextParams"></param>
		public static void Redirect(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams)
		{
			control.Redirect(typeof(BusinessOpportunityDetail),contextParams);
		}
		/// <summary>
		/// Get url of this webForm
		/// </summary>
		/// <param name="idBussinessOpurtunity"></param>
		/// <returns></returns>
		public static string GetRedirectURL(int idBussinessOpurtunity)
		{
			return Portal.GetRedirectURL(typeof(BusinessOpportunityDetail), "Id", idBussinessOpurtunity.ToString());
		}

		/// <summary>
		/// Get url of this webForm
		/// </summary>
		/// <param name="control"></param>
		/// <param name="contextParams"></param>
		/// <returns></returns>
		public static string GetRedirectURL(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams)
		{
			return control.GetRedirectURL(typeof(BusinessOpportunityDetail), contextParams );			
		}		
		#endregion
		#region style
		/// <summary>
		/// Get color of this WebForm
		/// </summary>
		/// <returns>Black or BO colors</returns>
		protected internal override string GetStyleModifier()
		{
			return PortalFunctions.ReturnPageColorStyle(PortalEnumerationTypes.ColorStyles.BusinessOpportunity);
		}
		#endregion
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent gives the page its fixed ID and attaches Page_Load before the base
		/// initialization runs.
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ID = "BusinessOpportunityDetailx";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
