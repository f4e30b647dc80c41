/*
 * Represents a product licence: its product type, expiry, holder, and the subsystems it unlocks
 * with their named-user counts. Instances are built from a database row plus its subsystem rows,
 * or through a constructor taking a provider and a key, and one static CurrentLicence is shared
 * with the rest of the application. Static members read deployment settings from appSettings and
 * the executing assembly's version, and cache most results on first read. Static tables list every
 * subsystem and the standard bundle for each product type, and a static DataTable caches
 * per-subsystem user counts until FlushCache clears it.
 */
using System;
using System.Data;
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Configuration;
using System.Web;
using log4net;
using Interfaces.Logging;
using languageSupport;
using Lookup;

namespace Core.Licensing
{
	/// <summary>
	/// Licence licence manager
	/// </summary>
	public partial class License : System.ComponentModel.License
	{
		# region Enums

		/// <summary>
		/// Drives the IsCRM* checks and the name, logo and full-name switches. The row constructor
		/// uses Enum.Parse without ignoring case, so the stored ProductType text must match a
		/// member name exactly, or construction throws.
		/// </summary>
		public enum ProductTypes
		{
			CRMS3,
			CRMS3Start,
			CRMS3StartRegistered,
			CRM_NET,
			CRM_PremiumPack,
			CRM_Automotive,
			CRM_Pharma,
			CRM_CallCentre
		}

		/// <summary>
		/// Produced from the Customization setting by lowercase comparison. A missing or unknown
		/// value maps to CZ, which also picks the currency in Currency.
		/// </summary>
		public enum EnumCustomization
		{
			CZ,
			SK,
			US,
			EU,
            UK
		}

	    /// <summary>
	    /// Entries of the CustomizationLevel2 list. Nothing is added only when the setting is
	    /// missing or empty, never alongside other members.
	    /// </summary>
	    public enum EnumCustomizationLevel2 {
	        Nothing,
			TALTERIA,
			ValvoTec,
			Prima,
            Quanonia,
            WelriMex,
            Roofs,
            LorlaTo
		}

		/// <summary>
		/// Filled by name from the Version column in the row constructor, which throws on text that
		/// matches no member.
		/// </summary>
		public enum Versions
		{
			Ver_43_AndOlder,
			Ver_44_And_45,
			Ver_46_AndLater
		}

		#region Names of all subssytems
		/// <summary>
		/// The member names, through ToString, are the subsystem ids held by Subsystem objects and
		/// compared in IsSubsystemAllowed. Renaming a member therefore changes the id it matches in
		/// stored licences.
		/// </summary>
		public enum Subsystems
		{
			portal,
			contacts,
			documents,
			activities,
			customization,
			campaigns,
			moneys3,
			callcentrum,
			sep,
			abra,
			omega,
			offers,
			outlook,
			chat,
			store,
			workflow,
			service,
			automotive,
			pharma
		}


		/// <summary>
		/// Id set behind AllSubsystemsOld. Names shared with Subsystems, such as portal or store,
		/// give identical strings, so both sets produce the same ids for them.
		/// </summary>
		public enum SubsystemsOld
		{
			portal,
			contacts,
			documents,
			activities,
			changemanagement,
			customization,
			bugtracking,
			invoicing,
			synchronization,
			projects,
			store,
			campaigns,
			templates,
			invoicing1,
			pricelist,
			workflow,
			service,
			automotive,
			pharma

		}
		#endregion 

        #endregion

        #region Properties

        /// <summary>
        /// Takes the highest NamedUsers value among the allowed subsystems rather than a sum. For
        /// example, subsystems with 5 and 12 named users give 12. It returns 0 when none are
        /// allowed.
        /// </summary>
        public int MaxNumberOfUsers
		{
			get
			{
				int max = 0;
				foreach(Subsystem ss in AllowedSubSystems)
					if (ss.NamedUsers > max)
						max=ss.NamedUsers;
				return max;
			}
		}

		#endregion

		#region fields
		private string oSProductID = String.Empty;
		private string issuedBy = String.Empty;
		private string groupName=String.Empty;

