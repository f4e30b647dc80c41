using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal
{
	/// <summary>
	/// Base of every portal module: its configuration row, settings, title bar and the state of
	/// its input controls kept in the session between visits.
	/// </summary>
	public class PortalModuleControl : UserControl
	{
		public ASPNetPortal.Components._ _ = new ASPNetPortal.Components._();
		public DesktopModuleTitle Title1;

		private ModuleSettings _moduleConfiguration;
		private int _portalId = 0;
		private bool _showTitle = true;
		private Hashtable _settings;

		public virtual int ModuleId
		{
			get { return _moduleConfiguration == null ? -1 : _moduleConfiguration.ModuleId; }
		}

		public virtual int TabId
		{
			get { return _moduleConfiguration == null ? -1 : _moduleConfiguration.TabId; }
		}

		public virtual ModuleSettings ModuleConfiguration
		{
			get { return _moduleConfiguration; }
			set { _moduleConfiguration = value; }
		}

		public int PortalId
		{
			get { return _portalId; }
			set { _portalId = value; }
		}

		public bool ShowTitle
		{
			get { return _showTitle; }
			set { _showTitle = value; }
		}

		public string AuthorizedEditRoles
		{
			get { return _moduleConfiguration == null ? "" : _moduleConfiguration.AuthorizedEditRoles; }
		}

		/// <summary>
		/// Subsystem of the module's code-behind class (the runtime type is the page parser's
		/// subclass of it).
		/// </summary>
		public string SubsystemId
		{
			get { return Dorledex.Functions.DetermineSubsystemId(GetType().BaseType); }
		}

		public Hashtable Settings
		{
			get
			{
				if (_settings == null)
					_settings = PortalSettings.GetModuleSettings(ModuleId);
				return _settings;
			}
		}

		public DataSet IFRAMESettings
		{
			get { return new ASPNetPortal.Components.IFRAMESupport().GetIFRAMESetting(ModuleId); }
		}

		/// <summary>
		/// Shows the title bar when the module wants a title and the configuration allows it.
		/// </summary>
		public void ShowTitleIfRight()
		{
			if (Title1 != null)
				Title1.Visible = _showTitle && (_moduleConfiguration == null || _moduleConfiguration.ShowModuleTitle);
		}

		public string GetRedirectURL(Type toPage, Hashtable parameters)
		{
			return Portal.GetRedirectURL(Portal.GetPageUrl(toPage), parameters);
		}

		public void Redirect(Type toPage, Hashtable parameters)
		{
			Portal.Redirect(Portal.GetPageUrl(toPage), parameters);
		}

		public void Redirect(Type toPage, params string[] nameValue)
		{
			Portal.Redirect(toPage, nameValue);
		}

		public void Redirect(Type toPage, Hashtable parameters, bool endResponse)
		{
			Response.Redirect(Portal.GetRedirectURL(Portal.GetPageUrl(toPage), parameters), endResponse);
		}

		#region control state in session

		private string ControlStateKey
		{
			get { return "ControlState_" + Request.Path + "_" + UniqueID; }
		}

		/// <summary>
		/// Keeps the values of the module's input controls in the session.
		/// </summary>
		protected new void SaveControlState()
		{
			Hashtable state = new Hashtable();
			SaveValues(this, state);
			Session[ControlStateKey] = state;
		}

		/// <summary>
		/// Gives the input controls back their kept values, unless the URL asks for a clean start
		/// (ClearControlStateBeforLoad).
		/// </summary>
		protected void LoadControlState()
		{
			if (Request.QueryString["ClearControlStateBeforLoad"] != null)
			{
				Session.Remove(ControlStateKey);
				return;
			}
			Hashtable state = Session[ControlStateKey] as Hashtable;
			if (state != null)
				LoadValues(this, state);
		}

		private static void SaveValues(Control parent, Hashtable state)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is TextBox)
					state[control.UniqueID] = ((TextBox)control).Text;
				else if (control is CheckBox)
					state[control.UniqueID] = ((CheckBox)control).Checked;
				else if (control is ListControl)
					state[control.UniqueID] = ((ListControl)control).SelectedValue;
				SaveValues(control, state);
			}
		}

		private static void LoadValues(Control parent, Hashtable state)
		{
			foreach (Control control in parent.Controls)
			{
				object value = state[control.UniqueID];
				if (value != null)
				{
					if (control is TextBox)
						((TextBox)control).Text = (string)value;
					else if (control is CheckBox)
						((CheckBox)control).Checked = (bool)value;
					else if (control is ListControl && ((ListControl)control).Items.FindByValue((string)value) != null)
						((ListControl)control).SelectedValue = (string)value;
				}
				LoadValues(control, state);
			}
		}
		#endregion
	}

	/// <summary>
	/// Holds a module whose output may be cached (CacheTime seconds): the module control is loaded
	/// only when no cached output exists.
	/// </summary>
	public class CachedPortalModuleControl : Control
	{
		private ModuleSettings _moduleConfiguration;
		private int _portalId = 0;
		private string _cachedOutput = null;

		public ModuleSettings ModuleConfiguration
		{
			get { return _moduleConfiguration; }
			set { _moduleConfiguration = value; }
		}

		public int PortalId
		{
			get { return _portalId; }
			set { _portalId = value; }
		}

		public void ShowTitleIfRight()
		{
		}

		private string CacheKey
		{
			get { return "Key:" + GetType().ToString() + _moduleConfiguration.ModuleId + PortalSecurity.IsInRoles(_moduleConfiguration.AuthorizedEditRoles); }
		}

		protected override void CreateChildControls()
		{
			if (_moduleConfiguration.CacheTime > 0)
				_cachedOutput = (string)Context.Cache[CacheKey];

			if (_cachedOutput == null)
			{
				base.CreateChildControls();
				PortalModuleControl module = (PortalModuleControl)Page.LoadControl(_moduleConfiguration.DesktopSrc);
				module.ModuleConfiguration = _moduleConfiguration;
				module.PortalId = _portalId;
				module.ShowTitleIfRight();
				Controls.Add(module);
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			if (_moduleConfiguration.CacheTime == 0)
			{
				base.Render(output);
				return;
			}
			if (_cachedOutput == null)
			{
				System.IO.StringWriter writer = new System.IO.StringWriter();
				base.Render(new HtmlTextWriter(writer));
				_cachedOutput = writer.ToString();
				Context.Cache.Insert(CacheKey, _cachedOutput, null, DateTime.Now.AddSeconds(_moduleConfiguration.CacheTime), TimeSpan.Zero);
			}
			output.Write(_cachedOutput);
		}
	}
}
