/*
 * Maps category rows from a DataTable into PersonCategory objects: the DataRow constructor copies
 * four columns into the string and bool properties, and GetObjectsFromDataTable builds one object
 * per row, in table order.
 */
using System;
using System.Data;

namespace Contacts.publicentities
{
    public class PersonCategory
    {
        private string _Code = string.Empty;
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _Description = string.Empty;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Color = string.Empty;
        public string Color
        {
            get { return _Color; }
            set { _Color = value; }
        }


        private Boolean _IsActive;
        public Boolean IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        public PersonCategory() { }

        /// <summary>
        /// Needs the columns value, Description, Color and IsActive; the column named value becomes
        /// Code.
        /// </summary>
        public PersonCategory(DataRow dr)
        {
            this.Code = dr["value"].ToString();
            this.Description = dr["Description"].ToString();
            this.Color = dr["Color"].ToString();
            // bool.Parse accepts only text such as True or False, so a DBNull, whose text is
            // empty, throws FormatException.
            this.IsActive = bool.Parse(dr["IsActive"].ToString());
        }

        public static PersonCategory[] GetObjectsFromDataTable(DataTable dt)
        {
            // A null table yields null rather than an empty array, while a table with no rows
            // yields a zero-length array.
            PersonCategory[] retVal = null;
            if (dt != null)
            {
                retVal = new PersonCategory[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                    retVal[i] = new PersonCategory(dt.Rows[i]);
            }
            return retVal;
        }


    }
}
