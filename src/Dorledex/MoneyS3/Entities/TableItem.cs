/*
 * Holds one keyed entry of a table, tagged with its table type and built from explicit values or a
 * DataRow, and formats key and description for display.
 */
using System.Data;

namespace Dorledex.MoneyS3.Entities
{
    public class TableItem
    {
        public TableItem(TypeOfTableItem typeOfTableItem, string key, string description)
        {
            TypeOfTableItem = typeOfTableItem;
            Key = key;
            Description = description;
        }

        public TableItem(TypeOfTableItem typeOfTableItem, DataRow dr)
        {
            TypeOfTableItem = typeOfTableItem;
            // The key is read from the row's "value" column; the row must have both "value" and
            // "Description" columns, or the indexer throws.
            Key = dr["value"].ToString();
            Description = dr["Description"].ToString();
        }

        private string _Key = null;
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        private string _Description = null;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Both constructors overwrite this default.
        /// </summary>
        private TypeOfTableItem _TypeOfTableItem = TypeOfTableItem.Unknown;
        public TypeOfTableItem TypeOfTableItem
        {
            get { return _TypeOfTableItem; }
            set { _TypeOfTableItem = value; }
        }

        public string DescriptionFull
        {
            // Key "A1" with Description "Cash" gives "A1 (Cash)"; a null field concatenates as
            // empty, giving "A1 ()".
            get { return _Key + " (" + _Description + ")"; }
        }

    }
}
