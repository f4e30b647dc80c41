using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExportService;
using TALTERIA.CRM.CRMManager;

namespace CRMS3Manager
{
	/// <summary>
	/// Export of CRM firms, persons and orders to Money S3 (ExportService.MainClass on a thread).
	/// With AutomaticRun (command line /crmdomoneys3) it starts on Load and closes when done.
	/// </summary>
	public class FormMoneyS3Export : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null means no export is running. ButtonExport_Click and StopThread rely on this.
		/// </summary>
		private Thread ThreadExport;
		private MainClass Export;
		private bool _AutomaticRun = false;
		private CheckBox CheckBoxRunContact = new CheckBox();
		private CheckBox CheckBoxRunMoneyS3 = new CheckBox();
		private ListBox ListBoxLog = new ListBox();
		private Button ButtonExport = new Button();

		public bool AutomaticRun
		{
			get { return _AutomaticRun; }
			set { _AutomaticRun = value; }
		}

		private string LogFile
		{
			// The log is MoneyS3\LogForUser_Export.txt next to the executable. The same path goes
			// to the FileAppenderForUser appender and to Show log.
			get { return Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MoneyS3"), "LogForUser_Export.txt"); }
		}

		public FormMoneyS3Export()
		{
			Text = Language.GetTranslationS("FormMoneyS3Export.Title");
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			ClientSize = new Size(480, 300);
			CheckBoxRunContact.Text = Language.GetTranslationS("FormMoneyS3Export.RunContact");
			CheckBoxRunContact.SetBounds(10, 10, 460, 20);
			CheckBoxRunContact.Checked = MainClass.RunContact;
			CheckBoxRunMoneyS3.Text = Language.GetTranslationS("FormMoneyS3Export.RunMoneyS3");
			CheckBoxRunMoneyS3.SetBounds(10, 32, 460, 20);
			CheckBoxRunMoneyS3.Checked = MainClass.RunMoneyS3;
			ListBoxLog.SetBounds(10, 58, 460, 200);
			ListBoxLog.HorizontalScrollbar = true;
			Controls.AddRange(new Control[] { CheckBoxRunContact, CheckBoxRunMoneyS3, ListBoxLog });
			AddButton(ButtonExport, "FormMoneyS3Export.Export", 225, new EventHandler(ButtonExport_Click));
			AddButton(new Button(), "FormMoneyS3Export.ShowLog", 310, new EventHandler(ButtonShowLog_Click));
			AddButton(new Button(), "FormMoneyS3Export.Close", 395, new EventHandler(ButtonClose_Click));
			ExtendedConfigurationSettings appsettings = new ExtendedConfigurationSettings();
			// The appender is pointed at this file before any export runs, so the export writes to
			// the file that Show log opens.
			appsettings.WriteAppender("FileAppenderForUser", LogFile);
			Load += new EventHandler(FormMoneyS3Export_Load);
			Closing += new System.ComponentModel.CancelEventHandler(FormMoneyS3Export_Closing);
		}

		private void AddButton(Button button, string key, int left, EventHandler click)
		{
			button.Text = Language.GetTranslationS(key);
			button.SetBounds(left, 267, 75, 25);
			button.Click += click;
			Controls.Add(button);
		}

		private void FormMoneyS3Export_Load(object sender, EventArgs e)
		{
			if (AutomaticRun)
				ButtonExport_Click(null, null);
		}

		private void ButtonExport_Click(object sender, EventArgs e)
		{
			// While a thread runs, this button acts as Stop. Clearing AutomaticRun keeps the form
			// open after a stopped automatic run.
			if (ThreadExport != null)
			{
				AutomaticRun = false;
				StopThread();
				return;
			}
			ListBoxLog.Items.Clear();
			// RunContact and RunMoneyS3 are static on MainClass, so they are copied from the check
			// boxes before the new instance is built.
			MainClass.RunContact = CheckBoxRunContact.Checked;
			MainClass.RunMoneyS3 = CheckBoxRunMoneyS3.Checked;
			Export = new MainClass(new Language());
			Export.OnGetProcessInfo += new MainClass.GetProcessInfo(mc_OnGetProcessInfo);
			ThreadExport = new Thread(new ThreadStart(RunExport));
			ThreadExport.Name = "Export";
			ButtonExport.Text = Language.GetTranslationS("FormMoneyS3Export.Stop");
			Cursor = Cursors.AppStarting;
			ThreadExport.Start();
		}

		/// <summary>
		/// The export thread: MainClass reports each year's end, the thread's end is the run's.
		/// </summary>
		private void RunExport()
		{
			Export.RunExport();
			// Finished changes controls, so it is queued to the form's thread instead of being
			// called from the export thread.
			BeginInvoke(new MethodInvoker(Finished));
		}

		private void StopThread()
		{
			if (ThreadExport == null)
				return;
			ThreadExport.Abort();
			// Join waits until the aborted thread has ended, so Finished below never runs
			// alongside it.
			ThreadExport.Join();
			ListBoxLog.Items.Add(Language.GetTranslationS("FormMoneyS3Export.StopByUser"));
			Finished();
		}

		private void Finished()
		{
			ThreadExport = null;
			Cursor = Cursors.Default;
			ButtonExport.Text = Language.GetTranslationS("FormMoneyS3Export.Export");
			// An automatic run closes the form itself when the export ends.
			if (AutomaticRun)
				Close();
		}

		/// <summary>
		/// Raised on the export thread; the list is updated on the form's own thread.
		/// </summary>
		private void mc_OnGetProcessInfo(object sender, ProcessInfo pi)
		{
			// BeginInvoke does not wait, so the export thread never blocks on the form.
			BeginInvoke(new MainClass.GetProcessInfo(ShowProcessInfo), new object[] { sender, pi });
		}

		private void ShowProcessInfo(object sender, ProcessInfo pi)
		{
			string text = pi.Message;
			// End and error items show the form's own text in place of their message. Other items
			// with an empty message are not listed.
			if (pi.InfoType == ProcessInfo.InfoTypes.itEnd)
				text = Language.GetTranslationS("FormMoneyS3Export.Finished");
			else if (pi.InfoType == ProcessInfo.InfoTypes.itError)
				text = Language.GetTranslationS("FormMoneyS3Export.Error");
			if (text != null && text.Length > 0)
				ListBoxLog.Items.Add((pi.EntityType == ProcessInfo.EntityTypes.enMoney ? "Money S3: " : string.Empty) + text);
		}

		private void ButtonShowLog_Click(object sender, EventArgs e)
		{
			Services.FormsServices.ShowLogFile(LogFile);
		}

		private void ButtonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormMoneyS3Export_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cleared before StopThread so that Finished, called from it, does not call Close
			// again while the form is closing.
			AutomaticRun = false;
			StopThread();
		}
	}
}
