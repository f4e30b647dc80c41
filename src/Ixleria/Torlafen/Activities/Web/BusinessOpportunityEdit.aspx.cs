/*
 * Edit page for a single business opportunity: it loads the opportunity named by the Id request
 * value, derives the customer headquarters and the contact person from it, and passes the page's
 * context string to the embedded edit control on each load. BusinessOpportunity is cached in a
 * field for the lifetime of the page object. HeadQuarter and Person both depend on
 * BusinessOpportunity and query the contacts again on every read. The static helpers build
 * redirects and URLs that always target this page type.
 */
namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Web;
	using System.Collections;
	using System.Web.UI;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ASPNetPortal;
    using ASPNetPortal.Components.WebControls;
    using Ixleria.Torlafen.Activities;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Contacts.Support.Display;
	using Ixleria.Torlafen.Shared;
	using Ixleria.Core;
	using Ixleria.Torlafen.Shared.Resources;
	using Ixleria.Torlafen.Contacts.Services;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Support;
    using Talteria.CRM.Permission.ACL;
    using Talteria.CRM.Core.Licensing;
    using Ixleria.Torlafen.Activities.PublicEntities;
    
    
    /// <summary>
    /// Summary description for BusinessOpportunityEdit.
    /// </summary>
    public class BusinessOpportunityEdit : ActivityBaseWebForm 
	{		 
		/// <summary>
		/// Edit control declared in the markup; Page_Load sets its context string and its initial
		/// focus.
		/// </summary>
		protected BusinessOpportunityEditControl BOEdit;

		/// <summary>
		/// Cache for the BusinessOpportunity getter; it stays null when no valid id is given or the
		/// lookup returns null, so later reads query again.
		/// </summary>
		private IBusinessOpportunity bo = null;

		#region Properties

		/// <summary>
		///		Buisness opportunity.
		/// </summary>
		public override IBusinessOpportunity BusinessOpportunity
		{
			get
			{
				if(bo == null)
				{
					// Prefixing "0" turns a missing value into 0 instead of throwing: no Id gives
					// "0" → 0, and "12" gives "012" → 12. Non-digit text, or a negative such as
					// "-5" (which becomes "0-5"), makes int.Parse throw FormatException.
					int iId = int.Parse("0" + HttpContext.Current.Request["Id"]);
					// An id of zero, as from a missing Id, skips the lookup, and the getter
					// returns null.
					if (iId > 0)
					{
						IBusinessOpportunity o = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(iId);
						bo = o;						
					}
				}				
				return bo;
			}
		}

        /// <summary>
        /// Contact
        /// </summary>
		public override IBasicHeadQuarters HeadQuarter
		{
			get
			{
                Guid custId = Guid.Empty;

                if (BusinessOpportunity != null)
                    custId = BusinessOpportunity.CustomerId;

                // An opportunity without a customer, or no opportunity at all, gives no
                // headquarters.
                if(custId != Guid.Empty )
				{
                    IBasicContact customer = Contacts.GetBasicContactByPrimaryKey(custId);
					IBasicHeadQuarters i = customer as IBasicHeadQuarters;
                    // kontrola jestli nenalezen nadrizeny objekt, pokud ano, pouzije se uplne nadrizeny
                    if (i == null && customer != null && customer.Id_PrimaryHQ != NullableGuid.Null)
                        i = Contacts.GetBasicContactByPrimaryKey((Guid)customer.Id_PrimaryHQ) as IBasicHeadQuarters;
					// Null when the customer is missing, is not a headquarters and has no primary
					// headquarters, or when that primary contact is not a headquarters either.
					return i;
				}
				else
					return null;
			}
		}

        /// <summary>
        /// Contact person of the opportunity: the explicit ContactPersonId when set, otherwise the
        /// customer itself when the customer type is a person, and null in every other case.
        /// </summary>
        public override IBasicPerson Person
        {
            get
            {
                if (BusinessOpportunity != null)
                {
                    Ixleria.Torlafen.Activities.Shared.NullableGuid id = BusinessOpportunity.ContactPersonId;
                    if (!id.IsNull)
                    {
                        IBasicContact c = Contacts.GetBasicContactByPrimaryKey((Guid)id);
                        // The as cast returns null when the stored contact is not a person.
                        return c as IBasicPerson;
                    }
                    else if (BusinessOpportunity.CustomerType == (Int32)BusinessOpportunityCustomerType.CD_PRSN)
                    {
                        IBasicContact c = Contacts.GetBasicContactByPrimaryKey(BusinessOpportunity.CustomerId);
                        return c as IBasicPerson;
                    }
                }
                return null;
            }
        }
        
        #endregion

        #region handlers

        private void Page_Load(object sender, System.EventArgs e)
		{
            // Assigned on every request, postbacks included.
            BOEdit.GetContextString = GetContextString();
            if (!IsPostBack)
            {			
                // Focus is set only on the first request, so postbacks do not move focus back to
                // the first field.
                BOEdit.SetFocusToFirst();				
            }
        }

        #endregion

        #region redirects
        /// <summary>
		///		Redirects.
		/// </summary>
		public static void Redirect(PortalModuleControl control, Hashtable contextParams)
		{            
			// The target is typeof(BusinessOpportunityEdit) even when a subclass such as
			// BusinessOpportunityCreate is involved, because this static method always names this
			// type.
			control.Redirect(typeof(BusinessOpportunityEdit), contextParams);
        }

		public static string GetRedirectURL(PortalModuleControl control, Hashtable contextParams)
		{            
			return control.GetRedirectURL(typeof(BusinessOpportunityEdit), contextParams);                       
        }
		#endregion

		protected internal override string GetStyleModifier()
		{
			// Pages of this type use the list-view colour style.
			return PortalFunctions.ReturnPageColorStyle(ASPNetPortal.PortalEnumerationTypes.ColorStyles.ListView);
		}

		#region Web Form Designer generated cod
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
