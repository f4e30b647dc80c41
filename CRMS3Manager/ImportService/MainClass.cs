using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using ASPNetPortal;
using log4net;
using log4net.Config;
using Talteria.CRM.Core.Localization;
using Talteria.CRM.Invoicing.Entities;
using Dorledex.MoneyS3.Services;

namespace ImportService
{
	/// <summary>
	/// Money S3 -> CRM import, the counterpart of ExportService.MainClass: for each year of
	/// ImportYears it has Money S3 export its data (ExportMoneyCallLine) and takes over the parts
	/// chosen by the static Run* switches (so far the received and issued invoices, stored for the
	/// firms of their partner codes), reporting each step through OnGetProcessInfo.
	/// </summary>
	public class MainClass
	{
		private static ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public delegate void GetProcessInfo(object sender, ProcessInfo pi);
		public event GetProcessInfo OnGetProcessInfo;

		public static bool RunMoneyS3 = true;
		public static bool RunAddressKey = true;
		public static bool RunActivity = true;
		public static bool RunContact = true;
		public static bool RunIncomingInvoice = true;
		public static bool RunSendInvoice = true;
		public static bool RunIncomingOrder = true;
		public static bool RunSendOrder = true;

		private ITranslator m_Translator;

		public MainClass(ITranslator translator)
		{
			m_Translator = translator;
		}

		private void Report(ProcessInfo.EntityTypes entity, ProcessInfo.InfoTypes info, string message, int done)
		{
			if (OnGetProcessInfo != null)
				OnGetProcessInfo(this, new ProcessInfo(entity, info, message, done));
		}

		public void RunImport()
		{
			XmlConfigurator.Configure(LogManager.GetRepository(Assembly.GetExecutingAssembly()));
			try
			{
				Report(ProcessInfo.EntityTypes.None, ProcessInfo.InfoTypes.Start, string.Empty, 0);
				foreach (string year in Functions.GetStringFromAppSettings("ImportYears").Split('\\'))
				{
					if (year.Trim().Length == 0)
						continue;
					Report(ProcessInfo.EntityTypes.None, ProcessInfo.InfoTypes.Year, year.Trim(), 0);
					if (RunMoneyS3)
						RunMoneyS3Export(year.Trim());
					MoneyData data = ReadMoneyData();
					if (RunIncomingInvoice && data.SeznamFaktPrij != null)
						ImportInvoices(data.SeznamFaktPrij.FaktPrij, true, ProcessInfo.EntityTypes.IncomingInvoice);
					if (RunSendInvoice && data.SeznamFaktVyd != null)
						ImportInvoices(data.SeznamFaktVyd.FaktVyd, false, ProcessInfo.EntityTypes.SendInvoice);
				}
				Report(ProcessInfo.EntityTypes.None, ProcessInfo.InfoTypes.Finish, string.Empty, 0);
			}
			catch (ThreadAbortException)
			{
				log.Info(m_Translator.GetTranslation("FormMoneyS3Import.ImportStopByUser"));
			}
			catch (Exception ex)
			{
				log.Error(ex.Message, ex);
				Report(ProcessInfo.EntityTypes.None, ProcessInfo.InfoTypes.Error, string.Empty, 0);
			}
		}

		/// <summary>
		/// The file Money S3 exports the year's data to ({1} of ExportMoneyCallLine).
		/// </summary>
		private static string ExportedFileLocation
		{
			get { return Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MoneyS3"), "MoneyData.xml"); }
		}

		private MoneyData ReadMoneyData()
		{
			using (StreamReader reader = new StreamReader(ExportedFileLocation))
				return (MoneyData)new XmlSerializer(typeof(MoneyData)).Deserialize(reader);
		}

		/// <summary>
		/// Stores the invoices of the firms known by their partner code; others are logged and left.
		/// </summary>
		private void ImportInvoices(fakturaType[] invoices, bool incoming, ProcessInfo.EntityTypes entity)
		{
			Report(entity, ProcessInfo.InfoTypes.Start, string.Empty, 0);
			for (int i = 0; i < invoices.Length; i++)
			{
				string kodPartn = invoices[i].DodOdb == null ? null : invoices[i].DodOdb.KodPartn;
				object idContact = GetContactIdByKodPartn(kodPartn);
				if (idContact == null)
					log.Warn(invoices[i].Doklad + ": " + kodPartn);
				else
					Ixleria.Invoicing.Services.InvoiceServices.CreateInvoice(new Ixleria.Invoicing.Entities.Invoice(invoices[i], new Guid(idContact.ToString()), incoming));
				Report(entity, ProcessInfo.InfoTypes.Process, string.Empty, Services.GetDone(i + 1, invoices.Length));
			}
			Report(entity, ProcessInfo.InfoTypes.Finish, string.Empty, 100);
		}

		/// <summary>
		/// The firm whose partner code (the user field named by UFRelatedField) is the one given.
		/// </summary>
		private static object GetContactIdByKodPartn(string kodPartn)
		{
			string column = MoneyS3Services.UFRelatedField;
			if (kodPartn == null || kodPartn.Trim().Length == 0 || !System.Text.RegularExpressions.Regex.IsMatch(column, @"^\[?[A-Za-z0-9_]+\]?$"))
				return null;
			using (SqlConnection con = Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand("SELECT ExternalId FROM UserField WHERE RTRIM(LTRIM(" + column + ")) = @KodPartn", con);
				cmd.Parameters.Add("@KodPartn", SqlDbType.NVarChar, 50).Value = kodPartn.Trim();
				con.Open();
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// Has the Money S3 program export the year's data for the CRM and waits for it.
		/// </summary>
		private void RunMoneyS3Export(string year)
		{
			Report(ProcessInfo.EntityTypes.MoneyS3, ProcessInfo.InfoTypes.Start, string.Empty, 0);
			ProcessStartInfo psi = new ProcessStartInfo(Functions.GetStringFromAppSettings("MoneyS3Application"), string.Format(Functions.GetStringFromAppSettings("ExportMoneyCallLine"), year, ExportedFileLocation));
			psi.UseShellExecute = false;
			log.Debug(psi.FileName + " " + psi.Arguments);
			using (Process process = Process.Start(psi))
			{
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new ApplicationException(psi.FileName + ": " + process.ExitCode);
			}
			Report(ProcessInfo.EntityTypes.MoneyS3, ProcessInfo.InfoTypes.Finish, string.Empty, 100);
		}
	}
}
