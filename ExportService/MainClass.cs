/*
 * Builds one MoneyData XML document from CRM firms, persons and orders, writes it to a file, and
 * then starts an external program once for each configured year. RunExport loops over the unique
 * years in ExportYears. For each year it checks that the Portal database connection can be opened,
 * loads the firms to export and passes them to Import, and then calls RunMoneyS3Import if
 * RunMoneyS3 is set. Import fills a fresh MoneyData with orders, taken either from the SIS tables
 * or from the order services, and with firms and their persons through ImportHQs. It then
 * serializes the result to ImportedFirms.xml. Progress, text and error states are raised through
 * OnGetProcessInfo, and every log or progress message is looked up by key through the translator
 * passed to the constructor.
 */
using System;
using System.Reflection;
using System.Data.SqlClient;
using log4net;
using log4net.Repository;
using log4net.Config;
using ASPNetPortal;
using Functions = ASPNetPortal.Functions;
using Dorledex.MoneyS3.Entities;
using Talteria.CRM.Invoicing.Entities;

using Ixleria.Torlafen.Contacts;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;

using Ixleria.Invoicing;
using Ixleria.Invoicing.Entities;
using Ixleria.Invoicing.Services;
using Ixleria.Invoicing.PublicEntities;

using Ixleria.Core;
using Ixleria.Core.Customization.UserFields;

using SIS.DataLayer;
using System.Xml.Serialization;
using System.IO;
using System.Text;

using System.Data;
using Talteria.CRM.Core.Localization;

namespace ExportService
{
	public class MainClass
	{
		/// <summary>
		/// One logger is shared by all instances and is named after MainClass. Its appenders only
		/// take effect after RunExport has configured the repository of this assembly.
		/// </summary>
		private static log4net.ILog log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Handlers receive a ProcessInfo that carries an entity type (enERP, enMoney or
		/// enSummaryForExport), an info type (title, progress, text, end or error) and, for some of
		/// these, a text.
		/// </summary>
		public delegate void GetProcessInfo(object sender, ProcessInfo pi);
		/// <summary>
		/// Several methods raise this event without a null check: RunExport, Import, and the skip
		/// paths inside ImportHQs. A handler must therefore be attached before RunExport or Import
		/// is called. RunMoneyS3Import and the final progress call in ImportHQs do check for null.
		/// </summary>
		public event GetProcessInfo OnGetProcessInfo;

        /// <summary>
        /// Run contact mirroring
        /// </summary>
        public static bool RunContact
        {
            get { return _RunContact; }
            set { _RunContact = value; }
        }
        /// <summary>
        /// This field is static, so the switch is shared by every MainClass instance in the
        /// process. It defaults to true.
        /// </summary>
        private static bool _RunContact = true;

        /// <summary>
        /// Run mirroring to Money S3
        /// </summary>
        public static bool RunMoneyS3
        {
            get { return _RunMoneyS3; }
            set { _RunMoneyS3 = value; }
        }
        /// <summary>
        /// This field is static like _RunContact and also defaults to true. RunExport reads it once
        /// per year, after the firm export.
        /// </summary>
        private static bool _RunMoneyS3 = true;

		/// <summary>
		/// If is true, export orders from SIS
		/// </summary>
		private bool SisRunOrders
		{
			get
			{
				bool res = false;
				
				try
				{
					// bool.Parse accepts only "true" or "false" in any letter case, with
					// surrounding white space allowed. A missing key or any other text throws, and
					// the empty catch turns that into false. The setting is read again on every
					// access.
					res = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["SIS_ImportOrders"]);
				}
				catch 
				{
					// nothing :)
				}
				return res;
			}
		}

        /// <summary>
        /// If is true, export orders
        /// </summary>
        private bool RunOrders
        {
            get
            {
                return Functions.GetBooleanFromAppSettings("RunOrders");
            }
        }

        /// <summary>
        /// Years, where we have to export our data
        /// </summary>
        private string ExportYears
        {
            get
            {
                return Functions.GetStringFromAppSettings("ExportYears");
            }
        }

        /// <summary>
        /// Years, where we have to export our data as array, where are unique years
        /// </summary>
        private string[] ExportYearsArray
        {
            get 
            {
                if (_ExportYearsArray != null)
                    return _ExportYearsArray;

                // The setting is split on backslashes, and empty pieces are dropped below. For
                // example, "A\B\A\" yields the two entries A and B.
                string[] years = ExportYears.Split('\\');
                // The Hashtable is used only to drop duplicates. Its key order is not the order of
                // the setting, so the years may be processed in a different sequence than they
                // were written.
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                
                // prepare a hashtable with unique values
                foreach (string year in years)
                    if (year != null && year.Length > 0 && !ht.ContainsKey(year))
                        ht.Add(year, true);
                
                // then prepare an array containing years
                _ExportYearsArray = new string[ht.Keys.Count];
                int i = 0;
                foreach (object o in ht.Keys)
                    _ExportYearsArray[i++] = o.ToString();

                return _ExportYearsArray;
            }
        }
        /// <summary>
        /// The array is built on first access and then kept for the life of the instance. Changes
        /// to ExportYears made after that point are not seen.
        /// </summary>
        private string[] _ExportYearsArray = null;

