using System;
using System.Data;

using Ixleria.Torlafen.Activities.Entities;

namespace Pharma.Entities
{
    /// <summary>
    /// Drug promotion. 
    /// </summary>
    public class DrugPromotion
    {
        protected int eventId;
        protected int drugId;
        protected int percentage; 
        protected Guid primaryKey;

        /// <summary>
        /// Builds a data object from a row. 
        /// </summary>
        /// <param name="row"></param>
        public DrugPromotion(DataRow row)
        {
            // Direct casts throw if a column is missing, holds DBNull or has another type, so the
            // row must carry these exact column names with non-null values.
            eventId = (int)row["id_Activity"];
            drugId = (int)row["id_Drug"];
            percentage = (int)row["Percentage"];

            // Only this constructor sets the key; the other constructors leave PrimaryKey at its
            // default.
            primaryKey = (Guid)row["id_PromotedDrug"];
        }

        /// <summary>
        /// General constructor. 
        /// </summary>
        /// <param name="_id_Activity"></param>
        /// <param name="_idDrug"></param>
        /// <param name="_percentage"></param>
        public DrugPromotion(int _id_Activity, int _idDrug, int _percentage)
        {
            eventId = _id_Activity;
            drugId = _idDrug;
            percentage = _percentage;
        }

        /// <summary>
        /// Converts a data table into an array of instances. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DrugPromotion[] DataToInstances(DataTable data)
        {
            // The array matches the row count and keeps row order, so an empty table gives an
            // empty array.
            DrugPromotion[] instances = new DrugPromotion[data.Rows.Count];

            int counter = 0;
            foreach (DataRow row in data.Rows)
                instances[counter++] = new DrugPromotion(row);
            return instances;
        }

        /// <summary>
        /// Builds an empty instance. 
        /// </summary>
        public DrugPromotion()
        {
            // -1 marks an instance not yet linked to an event or drug.
            eventId = -1;
            drugId = -1;
            percentage = 0;
        }
          
        /// <summary>
        /// Gets the primary key value. 
        /// </summary>
        public Guid PrimaryKey
        {
            get { return primaryKey; }
        }
        /// <summary>
        /// Gets or sets the event reference. 
        /// </summary>
        public int EventId
        {
            get { return eventId; }
            set { eventId = value; }
        }
        /// <summary>
        /// Gets or sets the drug reference. 
        /// </summary>
        public int DrugId
        {
            get { return drugId; }
            set { drugId = value; }
        }
        /// <summary>
        /// Gets the drug entity
        /// </summary>
        public IProduct Drug
        {
            // The lookup runs on every read and its result is not cached.
            get { return Products.GetItemByPrimaryKey(DrugId); }
        }
        /// <summary>
        /// Gets or sets the percentage. 
        /// </summary>
        public int Percentage
        {
            get { return this.percentage; }
            set { this.percentage = value; }
        } 
    }
}
