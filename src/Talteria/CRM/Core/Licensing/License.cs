/*
 * Models a CRM product licence, built either by decrypting and parsing an XML licence key or from
 * a database row. It exposes which subsystems the licence enables and how many named users each
 * allows. The key constructor calls Decrypt and reads expiry, maintenance date, customer and
 * product type from the XML. It then writes user counts into the shared AllSubsystems entries and
 * gathers those with users into AllowedSubSystems, which IsSubsystemAllowed, GetSubsystemIndex and
 * MaxNumberOfUsers read. Static members hold process-wide state: the current licence,
 * config-driven customization settings, assembly version strings and a cached per-subsystem
 * user-count table that FlushCache clears.
 */
namespace Talteria.CRM.Core.Licensing
{
	using System;
	using System.Xml;
	using System.Data;
	using System.ComponentModel;
	using System.Security.Cryptography;
	using System.Collections;
	using System.Reflection;
	using System.Globalization;
	using System.Web;
	using Talteria.CRM.Core.Entities;
	using Talteria.CRM.Core.Services;
	using Talteria.CRM.Core.Localization;

	/// <summary>
	/// Extends the framework licence type; the raw key passed to a constructor or SetKey is what
	/// LicenseKey returns, alongside the fields parsed from it or read from a row.
	/// </summary>
	public class License : System.ComponentModel.License
	{
		//vlastni zpusob sifrovani klice
		public const string VersionPrivateKey = "<RSAKeyValue><!-- VERSION_PRIVATE_KEY_PLACEHOLDER --></RSAKeyValue>";

		/// <summary>
		/// Single process-wide licence slot behind CurrentLicence; nothing here fills it, so
		/// callers must assign it before reading.
		/// </summary>
		private static License _CurrentLicence;

		private LicenseProvider owner;
		private string key;
		private DateTime expireDate;
		private string customer;
		private string customerName;
		private Guid idCustomer;
		private ProductTypes productType;

		//subsystem licences
		private static DataTable subsystems = null;

		/// <summary>
		/// Enum.Parse matches these names exactly against the ProductType value in a key or row, so
		/// renaming a member breaks parsing of existing keys.
		/// </summary>
		public enum ProductTypes {CRMS3, CRMS3Start, CRMS3StartRegistered, CRM_NET, CRM_PremiumPack, CRM_Automotive, CRM_Pharma, CRM_CallCentre};
		/// <summary>
		/// The first block's names become subsystem ids through ToString and must match the Id
		/// attributes in licence keys.
		/// </summary>
		public enum Subsystems {portal, contacts, documents, activities, customization, campaigns, moneys3, callcentrum, sep, abra, omega, offers, outlook, chat, store, workflow, service, automotive, pharma, mapreports, accounting, stock,
			// names of later callers; IsSubsystemAllowed compares ids without case, CallCenter and Money by their ids
			CallCenter, CallCentrum, Money, MoneyS3, Abra, ABRA, SEP, Stock, WorkFlow, Service, Omega, Pharma, Automotive, PharmaResearches, FeedBackToPodnikaniCZ, FarmaMarketingTelemarketing, Kriticky_Zpusob_Obchodovani, Projects, PriceList};
		public enum SubsystemsOld {portal, contacts, documents, activities, changemanagement, customization, bugtracking, invoicing, synchronization, projects, store, campaigns, templates, invoicing1, pricelist, workflow, service, automotive, pharma, mapreports, accounting, stock};

		/// <summary>
		/// Paired with VersionPrivateKey only in the Decrypt fallback path.
		/// </summary>
		public static string TalteriaPublicKey = "<RSAKeyValue><Modulus>9062UNZJTE8CrlYI4zMUTQxGi4qaakeHN5mbLJZwMK+t7zC532WHfCx3eZbzeFpTnyRHT/i2bz4JE5/frO9ONQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

