/*
 * Exposes business opportunity operations as ASP.NET web methods that turn string and primitive
 * arguments into activities-layer types and forward them to BusinessOpportunityServices.
 * CreateBusinessOpportunity and UpdateBusinessOpportunity take whole records, parse GUIDs and the
 * optional launch date, and handle the single contact person after the record is stored. The Save
 * methods each parse one text value and pass it to a matching Change call, returning its bool.
 * Every web method records any exception with TraceFunctions.AddExceptionToTrace and rethrows it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using Customization;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Contacts.DataLayer;
using ASPNetPortal;
using Ixleria.Torlafen.Activities.Shared;
using System.Globalization;

namespace WebService
{
	/// <summary>
	/// Summary description for BussinessOpportunity.
	/// </summary>
	public class BusinessOpportunity : System.Web.Services.WebService
	{
		public BusinessOpportunity()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code

		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		#region WebMethods

		/// <summary>
		/// Works in three stages: the external id, launch date and customer id are parsed, then the
		/// entity is built and stored, and only then is the contact person linked. Because
		/// ContactPersonId is parsed after the store call, a malformed value raises
		/// ArgumentException with the new opportunity already saved. When ContactPersonIdSet or
		/// ExpectedLaunchDateSet is false, the matching argument is ignored.
		/// </summary>
		[System.Web.Services.WebMethod()]
		public void CreateBusinessOpportunity(string Name, string Description, string CustomerId,
			string ContactPersonId, bool ContactPersonIdSet, int GoalId, int PhaseId, double ExpectedReceipts,
			decimal ExpectedCosts, 
			DateTime ExpectedContractDate, DateTime ExpectedLaunchDate, bool ExpectedLaunchDateSet,
			byte SuccessProbability, int Quality, int AccountManagerId, int ProductId, int AreaId, int SourceId, string ExternalId)
		{
			try
			{
				
				Guid externalId = Guid.Empty;
                try
                {
                    // new Guid(string) throws on null or malformed input; the error is rethrown as
                    // ArgumentException naming ExternalId, with the parse error as InnerException.
                    externalId = new Guid(ExternalId);
                }
                catch(Exception ex)
				{
					throw new ArgumentException("Invalid argument", "ExternalId", ex);
				}

				NullableDateTime nullableExpectedLaunchDate;
				// With the flag false the record gets NullableDateTime.Null whatever
				// ExpectedLaunchDate holds.
				if (ExpectedLaunchDateSet)
				{
					try
					{
						nullableExpectedLaunchDate= new NullableDateTime(ExpectedLaunchDate);
					}
					catch(Exception ex)
					{
						throw new ArgumentException("Invalid argument", "ExpectedLaunchDate", ex);
					}
				}
				else
				{
					nullableExpectedLaunchDate=NullableDateTime.Null;
				}

				//Get CustomerId
                Guid customerId = Guid.Empty;

				try
				{
					customerId = new Guid(CustomerId);
				}
				catch(Exception ex)
				{
					throw new ArgumentException("Invalid argument", "CustomerId", ex);
				}

				//Create BusinessOpportunity
				IBusinessOpportunity createdBusinessOpportunity;
				try
				{
					// The double ExpectedReceipts is cast to decimal here, so NaN, infinity or a
					// value beyond the decimal range throws OverflowException and lands in the
					// catch below.
					createdBusinessOpportunity = new Ixleria.Torlafen.Activities.Entities.BusinessOpportunity(Name, Description,
						customerId,
						GoalId, PhaseId, (decimal)ExpectedReceipts, ExpectedCosts,
						ExpectedContractDate,nullableExpectedLaunchDate,
						SuccessProbability, Quality, AccountManagerId,
                        AreaId, ProductId, SourceId, externalId);

					createdBusinessOpportunity = BusinessOpportunityServices.CreateBusinessOpportunity(createdBusinessOpportunity);
				}
				catch(Exception ex)
				{
					// Unlike the earlier checks this ArgumentException names no parameter; whether
					// the entity constructor or the service failed is only visible in
					// InnerException.
					throw new ArgumentException("Invalid argument", ex);
				}
				
				//Add contact person if set
				if (ContactPersonIdSet)
				{
                    Guid contactId = Guid.Empty;
                    try
                    {
                        contactId = new Guid(ContactPersonId);
                    }
                    catch (Exception ex)
                    {
                        throw new ArgumentException("Invalid argument", "ContactPersonId", ex);
                    }
                    BusinessOpportunityServices.AddContactPersonToBusinessOpportunity(createdBusinessOpportunity.PrimaryKey, contactId);
				}
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Loads the opportunity through its external GUID, overwrites every scalar field sent (the
		/// customer is not among them), saves, and then reconciles the contact person. A malformed
		/// ContactPersonId is detected only after the save.
		/// </summary>
		[System.Web.Services.WebMethod()]
		public void UpdateBusinessOpportunity(string ExternalId, string Name, string Description,
			 string ContactPersonId, bool ContactPersonIdSet, int GoalId, int PhaseId, decimal ExpectedReceipts, decimal ExpectedCosts,
			DateTime ExpectedContractDate, DateTime ExpectedLaunchDate, bool ExpectedLaunchDateSet,
			byte SuccessProbability, int Quality, int AccountManagerId, int ProductId, int AreaId, int SourceId)
		{
			try
			{
				Guid externalId = Guid.Empty;
				try
				{
					externalId = new Guid(ExternalId);
				}
				catch(Exception ex)
				{
					throw new ArgumentException("Invalid argument", "ExternalId", ex);
				}

				NullableDateTime nullableExpectedLaunchDate;
				if (ExpectedLaunchDateSet)
				{
					try
					{
						nullableExpectedLaunchDate= new NullableDateTime(ExpectedLaunchDate);
					}
					catch(Exception ex)
					{
						throw new ArgumentException("Invalid argument", "ExpectedLaunchDate", ex);
					}
				}
				else
				{
					nullableExpectedLaunchDate=NullableDateTime.Null;
				}

				//Get BusinessOpportunity
				int businessOpportunityKey =
					BusinessOpportunityServices.GetBusinessOpportunityPrimaryKeyByExternalId(
						externalId);
				// The external id is mapped to the internal primary key, and the loaded record's
				// PrimaryKey is what the contact calls below use.
				IBusinessOpportunity businessOpportunity = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(businessOpportunityKey);

				//Update Business Opportunity 
				businessOpportunity.Name = Name;
				businessOpportunity.Description = Description;
				businessOpportunity.GoalId = GoalId;
				businessOpportunity.PhaseId= PhaseId;
				businessOpportunity.ExpectedReceipts = ExpectedReceipts;
				businessOpportunity.ExpectedCosts = ExpectedCosts;
				businessOpportunity.ExpectedContractDate = ExpectedContractDate;
				// Written even when unset, so ExpectedLaunchDateSet false clears a stored launch
				// date.
				businessOpportunity.ExpectedLaunchDate = nullableExpectedLaunchDate;
				businessOpportunity.SuccessProbability = SuccessProbability;
				businessOpportunity.Quality = Quality;
				businessOpportunity.AccountManagerId = AccountManagerId;
				businessOpportunity.AreaId = AreaId;
				businessOpportunity.ProductId = ProductId;
				businessOpportunity.SourceId = SourceId;

				businessOpportunity = BusinessOpportunityServices.UpDateBusinessOpportunity(businessOpportunity);
				//Update contact person
				if (ContactPersonIdSet)
				{
					Guid newCustomerContactPersonId;
					try
					{
						newCustomerContactPersonId = new Guid(ContactPersonId);
					}
					catch(Exception ex)
					{
						throw new ArgumentException("Invalid argument", "ContactPersonId", ex);
					}


					// Keeps at most one contact: with stored A and requested B, A is removed, the
					// local id is set to Null and the block below adds B; with requested A equal
					// to stored A, nothing is removed or added.
					if (!businessOpportunity.ContactPersonId.IsNull)
					{
						if (newCustomerContactPersonId!=businessOpportunity.ContactPersonId.ToGuid())
						{
							//Removing of old contact perso
							BusinessOpportunityServices.RemoveContactPersonFromBusinessOpportunity(
								businessOpportunity.PrimaryKey, businessOpportunity.ContactPersonId.ToGuid());
							// Clearing the local id is what lets the add block run after a
							// replacement.
							businessOpportunity.ContactPersonId=NullableGuid.Null;
						}
					}

					//Add contact person.
					if (businessOpportunity.ContactPersonId.IsNull)
					{
						BusinessOpportunityServices.AddContactPersonToBusinessOpportunity(businessOpportunity.PrimaryKey, 
							newCustomerContactPersonId);
					}
				}
				else
				{
					//Remove existing customter contact person
					if (!businessOpportunity.ContactPersonId.IsNull)
					{
						// With the flag false any stored contact person is unlinked.
						BusinessOpportunityServices.RemoveContactPersonFromBusinessOpportunity(
							businessOpportunity.PrimaryKey, businessOpportunity.ContactPersonId.ToGuid());
					}
				}
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}
		/// <summary>
		/// The new phase comes from value, not text; non-numeric id or value throws
		/// FormatException.
		/// </summary>
		[System.Web.Services.WebMethod()]
        public bool SaveInternalPhase(string id, string value, string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				value=HttpUtility.UrlDecode(value);

				int objectId=Convert.ToInt32(id);
				int intval=Convert.ToInt32(value);
				
				return BusinessOpportunityServices.ChangeInternalPhase(objectId,intval);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
		public bool SaveExpectedReceipts(string id, string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				int objectId=Convert.ToInt32(id);
				// Convert.ToDecimal uses the server's current culture, so "1,5" parses as 1.5 only
				// where the comma is the decimal separator.
				decimal val=Convert.ToDecimal(text);

				return BusinessOpportunityServices.ChangeExpectedReceipts(objectId, val);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

        [System.Web.Services.WebMethod()]
	    public bool SaveExpectedCosts(string id, string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				// Empty text after decoding becomes "-1", so ChangeExpectedCosts receives -1
				// instead of a conversion error.
				if (ASPNetPortal.Functions.IsEmptyString(text)) text="-1";

				int objectId=Convert.ToInt32(id);
				decimal val=Convert.ToDecimal(text);

				return BusinessOpportunityServices.ChangeExpectedCosts(objectId, val);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
        public bool SaveExpectedContractDate(string id, string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				int objectId=Convert.ToInt32(id);

				CultureInfo czechProvider = new CultureInfo("cs-CZ"); 
				System.Globalization.DateTimeFormatInfo czechFormatInfo = czechProvider.DateTimeFormat;
				
				// "d.M.yyyy" accepts a one- or two-digit day and month and a four-digit year
				// separated by dots; any other shape throws FormatException, so this method cannot
				// clear the contract date.
				DateTime dateTime=DateTime.ParseExact(text, "d.M.yyyy", czechFormatInfo);


				return BusinessOpportunityServices.ChangeExpectedContractDate(objectId, dateTime);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
        public bool SaveExpectedLaunchDate(string id, string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				int objectId=Convert.ToInt32(id);

				CultureInfo czechProvider = new CultureInfo("cs-CZ"); 
				System.Globalization.DateTimeFormatInfo czechFormatInfo = czechProvider.DateTimeFormat;

				// Unlike the contract date, a parse failure is swallowed here and the value stays
				// Null, so empty or malformed text clears the launch date.
				NullableDateTime dateTime=NullableDateTime.Null;
				try
				{
					dateTime=new NullableDateTime(DateTime.ParseExact(text, "d.M.yyyy", czechFormatInfo));
				}
				catch
				{
				}
				return BusinessOpportunityServices.ChangeExpectedLaunchDate(objectId, dateTime);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
        public bool SaveBackPayInPercent(string id, string val)
		{
			try
			{
				// No URL decoding here, and Int32.Parse throws ArgumentNullException on null where
				// Convert.ToInt32 would give 0.
				int statusview=Int32.Parse(val);
				int objectId=Convert.ToInt32(id);
				return BusinessOpportunityServices.ChangeBackPayInPercent(objectId, statusview);
            }
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
		public bool SaveSuccessProbability(string id, string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				int objectId=Convert.ToInt32(id);
                // Convert.ToByte accepts only 0 to 255; anything outside throws OverflowException
                // before the service is called.
                byte val = Convert.ToByte(text);

				return BusinessOpportunityServices.ChangeSuccessProbability(objectId, val);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}


		#endregion
	}
}
