/*
 * Campaign entity holding a campaign's key, name, creator and creation time, built either from a
 * database row or as a new unsaved record. Count properties such as NumberOfContacts ask
 * CampaignContactServices for a figure keyed by PrimaryKey on first read and cache it in the
 * instance. The percentage properties divide one cached count by NumberOfContacts. The Name and
 * CreatedBy setters normalize and check input before storing it, while the row constructor writes
 * the fields directly and skips those checks.
 */
using System;
using System.Data;
using ASPNetPortal.Components.Campaigns.Services;
using Ixleria.Torlafen.Activities.Shared;

namespace ASPNetPortal.Components.Campaigns.Entities {
	/// <summary>
	/// Business entity type for representing campaign records.
	/// </summary>
	public class Campaign {
		// fields corresponding to database columns
		protected int primaryKey;
		protected string name;
		protected string createdBy;
		protected DateTime created;

        /// <summary>
        /// The value -2 marks a count not yet fetched. After the first read, the instance keeps
        /// returning the cached figure even if the stored contacts change later.
        /// </summary>
        private int _NumberOfNeosloveno = -2;
        public int NumberOfNeosloveno
        {
            get
            {
                if (_NumberOfNeosloveno == -2)
                {
                    _NumberOfNeosloveno = CampaignContactServices.GetNumberOfNeoslovenoInCampaign(this.PrimaryKey);
                }
                return _NumberOfNeosloveno;
            }
        }
        /// <summary>
        /// Reads two cached counts, so the first access may make two service calls. Example: 3 of
        /// 12 contacts gives 3.0 / 12.0 * 100 = 25, formatted with "n" (culture-dependent grouping
        /// and decimals, e.g. "25.00") plus "%".
        /// </summary>
        public string NumberOfNeoslovenoInPercent
        {
            get
            {
                // A campaign with no contacts yields an empty string, not the NaN or infinity text
                // that double division by zero would produce.
                if (this.NumberOfContacts == 0)
                    return string.Empty;
                return (Convert.ToDouble(this.NumberOfNeosloveno) / Convert.ToDouble(this.NumberOfContacts) * 100).ToString("n") + "%";
            }
        }

        private int _NumberOfJizNekontaktovat = -2;
        public int NumberOfJizNekontaktovat
        {
            get
            {
                if (_NumberOfJizNekontaktovat == -2)
                {
                    _NumberOfJizNekontaktovat = CampaignContactServices.GetNumberOfJizNekontaktovatInCampaign(this.PrimaryKey);
                }
                return _NumberOfJizNekontaktovat;
            }
        }
        public string NumberOfJizNekontaktovatInPercent
        {
            get
            {
                if (this.NumberOfContacts == 0)
                    return string.Empty;
                return (Convert.ToDouble(this.NumberOfJizNekontaktovat) / Convert.ToDouble(this.NumberOfContacts) * 100).ToString("n") + "%";
            }
        }

        private int _NumberOfKontaktovatPozdeji = -2;
        public int NumberOfKontaktovatPozdeji
        {
            get
            {
                if (_NumberOfKontaktovatPozdeji == -2)
                {
                    _NumberOfKontaktovatPozdeji = CampaignContactServices.GetNumberOfKontaktovatPozdejiInCampaign(this.PrimaryKey);
                }
                return _NumberOfKontaktovatPozdeji;
            }
        }
        public string NumberOfKontaktovatPozdejiInPercent
        {
            get
            {
                if (this.NumberOfContacts == 0)
                    return string.Empty;
                return (Convert.ToDouble(this.NumberOfKontaktovatPozdeji) / Convert.ToDouble(this.NumberOfContacts) * 100).ToString("n") + "%";
            }
        }


        private int _NumberOfZpracovano = -2;
        public int NumberOfZpracovano
        {
            get
            {
                if (_NumberOfZpracovano == -2)
                {
                    _NumberOfZpracovano = CampaignContactServices.GetNumberOfZpracovanoInCampaign(this.PrimaryKey);
                }
                return _NumberOfZpracovano;
            }
        }
        public string NumberOfZpracovanoInPercent
        {
            get
            {
                if (this.NumberOfContacts == 0)
                    return string.Empty;
                return (Convert.ToDouble(this.NumberOfZpracovano) / Convert.ToDouble(this.NumberOfContacts) * 100).ToString("n") + "%";
            }
        }

