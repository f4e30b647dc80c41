/*
 * Wraps a file input and an Upload checkbox that says whether a new file should be taken. On load,
 * a required control forces the checkbox on. In the browser, ShowInfo re-evaluates the checkbox
 * whenever the chosen file changes. The server validator accepts either a real, non-empty file
 * with a clean name or, for an optional control, no file and an unchecked box. PreRender shows the
 * invalid-characters label that validation flagged and resets a checked box after a postback with
 * an alert. PostedFile yields the file only when the page validated.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Dorledex.Core;

namespace ASPNetPortal.UserControls
{
	/// <summary>
	///		The class presents user control of button containing
	///		information about uploadable file and checkbox of state
	///		(checkbox can be not checked if information is not altered, 
	///		false otherwise)
	/// </summary>
	public abstract class UploadButton : UserControl 
	{
		#region User Controls
		protected HtmlInputFile RealFile;
		public CheckBox Upload;
		protected Label InvalidCharsErrorMessage;		
		protected CustomValidator CustomValidatorUpload;
		#endregion

		#region Indications
		/// <summary>
		/// Set by ServerCheckinValidation and read in OnPreRender to show InvalidCharsErrorMessage;
		/// it stays false when validation did not run in the request.
		/// </summary>
		private bool invalidCharacterFound = false;
		protected bool fileRequired = false;		
		#endregion
		
		#region Customized properties
		public bool FileRequired 
		{
			get { return this.fileRequired; }
			set
			{
				this.fileRequired = value;
				// A required file cannot be skipped, so the checkbox is hidden; Page_Load also
				// forces it checked.
				this.Upload.Visible = !value;
			}
		}
		
		public bool Enabled 
		{
			get { return !this.RealFile.Disabled; }
			set
			{
				this.RealFile.Disabled = !value;
				this.Upload.Enabled = value;
			}
		}

		public int TabIndex
		{
			get
			{
				// Gives -1 when the tabindex attribute is absent or not convertible to an integer.
				if (Dorledex.Core.ConvertFunctions.IsConvertibleToInt32(this.RealFile.Attributes["tabindex"]))
					return Convert.ToInt32(this.RealFile.Attributes["tabindex"]);
				else
					return -1;
			}
			set
			{
				this.RealFile.Attributes.Add("tabindex", value.ToString());
			}
		}
		
		public HttpPostedFile PostedFile 
		{
			get 
			{
				// Reading Page.IsValid needs validation to have run first; when the page fails,
				// null is returned instead of the posted file.
				if(Page.IsValid)
					return RealFile.PostedFile;
				else
					return null;
			}
		}
		#endregion

		#region Customized methods
		private void RegisterInfoJS()
		{
			// Braces are doubled for string.Format, which puts the checkbox client id in {0} and
			// the file input's in {1}. ShowInfo checks the box only when the chosen name holds
			// neither two backslashes in a row nor '://', so C:\docs\a.txt checks it while
			// \\server\a.txt leaves it unchecked.
			string JScript = @"
                              <script language=""JavaScript"">
                              <!--
                              function ShowInfo()
                              {{
								var cb = document.all[ '{0}' ];
                                var fileName = document.all['{1}'].value;                                
								if ( cb != null ) 
                                {{
									cb.checked=false;
									if( fileName.indexOf( '\\\\' ) == -1 ) 
                                  {{
										if( fileName.indexOf( '://' ) == -1 ) 
                                    {{
											cb.checked=true;
										}}
									}}
								}}
                              }}
                              //-->
                              </script>";

			this.Page.RegisterClientScriptBlock("infoScript",
				string.Format(JScript,this.Upload.ClientID,this.RealFile.ClientID)
				);
		}
		
		private void UncheckInvalid()
		{
			// A missing file, an empty file name or zero bytes means there is nothing to upload,
			// so the box is cleared.
			if (this.RealFile.PostedFile == null || (this.RealFile.PostedFile.FileName.Length == 0 || this.RealFile.PostedFile.ContentLength == 0))
				this.Upload.Checked = false;
		}
		#endregion
		#region Eventhandlers
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);			
			RegisterInfoJS();
			
			this.RealFile.Attributes.Add("onchange", "ShowInfo();");

			UncheckInvalid();

			this.InvalidCharsErrorMessage.Visible = invalidCharacterFound;

			string errorJS = @"
					<script language='javascript'>
						alert( 'Musíte znovu vybrat dokument k uložení na serveru!' );
					</script>
				";

			// After a postback the browser's file input comes back empty, so a box still checked
			// is cleared and the user is alerted to pick the document again.
			if(base.IsPostBack && this.Upload.Checked)
			{
				this.Upload.Checked = false;
				this.Page.RegisterStartupScript("warnUpload",errorJS);
			}
		}
		
		protected void ServerCheckinValidation(object source,ServerValidateEventArgs args)
		{
			char[] invalidPathChars = System.IO.Path.InvalidPathChars;
			
			if (this.RealFile.PostedFile != null)
			{
				foreach( char c in invalidPathChars )
					if( this.RealFile.PostedFile.FileName.IndexOf( c ) > -1 )
					{
						invalidCharacterFound = true;
						break;
					}
			}
			// Valid when a non-empty file with no invalid path characters was posted, or when the
			// control is optional, the box is unchecked and no file or an empty one came. Example:
			// optional, unchecked, no file gives valid; required with no file gives invalid.
			args.IsValid = !((this.RealFile.PostedFile == null) || (this.RealFile.PostedFile.ContentLength <= 0) || invalidCharacterFound) 
				|| (!this.FileRequired && !this.Upload.Checked && (RealFile.PostedFile == null || RealFile.PostedFile.ContentLength == 0));

			UncheckInvalid();			
		}

		private void Page_Load(object sender, EventArgs e)
		{
			this.InvalidCharsErrorMessage.DataBind();
			this.Upload.DataBind();

			CustomValidatorUpload.ErrorMessage = @_.__["COMPONENTS_UploadButton_ErrorMessage"];

			if (this.fileRequired)
				this.Upload.Checked = true;
		}
		#endregion

		#region Eventhandling methods
		protected override void OnInit(EventArgs e) 
		{
			// The Load handler is attached here, before base.OnInit, so it is in place when Load
			// fires.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent() 
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
