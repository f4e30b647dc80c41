/*
 * Buffers IIS-style access log lines from requests and flushes them on a background thread to a
 * daily W3C-format file. CreateIISLog appends a formatted line to the static buffer, and the
 * thread started by StartIISLog drains that buffer roughly once a second. Both sides lock the same
 * list, so a request never adds a line while a flush is writing and clearing it. Errors on either
 * path trigger at most one notification mail per process.
 */
using System;
using System.Collections;
using System.Threading;
using System.IO;
using System.Web.Mail;
using System.Web;

using Core;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// This class creates iis-like logs of portal site
	/// </summary>
	public class IISLog
	{
		/// <summary>
		/// Static, so the instance created in StartIISLog and the instances that call CreateIISLog
		/// share one buffer.
		/// </summary>
		private static ArrayList lines = new ArrayList();

		private static Thread writer = null;
		/// <summary>
		/// Set before sending, so a failed send is not retried and every later error is dropped
		/// silently.
		/// </summary>
		private static bool mailSent = false;

		public static void StartIISLog() // called from Global
		{
			// The thread loops forever once writing is enabled.
			writer = new Thread(new ThreadStart(new IISLog().WriterProcessor));
			writer.Start();
		}

		public void WriterProcessor() 
		{
			bool doWriting = false;
			// Prefixing "" turns a missing setting into an empty string, so logging stays off
			// without throwing.
			if ("" + Core.ExtendedConfigurationSettings.AppSettings["IISLogAbsPath"] != "") 
				doWriting = true;
			while (doWriting) 
			{
				try  
				{
					Thread.Sleep(1000);
					string fname = "ex" + DateTime.Now.ToString("yyMMdd") + ".log";
					// The setting is concatenated directly, so it must end with a path separator
					// for the file to land inside that folder.
					string filePath = Core.ExtendedConfigurationSettings.AppSettings["IISLogAbsPath"] + fname;
					ProcessLine(filePath);
				} 
				catch (Exception ex)
				{
					try
					{
						SendMail(ex);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private void AddLine(string line)
		{
			lock(lines)
			{
				lines.Add(line);
			}
		}
 
		private void ProcessLine(string LogPath)
		{
			lock (lines)
			{
				// Checked before AppendText creates the file, so the header is written only to a
				// new day's file.
				bool fileExists = File.Exists(LogPath);
				TextWriter w = File.AppendText(LogPath);
				if (!fileExists)
				{
					string l = string.Empty;
					l += "#Software: Microsoft Internet Information Services 5.0\n";
					l += "#Version: 1.0\n";
					l += "#Date: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.DateTimeFormatInfo.InvariantInfo) + "\n";
					l += "#Fields: date time c-ip cs-username cs-method cs-uri-stem cs-uri-query sc-status sc-bytes cs(User-Agent) cs(Cookie) cs(Referer)\n";
					w.Write(l.Replace("\n", w.NewLine));
				}
				foreach (object line in lines)
				{
					w.Write(line.ToString().Replace("\n", w.NewLine));
				}
				// Cleared inside the lock, after the whole buffer has been written.
				lines.Clear();
				w.Close();
			}
		}

		private void SendMail(Exception ex)
		{
			if (mailSent) return;
			mailSent=true;

			// Falls back to the general SMTP setting when no log-specific server is configured.
			string smtp = "" + Core.ExtendedConfigurationSettings.AppSettings["IISLogProblemSMTPServer"];
			if (smtp.Length==0)
				smtp = Core.ExtendedConfigurationSettings.AppSettings["MailSmtpServer"];

			MailMessage mail = new MailMessage();
			mail.BodyFormat = MailFormat.Text;
			mail.Subject = "Chyba v IIS logu";
			mail.To = Core.ExtendedConfigurationSettings.AppSettings["IISLogProblemMail"];
			mail.From = "IISlog";
			mail.Body = ex.Message;
			SmtpMail.SmtpServer = smtp;
			SmtpMail.Send(mail);
		}

		public void CreateIISLog(string tabName)
		{
			try
			{
				HttpContext context = HttpContext.Current;
				if (context!=null)
				{
					//Create page name from tab name
					string page = tabName;
					// A tab name with no characters removed, such as "Home", becomes "/home.asp".
					if (Functions.IsEmptyString(page))
						page = "Not specified tab name";
					page = page.ToLower();
					page = Functions.RemoveInvalidFileNameChars(page);
					page = page + ".asp"; 
					page = "/" + page;

					HttpServerUtility server = context.Server;
					HttpRequest request = context.Request;

					//Create log file
					string fname = "ex" + DateTime.Now.ToString("yyMMdd") + ".log";
					string filePath = server.MapPath("~/IISLogs/" + fname);

					//get user agent
					string referer = request.ServerVariables["HTTP_REFERER"];
					string userAgent = request.ServerVariables["HTTP_USER_AGENT"];
					if (Functions.IsEmptyString(userAgent))
						userAgent = "Unknown user agent";
					if (Functions.IsEmptyString(referer))
						referer = "-";
					// Keeps the user agent a single space-separated field.
					userAgent = userAgent.Replace(" ","+");


					//Create log line
					string line = string.Empty;
					// Fields follow the header order: date, time, client IP, "-" for the user,
					// method, page, "-" for the query, then a fixed status of 200 and 1024 bytes,
					// the user agent, "-" for the cookie, and the referer.
					line += string.Format("{0} {6} {1} - {2} {3} - 200 1024 {4} - {5}",
						DateTime.Now.ToString("yyyy-MM-dd",System.Globalization.DateTimeFormatInfo.InvariantInfo),
						request.ServerVariables["REMOTE_ADDR"],
						request.ServerVariables["REQUEST_METHOD"],
						page,
						userAgent,
						referer,
						DateTime.Now.ToString("T",System.Globalization.DateTimeFormatInfo.InvariantInfo)
					) + "\n";

					AddLine(line);
				}
			}
			catch (Exception ex)
			{
				try
				{
					SendMail(ex);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
