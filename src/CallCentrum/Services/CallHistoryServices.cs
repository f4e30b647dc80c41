/*
 * Static facade that turns call-history rows from CallHistoryDataLayer into CallHistory entities
 * and passes the start and end of a call on to the same layer. The list reader maps every row of a
 * DataTable into an array, in the table's row order. The single-call readers wrap one DataRow and
 * return null when the data layer gives back no row. CallEnd is keyed by its own id rather than by
 * the contact-in-campaign id the other methods take.
 */
using CallCentrum.DataLayer;
using System.Data;
using CallCentrum.Entities;

namespace CallCentrum.Services
{
    public class CallHistoryServices
    {
        #region Methods

        public static int GetNumberOfCalls(int idContactInCampaign)
        {
            return CallHistoryDataLayer.GetNumberOfCalls(idContactInCampaign);
        }

        public static CallHistory[] GetCallHistory(int idContactInCampaign)
        {
            DataTable callHistory = CallHistoryDataLayer.GetCallHistory(idContactInCampaign);
            // The array is sized from the row count, so an empty table yields an empty array,
            // never null.
            CallHistory[] result = new CallHistory[callHistory.Rows.Count];
            for (int i = 0; i < callHistory.Rows.Count; i++)
            {
                result[i] = new CallHistory(callHistory.Rows[i]);
            }

            return result;
        }

        public static CallHistory GetLastCall(int idContactInCampaign)
        {
            CallHistory result = null;

            DataRow last = CallHistoryDataLayer.GetLastCall(idContactInCampaign);
            // A missing row gives null rather than an empty entity, so callers must check the
            // result.
            if (last != null)
                result = new CallHistory(last);

            return result;
        }

        public static CallHistory GetLastCall(int idContactInCampaign, string phoneNumber)
        {
            CallHistory result = null;

            // The phone number goes to the data layer as an extra argument; the null rule is the
            // same as in the overload above.
            DataRow last = CallHistoryDataLayer.GetLastCall(idContactInCampaign, phoneNumber);
            if (last != null)
                result = new CallHistory(last);

            return result;
        }

        public static CallHistory GetLastUnFinishedCall(int idContactInCampaign)
        {
            CallHistory result = null;

            DataRow last = CallHistoryDataLayer.GetLastUnFinishedCall(idContactInCampaign);
            if (last != null)
                result = new CallHistory(last);

            return result;
        }

        public static void CallStart(int idContactInCampaign, string phoneNumber)
        {
            CallHistoryDataLayer.CallStart(idContactInCampaign, phoneNumber);
        }

        /// <summary>
        /// This takes the id of a history entry, not the contact-in-campaign id used by the other
        /// methods.
        /// </summary>
        public static void CallEnd(int id, EStatusCallHistory status)
        {
            CallHistoryDataLayer.CallEnd(id, status);
        }

        #endregion
    }
}
