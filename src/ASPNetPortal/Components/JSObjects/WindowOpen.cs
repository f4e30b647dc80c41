using System;
using System.Web;
using System.Web.UI;
using ASPNetPortal;

namespace ASPNetPortal.Components.JSObjects
{
	/// <summary>
	/// Zastřešující třída pro výčtové typy
	/// </summary>
	public class WindowOpenEnumerationTypes
	{
		/// <summary>
		/// Each value maps to a window.open target name in TranslateTargetEnum, and any unmapped
		/// value falls back to "_blank".
		/// </summary>
		public enum Target {Blank, Media, Parent, Search, Self, Top};
		public enum HistoryReplace {NoAction, Replace, LeaveAndAddNew};
		public enum DialogEdge {Sunken, Raised};
	}

	/// <summary>
	/// Tato třída generuje JS metodu, která otevře nové okno v prohlížeči
	/// </summary>
	public class WindowOpen
	{
		#region class members

		/// <summary>
		/// This suffix is appended to the caller's ClientID to name the generated dialog function,
		/// so client script can rebuild the name as ClientID + "_OpenNewDialog".
		/// </summary>
		public const string GetOpenDialogFunctionName = "_OpenNewDialog";

		public string FrameWidth
		{
			set {_frameWidth = value;}
			get {return _frameWidth;}
		}
		
		public string FrameHeight
		{ 
			set {_frameHeight = value;}
			get {return _frameHeight;}
		}
		
		/// <summary>
		/// Get or sets url for window to show
		/// </summary>
		public string Url
		{
			set {_url = value;}
			get {return _url;}
		}