        private int _NumberOfOpenStates = -2;
        public int NumberOfOpenStates
        {
            get
            {
                if (_NumberOfOpenStates == -2)
                {
                    _NumberOfOpenStates = CampaignContactServices.GetNumberOfOpenStatesInCampaign(this.PrimaryKey);
                }
                return _NumberOfOpenStates;
            }
        }

        private int _NumberOfClosedStates = -2;
        public int NumberOfClosedStates
        {
            get
            {
                if (_NumberOfClosedStates == -2)
                {
                    _NumberOfClosedStates = CampaignContactServices.GetNumberOfClosedStatesInCampaign(this.PrimaryKey);
                }
                return _NumberOfClosedStates;
            }
        }

        /// <summary>
        /// Shared denominator for all four percentage properties, so they fetch it once per
        /// instance between them.
        /// </summary>
        private int _NumberOfContacts = -2;
        public int NumberOfContacts
        {
            get
            {
                if (_NumberOfContacts == -2)
                {
                    _NumberOfContacts = CampaignContactServices.GetNumberOfContactsInCampaign(this.PrimaryKey);
                }
                return _NumberOfContacts;
            }
        }

		// constructors
		internal Campaign(DataRow data)
		{
			// The cast requires id_Campaign to hold a boxed int; any other stored type throws
			// here.
			primaryKey = (int)data["id_Campaign"];
			name = DbToBusinessTypesConverter.GetNullableString(data, "Name");
			createdBy = DbToBusinessTypesConverter.GetNullableString(data, "CreatedByUser");
            // Prefers the CreatedByUser column and falls back to CreatedBy only when the first
            // gives null, so rows from either shape of query load.
            if (createdBy == null)
                createdBy = DbToBusinessTypesConverter.GetNullableString(data, "CreatedBy");
			// Created must convert to DateTime; the row constructor is the only place this field
			// is set.
			created = Convert.ToDateTime(data["Created"]);
		}

		public Campaign(string _name, string _createdBy) 
		{
			// -1 means the record is not yet stored. Any count property read on such an instance
			// queries the service with key -1. Created keeps the default DateTime.
			primaryKey = -1; // not in persistent storage
			// Assigning through the properties applies the normalization, null and length checks,
			// so invalid input throws before the object exists.
			this.Name = _name;
			this.CreatedBy = _createdBy;
		}

		// collection factory methods
		protected internal static Campaign[] InstancesFromTable(DataTable data) 
		{
			// The array is sized to the row count and filled in row order, so index i matches
			// data.Rows[i].
			Campaign[] campaigns = new Campaign[data.Rows.Count];
			int i = 0;
			foreach (DataRow row in data.Rows)
				campaigns[i++] = new Campaign(row);
			return campaigns;
		}

		// read/write properties
		// NOTE: no UseUpdateSp attribute set
		public int PrimaryKey {
			get { return primaryKey; }
		}
		public string Name {
			get	{ return name; } 
			set	{
					string tmpValue;
					// Normalization runs first, so the null and maximum-length checks see the
					// normalized value, not the raw input.
					tmpValue = StringNormalizer.NormalizeEmptyString(value);
					StringNormalizer.CheckNotNullProperty("Name", tmpValue);
					// The limit comes from the Name member of CampaignStringsMaximumLengths, cast
					// to int.
					StringNormalizer.CheckPropertyLength(tmpValue, "Name", (int)CampaignStringsMaximumLengths.Name);
					name = tmpValue;
				}
		}
		public string CreatedBy {
			get	{ return createdBy; } 
			set	{
					string tmpValue;
					tmpValue = StringNormalizer.NormalizeEmptyString(value);
					StringNormalizer.CheckNotNullProperty("CreatedBy", tmpValue);
					StringNormalizer.CheckPropertyLength(tmpValue, "CreatedBy", (int)CampaignStringsMaximumLengths.CreatedBy);
					// The field changes only after both checks pass, so a rejected value leaves
					// the old one in place.
					createdBy = tmpValue;
				}
		}

		// read-only properties
		public DateTime Created {
			get	{ return created; } 
		}
	}
}