		/// <summary>
		/// Backing field of CurrentLicence, shared by every caller in the process.
		/// </summary>
		private static License _CurrentLicence;
		private LicenseProvider owner;
		

		private string key;
		/// <summary>
		/// Static cache of per-subsystem user counts, filled lazily by CountUsersInSubsystem and
		/// cleared by FlushCache.
		/// </summary>
		private static DataTable subsystems;

		private DateTime expireDate;

		private string customer;
		private string customerName;
		private Guid idCustomer;

		private ProductTypes productType;

		/// <summary>
		/// Public RSA key in XML form, handed to CryptObject in the fallback branch of Decrypt.
		/// </summary>
		public static string TalteriaPublicKey="<RSAKeyValue><Modulus>9062UNZJTE8CrlYI4zMUTQxGi4qaakeHN5mbLJZwMK+t7zC532WHfCx3eZbzeFpTnyRHT/i2bz4JE5/frO9ONQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
		
		private int _IdLicense;
		private DateTime _CreatedDate;
		/// <summary>
		/// DateTime.MinValue means no maintenance date; the row constructor also stores it for a
		/// DBNull column.
		/// </summary>
		private DateTime _MaintenanceDate= DateTime.MinValue;
		private bool _OldLicense;
		private Versions _VersionOfCRM;

		/// <summary>
		/// Customization level 2 values read from the config file
		/// </summary>
		public static ArrayList _CustomizationLevel2 = null;
		#region remarked

		/// <summary>
		/// Catalogue of current subsystems. The first argument is the id from the Subsystems enum
		/// and the second is the display label.
		/// </summary>
		public static Subsystem[] AllSubsystems					= new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,					"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
																				  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
																				  , new Subsystem(License.Subsystems.moneys3.ToString(),				"Money S3")
																				  , new Subsystem(License.Subsystems.callcentrum.ToString(),			"CallCentrum")
																				  , new Subsystem(License.Subsystems.sep.ToString(),					"SEP")
																				  , new Subsystem(License.Subsystems.abra.ToString(),					"Abra")
																				  , new Subsystem(License.Subsystems.omega.ToString(),					"Omega")
																				  , new Subsystem(License.Subsystems.offers.ToString(),					"Nabídky")
																				  , new Subsystem(License.Subsystems.outlook.ToString(),				"Outlook")
																				  , new Subsystem(License.Subsystems.chat.ToString(),					"Chat")
																				  , new Subsystem(License.Subsystems.store.ToString(),					"Sklad")
																				  , new Subsystem(License.Subsystems.workflow.ToString(),				"Workflow")
																				  , new Subsystem(License.Subsystems.service.ToString(),				"Servis")
																				  , new Subsystem(License.Subsystems.automotive.ToString(),				"Automotive")
																				  , new Subsystem(License.Subsystems.pharma.ToString(),					"Pharma")
																				  };

		/// <summary>
		/// Catalogue of subsystems under the older id set, taken from SubsystemsOld.
		/// </summary>
		public static Subsystem[] AllSubsystemsOld				= new Subsystem[]{ new Subsystem(License.SubsystemsOld.portal.ToString(),			"Portál")
																						  , new Subsystem(License.SubsystemsOld.contacts.ToString(),			"Kontakty")
																						  , new Subsystem(License.SubsystemsOld.documents.ToString(),			"Dokumenty")
																						  , new Subsystem(License.SubsystemsOld.activities.ToString(),			"Aktivity")
																						  , new Subsystem(License.SubsystemsOld.changemanagement.ToString(),	"ChangeManagement")
																						  , new Subsystem(License.SubsystemsOld.customization.ToString(),		"Customizace")
																						  , new Subsystem(License.SubsystemsOld.bugtracking.ToString(),			"BugTracking")
																						  , new Subsystem(License.SubsystemsOld.invoicing.ToString(),			"Faktury")
																						  , new Subsystem(License.SubsystemsOld.synchronization.ToString(),	    "Synchronizace")
																						  , new Subsystem(License.SubsystemsOld.projects.ToString(),			"Projekty")
																						  , new Subsystem(License.SubsystemsOld.store.ToString(),				"Sklad")
																						  , new Subsystem(License.SubsystemsOld.campaigns.ToString(),			"Kampaně")
																						  , new Subsystem(License.SubsystemsOld.templates.ToString(),			"Šablony")
																						  , new Subsystem(License.SubsystemsOld.invoicing1.ToString(),			"Fakturace")
																						  , new Subsystem(License.SubsystemsOld.pricelist.ToString(),			"Ceník")
																						  , new Subsystem(License.SubsystemsOld.workflow.ToString(),			"WorkFlow")
																						  , new Subsystem(License.SubsystemsOld.service.ToString(),				"Servis")
																						  , new Subsystem(License.SubsystemsOld.automotive.ToString(),			"Automotive")
																					      , new Subsystem(License.SubsystemsOld.pharma.ToString(),				"Pharma")

																						  };


