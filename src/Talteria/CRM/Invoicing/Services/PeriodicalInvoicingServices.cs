/*
 * Static pass-through layer for periodic invoicing: each of its three methods forwards its
 * arguments unchanged to the same-named method of PeriodicalInvoicingDataServices and returns that
 * result, with no state, validation or error handling of its own.
 */
#region System namespace
using System.Data;
#endregion //System
#region Talteria namespace
using Talteria.CRM.Invoicing.DataLayer;
#endregion // Talteria namespace

namespace Talteria.CRM.Invoicing.Services
{

    public class PeriodicalInvoicingServices
    {
        public static DataTable GetPeriodicalInvoicingForSending()
        {
            return PeriodicalInvoicingDataServices.GetPeriodicalInvoicingForSending();
        }

        public static int CreateOneTimeInvoicigByPeriodicalInvoicing(int idPeriodicalInvoicing)
        {
            return PeriodicalInvoicingDataServices.CreateOneTimeInvoicigByPeriodicalInvoicing(idPeriodicalInvoicing);
        }

        /// <summary>
        /// No argument is checked here, so null or empty strings and the isInternalInvoice flag
        /// reach the data layer exactly as given.
        /// </summary>
        public static void PrepareInvoicingEmailMessage(int idPeriodicalInvoicing, int idInvoicing, string emailMessageBody, string emailMessageSubject, string recipient, bool isInternalInvoice)
        {
            PeriodicalInvoicingDataServices.PrepareInvoicingEmailMessage(idPeriodicalInvoicing, idInvoicing, emailMessageBody, emailMessageSubject, recipient, isInternalInvoice);
        }
    } // class PeriodicalInvoicingServices

} // namespace Talteria.CRM.Invoicing.Services
