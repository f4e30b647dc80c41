/*
 * Base control that pins every derived module to the CRM tab: TabId returns AdminDB.CRMTabID and
 * ModuleId is fixed at -1. ModuleConfiguration falls back to one static ModuleSettings, built once
 * with that tab id, until an instance assigns its own; assigning null restores the shared default.
 */
using ASPNetPortal;

namespace Dorledex.Components
{
	public class CRMBaseWebControl : PortalModuleControl
	{
		// attribute

		private static ModuleSettings _moduleConfiguration;

		private ModuleSettings setModuleConfiguration = null;


		// owerride methods

		public override int TabId
		{
			get { return AdminDB.CRMTabID; }
		}


		public override int ModuleId
		{
			get { return -1; }
		}


		// static constructor

		static CRMBaseWebControl()
		{
			_moduleConfiguration = new ModuleSettings();
			_moduleConfiguration.TabId = AdminDB.CRMTabID;
		}
		
		// property owerrird from base
		
		public override ModuleSettings ModuleConfiguration
		{
			get 
			{ 
				if (setModuleConfiguration == null)
					return _moduleConfiguration; 
				else
					return setModuleConfiguration;
			}
			set { setModuleConfiguration = value; }
		}
	}
}
