  /*
   * Marks a web method so that DebuggingExtension processes its SOAP messages, with a settable
   * priority that orders it among other extensions.
   */
  using System;
namespace Talteria.CRM.Core.Soap
{
	[AttributeUsage(AttributeTargets.Method)]
	public class DebuggingAttribute : System.Web.Services.Protocols.SoapExtensionAttribute 
	{ 
		private int m_Priority = 0;

		public override Type ExtensionType 
		{ 
			get { return typeof(DebuggingExtension); } 
		} 
		
		public override int Priority 
		{ 
			get { return m_Priority; } 
			set { m_Priority = value; } 
		} 
	} 
}
