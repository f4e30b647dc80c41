using System;
using System.Data;

using Ixleria.Torlafen.Activities.Shared;

using CallCentrum.DataLayer;
using CallCentrum.Services;

namespace CallCentrum.Entities
{
    /// <summary>
    /// A contact in a call-centre campaign (a row of CC_ContactInCampaign): its state, the operator
    /// it is assigned to, the call-back time and the operator's comment. The contact, its state name
    /// and its calls are read when first asked for; ClearCache forgets them.
    /// </summary>
    public class ContactInCampaign
    {
        private int _Id;
        private int _IdCampaign;
        private int _IdContact;
        public int IdContactStatus;
        public NullableInt IdValidation;
        public NullableInt IdProcessedBy;
        public NullableInt IdQuestion;
        public bool Changed;
        public string OperatorComment;
        public NullableDateTime BackCall;
        public int PositionInGrid;

        private Contact _Contact = null;
        private ContactStatus _ContactStatus = null;
        private int _ContactStatusOf = -1;
        private CallHistory[] _LastCalls = null;
        private int _NumberOfCalls = -1;

        public ContactInCampaign(DataRow row)
        {
            _Id = Convert.ToInt32(row["Id"]);
            _IdCampaign = Convert.ToInt32(row["IdCampaign"]);
            _IdContact = Convert.ToInt32(row["IdContact"]);
            IdContactStatus = Convert.ToInt32(row["IdContactStatus"]);
            IdValidation = DbToBusinessTypesConverter.GetNullableInt(row, "IdValidation");
            IdProcessedBy = DbToBusinessTypesConverter.GetNullableInt(row, "IdProcessedBy");
            IdQuestion = DbToBusinessTypesConverter.GetNullableInt(row, "IdQuestion");
            Changed = row["Changed"] != DBNull.Value && Convert.ToBoolean(row["Changed"]);
            OperatorComment = row["OperatorComment"] == DBNull.Value ? string.Empty : row["OperatorComment"].ToString();
            BackCall = DbToBusinessTypesConverter.GetNullableDateTime(row, "BackCall");
        }

        public int Id
        {
            get { return _Id; }
        }

        public int IdCampaign
        {
            get { return _IdCampaign; }
        }

        public Contact Contact
        {
            get
            {
                if (_Contact == null)
                    _Contact = ContactServices.GetContactById(_IdContact);
                return _Contact;
            }
        }

        public ContactStatus ContactStatus
        {
            get
            {
                if (_ContactStatus == null || _ContactStatusOf != IdContactStatus)
                {
                    _ContactStatus = new ContactStatus(ContactStatusDataLayer.GetContactStatus(IdContactStatus));
                    _ContactStatusOf = IdContactStatus;
                }
                return _ContactStatus;
            }
        }

        public int NumberOfCalls
        {
            get
            {
                if (_NumberOfCalls == -1)
                    _NumberOfCalls = CallHistoryServices.GetNumberOfCalls(_Id);
                return _NumberOfCalls;
            }
        }

        // the last call to each number of the contact (phone, phone 2, phone 3, mobile, valid number)
        private CallHistory LastCallTo(int index)
        {
            if (_LastCalls == null)
            {
                string[] numbers = new string[] { Contact.PhoneNumber, Contact.PhoneNumber2, Contact.PhoneNumber3, Contact.Mobile, Contact.ValidNumber };
                _LastCalls = new CallHistory[numbers.Length];
                for (int i = 0; i < numbers.Length; i++)
                    if (numbers[i].Length > 0)
                        _LastCalls[i] = CallHistoryServices.GetLastCall(_Id, numbers[i]);
            }
            return _LastCalls[index];
        }

        public CallHistory CallHistoryPhoneNumber
        {
            get { return LastCallTo(0); }
        }

        public CallHistory CallHistoryPhoneNumber2
        {
            get { return LastCallTo(1); }
        }

        public CallHistory CallHistoryPhoneNumber3
        {
            get { return LastCallTo(2); }
        }

        public CallHistory CallHistoryMobile
        {
            get { return LastCallTo(3); }
        }

        public CallHistory CallHistoryValidNumber
        {
            get { return LastCallTo(4); }
        }

        /// <summary>
        /// True when the last call to one of the contact's numbers reached it on a valid number,
        /// which is what a campaign looking for valid numbers (Campaign.LookFor) wants of a contact.
        /// </summary>
        public bool CheckValid()
        {
            ClearCache();
            for (int i = 0; i < 5; i++)
                if (LastCallTo(i) != null && LastCallTo(i).IdStatusCH == (int)EStatusCallHistory.CallEndValidNumber)
                    return true;
            return false;
        }

        /// <summary>
        /// Forgets the contact, the state name and the calls read so far.
        /// </summary>
        public void ClearCache()
        {
            _Contact = null;
            _ContactStatus = null;
            _LastCalls = null;
            _NumberOfCalls = -1;
        }
    }

    /// <summary>
    /// Filter of the contacts in campaigns; a null criterion is not applied.
    /// </summary>
    public class ContactInCampaignSearchCriteria
    {
        public string FullText = string.Empty;
        public NullableInt IdContactState = NullableInt.Null;
        public NullableInt IdOperator = NullableInt.Null;
        public NullableInt IdCampaign = NullableInt.Null;
    }
}
