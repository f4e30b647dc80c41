using System;
using log4net;

namespace Talteria.CRM.Core.Logging
{
	/// <summary>
	/// The program's log, written through log4net as the log4net section of the application's
	/// config file says (nothing is written without one).
	/// </summary>
	public sealed class Logger
	{
		private static Logger mInstance = new Logger();
		private ILog log = LogManager.GetLogger(typeof(Logger));

		private Logger()
		{
			log4net.Config.XmlConfigurator.Configure();
		}

		public static Logger Instance
		{
			get { return mInstance; }
		}

		public void Debug(string message, Exception exception)
		{
			log.Debug(message, exception);
		}
	}
}
