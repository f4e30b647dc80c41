using System;
using System.Data;

using CallCentrum.DataLayer;

namespace CallCentrum.Entities
{
    /// <summary>
    /// One call to a number of a contact in a campaign (a row of CC_CallHistory).
    /// </summary>
    public class CallHistory
    {
        /// <summary>
        /// The call results that count for the campaign: a call that reached the contact on a valid
        /// number.
        /// </summary>
        public enum CallHistoryStatus
        {
            PositiveCallCampaign = (int)EStatusCallHistory.CallEndValidNumber
        }

        private int _Id;
        private string _PhoneNumber;
        private DateTime _CallDtStart;
        private int _IdStatusCH;
        private StatusCallHistory _Status = null;

        public CallHistory(DataRow row)
        {
            _Id = Convert.ToInt32(row["Id"]);
            _PhoneNumber = row["PhoneNumber"].ToString();
            _CallDtStart = Convert.ToDateTime(row["CallDtStart"]);
            _IdStatusCH = Convert.ToInt32(row["IdStatusCH"]);
        }

        public int Id
        {
            get { return _Id; }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
        }

        public DateTime CallDtStart
        {
            get { return _CallDtStart; }
        }

        public int IdStatusCH
        {
            get { return _IdStatusCH; }
        }

        /// <summary>
        /// How the call ended; null while it is going on.
        /// </summary>
        public StatusCallHistory Status
        {
            get
            {
                if (_Status == null && _IdStatusCH != (int)EStatusCallHistory.None)
                {
                    DataRow row = StatusCallHistoryDataLayer.GetStatusCallHistory(_IdStatusCH);
                    if (row != null)
                        _Status = new StatusCallHistory(row);
                }
                return _Status;
            }
        }
    }

    /// <summary>
    /// Name of a call result (a row of CC_StatusCallHistory).
    /// </summary>
    public class StatusCallHistory
    {
        private string _StatusName;

        public StatusCallHistory(DataRow row)
        {
            _StatusName = row["StatusName"].ToString();
        }

        public string StatusName
        {
            get { return _StatusName; }
        }
    }

    /// <summary>
    /// Name of a contact state (a row of CC_ContactStatus).
    /// </summary>
    public class ContactStatus
    {
        private string _StatusName;

        public ContactStatus(DataRow row)
        {
            _StatusName = row["StatusName"].ToString();
        }

        public string StatusName
        {
            get { return _StatusName; }
        }
    }
}
