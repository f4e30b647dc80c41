using System;
using log4net;

namespace Dorledex.MoneyS3.Services
{
	/// <summary>
	/// Shared helpers of the Money S3 link: the invoicing library's helpers (FirstLetterToLower,
	/// GetDone) with the error kinds of the export/import programs.
	/// </summary>
	public class Services : Talteria.CRM.Invoicing.Services.Services
	{
		public new enum ErrorType
		{
			UserError,
			IntegrationError
		}

		/// <summary>
		/// Both kinds are errors for the log; the kind only tells who has to act.
		/// </summary>
		public static void CommonUserError(ILog log, Exception e, ErrorType errorType, string message)
		{
			CommonUserError(log, e, Talteria.CRM.Invoicing.Services.Services.ErrorType.Error, message);
		}
	}
}
