using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mail;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Collects failures in a list instead of throwing, so callers should check IsErrorOccured or
	/// OccuredErrors; SendMail throws the first collected error.
	/// </summary>
	public class Mail
	{
		private MailMessage Message = new MailMessage();
		private string _BodyContentPath = string.Empty;
		private Hashtable _BodyContentDynamicValues = new Hashtable();
		private ArrayList _OccuredErrors = new ArrayList();

		private enum PathType{
			Url,
			FileSystem,
			Empty,
			NotValid
		};

		private PathType BodyContentPathType = PathType.Empty;
		private bool IsPreSendDone = false;
		private Encoding _BodyContentEncoding = null;

		/// <summary>
		/// Default Constructor, needs settings
		/// </summary>
		public Mail()
		{
			Message.BodyFormat = MailFormat.Html;
			Message.BodyEncoding = Encoding.UTF8;
			this.BodyContentEncoding = Message.BodyEncoding;
			
			// SmtpMail.SmtpServer is static, so this sets the server for every mail in the
			// process, not just this instance.
			SmtpMail.SmtpServer = Core.ExtendedConfigurationSettings.AppSettings["MailSmtpServer"];
			
		}

		/// <summary>
		/// Constructor of mail with automatically initializing of 
		/// senderer, recipient and message subject
		/// </summary>
		/// <param name="subject">message subject</param>
		/// <param name="to">recipient of mail</param>
		/// <param name="from">sender of mail</param>
		public Mail(string subject,string to, string from)
			:this()
		{
			this.To = to;
			this.From = from;
			this.Subject = subject;
		}

		/// <summary>
		/// Constructor of mail with automatically initializing of 
		/// senderer, recipient and message subject.
		/// Body is get from specified path special characters "%20" in place with spaces (like IE)
		/// </summary>
		/// <param name="subject">message subject</param>
		/// <param name="to">recipient of mail</param>
		/// <param name="from">sender of mail</param>
		/// <param name="bodyContentPath">path to body content</param>
		public Mail(string subject,string to, string from,string bodyContentPath)
			:this(subject, to, from)
		{
			this.BodyContentPath = bodyContentPath;
		}

		/// <summary>
		/// Constructor of mail with automatically initializing of 
		/// senderer, recipient and message subject.
		/// Body is get from specified path special characters "%20" in place with spaces (like IE)
		/// </summary>
		/// <param name="subject">message subject</param>
		/// <param name="to">recipient of mail</param>
		/// <param name="from">sender of mail</param>
		/// <param name="bodyContentPath">path to body content</param>
		/// <param name="bodyContentEncoding">encoding for reading body content</param>
		public Mail(string subject,string to, string from,string bodyContentPath, Encoding bodyContentEncoding)
			:this(subject, to, from, bodyContentPath)
		{
			this.BodyContentEncoding = bodyContentEncoding;
		}

		/// <summary>
		/// Getting occured errors as exceptions
		/// </summary>
		public Exception[] OccuredErrors
		{
			get
			{
				return (Exception[])_OccuredErrors.ToArray(typeof(Exception));
			}
		}

		/// <summary>
		/// Getting first ccured error as one error (without array)
		/// </summary>
		public Exception OccuredError
		{
			get
			{
				if (_OccuredErrors.Count > 0)
					return (Exception)_OccuredErrors[0];
				else return null;
			}
		}

		/// <summary>
		/// Getting and setting path to body content, which can be instandly loaded or
		/// loaded before sending.
		/// </summary>
		/// <remarks>See also types: System.Web.Mail.MailFormat, System.Text.Encoding</remarks>
		public string BodyContentPath
		{
			get
			{
				return _BodyContentPath;
			}
			set
			{
				_BodyContentPath = value;

				// Path.GetFullPath throwing ArgumentException, NotSupportedException or PathTooLongException
				// is what routes a value to the URL branch; any other exception marks the path NotValid.
				if (!Functions.IsEmptyString(_BodyContentPath)) 
				{
					// BodyContentPathType specifies with number, of which type is path.
					// There are testing which type path is, and specifies BodyContentPathType value and if URL, 
					// it (URL) normalize. Else, there change BodyContentPathType value to "NotValid"
					try
					{
						Path.GetFullPath(_BodyContentPath);
						// Windows refuses a URL here with NotSupportedException; Mono takes it for a relative path.
						if (_BodyContentPath.IndexOf("://") > 0)
							throw new ArgumentException("URI formats are not supported.");
						BodyContentPathType = PathType.FileSystem;
					}
					catch(ArgumentException) // is not a file system path
					{
						BodyContentPathType = PathType.Url;
					}
					catch(System.IO.PathTooLongException)    // is not a file system path
					{
						BodyContentPathType = PathType.Url;
					}
					catch(NotSupportedException) // Windows refuses a URL's colon with this
					{
						BodyContentPathType = PathType.Url;
					}
					catch (Exception exc)
					{
						WriteError("Not valid BodyContentPath", exc);
						BodyContentPathType = PathType.NotValid;
					}
					
					// Specify BodyContentPathType value
					switch (BodyContentPathType)
					{
						case PathType.FileSystem:
							if (!File.Exists(_BodyContentPath))
							{
								WriteError(new FileNotFoundException("Specified file not found \"" + _BodyContentPath + "\".", _BodyContentPath));
								BodyContentPathType = PathType.NotValid;
							}
							break;
						case PathType.Url:
							try
							{
								// A relative path is resolved against the current request URL, so
								// "body.htm" becomes a sibling of the current page. This needs an
								// HTTP context.
								Uri tmpUri = new Uri(new Uri(this.FullUrl), _BodyContentPath, false);
                    
								// Stores the absolute URL, so the getter returns a different
								// string from the one assigned.
								_BodyContentPath = tmpUri.ToString();  
							}
							catch(UriFormatException)
							{
								// is not a URL!
								BodyContentPathType = PathType.NotValid;
								WriteError("Specified path of body content is not valid.");
							}
							catch(Exception ex)
							{
								BodyContentPathType = PathType.NotValid;
								WriteError("URL specified in BodyContentPath is not valid.", ex);
							}
							break;
						default:
							break;
					}
				}
				else
					_BodyContentPath = string.Empty;
		
				// Any change to the path forces DoPreSend to run again, so the body is reloaded on
				// the next SendMail.
				IsPreSendDone = false;
			}
		}

		/// <summary>
		/// Collection (of Hashtables) of dynamic values added to BodyContent when message sending.
		/// If there are specified a value, which doesn't exist in content, nothing happen.
		/// </summary>
		public Hashtable BodyContentDynamicValues
		{
			get
			{
				return _BodyContentDynamicValues;
			}
		}

		/// <summary>
		/// Getting and setting message format
		/// </summary>
		/// <remarks>The Body Content (content type) will probably reset, when calling this</remarks>
		public MailFormat BodyFormat
		{
			get
			{
				return this.Message.BodyFormat;
			}
			set
			{
				this.Message.BodyFormat = value;
			}
		}

		/// <summary>
		/// Getting and setting message body encoding
		/// Default value is equal to BodyEncoding
		/// </summary>
		public System.Text.Encoding BodyContentEncoding
		{
			get
			{
				return _BodyContentEncoding;
			}
			set
			{
				_BodyContentEncoding = value;
			}
		}

		/// <summary>
		/// Getting and setting message active encoding. 
		/// When using value other than ANSI (Windows) or MIME, Data-Encoding must be off
		/// Default value is UTF-8.
		/// </summary>
		public System.Text.Encoding BodyEncoding
		{
			get
			{
				return this.Message.BodyEncoding;
			}
			set
			{
				this.Message.BodyEncoding = value;
			}
		}

		public string Subject
		{
			get
			{
				return this.Message.Subject;
			}
			set
			{
				this.Message.Subject = value;
			}
		}

		public string To
		{
			get
			{
				return this.Message.To;
			}
			set
			{
				this.Message.To = value;
			}
		}

		public string From
		{
			get
			{
				return this.Message.From;
			}
			set
			{
				this.Message.From = value;
			}
		}

		/// <summary>
		/// Getting actual message body
		/// </summary>
		public string Body
		{
			get
			{
				return this.Message.Body;
			}
			set
			{
				this.Message.Body = value;
			}
		}

		/// <summary>
		/// Getting and setting mail server.
		/// </summary>
		public string SmtpServer
		{
			get
			{
				return SmtpMail.SmtpServer;
			}
			set
			{
				// The configured server is written first but is then always overwritten by value,
				// so the final server is the assigned value.
				if (Functions.IsEmptyString(SmtpMail.SmtpServer))
					SmtpMail.SmtpServer = Core.ExtendedConfigurationSettings.AppSettings["MailSmtpServer"];
				
				SmtpMail.SmtpServer = value;
			}
		}
		
		/// <summary>
		/// Getting boolean value is some error occured.
		/// </summary>
		public bool IsErrorOccured
		{
			get
			{
				return _OccuredErrors.Count != 0;
			}
		}
		
		/// <summary>
		/// Getting  full URL from current context
		/// </summary>
		private string FullUrl
		{
			get
			{
				return Functions.GetCurrentFullURL;
			}
		}

		#region Content storing functions

		/// <summary>
		/// Get URL source content by URL
		/// </summary>
		/// <param name="requestUri">URL address</param>
		/// <param name="encoding">
		/// Encoding for reading returned source. 
		/// If NULL, content will be read with Default value.
		/// </param>
		/// <returns>Content of URL request</returns>
		/// <remarks>This method should used when any error is occured.</remarks>
		private string GetSourceFromWebRequest(Uri requestUri, Encoding encoding)
		{	
			string tmpString = string.Empty;
			try
			{
				HttpWebRequest hwRequest = (HttpWebRequest)WebRequest.Create(requestUri);
				
				// Set user agent like IE browser
				hwRequest.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0b; Windows NT 5.0)";
				
				// Getting credential from current user, probably I.S.
				// needn't for normal Request, effect performance of this method
				hwRequest.Credentials = CredentialCache.DefaultCredentials;
				
				WebResponse wResp = hwRequest.GetResponse();
				Stream bodyContentStream = wResp.GetResponseStream();
				
				TextReader trd = null;
				
				if (encoding != null)
					trd = new StreamReader(bodyContentStream, encoding);
				else
					trd = new StreamReader(bodyContentStream);
				
				tmpString = trd.ReadToEnd();
				
				// The streams are closed only on success; a failed read leaves them to be
				// finalized.
				trd.Close();
				bodyContentStream.Close();
			}
			catch(Exception exc)
			{
				WriteError("Problem to download page source from URL " + requestUri.ToString(), exc);
			}
			
			return tmpString;
		}

		/// <summary>
		/// Get file source content by specified path
		/// </summary>
		/// <param name="path">path to file</param>
		/// <param name="encoding">
		/// Encoding for reading file. 
		/// If NULL, file will be read with Default value.
		/// </param>
		/// <returns>Content of the file (class variable string)</returns>
		/// <remarks>This method should used when any error is occured.</remarks>
		private string GetSourceFromFile(string path , Encoding encoding)
		{
			string tmpString = string.Empty;

			try
			{
				FileInfo fi = new FileInfo(path);
				// A missing file gives an empty string and no recorded error; the path setter
				// reports missing files when the path is assigned.
				if (fi.Exists)
				{
					TextReader trd;
					if (encoding != null)
						trd = new StreamReader(fi.OpenRead(), encoding);
					else
						trd = new StreamReader(fi.OpenRead());
						
					tmpString = trd.ReadToEnd();

					trd.Close();
				}
			}
			catch(Exception exc)
			{
				WriteError("Problem to load file " + path,exc);
			}

			return tmpString;
		}

		#endregion

		#region Error functions

		/// <summary>
		/// Writes a new error to list of occured errors.
		/// </summary>
		/// <param name="ex">Exception, which occured in this class</param>
		private void WriteError(Exception ex)
		{
			_OccuredErrors.Add(ex);
		}

		/// <summary>
		/// Writes a new error to list of occured errors.
		/// </summary>
		/// <param name="errorMessage">Error message</param>
		private void WriteError(string errorMessage)
		{
			_OccuredErrors.Add(new Exception(errorMessage));
		}

		private void WriteError(string message,Exception innerException)
		{
			_OccuredErrors.Add(new Exception(message,innerException));
		}

		/// <summary>
		/// Check important mail settings
		/// </summary>
		private void CheckSettings()
		{
			if (Functions.IsEmptyString(this.Message.To))
				WriteError("Recipient isn't specified.");
			
			if (Functions.IsEmptyString(this.Message.From))
				WriteError("Sender isn't specified.");
		}
		#endregion 

		/// <summary>
		/// Add new attachment.
		/// </summary>
		/// <remarks>See MailAttachment for more informations.</remarks>
		/// <param name="att">MailAttachment class</param>
		public void AddAttachment(MailAttachment att)
		{
			Message.Attachments.Add(att);
		}

		/// <summary>
		/// Clear all occured errors
		/// </summary>
		public void ClearErrors()
		{
			this._OccuredErrors.Clear();
		}

		/// <summary>
		/// Load all what can be loaded before sending mail, which isn't possible
		/// to do in instantly file or specified path to body content.
		/// </summary>
		public void DoPreSend()
		{
			// Any earlier error, including one recorded by the path setter, skips loading the body
			// and the placeholder substitution.
			CheckSettings();
			
			if (!IsErrorOccured)
			{
				// To setup message body from file or URL
				switch (this.BodyContentPathType)
				{
					case PathType.FileSystem:
						this.Body = this.GetSourceFromFile(this.BodyContentPath, this.BodyContentEncoding);
						break;
					case PathType.Url:
						this.Body = this.GetSourceFromWebRequest(new Uri(this.BodyContentPath), this.BodyContentEncoding);
						break;
					default:
						break;
				}

				// To modify dynamic content
				string dkey;
				// Replacements run in Hashtable order, which is not defined; if one value contains
				// another key, the result depends on that order.
				foreach (DictionaryEntry entry in BodyContentDynamicValues)
				{
					dkey = Convert.ToString(entry.Key);
					if (!Functions.IsEmptyString(dkey))
						this.Body = this.Body.Replace(dkey, Convert.ToString(entry.Value));
				}
			}
			
			// Set this mail to state, that this functions is pre-sending done.
			IsPreSendDone = true;
		}

		/// <summary>
		/// Base sending function
		/// </summary>
		public bool SendMail()
		{
			if (!IsPreSendDone)
				DoPreSend();
			
			// Errors from CheckSettings or loading stop the send, and the first recorded error is
			// rethrown as is.
			if (!IsErrorOccured)
			{
				try
				{
					SmtpMail.Send(Message);
				}
				catch (Exception ex)
				{
					throw new Exception("Mail na adresu '" + Message.To + "' se nepodařilo odeslat", ex);
				}
			}
			else 
				throw (Exception)_OccuredErrors[0];
			// Always true once reached, because every failure path above throws.
			return !IsErrorOccured;	
		}
	}
}