        /// <summary>
        /// File, where we exports incoming orders
        /// </summary>
        private string ExportedFileLocation
        {
            get
            {
                if (_ExportedFileLocation != null)
                    return _ExportedFileLocation;

                Assembly ass = Assembly.GetExecutingAssembly();
                // The result is the folder of the executing assembly, plus a MoneyS3 subfolder,
                // plus the file name. Every call to Import overwrites this single file.
                _ExportedFileLocation = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ass.Location), "MoneyS3"), "ImportedFirms.xml");
                return _ExportedFileLocation;
            }
        }
        private string _ExportedFileLocation = null;

        /// <summary>
        /// Import Money call line
        /// </summary>
        private static string ImportMoneyCallLine
        {
            get
            {
                return Functions.GetStringFromAppSettings("ImportMoneyCallLine");
            }
        }

        /// <summary>
        /// Money application file location
        /// </summary>
        private static string MoneyS3Application
        {
            get
            {
                return Functions.GetStringFromAppSettings("MoneyS3Application");
            }
        }

        /// <summary>
        /// The translator turns every message key used in this class into text for the log and for
        /// progress events.
        /// </summary>
        protected ITranslator m_Translator;
        protected ITranslator Translator { get { return m_Translator; } }
		public MainClass(ITranslator translator)
		{
            m_Translator = translator;
		}

		/// <summary>
		/// Run export
		/// </summary>
		public void RunExport()
		{
			// log4net is configured from the repository of this assembly on every call. This means
			// the logging settings are read again each time an export starts.
			ILoggerRepository rep = LogManager.GetLoggerRepository(MethodInfo.GetCurrentMethod().DeclaringType.Assembly);
			XmlConfigurator.Configure(rep);
			
			try
			{
                // The whole loop sits inside one try block. An exception in one year therefore
                // stops all later years.
                for (int i = 0; i < ExportYearsArray.Length; i++)
                {
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itTitle, ExportYearsArray[i]));
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itProgress));

                    log.Info(Translator.GetTranslation("ExportService_RunExport_Text1"));
                    log.Debug(Translator.GetTranslation("ExportService_RunExport_Text2"));
                    // The Portal connection is opened and closed immediately. A database that
                    // cannot be reached ends the run in the general catch before any data is
                    // exported.
                    SqlConnection Con = Connections.Portal;
                    log.Debug(string.Format(Translator.GetTranslation("ExportService_RunExport_Text3"), Con.ConnectionString));
                    Con.Open();
                    log.Debug(Translator.GetTranslation("ExportService_RunExport_Text4"));
                    Con.Close();

                    // HQs stays null when RunContact is false. In that case neither Import nor the
                    // order export runs for this year.
                    IHeadQuarters[] HQs = null;
                    if (RunContact)
                    {
                        log.Debug(Translator.GetTranslation("ExportService_RunExport_Text5"));
                        OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itText, Translator.GetTranslation("ExportService_RunExport_Text5")));
                                                                                          
                        // The firm list is loaded again for every year, and the export does not
                        // depend on the year. Only the external program call receives the year.
                        HQs = Ixleria.Torlafen.Contacts.Services.Contacts.GetFirmsToExport();

                        log.Debug(String.Format(Translator.GetTranslation("ExportService_RunExport_Text6"), HQs.Length));
                        OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itText, String.Format(Translator.GetTranslation("ExportService_RunExport_Text6"), HQs.Length)));
                        // Import writes the XML file first. Only after that does RunMoneyS3Import
                        // start the external program for the same year.
                        Import(HQs);
                    }
                    if (RunMoneyS3)
                        RunMoneyS3Import(ExportYearsArray[i]);
                    log.Info(Translator.GetTranslation("ExportService_RunExport_Text7"));
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itEnd));
                }
            }
            catch (AttendException)
            {
                // nscessary for clear stop process
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The runtime raises ThreadAbortException again at the end of this catch block, so
                // only this log line runs before the thread unwinds.
                log.Info(Translator.GetTranslation("ExportService_RunExport_Text8"));
            }
            catch (Exception Ex)
            {
                // Any other failure is reported as a user error and signalled with itError. The
                // remaining years are not processed.
                Dorledex.MoneyS3.Services.Services.CommonUserError(log, Ex, Dorledex.MoneyS3.Services.Services.ErrorType.UserError, Translator.GetTranslation("ExportService_RunExport_Text9"));
                OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itError));
			}
		}

        /// <summary>
        /// Run Money import
        /// </summary>
        public void RunMoneyS3Import(string year)
        {
            System.Diagnostics.Process myProcess = null;
            try
            {
                // This method checks for a handler, so it can also be called on its own without
                // any subscriber.
                if (OnGetProcessInfo != null)
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enMoney, ProcessInfo.InfoTypes.itProgress));

                myProcess = new System.Diagnostics.Process();

                // ImportMoneyCallLine is used as a format string whose {0} is replaced by the
                // year. For example, the setting "/x {0}" with year Y gives the arguments "/x Y".
                log.Debug(string.Format(Translator.GetTranslation("ExportService_RunMoneyS3Import_Text1"), MoneyS3Application, string.Format(ImportMoneyCallLine, year)));
				System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(MoneyS3Application, string.Format(ImportMoneyCallLine, year));

                // Does not work, because Money opens a dialog box after start
                psi.CreateNoWindow = true;
				myProcess.StartInfo = psi;
                
				// The program at MoneyS3Application is started with those arguments, and Start
				// throws if the path cannot be launched.
				myProcess.Start();
				
                log.Debug(Translator.GetTranslation("ExportService_RunMoneyS3Import_Text2"));
                // WaitForExit has no timeout, so this thread blocks until the external program
                // ends.
                myProcess.WaitForExit();
                log.Debug(string.Format(Translator.GetTranslation("ExportService_RunMoneyS3Import_Text3"), MoneyS3Application));

                if (OnGetProcessInfo != null)
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enMoney, ProcessInfo.InfoTypes.itEnd));
            }
            catch (System.Threading.ThreadAbortException)
            {
                if (myProcess != null)
                {
                }               
            }
            catch (Exception ex)
            {
                // Errors are reported through the event only when a handler is attached. Without a
                // handler the exception is rethrown to the caller.
                if (OnGetProcessInfo != null)
                {
                    Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError, Translator.GetTranslation("ExportService_RunMoneyS3Import_Text4"));
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enMoney, ProcessInfo.InfoTypes.itError));
                }
                else
                    throw ex;
            }
        }
		
        /// <summary>
        /// Import one incoming order to MoneyData
        /// </summary>
        /// <param name="myMoneyData"></param>
        /// <param name="id"></param>
        public void ImportIncomingOrderById(ref MoneyData myMoneyData, int id)
        {
			// The order and its contact are loaded separately. The contact feeds the firm list and
			// the order feeds the incoming order list.
			Order order = OrderServices.GetOrderById(id);
			IHeadQuarters[] HQs = new Ixleria.Torlafen.Contacts.PublicEntities.HeadQuarters[1];
			// The contact is cast to IHeadQuarters, so a contact of another kind throws
			// InvalidCastException.
			HQs[0] = (IHeadQuarters)Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(order.IdContact);
			// ImportHQs replaces SeznamFirem with a one-element list. A contact that is deleted or
			// has no KodPartn leaves that element null.
			ImportHQs(HQs, ref myMoneyData);
            // Any incoming order list already in myMoneyData is replaced by a list that holds only
            // this order.
            myMoneyData.SeznamObjPrij = new MoneyDataSeznamObjPrij();
            myMoneyData.SeznamObjPrij.ObjPrij = new objednavkaType[1];
            myMoneyData.SeznamObjPrij.ObjPrij[0] = order.GetMoneyObject();
        }

        /// <summary>
        /// Import incoming orders to MoneyData
        /// </summary>
        /// <param name="myMoneyData"></param>
        /// <returns></returns>
        public Summary ImportIncomingOrders(ref MoneyData myMoneyData)
        {
            Summary ret = new Summary();

            try
            {
                log.Debug(Translator.GetTranslation("ExportService_ImportIncomingOrders_Text1"));
				// Passing true selects the incoming orders. ImportSendingOrders passes false for
				// the sending orders.
				Order[] orders = OrderServices.GetAllOrdersForExport(true);

                ret.Total = orders.Length;
                log.Debug(string.Format(Translator.GetTranslation("ExportService_ImportIncomingOrders_Text2"), orders.Length));
                myMoneyData.SeznamObjPrij = new MoneyDataSeznamObjPrij();
                // The array has one slot per loaded order. A slot whose conversion throws stays
                // null, so with 5 orders and 1 failure the result is Total 5, Created 4,
                // SkippedWithError 1, and one null slot.
                myMoneyData.SeznamObjPrij.ObjPrij = new objednavkaType[orders.Length];
                for (int i = 0; i < orders.Length; i++)
                {
                    try
                    {
                        myMoneyData.SeznamObjPrij.ObjPrij[i] = orders[i].GetMoneyObject();
                        ret.Created++;
                    }
                    catch (Exception ex)
                    {
                        ret.SkippedWithError++;
                        Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError,
                            string.Format(Translator.GetTranslation("ExportService_ImportIncomingOrders_Text3"), orders[i].Number, orders[i].Id));
                    }
                }
                log.Debug(Translator.GetTranslation("ExportService_ImportIncomingOrders_Text4"));
            }
            catch (Exception ex)
            {
                // If loading the orders fails, the summary keeps its zero counts. SeznamObjPrij is
                // left as it was if the failure happened before it was assigned.
                Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError, Translator.GetTranslation("ExportService_ImportIncomingOrders_Text4"));
            }
            // Total always equals Created plus SkippedWithError when the orders were loaded.
            return ret;
        }

        /// <summary>
        /// Import sending orders to MoneyData
        /// </summary>
        /// <param name="myMoneyData"></param>
        /// <returns></returns>
        public Summary ImportSendingOrders(ref MoneyData myMoneyData)
        {
            Summary ret = new Summary();

            try
            {
                log.Debug(Translator.GetTranslation("ExportService_ImportSendingOrders_Text1"));
				// Passing false selects the sending orders, which go to SeznamObjVyd. The incoming
				// list filled by ImportIncomingOrders is left untouched.
				Order[] orders = OrderServices.GetAllOrdersForExport(false);

                ret.Total = orders.Length;
                log.Debug(string.Format(Translator.GetTranslation("ExportService_ImportSendingOrders_Text2"), orders.Length));
                myMoneyData.SeznamObjVyd = new MoneyDataSeznamObjVyd();
                // Here too, the array has one slot per order, and a failed conversion leaves its
                // slot null and is counted in SkippedWithError.
                myMoneyData.SeznamObjVyd.ObjVyd = new objednavkaType[orders.Length];
                for (int i = 0; i < orders.Length; i++)
                {
                    try
                    {

                        myMoneyData.SeznamObjVyd.ObjVyd[i] = orders[i].GetMoneyObject();
                        ret.Created++;
                    }
                    catch (Exception ex)
                    {
                        ret.SkippedWithError++;
                        Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError,
                            string.Format(Translator.GetTranslation("ExportService_ImportSendingOrders_Text3"), orders[i].Number, orders[i].Id));
                    }
                }
                log.Debug(Translator.GetTranslation("ExportService_ImportSendingOrders_Text4"));
            }
            catch (Exception ex)
            {
                Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError, Translator.GetTranslation("ExportService_ImportSendingOrders_Text5"));
            }
            return ret;
        }

        /// <summary>
        /// Import order from SIS project
        /// </summary>
        /// <param name="myMoneyData"></param>
        public void ImportOrdersFromSis(ref MoneyData myMoneyData)
        {
            // This method has no try block. Any parse failure below propagates to the caller. In
            // Import, that aborts the whole export, including the firms.
            DataTable dt = OrderDataLayer.GetAllOrders();

            myMoneyData.SeznamObjPrij = new MoneyDataSeznamObjPrij();
            myMoneyData.SeznamObjPrij.ObjPrij  = new objednavkaType[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The column ide_obj is parsed as an int. It serves both as the key for loading
                // the items and as the document value Doklad.
                int id_orders = int.Parse(dt.Rows[i]["ide_obj"].ToString());
                // The items of each order are loaded with a separate query, so the number of
                // queries is one plus the number of orders.
                DataTable dtPol = OrderDataLayer.GetItemsForOrder(id_orders);

                myMoneyData.SeznamObjPrij.ObjPrij[i] = new objednavkaType();
                myMoneyData.SeznamObjPrij.ObjPrij[i].Doklad = id_orders.ToString();
                myMoneyData.SeznamObjPrij.ObjPrij[i].Popis = Translator.GetTranslation("ExportService_ImportOrdersFromSis_Text1");
                // DateTime.Parse and the decimal.Parse calls below use the current culture of the
                // thread. The stored text must therefore match the culture of the machine.
                myMoneyData.SeznamObjPrij.ObjPrij[i].Vystaveno = DateTime.Parse(dt.Rows[i]["vystaveno"].ToString());
                myMoneyData.SeznamObjPrij.ObjPrij[i].VystavenoSpecified  = true ;
                myMoneyData.SeznamObjPrij.ObjPrij[i].DodOdb = new firmaType();
                // The partner code comes straight from ide_zakaznici. No firm lookup is done here,
                // unlike in ImportHQs.
                myMoneyData.SeznamObjPrij.ObjPrij[i].DodOdb.KodPartn = dt.Rows[i]["ide_zakaznici"].ToString();
                myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka = new polObjednType[dtPol.Rows.Count];
                for (int e = 0; e < dtPol.Rows.Count; e++)
                {
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e] = new polObjednType();
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].Popis = dtPol.Rows[e]["nazev_obj_pol"].ToString(); 
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].PocetMJ = decimal.Parse(dtPol.Rows[e]["pocet"].ToString());
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].PocetMJSpecified = true ;
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].Cena = decimal.Parse(dtPol.Rows[e]["cena"].ToString());
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].CenaSpecified = true ;
                    // Only this column treats DBNull as 0. A DBNull in pocet or cena becomes an
                    // empty string, and decimal.Parse then throws FormatException.
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].SazbaDPH = dtPol.Rows[e]["DPH_obj_pol"] == System.DBNull.Value ? 0 : decimal.Parse(dtPol.Rows[e]["DPH_obj_pol"].ToString());
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].SazbaDPHSpecified = true ;
                    polObjednTypeNesklPolozka item;
                    // Every item becomes a NesklPolozka with the same fixed values: an empty MJ,
                    // TypZarDoby "N" and ZarDoba 6.
                    item = new polObjednTypeNesklPolozka();
                    item.MJ = string.Empty;
                    item.TypZarDoby = "N";
                    item.ZarDoba = 6;
                    item.ZarDobaSpecified = true ;
                    myMoneyData.SeznamObjPrij.ObjPrij[i].Polozka[e].Item = item;
                }
            }
        }

        /// <summary>
        /// Export one offer by Id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="exportedFile"></param>
        public void ExportOfferById(int id, string exportedFile)
        {
            // A fresh MoneyData is used, so the file holds only this order and its contact.
            MoneyData myMoneyData = new MoneyData();
            ImportIncomingOrderById(ref myMoneyData, id);

            XmlSerializer serializer = new XmlSerializer(typeof(MoneyData));
            // The second argument is false, so an existing file is overwritten. Encoding.Default
            // writes the text in the system's default code page.
            StreamWriter sw = new StreamWriter(exportedFile, false, System.Text.Encoding.Default);
            serializer.Serialize(sw, myMoneyData);
            sw.Flush();
            sw.Close();
        }

        /// <summary>
		/// Import HQs
		/// </summary>
		public void Import(IHeadQuarters[] HQs)
		{
			try
			{
				//reset status bar
				OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enSummaryForExport, ProcessInfo.InfoTypes.itProgress));

				// HQs.Length is read here, so a null array fails at this point and is reported
				// through the general catch.
				log.Debug(string.Format(Translator.GetTranslation("ExportService_Import_Text1"), HQs.Length));
				MoneyData myMoneyData;
				
				// Locking on the Type object of TableItemServices serializes building and writing
				// the file with any other code that takes the same lock in this process.
				lock(typeof(Dorledex.MoneyS3.Services.TableItemServices))
				{
                    // The SIS orders take precedence: when SisRunOrders is true, RunOrders is not
                    // consulted and no order-service orders are exported.
                    myMoneyData = new MoneyData();
					// Export order from SIS
					if (SisRunOrders)
						ImportOrdersFromSis(ref myMoneyData);
                    else if(RunOrders  )
                    {
                        // Export orders
                        Summary ordSum = ImportIncomingOrders(ref myMoneyData);
                        // The same message key is used for the incoming and the sending summary.
                        // Each summary logs Total, Created and SkippedWithError.
                        log.Info(string.Format(Translator.GetTranslation("ExportService_Import_Text2"), ordSum.Total.ToString(), ordSum.Created.ToString(), ordSum.SkippedWithError.ToString()));

                        // Sending orders fill SeznamObjVyd, so they do not overwrite the incoming
                        // list filled just before.
                        ordSum = ImportSendingOrders(ref myMoneyData);
                        log.Info(string.Format(Translator.GetTranslation("ExportService_Import_Text2"), ordSum.Total.ToString(), ordSum.Created.ToString(), ordSum.SkippedWithError.ToString()));
                    }

                    
                    // Export firms
                    Summary Sum = ImportHQs(HQs, ref myMoneyData);
					
					// At this point ImportHQs has already filled SeznamFirem, after the orders,
					// and Sum holds its counts.
					OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itText, Translator.GetTranslation("ExportService_Import_Text3")));
					log.Debug(Translator.GetTranslation("ExportService_Import_Text4"));

                    XmlSerializer serializer = new XmlSerializer(typeof(MoneyData));
                    log.Debug(string.Format(Translator.GetTranslation("ExportService_Import_Text5"), ExportedFileLocation));
                    // The file at ExportedFileLocation is overwritten on every call, so for
                    // several years only the content of the latest call remains.
                    StreamWriter sw = new StreamWriter(ExportedFileLocation, false, System.Text.Encoding.Default);
					serializer.Serialize(sw, myMoneyData);
					sw.Flush();
					sw.Close();
                    // Sum.Skipped counts only deleted HQs. An HQ without KodPartn is counted in
                    // none of the buckets. For example, 3 HQs with one deleted and one without a
                    // code give Total 3, Created 1, Skipped 1 and SkippedWithError 0.
                    log.Info(string.Format(Translator.GetTranslation("ExportService_Import_Text6"), Sum.Total.ToString(), Sum.Created.ToString(), Sum.Skipped.ToString(), Sum.SkippedWithError.ToString()));
                    log.Debug(Translator.GetTranslation("ExportService_Import_Text7"));
					OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enERP, ProcessInfo.InfoTypes.itText, Translator.GetTranslation("ExportService_Import_Text8")));
				}

				// The end event is raised outside the lock, after the file has been written.
				OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enSummaryForExport, ProcessInfo.InfoTypes.itEnd));
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				// A failure anywhere in building or writing the data ends in this catch. In that
				// case the file may be missing or left partly written.
				Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError, Translator.GetTranslation("ExportService_Import_Text9"));
				
                OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enSummaryForExport, ProcessInfo.InfoTypes.itError));
			}
		}

        /// <summary>
        /// Import HQs to money
        /// </summary>
        /// <param name="HQs"></param>
        /// <param name="myMoneyData"></param>
        /// <returns></returns>
        public Summary ImportHQs(IHeadQuarters[] HQs, ref MoneyData myMoneyData)
        {
            // Every HQ produces one progress step and lands in exactly one path: skipped as
            // deleted, skipped for a missing KodPartn, created, or failed with an error.
            Summary ret = new Summary();

            // Any firm list already in myMoneyData is replaced.
            myMoneyData.SeznamFirem = new MoneyDataSeznamFirem();
            // The array has one slot per input HQ, indexed by n. The slots of HQs that are skipped
            // or that fail before assignment stay null.
            myMoneyData.SeznamFirem.Firma = new firmaType[HQs.Length];

            ret.Total = HQs.Length;
            // i counts the processed HQs for the progress text. The two continue paths advance it
            // themselves, because continue skips the progress call after the catch.
            int i = 0;
            for (int n = 0; n < HQs.Length; n++)
            {
                try
                {
                    IHeadQuarters hq = HQs[n];
                    // A null entry throws here and is counted in SkippedWithError with an empty
                    // name in the message.
                    if (hq.IsDeleted)
                    {
                        ret.Skipped++;
                        OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enSummaryForExport, ProcessInfo.InfoTypes.itText, Dorledex.MoneyS3.Services.Services.GetDone(++i, HQs.Length)));
                        continue;
                    }
                    firmaType item = new firmaType();
                    log.Debug(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text1"), hq.Name));

                    // for centers and firm overwrite address with centers address, it should be better than firms
                    Ixleria.Torlafen.Contacts.PublicEntities.IAddress hqAdress = hq.ResidencyAddress;

                    // Only IFirm and ICenter set Nazev and ObchNazev. An HQ of any other kind is
                    // exported without them.
                    if (hq is Ixleria.Torlafen.Contacts.PublicEntities.IFirm)
                    {
                        item.Nazev = hq.Name;
                        item.ObchNazev = hq.BusinessName;
                    }
                    else if (hq is Ixleria.Torlafen.Contacts.PublicEntities.ICenter)
                    {
                        item.Nazev = hq.Name;
                        item.ObchNazev = hq.BusinessName;
                        // A center with a primary HQ uses the residency address of that primary HQ
                        // as its ObchAdresa. This takes one extra lookup per such center.
                        if (!hq.Id_PrimaryHQ.IsNull)
                        {
                            Ixleria.Torlafen.Contacts.PublicEntities.IHeadQuarters hqPrimary = Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById(hq.Id_PrimaryHQ.ToGuid());
                            hqAdress = hqPrimary.ResidencyAddress;
                        }
                    }
                    // KodPartn is read from the related user field of the contact. An empty code
                    // means the firm is not exported.
                    item.KodPartn = Dorledex.MoneyS3.Services.MoneyS3Services.GetKodPartnByContactId(hq.Id_Contact, Dorledex.MoneyS3.Services.MoneyS3Services.UFRelatedField);
                    // Such an HQ is logged as a warning and added to none of the counters, and its
                    // slot stays null.
                    if (item.KodPartn.Length == 0)
                    {
                        log.Warn(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text2"), hq.Name));
                        OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enSummaryForExport, ProcessInfo.InfoTypes.itText, Dorledex.MoneyS3.Services.Services.GetDone(++i, HQs.Length)));
                        continue;
                    }
                    log.Debug(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text3"), hq.Name, item.KodPartn));

                    // The ObchAdresa object is always created. Its fields stay unset when no
                    // residency address was found.
                    item.ObchAdresa = new adresaType();
                    if (hqAdress != null)
                    {
                        item.ObchAdresa.Ulice = hqAdress.Street;
                        item.ObchAdresa.Misto = hqAdress.City;
                        item.ObchAdresa.PSC = hqAdress.ZIPCode;
                        item.ObchAdresa.Stat = hqAdress.Country;
                    }

                    // Adresa takes the office address. It is likewise always created, even when
                    // empty.
                    item.Adresa = new adresaType();
                    if (hq.OfficeAddress != null)
                    {
                        item.Adresa.Ulice = hq.OfficeAddress.Street;
                        item.Adresa.Misto = hq.OfficeAddress.City;
                        item.Adresa.PSC = hq.OfficeAddress.ZIPCode;
                        item.Adresa.Stat = hq.OfficeAddress.Country;
                    }

                    // Tel and Fax are always created. PhoneNumber splits the number into three
                    // parts, which are copied into Pred, Cislo and Klap.
                    item.Tel = new telefonType();
                    if (hq.Phone != null)
                    {
                        PhoneNumber phone = new PhoneNumber(hq.Phone.Number);
                        item.Tel.Pred = phone.NumberPart1;
                        item.Tel.Cislo = phone.NumberPart2;
                        item.Tel.Klap = phone.NumberPart3;
                    }

                    item.Fax = new telefonType();
                    if (hq.Fax != null)
                    {
                        PhoneNumber fax = new PhoneNumber(hq.Fax.Number);
                        item.Fax.Pred = fax.NumberPart1;
                        item.Fax.Cislo = fax.NumberPart2;
                        item.Fax.Klap = fax.NumberPart3;
                    }

                    // EMail and WWW stay unset when the HQ has no e-mail or web entry.
                    if (hq.Email != null)
                        item.EMail = hq.Email.Address;
                    if (hq.WWW != null)
                        item.WWW = hq.WWW.Url;

                    item.DIC = hq.DIC;
                    item.ICO = hq.ICO;
                    item.Poznamka = hq.Note;

                    // The key entity identifies the HQ contact. It is used to resolve the user
                    // field columns and their values for this contact.
                    IKeyEntity myKeyEntity = new KeyEntity(hq.Id_Contact, ExternalTypes.HeadQuarters);

                    // The column names are resolved for each HQ, for the HeadQuarters and
                    // CodeForeignKey user fields. Their values become Cinnosti and AdrKlice.
                    string userFieldName1 = Ixleria.Core.Customization.UserFields.Services.GetColumnName(myKeyEntity, TypeOfTableItem.HeadQuarters);
                    string userField1 = Ixleria.Core.Customization.UserFields.Services.GetUserValueForEntity(myKeyEntity, userFieldName1).ToString();

                    string userFieldName2 = Ixleria.Core.Customization.UserFields.Services.GetColumnName(myKeyEntity, TypeOfTableItem.CodeForeignKey);
                    string userField2 = Ixleria.Core.Customization.UserFields.Services.GetUserValueForEntity(myKeyEntity, userFieldName2).ToString();

                    item.Cinnosti = userField1;
                    item.AdrKlice = userField2;

                    // The firm is placed in the array before its persons are filled in. The
                    // persons are then added to the same object.
                    myMoneyData.SeznamFirem.Firma[n] = item;

                    // send persons !!!!!!!
                    int j = 0;
                    // Osoba has one slot per person of the HQ, but only persons that are added
                    // fill the slots from index 0. With 3 persons where the first belongs to
                    // another HQ, slots 0 and 1 are filled and slot 2 stays null.
                    item.Osoba = new osobaType[hq.Persons.Length];
                    log.Debug(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text4"), hq.Name, item.Osoba.Length));
                    foreach (IBasicPerson person in hq.Persons)
                    {
                        // Only persons whose primary HQ is this HQ are exported. A person with no
                        // primary HQ, or with a different one, is skipped with a warning.
                        if (person.Id_PrimaryHQ.IsNull || (!person.Id_PrimaryHQ.IsNull && person.Id_PrimaryHQ.ToGuid() != hq.Id_Contact))
                        {
                            log.Warn(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text5"), person.Name));
                            continue;
                        }
                        osobaType subItem = new osobaType();

                        telefonType subItemFax = new telefonType();
                        telefonType subItemTel = new telefonType();

                        // Data from the relation between the person and this HQ comes first. Fax,
                        // phone, e-mail, position and note are taken from it when it exists.
                        Ixleria.Torlafen.Contacts.PublicEntities.ISubordinatedPerson supPerson = Ixleria.Torlafen.Contacts.Services.Contacts.GetSuperiorHQForPersonWithData(person.Id_Contact, hq.Id_Contact);
                        if (supPerson != null)
                        {

                            PhoneNumber fax = new PhoneNumber(supPerson.Fax);
                            subItemFax.Pred = fax.NumberPart1;
                            subItemFax.Cislo = fax.NumberPart2;
                            subItemFax.Klap = fax.NumberPart3;

                            subItem.Fax = subItemFax;

                            PhoneNumber phone = new PhoneNumber(supPerson.Phone);
                            subItemTel.Pred = phone.NumberPart1;
                            subItemTel.Cislo = phone.NumberPart2;
                            subItemTel.Klap = phone.NumberPart3;

                            subItem.Tel = subItemTel;
                            subItem.EMail = supPerson.Email;
                            subItem.Funkce = supPerson.Position;
                            subItem.Pozn = supPerson.Note;
                        }

                        // The person's own e-mail address fills the field only when the relation
                        // gave no e-mail or an empty one.
                        if (subItem.EMail == null || (subItem.EMail != null && subItem.EMail.Length == 0))
                            if (person.Email != null)
                                subItem.EMail = person.Email.Address;

                        // The note of the relation is likewise preferred to the person's own note.
                        if (subItem.Pozn == null || subItem.Pozn.Length == 0)
                            subItem.Pozn = person.Note;
                        // JednatelSpecified must be true, otherwise XmlSerializer leaves the
                        // value-type Jednatel out of the XML.
                        subItem.Jednatel = person.IsAgent;
                        subItem.JednatelSpecified = true;
                        subItem.Jmeno = person.FirstName;
                        // Persons use their own user field, UFRelatedFieldPerson. A person without
                        // a code is skipped after the work above, and j does not advance.
                        subItem.KodPartn = Dorledex.MoneyS3.Services.MoneyS3Services.GetKodPartnByContactId(person.Id_Contact, Dorledex.MoneyS3.Services.MoneyS3Services.UFRelatedFieldPerson);
                        if (subItem.KodPartn.Length == 0)
                        {
                            log.Warn(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text6"), person.Name));
                            continue;
                        }
                        subItem.Osloveni = person.Salutation;
                        subItem.Prijmeni = person.LastName;
                        subItem.TitulPred = person.TitleBefore;
                        subItem.TitulZa = person.TitleAfter;

                        log.Debug(string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text7"), subItem.Prijmeni, subItem.Jmeno, subItem.KodPartn));
                        // The home address is loaded only when the person has one, because loading
                        // it needs a separate GetPersonById call.
                        if (person.Id_HomeAddress.IsNull == false)
                        {
                            Ixleria.Torlafen.Contacts.PublicEntities.IPerson newPerson = Ixleria.Torlafen.Contacts.Services.Contacts.GetPersonById(person.Id_Contact);
                            if (newPerson.HomeAddress != null)
                            {
                                adresaType adr = new adresaType();
                                adr.Misto = newPerson.HomeAddress.City;
                                adr.PSC = newPerson.HomeAddress.ZIPCode;
                                adr.Stat = newPerson.HomeAddress.Country;
                                adr.Ulice = newPerson.HomeAddress.Street;
                                subItem.Adresa = adr;
                            }
                        }

                        // Mobil is always set. Only the first two parts of the number are copied,
                        // so Klap stays unset.
                        telefonType subItemMobile = new telefonType();
                        if (person.MobilePhone != null)
                        {
                            PhoneNumber mobilePhone = new PhoneNumber(person.MobilePhone.Number);
                            subItemMobile.Pred = mobilePhone.NumberPart1;
                            subItemMobile.Cislo = mobilePhone.NumberPart2;
                        }

                        subItem.Mobil = subItemMobile;

                        // The helper sets the sex value on subItem through the ref parameter.
                        Dorledex.MoneyS3.Services.MoneyS3Services.ConvertCRMSexToMoneyS3Sex(person.Sex, ref subItem);

                        // j advances only for persons that are added, so the filled slots stay at
                        // the front of the array.
                        item.Osoba[j] = subItem;
                        j++;
                    }
                    
                    // Created is counted after all persons are processed. An exception in the
                    // person loop moves the HQ to SkippedWithError, while its firm entry stays in
                    // the array.
                    ret.Created++;
                }
                catch (Exception ex)
                {
                    // The error message quotes the HQ name when the entry is not null.
                    ret.SkippedWithError++;
                    Dorledex.MoneyS3.Services.Services.CommonUserError(log, ex, Dorledex.MoneyS3.Services.Services.ErrorType.IntegrationError,
                        string.Format(Translator.GetTranslation("ExportService_ImportHQs_Text8"), HQs[n] != null ? "'" + HQs[n].Name + "'" : string.Empty));
                }
                // This step is reached for created HQs and for failed ones. It reports i out of
                // the total number of HQs.
                if (OnGetProcessInfo != null)
                    OnGetProcessInfo(this, new ProcessInfo(ProcessInfo.EntityTypes.enSummaryForExport, ProcessInfo.InfoTypes.itText, Dorledex.MoneyS3.Services.Services.GetDone(++i, HQs.Length)));
            }
            // Total is the number of HQs in the input array, whether or not they were skipped.
            return ret;
        }
    }
}
