using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using ASPNetPortal;
using log4net;
using log4net.Config;
using Talteria.CRM.Core.Localization;

namespace ImportService
{
	/// <summary>
	/// Money S3 -> CRM import, the counterpart of ExportService.MainClass: for each year of
	/// ImportYears it has Money S3 export its data (ExportMoneyCallLine) and takes over the parts
	/// chosen by the static Run* switches, reporting each step through OnGetProcessInfo.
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
		/// Has the Money S3 program export the year's data for the CRM and waits for it.
		/// </summary>
		private void RunMoneyS3Export(string year)
		{
			Report(ProcessInfo.EntityTypes.MoneyS3, ProcessInfo.InfoTypes.Start, string.Empty, 0);
			ProcessStartInfo psi = new ProcessStartInfo(Functions.GetStringFromAppSettings("MoneyS3Application"), string.Format(Functions.GetStringFromAppSettings("ExportMoneyCallLine"), year));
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