		/// <summary>
		/// Master list of subsystems a key can enable; the key constructor overwrites NamedUsers on
		/// these very instances, and the allowed array it builds points to them.
		/// </summary>
		public static Subsystem[] AllSubsystems = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
													  new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
													  new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
													  new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
													  new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
													  new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně"),
													  new Subsystem(License.Subsystems.moneys3.ToString(), "Money S3"),
													  new Subsystem(License.Subsystems.callcentrum.ToString(), "CallCentrum"),
													  new Subsystem(License.Subsystems.sep.ToString(), "SEP"),
													  new Subsystem(License.Subsystems.abra.ToString(), "Abra"),
													  new Subsystem(License.Subsystems.omega.ToString(), "Omega"),
													  new Subsystem(License.Subsystems.offers.ToString(), "Nabídky"),
													  new Subsystem(License.Subsystems.outlook.ToString(), "Outlook"),
													  new Subsystem(License.Subsystems.chat.ToString(), "Chat"),
													  new Subsystem(License.Subsystems.store.ToString(), "Sklad"),
													  new Subsystem(License.Subsystems.workflow.ToString(), "Workflow"),
													  new Subsystem(License.Subsystems.service.ToString(), "Servis"),
													  new Subsystem(License.Subsystems.automotive.ToString(), "Automotive"),
													  new Subsystem(License.Subsystems.pharma.ToString(), "Pharma"),
													  new Subsystem(License.Subsystems.mapreports.ToString(), "MapReports"),
													  new Subsystem(License.Subsystems.accounting.ToString(), "Účetnictví"),
													  new Subsystem(License.Subsystems.stock.ToString(), "Skladový systém")};


		/// <summary>
		/// The last entry uses Subsystems.stock rather than SubsystemsOld.stock, but both give the
		/// id "stock", so the ids still line up.
		/// </summary>
		public static Subsystem[] AllSubsystemsOld = {new Subsystem(License.SubsystemsOld.portal.ToString(), "Portál"),
														 new Subsystem(License.SubsystemsOld.contacts.ToString(), "Kontakty"),
														 new Subsystem(License.SubsystemsOld.documents.ToString(), "Dokumenty"),
														 new Subsystem(License.SubsystemsOld.activities.ToString(), "Aktivity"),
														 new Subsystem(License.SubsystemsOld.changemanagement.ToString(), "ChangeManagement"),
														 new Subsystem(License.SubsystemsOld.customization.ToString(), "Customizace"),
														 new Subsystem(License.SubsystemsOld.bugtracking.ToString(), "BugTracking"),
														 new Subsystem(License.SubsystemsOld.invoicing.ToString(), "Faktury"),
														 new Subsystem(License.SubsystemsOld.synchronization.ToString(), "Synchronizace"),
														 new Subsystem(License.SubsystemsOld.projects.ToString(), "Projekty"),
														 new Subsystem(License.SubsystemsOld.store.ToString(), "Sklad"),
														 new Subsystem(License.SubsystemsOld.campaigns.ToString(), "Kampaně"),
														 new Subsystem(License.SubsystemsOld.templates.ToString(), "Šablony"),
														 new Subsystem(License.SubsystemsOld.invoicing1.ToString(), "Fakturace"),
														 new Subsystem(License.SubsystemsOld.pricelist.ToString(), "Ceník"),
														 new Subsystem(License.SubsystemsOld.workflow.ToString(), "WorkFlow"),
														 new Subsystem(License.SubsystemsOld.service.ToString(), "Servis"),
														 new Subsystem(License.SubsystemsOld.automotive.ToString(), "Automotive"),
														 new Subsystem(License.SubsystemsOld.pharma.ToString(), "Pharma"),
														 new Subsystem(License.SubsystemsOld.mapreports.ToString(), "MapReports"),
														 new Subsystem(License.SubsystemsOld.accounting.ToString(), "Účetnictví"),
														 new Subsystem(License.Subsystems.stock.ToString(), "Skladový systém")};

		/// <summary>
		/// Same six core modules as CRM_NET plus moneys3.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMS3 
		= {	new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
			  new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
			  new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
			  new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
			  new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
			  new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně"),
			  new Subsystem(License.Subsystems.moneys3.ToString(), "Money S3")
		};

		/// <summary>
		/// Assigns the same array reference, not a copy, so changes to elements through this field
		/// also show through AllSubsystemsOld and StandardModulesForCRMNetOld.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMS3Old = AllSubsystemsOld;

		public static Subsystem[] StandardModulesForCRMNet = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
														 new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
														 new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
														 new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
														 new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
														 new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně")};