		/// <summary>
		/// Get or sets the way of showing
		/// </summary>
		public WindowOpenEnumerationTypes.Target Target
		{
			set {_target = value;}
			get {return _target;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show window in the channel mode.
		/// Default false
		/// </summary>
		public bool ChannelMode
		{
			set {_channelMode = value;}
			get {return _channelMode;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show directories window.
		/// Default true
		/// </summary>
		public bool Directories
		{
			set {_directories = value;}
			get {return _directories;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show in full screen mode
		/// Default false
		/// </summary>
		public bool FullScreen
		{
			set {_fullScreen = value;}
			get {return _fullScreen;}
		}
		
		/// <summary>
		/// Gets or sets the value of window height in pixels
		/// Default 480
		/// </summary>
		public int Height
		{
			set {_height = value;}
			get {return _height;}
		}
		
		/// <summary>
		/// Gets or sets the value of left position of the window in pixels
		/// Default 50
		/// </summary>
		public int Left
		{
			set {_left = value;}
			get {return _left;}
		}
		
		/// <summary>
		/// Gets or sets the value inndicating wheter to show location bar
		/// Default true
		/// </summary>
		public bool Location
		{
			set {_location = value;}
			get {return _location;}
		}

		/// <summary>
		/// Gets or sets the value indicating wheter to show menu bar
		/// Default true
		/// </summary>
		public bool MenuBar
		{
			set {_menuBar = value;}
			get {return _menuBar;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show resizable handlers
		/// Default true
		/// </summary>
		public bool Resizable
		{
			set {_resizable = value;}
			get {return _resizable;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show scroll bars
		/// Default true
		/// </summary>
		public bool ScrollBars
		{
			set {_scrollBars = value;}
			get {return _scrollBars;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show status bar
		/// Default true
		/// </summary>
		public bool Status
		{
			set {_status = value;}
			get {return _status;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter to show title bar
		/// Default true
		/// </summary>
		public bool TitleBar
		{
			set {_titleBar = value;}
			get {return _titleBar;}
		}

		/// <summary>
		/// Gets or sets the value indicating wheter to show tool bar
		/// Default true
		/// </summary>
		public bool ToolBar
		{
			set {_toolBar = value;}
			get {return _toolBar;}
		}

		/// <summary>
		/// Gets or sets the value of upper edge of the window in pixels
		/// Default 50
		/// </summary>
		public int Top
		{
			set {_top = value;}
			get {return _top;}
		}

		/// <summary>
		/// Gets or sets the value of window width in pixels
		/// Default 640
		/// </summary>
		public int Width
		{
			set {_width = value;}
			get {return _width;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating how to replace actual url in the window
		/// </summary>
		public WindowOpenEnumerationTypes.HistoryReplace History
		{
			set {_history = value;}
			get {return _history;}
		}
		
		/// <summary>
		/// Gets or sets the value inndicating the dialog will be centered in the box
		/// Default true
		/// </summary>
		public bool DialogCenter
		{
			set {_dialogCenter = value;}
			get {return _dialogCenter;}
		}
		
		/// <summary>
		/// Gets or sets the value indicating wheter the dialog will be hidden after output
		/// Default false
		/// </summary>
		public bool DialogHide
		{
			set {_dialogHide = value;}
			get {return _dialogHide;}
		}
		
		/// <summary>
		/// Gets or sets the edge style of the window.
		/// Default raised
		/// </summary>
		public WindowOpenEnumerationTypes.DialogEdge DialogEdge
		{
			set {_dialogEdge = value;}
			get {return _dialogEdge;}
		}

		/// <summary>
		/// Gets or sets the value inndecating the help bar
		/// Default true
		/// </summary>
		public bool DialogHelp
		{
			set {_dialogHelp = value;}
			get {return _dialogHelp;}
		}

		/// <summary>
		/// Gets or sets the value indicating the window should be shown without bordes
		/// Default false
		/// </summary>
		public bool DialogUnadorned
		{
			set {_dialogUnadorned = value;}
			get {return _dialogUnadorned;}
		}
		
		/// <summary>
		/// Gets or sets the value which is being passed in the window
		/// Default "null"
		/// </summary>
		public string DialogArguments
		{
			set 
			{
				_dialogArguments = value;
				// The value is written unquoted as the second argument of showModalDialog, so it
				// must be a JavaScript expression. A null or empty value becomes the literal
				// "null" to keep the script valid.
				if (ASPNetPortal.Functions.IsEmptyString(_dialogArguments)) _dialogArguments = "null"; 
			}
			get {return _dialogArguments;}
		}

		#endregion

		#region protected members

		//parameters related to Modal Dialog
		private string _frameWidth = null;
		private string _frameHeight = null;
		
		//parameters related to new window
		private string _url = "about:blank";
		private WindowOpenEnumerationTypes.Target _target = WindowOpenEnumerationTypes.Target.Blank;
		private bool _channelMode = false;
		private bool _directories = true;
		private bool _fullScreen = false;
		private int _height = 480;
		private int _left = 50;
		private bool _location = true;
		private bool _menuBar = true;
		private bool _resizable = true;
		private bool _scrollBars = true;
		private bool _status = true;
		private bool _titleBar = true;
		private bool _toolBar = true;
		private int _top = 50;
		private int _width = 640;
		private WindowOpenEnumerationTypes.HistoryReplace _history = 
			WindowOpenEnumerationTypes.HistoryReplace.NoAction;
		
		//parametrs related to Modal Dialog
		private bool _dialogCenter = true;
		private bool _dialogHide = false;
		private WindowOpenEnumerationTypes.DialogEdge _dialogEdge = 
			WindowOpenEnumerationTypes.DialogEdge.Raised;
		private bool _dialogHelp = true;
		private bool _dialogUnadorned = false;
		private string _dialogArguments = "null";
		
		#endregion
		
		#region Constructors

		public WindowOpen() {}

		public WindowOpen(string url) {Url = url;}

		public WindowOpen(string url, WindowOpenEnumerationTypes.Target target)
		{
			Url = url;
			Target = target;
		}
		#endregion

		#region public methods
		
		/// <summary>
		/// Registers functions in the java script for opening window
		/// </summary>
		/// <param name="page">shuld be "this" of the ASP.NET user control</param>
		/// <param name="callerClientId">should be ClientID property of the server side control
		/// It is usen for generating function name, which will be generated by this function
		/// It will be executed from the client script</param>
		/// <param name="attachToOnLoad">sets the function in the onload page event</param>
		/// <returns></returns>
		public string RegisterOpenNewWindowScript(Page page, string callerClientId, bool attachToOnLoad)
		{
			//parametry okna
			string strAttributes = "";
			
			// Convert.ToByte turns a bool into 1 or 0. With the defaults the feature string starts
			// "channelmode=0,directories=1,fullscreen=0,height=480,left=50,...".
			strAttributes += "channelmode=" + Convert.ToByte(_channelMode).ToString();
			strAttributes += ",directories=" + Convert.ToByte(_directories).ToString();
			strAttributes += ",fullscreen=" + Convert.ToByte(_fullScreen).ToString();
			strAttributes += ",height=" + Convert.ToString(_height);
			strAttributes += ",left=" + Convert.ToString(_left);
			strAttributes += ",location=" + Convert.ToByte(_location).ToString();
			strAttributes += ",menubar=" + Convert.ToByte(_menuBar).ToString();
			strAttributes += ",resizable=" + Convert.ToByte(_resizable).ToString();
			strAttributes += ",scrollbars=" + Convert.ToByte(_scrollBars).ToString();
			strAttributes += ",status=" + Convert.ToByte(_status).ToString();
			strAttributes += ",titlebar=" + Convert.ToByte(_titleBar).ToString();
			strAttributes += ",toolbar=" + Convert.ToByte(_toolBar).ToString();
			strAttributes += ",top=" + Convert.ToString(_top);
			strAttributes += ",width=" + Convert.ToString(_width);
			//name of the new function
			string functionName = callerClientId + "_OpenNewWindow()";
			//java script openNewWindow() function
			string script = @"
                      <script language=""JavaScript"">
                      <!--
                      {4}
                      function " + functionName + @"
                      {{
                        var win = window.open('{0}', '{1}', '{2}'{3});

                        return win;
                      }}
                      //-->
                      </script>";
			// With NoAction this stays empty, so window.open gets only three arguments. The other
			// choices add a fourth replace flag.
			string location = "";
			switch (_history)
			{
				case WindowOpenEnumerationTypes.HistoryReplace.LeaveAndAddNew: location = ", false"; break;
				case WindowOpenEnumerationTypes.HistoryReplace.Replace: location = ", true"; break;
			}
			
			string attach = "";
			if (attachToOnLoad) attach = "window.attachEvent('onload', " + functionName.Replace("()", "") + ");";
			
			// Only the url is escaped, because it sits inside single quotes. The target and
			// feature values come from enums, ints and bools.
			string toReturn = string.Format(script, EscapeJsString(_url), TranslateTargetEnum(_target) , strAttributes, location, attach);
			// The script key is per caller, so each control gets its own block. A second
			// registration under the same key on one page is ignored.
			page.RegisterClientScriptBlock(callerClientId + "_NewWindowScript", toReturn);

			// Returns a ready call statement, for example "ctl00_X_OpenNewWindow();", for use in a
			// client event attribute.
			return functionName + ";";
		}

		/// <summary>
		/// Registers functions in the java script for opening window
		/// </summary>
		/// <param name="page">should be "this" of the ASP.NET user control</param>
		/// <param name="callerClientId">should be ClientID property of the server side control
		/// It is usen for generating function name, which will be generated by this function
		/// It will be executed from the client script</param>
		/// <param name="attachToOnLoad">sets the function on the onload page event</param>
		/// <returns></returns>
		public string RegisterShowModalDialogScript(Page page, string callerClientId, bool attachToOnLoad)
		{
			return RegisterShowModalDialogScript(page, callerClientId, attachToOnLoad, "");
		}
		
		/// <summary>
		/// Registers functions in the java script for opening window
		/// </summary>
		/// <param name="page">should be "this" of the ASP.NET user control</param>
		/// <param name="callerClientId">should be ClientID property of the server side control
		/// It is usen for generating function name, which will be generated by this function
		/// It will be executed from the client script</param>
		/// <param name="attachToOnLoad">sets the function on the onload page event</param>
		/// <param name="frameTitle">sets the title of the frame in modal dialog</param>
		/// <returns></returns>
		public string RegisterShowModalDialogScript(Page page, string callerClientId, bool attachToOnLoad, string frameTitle)
		{
			//parametry formuláře
			string strAttributes = "";

			// Modal dialog features use "name:value" pairs separated by semicolons, unlike the
			// comma list used for window.open. Height and width get a "px" unit.
			strAttributes += "center:" + Convert.ToByte(_dialogCenter).ToString();
			strAttributes += ";dialogHide:" + Convert.ToByte(_dialogHide).ToString();
			strAttributes += ";dialogHeight:" + Convert.ToString(_height) + "px";
			strAttributes += ";dialogWidth:" + Convert.ToString(_width) + "px";
			strAttributes += ";edge:" + TranslateDialogEdgeEnum(_dialogEdge);
			strAttributes += ";help:" + Convert.ToByte(_dialogHelp).ToString();
			strAttributes += ";resizable:" + Convert.ToByte(_resizable).ToString();
			strAttributes += ";scroll:" + Convert.ToByte(_scrollBars).ToString();
			strAttributes += ";status:" + Convert.ToByte(_status).ToString();

			// A position is only sent when the dialog is not centered, since centering would
			// override it.
			if(!_dialogCenter)
			{
				strAttributes += ";dialogTop:" + Convert.ToString(_top) + "px";
				strAttributes += ";dialogLeft:" + Convert.ToString(_left) + "px";
			}

			strAttributes += ";unadorned:" + Convert.ToByte(_dialogUnadorned);
            
			//name of the new function
			string functionName = callerClientId + GetOpenDialogFunctionName;
			//java script showModalDialog function
			string script = @"
                      <script language=""JavaScript"">
                      <!--
                      {3}
                      function " + functionName + @"(additionalParams)
                      {{
								if(additionalParams){{
									var dialog = window.showModalDialog('{0}'+additionalParams, {1}, '{2}');
								}}
								else{{
									var dialog = window.showModalDialog('{0}', {1}, '{2}');
								}}
								return dialog;
                      }}
                      //-->
                      </script>";
			// Here the name has no "()", so it is passed to attachEvent as a function reference.
			string attach = "";
			if (attachToOnLoad) attach = "window.attachEvent('onload', "+ functionName +");";
			
			// The dialog always opens the ModalDialog.aspx host page, which receives the real
			// target as FrameURL. _url is URL-encoded because it becomes a query value, while
			// frameTitle is appended as given.
			string url = Dorledex.Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ModalDialog.aspx?FrameTitle=" + frameTitle +
				                                            "&FrameURL=" + HttpUtility.UrlEncode(_url);

			// Frame size parameters are added only when they were set; left null, they are omitted
			// from the query.
			if(FrameWidth != null) url += "&FrameWidth=" + FrameWidth;
			if(FrameHeight != null) url += "&FrameHeight=" + FrameHeight;

			// The whole host URL is escaped for the single-quoted JS string. DialogArguments is
			// inserted raw as an expression.
			string toReturn = string.Format(script, EscapeJsString(url), DialogArguments, strAttributes, attach);
			page.RegisterClientScriptBlock(callerClientId + "_NewDialogScript", toReturn);

			// The call passes an empty string, which is falsy in script, so the dialog opens the
			// base URL without extra parameters.
			return functionName + "('');";
		}
		
		#endregion
		#region private methods

		//Escapovani textu pro JS retezec v apostrofech
		private static string EscapeJsString(string value)
		{
			// A null value yields an empty JS string instead of an exception.
			if (value == null) return "";
			// Backslashes are doubled first so the escapes added afterwards are not doubled again.
			// Angle brackets become \x3C and \x3E so a value cannot close the surrounding script
			// tag.
			return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
				.Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3C").Replace(">", "\\x3E");
		}

		//Preklad enumeratoru
		private string TranslateTargetEnum(WindowOpenEnumerationTypes.Target target)
		{
			switch (target)
			{
				// Enum values map one to one onto the reserved window.open target names.
				case WindowOpenEnumerationTypes.Target.Blank: return "_blank";
				case WindowOpenEnumerationTypes.Target.Media: return "_media";
				case WindowOpenEnumerationTypes.Target.Parent: return "_parent";
				case WindowOpenEnumerationTypes.Target.Search: return "_search";
				case WindowOpenEnumerationTypes.Target.Self: return "_self";
				case WindowOpenEnumerationTypes.Target.Top: return "_top";
				default: return "_blank";
			}
		}

		//Preklad enumeratoru
		private string TranslateDialogEdgeEnum(WindowOpenEnumerationTypes.DialogEdge edge)
		{
			switch (edge)
			{
				case WindowOpenEnumerationTypes.DialogEdge.Raised: return "raised";
				case WindowOpenEnumerationTypes.DialogEdge.Sunken: return "sunken";
				default: return "raised";
			}
		}

		#endregion
	}
}