		/// <summary>
		/// Standard bundle for the CRMS3 product type: the six base modules plus moneys3.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMS3		= new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,					"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
																				  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
																				  , new Subsystem(License.Subsystems.moneys3.ToString(),				"Money S3")
																				  };

		/// <summary>
		/// Refers to the same array instance as AllSubsystemsOld, so changing an element through
		/// either field affects both.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMS3Old		= AllSubsystemsOld;

		public static Subsystem[] StandardModulesForCRMNet			= new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,					"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
                                                                                  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
                                                                                  };

        public static Subsystem[] StandardModulesForCRMPremiumPack  =  new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,				"Portál")
                                                                                  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
                                                                                  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
                                                                                  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
                                                                                  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
                                                                                  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
                                                                                  , new Subsystem(License.Subsystems.sep.ToString(),					"SEP")
                                                                                  , new Subsystem(License.Subsystems.callcentrum.ToString(),			"CallCentrum")
                                                                                  , new Subsystem(License.Subsystems.offers.ToString(),					"Nabídky")
                                                                                  };

		public static Subsystem[] StandardModulesForCRMStart		= new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,					"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
																				  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
																				  };

		public static Subsystem[] StandardModulesForCRMPharma           =  new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,				"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
																				  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
                                                                                  , new Subsystem(License.Subsystems.pharma.ToString(),                 "Pharma")
                                                                                  };

		/// <summary>
		/// The last entry takes its id from SubsystemsOld.automotive, which gives the same
		/// "automotive" string as Subsystems.automotive.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMAutomotive		= new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,					"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
																				  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
																				  , new Subsystem(License.SubsystemsOld.automotive.ToString() ,			"Automotive")
																				  };

		public static Subsystem[] StandardModulesForCRMCallCentre		= new Subsystem[]{ new Subsystem(License.Subsystems.portal.ToString() ,					"Portál")
																				  , new Subsystem(License.Subsystems.contacts.ToString()  ,				"Kontakty")
																				  , new Subsystem(License.Subsystems.documents.ToString() ,				"Dokumenty")
																				  , new Subsystem(License.Subsystems.activities.ToString(),				"Aktivity")
																				  , new Subsystem(License.Subsystems.customization.ToString(),			"Customizace")
																				  , new Subsystem(License.Subsystems.campaigns.ToString(),				"Kampaně")
																				  , new Subsystem(License.Subsystems.callcentrum.ToString() ,			"CallCentrum")
		                                                                          };

		/// <summary>
		/// Also refers to the AllSubsystemsOld instance rather than a copy.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMNetOld				= AllSubsystemsOld;
		#endregion

		/// <summary>
		/// Set by the row constructor or the AllowedSubSystems setter and read by every subsystem
		/// check, MaxNumberOfUsers and GetSubsystemIndex.
		/// </summary>
		private Subsystem[] allowedSubSystems;

        /// <summary>
        /// Cache for ApplicationVersion, filled on first read and never reset.
        /// </summary>
        private static string _ApplicationVersion = null;
        public static Version _Version = null;
        #endregion

		#region New Methods V39
		public int IdLicense
		{
			get {return _IdLicense;}
			set	{_IdLicense=value;}
		}

		public DateTime CreatedDate
		{
			get {return _CreatedDate;}
			set {_CreatedDate=value;}
		}

		public DateTime MaintenanceDate
		{
			get {return _MaintenanceDate;}
			set {_MaintenanceDate=value;}
		}

		public bool OldLicense
		{
			get {return _OldLicense;}
			set {_OldLicense=value;}
		}

		public Versions VersionOfCRM
		{
			get {return _VersionOfCRM;}
			set {_VersionOfCRM=value;}
		}
		#endregion

		#region New Static Methods
		/// <summary>
		/// Maps the Customization result to a currency label. Every branch returns, and the final
		/// else returns the same label as CZ.
		/// </summary>
		public static string Currency
		{
			get 
			{
				if(Customization==EnumCustomization.CZ)
					return "Kč";
				else
					if(Customization==EnumCustomization.SK)
                        return "Sk";
                    else
                        if (Customization == EnumCustomization.EU)
                          return "EUR";
                        else
                          if (Customization==EnumCustomization.US)
                             return "USD";
                          else
                            if (Customization == EnumCustomization.UK)
                              return "GBP";
                            else return "Kč";
			}
		}

		/// <summary>
		/// Reads the setting on every call, with no caching. The value is lowercased only when
		/// present. A null or unrecognised value falls through every comparison to CZ, so for
		/// example "UK" and "uk" both give UK.
		/// </summary>
		public static EnumCustomization Customization
		{
			get 
			{
				string configValue = ConfigurationSettings.AppSettings["Customization"];
				if (configValue!=null)
					configValue=configValue.ToLower();

				if (configValue=="cz")
					return EnumCustomization.CZ;
				else
					if (configValue=="sk")
						return EnumCustomization.SK;
                        else
                            if (configValue == "eu")
                                return EnumCustomization.EU;
                            else
                                if (configValue == "us")
                                    return EnumCustomization.US;
                            else
                              if (configValue == "uk")
                                return EnumCustomization.UK;
                              else        
							      return EnumCustomization.CZ;
			}
		}


		/// <summary>
		/// Builds the list once and returns the same ArrayList on later calls. The setting holds
		/// tokens separated by a bar, and each recognised token adds its member in the order
		/// written. A missing or empty setting yields a list holding only Nothing.
		/// </summary>
		public static ArrayList CustomizationLevel2
		{
			get 
			{
				if(_CustomizationLevel2 == null) {
					_CustomizationLevel2 = new ArrayList();
					string configValue = ConfigurationSettings.AppSettings["CustomizationLevel2"];

					// An empty setting counts as missing here. A non-empty setting whose tokens
					// are all unknown leaves the list empty rather than adding Nothing.
					if(configValue != null && configValue.Length > 0) {
											
						foreach(string customId in configValue.Split('|')) {

							// Tokens are compared in lowercase, and unknown tokens are skipped
							// silently. Surrounding spaces are not trimmed, so a token with a
							// leading space matches no case.
							switch(customId.ToLower()) {
								case "talteria":
									_CustomizationLevel2.Add(EnumCustomizationLevel2.TALTERIA);
									break;
								case "valvotec":
									_CustomizationLevel2.Add(EnumCustomizationLevel2.ValvoTec);
									break;
                                case "prima":
                                    _CustomizationLevel2.Add(EnumCustomizationLevel2.Prima);
                                    break;
                                case "quanonia":
                                    _CustomizationLevel2.Add(EnumCustomizationLevel2.Quanonia);
                                    break;
                                case "welrimex":
                                    _CustomizationLevel2.Add(EnumCustomizationLevel2.WelriMex);
                                    break;
                                case "roofs":
                                    _CustomizationLevel2.Add(EnumCustomizationLevel2.Roofs);
                                    break;
                                case "lorlato":
                                    _CustomizationLevel2.Add(EnumCustomizationLevel2.LorlaTo);
                                    break;
							}
						}	
					}
					else _CustomizationLevel2.Add(EnumCustomizationLevel2.Nothing);

				}

				return _CustomizationLevel2;
			}
		}

		
		/// <summary>
		/// Process-wide licence slot. It holds whatever was last assigned and stays null until
		/// something sets it.
		/// </summary>
		public static License CurrentLicence
		{
			get{return _CurrentLicence;}
			set{_CurrentLicence=value;}
		}

		/// <summary>
		/// When HttpContext.Current is available, an empty array writes a warning to the ASP.NET
		/// trace. The array is still returned as-is, so callers see zero subsystems instead of an
		/// error.
		/// </summary>
		public Subsystem[] AllowedSubSystems
		{
			get	
			{
					// Reads Length directly, so the array must have been assigned before this
					// getter runs.
					if (allowedSubSystems.Length==0)
					{
						HttpContext context = HttpContext.Current;
						if (context != null)
							context.Trace.Warn("No allowed subsystems found in LicenceKey");					
					}
				return allowedSubSystems;
			}

			set
			{
				allowedSubSystems=value;
			}
		}

		public string GroupName
		{
			get {return groupName;}			
		}

        public ProductTypes ProductType
		{
			get{return productType;}
			set{productType=value;}
		}

		public bool IsCRMS3
		{
			get{return ProductType == ProductTypes.CRMS3;}
		}

		public bool IsCRMS3Start
		{
			get{return ProductType == ProductTypes.CRMS3Start;}
		}

		public bool IsCRMS3StartRegistered
		{
			get{return ProductType == ProductTypes.CRMS3StartRegistered;}
		}

		/// <summary>
		/// True for any of the five CRM_* product types, so specialised editions also pass checks
		/// written for the plain CRM_NET edition.
		/// </summary>
		public bool IsCRM_NET
		{
			get{return (ProductType == ProductTypes.CRM_NET ||  ProductType == ProductTypes.CRM_PremiumPack || ProductType == ProductTypes.CRM_Automotive  || ProductType == ProductTypes.CRM_CallCentre || ProductType == ProductTypes.CRM_Pharma);}
		}

        public bool IsCRMPremiumPack 
        {
            get { return ProductType == ProductTypes.CRM_PremiumPack; }
        }

        public bool IsCRMAutomotive
		{
			get{return ProductType == ProductTypes.CRM_Automotive;}
		}

		public bool IsCRMPharma
		{
			get{return ProductType == ProductTypes.CRM_Pharma;}
		}

		public bool IsCRMCallCentre
		{
			get{return ProductType == ProductTypes.CRM_CallCentre;}
		}

		public DateTime ExpireDate
		{
			get{return expireDate;}
			set{expireDate=value;}
		}

		public string OSProductID
		{
			get{return oSProductID;}			
		}

		public string Customer 
		{
			get{return customer;}
			set{customer=value;}
		}

		public string CustomerName
		{
			get{return customerName;}
			set{customerName=value;}
		}

		public Guid IdCustomer 
		{
			get{return idCustomer;}
			set{idCustomer=value;}
		}

		public string IssuedBy
		{
			get{return issuedBy;}
			set{issuedBy=value;}			
		}

		private string _ApplicationName = null;
		/// <summary>
		/// Computed once per instance from ProductType and then cached. Changing ProductType after
		/// the first read does not update the name. A product type with no case leaves the field
		/// null, so the switch runs again on the next read.
		/// </summary>
		public string ApplicationName
		{
			get {
				if (_ApplicationName != null) return _ApplicationName;
				switch (ProductType)
				{

					case ProductTypes.CRMS3:
						_ApplicationName = "CRM S3";
						break;
					case ProductTypes.CRMS3Start:
						_ApplicationName = "Talteria CRM Start";
						break;
					case ProductTypes.CRMS3StartRegistered:
						_ApplicationName = "Talteria CRM Start";
						break;
					case  ProductTypes.CRM_NET:
						_ApplicationName = "Talteria CRM";
						break;
                    case ProductTypes.CRM_PremiumPack:
                        _ApplicationName = "Talteria CRM Premium Pack";
                        break;
                    case ProductTypes.CRM_Automotive:
						_ApplicationName = "Talteria CRM Automotive";
						break;
					case ProductTypes.CRM_Pharma:
						_ApplicationName = "Talteria CRM Pharma";
						break;
					case ProductTypes.CRM_CallCentre:
						_ApplicationName = "Talteria CRM Call Centre";
						break;
				}

				return _ApplicationName;			
			}
		}

		private string _ApplicationFullName = null;
		/// <summary>
		/// Combines ApplicationName with the two-part ApplicationVersion. The unregistered Start
		/// product also gets a translated notice on a new line, and the result is cached per
		/// instance like ApplicationName.
		/// </summary>
		public string ApplicationFullName
		{
			get {
				if (_ApplicationFullName != null) return _ApplicationFullName;
				switch (ProductType)
				{

					case ProductTypes.CRMS3Start:
						// The line break is an HTML tag, so this string is meant for pages that
						// render markup and shows up literally elsewhere.
						_ApplicationFullName = ApplicationName + " " + ApplicationVersion + " <br/>(" + Translate.Instance.GetTranslate("DEFAULT_LICENSE_NotRegisteredVersion") + ")";
						break;
					default:
						_ApplicationFullName = ApplicationName + " " + ApplicationVersion;
						break;
				}				

				return _ApplicationFullName;			
			}
		}

		private string _IconPath = null;
		/// <summary>
		/// Every branch assigns the same file name, so the result does not depend on ProductType,
		/// though the switch keeps a place for product-specific icons.
		/// </summary>
		public string IconPath
		{
			get 
			{
				if (_IconPath != null) return _IconPath;
				switch (ProductType)
				{

					case ProductTypes.CRMS3:			
					case ProductTypes.CRMS3Start:			
					case ProductTypes.CRMS3StartRegistered:			
						_IconPath = "TalteriaCrm.ico";
						break;
					default:
						_IconPath = "TalteriaCrm.ico";
						break;
				}

				return _IconPath;
			}
		}

		private string _LogoPathBig = null;
		/// <summary>
		/// Large logo file name per product type, cached per instance on first read. Both Start
		/// variants share one image.
		/// </summary>
		public string LogoPathBig
		{
			get 
			{
				if (_LogoPathBig != null) return _LogoPathBig;
				switch (ProductType)
				{

					case ProductTypes.CRMS3:			
						_LogoPathBig = "logoCRMS3_big.gif";
						break;
					case ProductTypes.CRMS3Start:			
						_LogoPathBig = "logoCRMStart_big.gif";
						break;
					case ProductTypes.CRMS3StartRegistered:			
						_LogoPathBig = "logoCRMStart_big.gif";
						break;
					case ProductTypes.CRM_NET:			
						_LogoPathBig = "logoCRM_big.gif";
						break;
                    case ProductTypes.CRM_PremiumPack:
                        _LogoPathBig = "logoCRMPremiumPack_big.gif";
                        break;
                    case ProductTypes.CRM_Automotive:			
						_LogoPathBig = "logoCRMAutomotive_big.gif";
						break;
					case ProductTypes.CRM_Pharma:			
						_LogoPathBig = "logoCRMPharma_big.gif";
						break;
					case ProductTypes.CRM_CallCentre:			
						_LogoPathBig = "logoCRMCallCentre_big.gif";
						break;
				}
				return _LogoPathBig;
			}
		}

		private string _LogoPath = null;
		/// <summary>
		/// Small logo counterpart of LogoPathBig, with the same per-instance caching and the same
		/// null result for an unmatched product type.
		/// </summary>
		public string LogoPath
		{
			get 
			{
				if (_LogoPath != null) return _LogoPath;

				switch (ProductType)
				{

					case ProductTypes.CRMS3:			
						_LogoPath = "logoCRMS3.gif";
						break;
					case ProductTypes.CRMS3Start:			
						_LogoPath= "logoCRMStart.gif";
						break;
					case ProductTypes.CRMS3StartRegistered:			
						_LogoPath="logoCRMStart.gif";
						break;							
					case ProductTypes.CRM_NET:			
						_LogoPath="logoCRM.gif";
						break;
                    case ProductTypes.CRM_PremiumPack:
                        _LogoPath = "logoCRMPremiumPack.gif";
                        break;
                    case ProductTypes.CRM_Automotive:			
						_LogoPath="logoCRMAutomotive.gif";
						break;
					case ProductTypes.CRM_Pharma:			
						_LogoPath="logoCRMPharma.gif";
						break;
					case ProductTypes.CRM_CallCentre:			
						_LogoPath="logoCRMCallCentre.gif";
						break;
				}
				return _LogoPath;
			}
		}

		/// <summary>
		/// Uses the assembly that contains this class and keeps only the major and minor parts
		/// joined by a dot. For example, version parts 1, 2, 3, 4 give "1.2". The string is cached
		/// statically after the first call.
		/// </summary>
		public static string ApplicationVersion
		{
            
			get 
			{
                if (_ApplicationVersion != null) return _ApplicationVersion;
				// get the executing assembly 
				Assembly assem = Assembly.GetExecutingAssembly() ;
            
				// return the the version value from the name for the assembly
				AssemblyName assemName = assem.GetName() ;
				Version ver = assemName.Version ;
				_ApplicationVersion = ver.Major.ToString() + "." + ver.Minor.ToString();
                return _ApplicationVersion;
			}
		}

        /// <summary>
        /// Unlike ApplicationVersion, this is not cached and returns all parts of the assembly
        /// version through Version.ToString.
        /// </summary>
        public static string ApplicationVersionFull
        {
            get
            {
                // get the executing assembly 
                Assembly assem = Assembly.GetExecutingAssembly();

                // return the the version value from the name for the assembly
                AssemblyName assemName = assem.GetName();
                Version ver = assemName.Version;
                string s = ver.ToString();
                return s;
            }
        }



        /// <summary>
        /// Caches the Version object of the executing assembly in the public static _Version field.
        /// Assigning that field from outside changes what later reads return.
        /// </summary>
        public static Version Version
        {
            get
            {
                if (_Version != null) return _Version;

                // get the executing assembly 
                Assembly assem = Assembly.GetExecutingAssembly();

                // return the the version value from the name for the assembly
                AssemblyName assemName = assem.GetName();
                _Version = assemName.Version;
                return _Version;
            }
        }

		#endregion

		#region New Methods

		/// <summary>
		/// Returns the key stored by SetKey or by the chained constructor, and stays null until one
		/// of them runs.
		/// </summary>
		public override string LicenseKey 
		{ 
			get{return key;}
		}

		public License()
		{
			
		}

		/// <summary>
		/// Fills every property from a licence row and builds one Subsystem per row of the
		/// subsystems collection. Malformed ids, booleans or enum text throw from the parse calls,
		/// leaving no usable object.
		/// </summary>
		public License(DataRow dr, DataRowCollection subsystems)
		{
			this.IdLicense = int.Parse(dr["id_License"].ToString());
			this.idCustomer = new Guid(dr["id_Contact"].ToString());		

			// DateTime format fix from Database
			try
			{
				// DateTime.Parse depends on the current culture. If it fails, the catch splits the
				// text on '-' and reads the parts as day, month and year in that order.
				this.ExpireDate = DateTime.Parse(dr["ExpireDate"].ToString());
			}
			catch
			{
				string[] dateparam = dr["ExpireDate"].ToString().Split(char.Parse("-"));
				int day = int.Parse(dateparam[0]);
				int month = int.Parse(dateparam[1]);
				int year = int.Parse(dateparam[2]);

				this.ExpireDate = new DateTime(year,month,day);
			}

			customer =dr["Customer"].ToString();
			customerName =dr["CustomerName"].ToString();
			issuedBy = dr["IssuedBy"].ToString();
			// Assigns the fields directly, so cached values such as ApplicationName are computed
			// later from this type.
			productType = (ProductTypes) Enum.Parse(typeof(ProductTypes), dr["ProductType"].ToString());
			this.OldLicense = bool.Parse(dr["OldLicense"].ToString());
			this.SetKey(dr["LicenseKey"].ToString());
			CreatedDate =DateTime.Parse(dr["CreatedDate"].ToString());
			VersionOfCRM = (Versions) Enum.Parse(typeof(Versions),dr["Version"].ToString());
			// A database null becomes DateTime.MinValue, the same marker the field starts with.
			if (dr["MaintenanceDate"]==System.DBNull.Value) MaintenanceDate = DateTime.MinValue;
			else MaintenanceDate = DateTime.Parse(dr["MaintenanceDate"].ToString());
			
			// The array is sized to the row count and filled in row order, so GetSubsystemIndex
			// positions follow the order of the rows.
			this.AllowedSubSystems = new Subsystem[subsystems.Count];
			for (int i=0; i < subsystems.Count; i++)
					this.AllowedSubSystems[i] = new Subsystem(subsystems[i]);

		}
		#endregion

		#region old from V41

		public void SetKey(string key)
		{
			this.key=key;
		}

		/// <summary>
		/// Delegates to a three-argument constructor, passing true as the last argument.
		/// </summary>
		public License(LicenseProvider owner,string key):this(owner,key,true)
		{					
		}

		#endregion

		#region CheckingLic

		/// <summary>
		/// Compares ids case-sensitively and skips null entries, returning true on the first match.
		/// </summary>
		private bool IsSubsystemAllowed(string subsystemID)
		{
			foreach( Subsystem subsystem in AllowedSubSystems)
			{
				if(subsystem!=null && subsystem.Id.Equals(subsystemID))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Converts the enum member to its name, so only subsystems whose Id equals that exact name
		/// count as allowed.
		/// </summary>
		public bool IsSubsystemAllowed(Subsystems ss)
		{
			bool result = IsSubsystemAllowed(ss.ToString());
			return result;
		}

		/// <summary>
		/// Returns the position of the first subsystem whose Id equals the argument. When none
		/// matches it falls back to 0, the same value a match at the first position returns.
		/// </summary>
		public int GetSubsystemIndex(string subsystemId)
		{
			for(int i=0;i<AllowedSubSystems.Length;i++)
			{
				if(AllowedSubSystems[i].Id==subsystemId)
				{
					return i;
				}
			}

			return 0;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Overrides the base disposal and does no work.
		/// </summary>
		public override void Dispose()
		{

		}

		#endregion

		#region Encryption

		/// <summary>
		/// First tries CryptObjectSimple. Only when that throws its NotCryptObjectSimpleExeption
		/// does it retry with CryptObject, built from the version key and TalteriaPublicKey. Other
		/// exceptions from either path reach the caller.
		/// </summary>
		internal static string Decrypt(string str)
		{
			
			ICryptObject cryptObject;

			try
			{
				cryptObject = new CryptObjectSimple();
				return cryptObject.Decrypt(str);			
			}
			catch (CryptObjectSimple.NotCryptObjectSimpleExeption)
			{
                            cryptObject = new CryptObject(VersionPrivateKey.Key, TalteriaPublicKey, true);
                            return cryptObject.Decrypt(str);
			}
		}
        
        /// <summary>
        /// Drops the cached count table, so the next CountUsersInSubsystem call queries the
        /// database again.
        /// </summary>
        public static void FlushCache() {
            subsystems = null;
        }
        /// <summary>
        /// Loads the count table when it is missing or empty, so an empty result is fetched again
        /// on every call. It then scans the rows for a matching SubsystemId and returns 0 when none
        /// matches.
        /// </summary>
        public static int CountUsersInSubsystem(string subsystemId) {
            if ((subsystems == null) || (subsystems.Rows.Count == 0)) subsystems = new LicenseDB().GetSubsystemsLicencesCount();
            foreach (DataRow dr in subsystems.Rows) {
                // Unboxes the UsersCount column directly, so it must hold an int; a value of
                // another numeric type throws InvalidCastException.
                if (dr["SubsystemId"].ToString() == subsystemId) return (int)dr["UsersCount"];
            }
            return 0;
        }

		#endregion
	}
}
