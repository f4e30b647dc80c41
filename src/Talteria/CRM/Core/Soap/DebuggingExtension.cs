  /*
   * SOAP extension that debug-logs any exception carried by a web-service message. It holds no
   * state, so the initializer methods return null and Initialize does nothing.
   */
  using System;
using System.Web.Services.Protocols;

namespace Talteria.CRM.Core.Soap
{
	public class DebuggingExtension: SoapExtension 
	{ 
		public override void ProcessMessage(SoapMessage message) 
		{ 
			// Checking only the AfterSerialize stage logs each exception once, not at every
			// message stage.
			if (message.Exception != null && message.Stage == SoapMessageStage.AfterSerialize) 
				Logging.Logger.Instance.Debug("Web service exception", message.Exception); 
		} 

		public override void Initialize(object initializer) 
		{ 
			
		} 

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) 
		{ 
			return null; 
		} 

		public override object GetInitializer(Type WebServiceType) 
		{ 
			return null; 
		}
	}
}
