using System;
using System.Data;

using Ixleria.Torlafen.Activities.Shared;

namespace CallCentrum.Entities
{
    /// <summary>
    /// A call-centre campaign (a row of CC_Campaign): LookFor says whether the operators look for a
    /// valid number of the contact, MaxCalls limits the calls per contact (NULL = no limit).
    /// </summary>
    public class Campaign
    {
        private int _Id;
        private string _Name;
        private bool _LookFor;
        private NullableInt _MaxCalls;

        public Campaign(DataRow row)
        {
            _Id = (int)row["Id"];
            _Name = row["Name"].ToString();
            _LookFor = Convert.ToBoolean(row["LookFor"]);
            _MaxCalls = row["MaxCalls"] == DBNull.Value ? NullableInt.Null : new NullableInt((int)row["MaxCalls"]);
        }

        public int Id
        {
            get { return _Id; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public bool LookFor
        {
            get { return _LookFor; }
        }

        public NullableInt MaxCalls
        {
            get { return _MaxCalls; }
        }
    }
}