		/// <summary>
		/// Core six modules plus sep, callcentrum and offers.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMPremiumPack = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
																		 new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
																		 new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
																		 new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
																		 new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
																		 new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně"),
																		 new Subsystem(License.Subsystems.sep.ToString(), "SEP"),
																		 new Subsystem(License.Subsystems.callcentrum.ToString(), "CallCentrum"),
																		 new Subsystem(License.Subsystems.offers.ToString(), "Nabídky")};

		public static Subsystem[] StandardModulesForCRMStart = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
																  new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
																  new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
																  new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
																  new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
																  new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně")};


		public static Subsystem[] StandardModulesForCRMPharma = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
																	new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
																	new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
																	new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
																	new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
																	new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně"),
						                                            new Subsystem(License.Subsystems.pharma.ToString(), "Pharma")};


		public static Subsystem[] StandardModulesForCRMAutomotive = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
																		new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
																		new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
																		new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
																		new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
																		new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně"),
						                                                new Subsystem(License.SubsystemsOld.automotive.ToString(), "Automotive")};

		public static Subsystem[] StandardModulesForCRMCallCentre = {new Subsystem(License.Subsystems.portal.ToString(), "Portál"),
																		new Subsystem(License.Subsystems.contacts.ToString(), "Kontakty"),
																		new Subsystem(License.Subsystems.documents.ToString(), "Dokumenty"),
																		new Subsystem(License.Subsystems.activities.ToString(), "Aktivity"),
																		new Subsystem(License.Subsystems.customization.ToString(), "Customizace"),
																		new Subsystem(License.Subsystems.campaigns.ToString(), "Kampaně"),
																		new Subsystem(License.Subsystems.callcentrum.ToString(), "CallCentrum")};

		/// <summary>
		/// Another alias of the AllSubsystemsOld array, not a copy.
		/// </summary>
		public static Subsystem[] StandardModulesForCRMNetOld = AllSubsystemsOld;

		public int MaxNumberOfUsers
		{
			get
			{
				// Largest NamedUsers over the allowed subsystems, not their sum; for example
				// portal 5 and contacts 10 give 10, and an empty list gives 0.
				int max = 0;
				foreach (Subsystem ss in this.AllowedSubSystems)
					if (ss.NamedUsers > max)
						max = ss.NamedUsers;
				return max;
			}
		}

		private int _IdLicense;
		public int IdLicense
		{
			get {return _IdLicense;}
			set {this._IdLicense = value;}
		}

		private DateTime _CreatedDate;
		public DateTime CreatedDate
		{
			get {return _CreatedDate;}
			set {this._CreatedDate = value;}
		}

		private DateTime _MaintenanceDate = DateTime.MinValue;
		public DateTime MaintenanceDate
		{
			get {return this._MaintenanceDate;}
			set {this._MaintenanceDate = value;}
		}

		private bool _OldLicense;
		public bool OldLicense
		{
			get {return _OldLicense;}
			set {this._OldLicense = value;}
		}

		public enum Versions {Ver_43_AndOlder, Ver_44_And_45, Ver_46_AndLater, Ver_50_AndLater};
		private Versions _VersionOfCRM;
		public Versions VersionOfCRM
		{
			get {return _VersionOfCRM;}
			set {this._VersionOfCRM = value;}
		}

		public enum EnumCustomization {CZ, SK, US, EU, UK};
		/// <summary>
		/// Derived from Customization on each read; for example a config value "EU" maps to EUR.
		/// </summary>
		public static string Currency
		{
			get
			{
				if(Customization == License.EnumCustomization.CZ) //Kč; EUR; USD; GBP
					return "Kč";
				if(Customization == License.EnumCustomization.SK)
					return "Sk";
				if(Customization == License.EnumCustomization.EU)
					return "EUR";
				if(Customization == License.EnumCustomization.US)
					return "USD";
				if(Customization == License.EnumCustomization.UK)
					return "GBP";

				// Fallback if Customization returns a value none of the checks above cover.
				return "Kč";
			}
		}


		public static EnumCustomization Customization
		{
			get
			{
				// Re-read from app settings on every call; the value is lower-cased so "SK" and
				// "sk" both match, and a missing or unrecognised setting falls back to CZ.
				string cust = System.Configuration.ConfigurationSettings.AppSettings["Customization"];
				if (cust != null)
					cust = cust.ToLower();
				if (cust == "cz")
					return License.EnumCustomization.CZ;
				if (cust == "sk")
					return License.EnumCustomization.SK;
				if(cust == "eu")
					return License.EnumCustomization.EU;
				if(cust == "us")
					return License.EnumCustomization.US;
				if(cust == "uk")
					return License.EnumCustomization.UK;

				return License.EnumCustomization.CZ;
			}
		}

		public enum EnumCustomizationLevel2 {Nothing=0, TALTERIA=1, ValvoTec=2, Prima=3, Rustique=4, WelriMex=5, Roofs=6, LorlaTo=7, FENSARA=8, Galrivia=9,
			ALDEREN=10, ActivityContracts=11, Contracts=12, CyklyModelu=13, GarrivoSPSSBalik=14, OpportunityPrimaryGroupEnabled=15, SIS=16, SPSS=17, ZakazkyBO=18}; 

		//je to arraylist kvuli Translator.ReturnLocalizedNameOfCustomization, takze je mozno udelat CustomizationLevel2 kombinovany
		public static ArrayList _CustomizationLevel2;
		public static ArrayList CustomizationLevel2
		{
			get
			{				
				// Config is read once per process and the list is cached; a settings change is not
				// seen until the public field is set back to null.
				if (_CustomizationLevel2 != null)
					return _CustomizationLevel2;			
				
				_CustomizationLevel2 = new ArrayList();

				string cust = System.Configuration.ConfigurationSettings.AppSettings["CustomizationLevel2"];
				if (cust == null || cust.Length == 0)
				{
					// Only a missing or empty setting yields Nothing; a setting whose tokens are
					// all unrecognised yields an empty list.
					_CustomizationLevel2.Add(License.EnumCustomizationLevel2.Nothing);
				}
				else
				{
					string strVal = cust;
					string[] splits;
                	// Tokens are matched without regard to case and unknown ones are skipped; for
                	// example "Prima|zakazkybo|foo" gives Prima and ZakazkyBO.
                	splits = strVal.Split('|');
					foreach(string str in splits)
					{
						switch (str.ToLower())
						{
							case "talteria": 
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.TALTERIA);
								break;
							case "valvotec": 
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.ValvoTec);
								break;
							case "prima": 
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.Prima); 
								break;
							case "rustique": 
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.Rustique);
								break;
							case "welrimex": 
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.WelriMex);
								break;
							case "roofs":
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.Roofs);
								break;
							case "lorlato":
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.LorlaTo);
								break;
							case "fensara":
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.FENSARA);
								break;
							case "galrivia":
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.Galrivia);
								break;
							case "zakazkybo":
								_CustomizationLevel2.Add(License.EnumCustomizationLevel2.ZakazkyBO);
								break;
						}
					}
				}
				
				return _CustomizationLevel2;
			}
		}

		public static License CurrentLicence
		{
			get
			{
				return _CurrentLicence;
			}
			set
			{
				_CurrentLicence = value;
			}
		}

		private Subsystem[] allowedSubSystems;
		public Subsystem[] AllowedSubSystems
		{
			get
			{
				// An empty array is still returned, but inside a web request a trace warning is
				// written first so the empty case shows up in page traces.
				if (this.allowedSubSystems.Length == 0)
				{
					HttpContext ctx = HttpContext.Current;
					if (ctx != null)
						ctx.Trace.Warn("No allowed subsystems found in LicenceKey");
				}
				return allowedSubSystems;
			}
			set {this.allowedSubSystems = value;}
		}

		public string GroupName
		{
			get
			{
				return this.groupName;
			}
		}

		public ProductTypes ProductType
		{
			get {return this.productType;}
			set {this.productType = value;}
		}

		public bool IsCRMS3
		{
			get {return this.ProductType == ProductTypes.CRMS3;}
		}

		public bool IsCRMS3Start
		{
			get {return this.ProductType == ProductTypes.CRMS3Start;}
		}

		public bool IsCRMS3StartRegistered
		{
			get {return this.ProductType == ProductTypes.CRMS3StartRegistered;}
		}

		public bool IsCRM_NET
		{
			// True for the base .NET product and for all four editions built on it, so edition
			// checks should use the narrower properties below.
			get {return (this.ProductType == ProductTypes.CRM_NET || this.ProductType == ProductTypes.CRM_PremiumPack || this.ProductType == ProductTypes.CRM_Automotive || this.ProductType == ProductTypes.CRM_CallCentre || this.ProductType == ProductTypes.CRM_Pharma);}
		}

		public bool IsCRMPremiumPack
		{
			get {return this.ProductType == ProductTypes.CRM_PremiumPack;}
		}

		public bool IsCRMAutomotive
		{
			get {return this.ProductType == ProductTypes.CRM_Automotive;}
		}

		public bool IsCRMPharma
		{
			get {return this.ProductType == ProductTypes.CRM_Pharma;}
		}

		public bool IsCRMCallCentre
		{
			get {return this.ProductType == ProductTypes.CRM_CallCentre;}
		}

		public DateTime ExpireDate
		{
			get {return this.expireDate;}
			set {this.expireDate = value;}
		}

		public string DisplayExpireDate
		{
			get 
			{
				// For CRMS3 the shown date is the last created user's creation date plus 90 days,
				// in short date format; with no such date, an empty string is returned.
				if(this.IsCRMS3)
				{
					User lastUser = UserServices.GetLastCreatedUser();

					if(!lastUser.CreatedDate.IsNull)
					{
						DateTime toRet = lastUser.CreatedDate.GetDateTime.AddDays(90);
						return 	toRet.ToShortDateString();
					}
					else
						return string.Empty;
				}
				else
					return ExpireDate.ToShortDateString();
			}
		}

		private string oSProductID = string.Empty;
		public string OSProductID
		{
			get {return this.oSProductID;}
		}

		private string issuedBy = string.Empty;
		public string Customer
		{
			get {return this.customer;}
			set {this.customer = value;}
		}

		public string CustomerName
		{
			get {return this.customerName;}
			set {this.customerName = value;}
		}

		public Guid IdCustomer
		{
			get {return this.idCustomer;}
			set {this.idCustomer = value;}
		}

		public string IssuedBy
		{
			get {return this.issuedBy;}
			set {this.issuedBy = value;}
		}

		private string groupName = string.Empty;
		private string _ApplicationName = null;
		public string ApplicationName
		{
			get
			{
				// Each product string below is computed on first read and then cached per
				// instance, so changing ProductType afterwards does not change it.
				if (this._ApplicationName != null)
					return this._ApplicationName;
				
				switch (this.ProductType)
				{
					case ProductTypes.CRMS3:
						this._ApplicationName = "CRM S3";
						break;

					case ProductTypes.CRMS3Start:
						this._ApplicationName = "Talteria CRM Start";
						break;

					case ProductTypes.CRMS3StartRegistered:
						this._ApplicationName = "Talteria CRM Start";
						break;

					case ProductTypes.CRM_NET:
						this._ApplicationName = "Talteria CRM";
						break;

					case ProductTypes.CRM_PremiumPack:
						this._ApplicationName = "Talteria CRM Premium Pack";
						break;

					case ProductTypes.CRM_Automotive:
						this._ApplicationName = "Talteria CRM Automotive";
						break;

					case ProductTypes.CRM_Pharma:
						this._ApplicationName = "Talteria CRM Pharma";
						break;

					case ProductTypes.CRM_CallCentre:
						this._ApplicationName = "Talteria CRM Call Centre";
						break;

				}
				return this._ApplicationName;
			}
		}

		private string _ApplicationFullName = null;
		public string ApplicationFullName
		{
			get
			{
				if (this._ApplicationFullName != null)
					return this._ApplicationFullName;
				
				switch (this.ProductType)
				{
					case ProductTypes.CRMS3Start:
						// For the unregistered Start product, an HTML line break and a localized
						// not-registered note are appended, so the result is meant for HTML
						// output.
						this._ApplicationFullName = this.ApplicationName + " " + ApplicationVersion + " <br/>(" + Translator.ReturnLocString("DEFAULT_LICENSE_NotRegisteredVersion") + ")";
						break;
					default:
						this._ApplicationFullName = this.ApplicationName + " " + ApplicationVersion;
						break;
				}
				return this._ApplicationFullName;
			}
		}

		private string _IconPath = null;
		public string IconPath
		{
			get
			{
				if (this._IconPath != null)
					return this._IconPath;
				
				switch (this.ProductType)
				{
					case ProductTypes.CRMS3:
					case ProductTypes.CRMS3Start:
					case ProductTypes.CRMS3StartRegistered:
						this._IconPath = "TalteriaCrm.ico";
						break;
					default:
						this._IconPath = "TalteriaCrm.ico";
						break;
				}
				return this._IconPath;
			}
		}

		private string _LogoPathBig = null;
		public string LogoPathBig
		{
			get
			{
				if (this._LogoPathBig != null)
					return this._LogoPathBig;
				
				switch (this.ProductType)
				{
					case ProductTypes.CRMS3:
						this._LogoPathBig = "logoCRMS3_big.gif";
						break;
					case ProductTypes.CRMS3Start:
						this._LogoPathBig = "logoCRMStart_big.gif";
						break;
					case ProductTypes.CRMS3StartRegistered:
						this._LogoPathBig = "logoCRMStart_big.gif";
						break;
					case ProductTypes.CRM_NET:
						this._LogoPathBig = "logoCRM_big.gif";
						break;
					case ProductTypes.CRM_PremiumPack:
						this._LogoPathBig = "logoCRMPremiumPack_big.gif";
						break;
					case ProductTypes.CRM_Automotive:
						this._LogoPathBig = "logoCRMAutomotive_big.gif";
						break;
					case ProductTypes.CRM_Pharma:
						this._LogoPathBig = "logoCRMPharma_big.gif";
						break;
					case ProductTypes.CRM_CallCentre:
						this._LogoPathBig = "logoCRMCallCentre_big.gif";
						break;
				}
				return this._LogoPathBig;
			}
		}

		private string _LogoPath = null;
		public string LogoPath
		{
			get
			{
				if (this._LogoPath != null)
					return this._LogoPath;
				
				switch (this.ProductType)
				{
					case ProductTypes.CRMS3:
						this._LogoPath = "logoCRMS3.gif";
						break;
					case ProductTypes.CRMS3Start:
						this._LogoPath = "logoCRMStart.gif";
						break;
					case ProductTypes.CRMS3StartRegistered:
						this._LogoPath = "logoCRMStart.gif";
						break;
					case ProductTypes.CRM_NET:
						this._LogoPath = "logoCRM.gif";
						break;
					case ProductTypes.CRM_PremiumPack:
						this._LogoPath = "logoCRMPremiumPack.gif";
						break;
					case ProductTypes.CRM_Automotive:
						this._LogoPath = "logoCRMAutomotive.gif";
						break;
					case ProductTypes.CRM_Pharma:
						this._LogoPath = "logoCRMPharma.gif";
						break;
					case ProductTypes.CRM_CallCentre:
						this._LogoPath = "logoCRMCallCentre.gif";
						break;
				}
				return this._LogoPath;
			}
		}

		public static string ApplicationVersion
		{
			get
			{
				// Cached across the process as Major.Minor of the assembly containing this class;
				// a version a.b.c.d gives "a.b".
				if (_ApplicationVersion != null)
					return _ApplicationVersion;

				Assembly thisAssm = Assembly.GetExecutingAssembly();
				AssemblyName assmName = thisAssm.GetName();
				Version ver = assmName.Version;

				_ApplicationVersion = ver.Major.ToString() + "." + ver.Minor.ToString();

				return _ApplicationVersion;
			}
		}

		public static string ApplicationVersionFull
		{
			get
			{
				// Not cached, and returns all four parts of the assembly version.
				Assembly thisAssm = Assembly.GetExecutingAssembly();
				AssemblyName assmName = thisAssm.GetName();
				Version ver = assmName.Version;
				string retval = ver.ToString();

				return retval;
			}
		}

		public static Version Version
		{
			get
			{
				// The cache field is public, so a value assigned to it from outside is returned
				// instead of the assembly version.
				if (_Version != null)
					return _Version;

				Assembly thisAssm = Assembly.GetExecutingAssembly();
				AssemblyName assmName = thisAssm.GetName();
				_Version = assmName.Version;
				
				return _Version;
			}
		}

		private static string _ApplicationVersion = null;
		public static System.Version _Version = null;

		public override string LicenseKey
		{
			get
			{
				return this.key;
			}
		}

		public License()
		{
		}

		/// <summary>
		/// Loads a licence stored in the database; the key column is stored as is through SetKey
		/// without being decrypted, and allowed subsystems come from the given rows instead of from
		/// the key.
		/// </summary>
		public License(DataRow dr, DataRowCollection subsystems)
		{
			this.IdLicense = Int32.Parse(dr["id_License"].ToString());
			this.IdCustomer = new Guid(dr["id_Contact"].ToString());
			this.ExpireDate = (DateTime) dr["ExpireDate"];
			this.Customer = dr["Customer"].ToString();
			this.CustomerName = dr["CustomerName"].ToString();
			this.IssuedBy = dr["IssuedBy"].ToString();
			this.ProductType = (ProductTypes) Enum.Parse(typeof(ProductTypes), dr["ProductType"].ToString());
			this.OldLicense = bool.Parse(dr["OldLicense"].ToString());

			this.SetKey(dr["LicenseKey"].ToString());

			// CreatedDate and MaintenanceDate go through ToString and DateTime.Parse, so they
			// depend on the current culture round-tripping the value.
			this.CreatedDate = DateTime.Parse(dr["CreatedDate"].ToString());
			this.VersionOfCRM = (Versions) Enum.Parse(typeof(Versions), dr["Version"].ToString());
				
			// A database NULL maintenance date maps to DateTime.MinValue, the same "none" value
			// the key constructor uses.
			if (dr["MaintenanceDate"] == System.DBNull.Value)
				this.MaintenanceDate = DateTime.MinValue;
			else
				this.MaintenanceDate = DateTime.Parse(dr["MaintenanceDate"].ToString());

			this.AllowedSubSystems = new Subsystem[subsystems.Count];
			for (int i = 0; i < subsystems.Count; i++)
				this.AllowedSubSystems[i] = new Subsystem(subsystems[i]);
		}

		
		public License(LicenseProvider owner, string key) : this(owner, key, true)
		{}

		/// <summary>
		/// Decrypts the key and parses its XML; with translateExceptions set, a malformed document
		/// becomes a LicenseException with a localized message, otherwise the XmlException
		/// propagates.
		/// </summary>
		public License(LicenseProvider owner, string key, bool translateExceptions)
		{
			string ret = Decrypt(key);
			
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(ret);
			}
			catch (XmlException xmlex)
			{
				if (translateExceptions)
					throw new LicenseException(Translator.ReturnLocString("LICENSING_License_LicenseException"), xmlex);
				
				throw xmlex;
			}
			
			try
			{
				// MaintenanceDate is optional: a missing element or attribute, or a parse failure,
				// all leave it at MinValue.
				this.MaintenanceDate = DateTime.Parse(doc.GetElementsByTagName("MaintenanceDate")[0].Attributes["Value"].Value);
			}
			catch
			{
				this.MaintenanceDate = DateTime.MinValue;
			}

			// ExpireDate must be in exactly "dd-MM-yyyy" form; unlike the maintenance date, a
			// missing element or a wrong format is not caught and the constructor throws.
			CultureInfo culture = new CultureInfo(1029); //Czech
			this.expireDate = DateTime.ParseExact(doc.GetElementsByTagName("ExpireDate")[0].Attributes["Value"].Value, "dd-MM-yyyy", culture);
			this.customer = doc.GetElementsByTagName("Customer")[0].Attributes["Value"].Value;
			string product = doc.GetElementsByTagName("ProductType")[0].Attributes["Value"].Value;
			this.ProductType = (ProductTypes) Enum.Parse(typeof(ProductTypes), product);

			this.owner = owner;
			this.key = key;
					
			// Maps subsystem Id to user count; Hashtable.Add throws if the key lists the same Id
			// twice among enabled entries.
			System.Collections.Hashtable subSystemNoOfUsers  = new Hashtable();
			XmlNodeList nodes = doc.GetElementsByTagName("Subsystem");
			foreach (XmlNode node in nodes)
				if (node.Attributes["Allowed"].Value.ToLower() == "true" && node.Attributes["NumberOfUsers"].Value != "0")
					subSystemNoOfUsers.Add(node.Attributes["Id"].Value, Int32.Parse(node.Attributes["NumberOfUsers"].Value));
			
			// Every master entry is reset, so subsystems absent from this key drop to 0 instead of
			// keeping counts from an earlier decoded key.
			foreach (Subsystem ss in AllSubsystems)
				if (subSystemNoOfUsers.ContainsKey(ss.Id))
					ss.NamedUsers = (int) subSystemNoOfUsers[ss.Id];
				else
					ss.NamedUsers = 0;

			// Sized by enabled key entries but filled only from AllSubsystems, so an Id unknown to
			// the master list leaves a null slot at the end; IsSubsystemAllowed skips such nulls.
			this.allowedSubSystems = new Subsystem[subSystemNoOfUsers.Count];
			int j = 0;
			foreach (Subsystem ss in AllSubsystems)
				if (ss.NamedUsers > 0)
					this.allowedSubSystems[j++] = ss;
		}

		public void SetKey(string key)
		{
			this.key = key;
		}
			
		private bool IsSubsystemAllowed(string subsystemID)
		{
			// Linear, case-insensitive scan; null slots are skipped.
			foreach (Subsystem subsystem in this.AllowedSubSystems)
				if (subsystem != null)
					if (String.Compare(subsystem.Id, subsystemID, true) == 0)
						return true;
			return false;
		}

		public bool IsSubsystemAllowed(Subsystems ss)
		{
			// CallCenter and Money are mapped to their real ids; every other member is matched by
			// its name, for example Stock matches "stock".
			bool toRe = this.IsSubsystemAllowed(ss == Subsystems.CallCenter ? Subsystems.callcentrum.ToString() : ss == Subsystems.Money ? Subsystems.moneys3.ToString() : ss.ToString());

			return toRe;
		}

		public int GetSubsystemIndex(string subsystemId)
		{
			// Exact, case-sensitive match, unlike IsSubsystemAllowed; no match returns 0, which
			// cannot be told apart from a match in the first slot.
			for (int i = 0; i < this.AllowedSubSystems.Length; i++)
				if (this.AllowedSubSystems[i].Id == subsystemId)
					return i;
			return 0;
		}

		public override void  Dispose()
		{
		}
			
		/// <summary>
		/// Tries the simple scheme first; only its own format exception triggers the fallback to
		/// the key-pair scheme, and any other exception propagates to the caller.
		/// </summary>
		internal static string Decrypt(string str)
		{
			ICryptObject co = null;
			try
			{
				co = new CryptObjectSimple();
				return co.Decrypt(str);
			}
			catch (CryptObjectSimple.NotCryptObjectSimpleExeption)
			{
				co = new CryptObject(VersionPrivateKey, License.TalteriaPublicKey, true);
				return co.Decrypt(str);
			}
		}
		

		/// <summary>
		/// Clears the cached count table so the next CountUsersInSubsystem call reloads it from the
		/// database.
		/// </summary>
		public static void FlushCache()
		{
			License.subsystems = null;
		}

		/// <summary>
		/// Exact, case-sensitive lookup of a subsystem's UsersCount in a table cached process-wide;
		/// an unknown id gives 0, and UsersCount must hold a boxed int for the cast to succeed.
		/// </summary>
		public static int CountUsersInSubsystem(string subsystemId)
		{
			//fcze kdyz jeste neni naplneno
			if (subsystems == null || subsystems.Rows.Count == 0)
			{
				// Runs when the cache is null and also when it is empty, so an empty result set is
				// queried again on every call.
				LicenseDB ldb = new LicenseDB();
				subsystems = ldb.GetSubsystemsLicencesCount();
			}
			
			foreach (DataRow dr in subsystems.Rows)
				if (dr["SubsystemId"].ToString() == subsystemId)
					return (int) dr["UsersCount"];
			
			return 0;
		}
	}
}
