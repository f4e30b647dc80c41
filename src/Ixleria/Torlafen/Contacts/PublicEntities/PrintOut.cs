/*
 * Holds a named, ordered print-out definition whose search criteria are stored as XML. The DataRow
 * constructor reads the columns and deserializes the criteria, trying the contact, person and firm
 * search types in turn. The Translate methods apply that constructor to each row of an array or a
 * row collection, while the public constructors and setters build a print-out in code with no XML.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.PublicEntities;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for PrintOut.
    /// </summary>
    public class PrintOut
    {
        private string name;
        private Guid id;
        private int order;
        private bool isPrivate;
        private BasicContactSearchExample example;
        private string searchOperator;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }


        public int Order
        {
            get { return order; }
            set { order = value; }
        }


        public bool IsPrivate
        {
            get { return isPrivate; }
            set { isPrivate = value; }
        }


        public BasicContactSearchExample SearchCriteria
        {
            get { return example; }
            set { example = value; }
        }


        public string Operator
        {
            get { return searchOperator; }
            set { searchOperator = value; }
        }


        public PrintOut()
        {
        }

        public PrintOut(string Name, BasicContactSearchExample Criteria)
        {
            name = Name;
            example = Criteria;
        }

        internal PrintOut(DataRow row)
        {
            // The direct casts expect Name, SearchCriteria and SearchOperator as strings,
            // id_PrintOut as a Guid and IsPrivate as a bool; Order goes through Convert, so any
            // numeric column type works.
            name = (string)row["Name"];
            id = (Guid)row["id_PrintOut"];
            string contactSearch = (string)row["SearchCriteria"];
            searchOperator = (string)row["SearchOperator"];
            order = Convert.ToInt32(row["Order"]);
            isPrivate = (bool)row["IsPrivate"];

            // DTDs are prohibited and no resolver is set, so a stored document that carries a DTD
            // makes the reader throw and falls through to the next attempt.
            XmlReaderSettings safeSettings = new XmlReaderSettings();
            safeSettings.DtdProcessing = DtdProcessing.Prohibit;
            safeSettings.XmlResolver = null;

            XmlSerializer xSer;
            xSer = new XmlSerializer(typeof(BasicContactSearchExample));
            try
            {
                // Each attempt wraps the text in a new StringReader and XmlReader, because a
                // failed attempt may have consumed the previous reader.
                example = (BasicContactSearchExample)xSer.Deserialize(XmlReader.Create(new System.IO.StringReader(contactSearch), safeSettings));
            }
            catch
            {
                // Reached after any failure of the first attempt, since the catch takes every
                // exception type.
                xSer = new XmlSerializer(typeof(BasicPersonSearchExample));
                try
                {
                    example = (BasicPersonSearchExample)xSer.Deserialize(XmlReader.Create(new System.IO.StringReader(contactSearch), safeSettings));
                }
                catch
                {
                    xSer = new XmlSerializer(typeof(BasicFirmSearchExample));
                    // The last attempt is not caught, so XML that fits none of the three types
                    // makes the constructor throw.
                    example = (BasicFirmSearchExample)xSer.Deserialize(XmlReader.Create(new System.IO.StringReader(contactSearch), safeSettings));
                }
            }
        }

        /// <summary>
        /// Results keep the input order; an empty array yields an empty result, and an exception
        /// from any row ends the whole call.
        /// </summary>
        internal static PrintOut[] Translate(DataRow[] pole)
        {
            PrintOut[] retVal = new PrintOut[pole.Length];
            int i = 0;
            foreach (DataRow dataRow in pole)
            {
                retVal[i] = new PrintOut(dataRow);
                i++;
            }
            return retVal;
        }

        /// <summary>
        /// Does the same as the array overload, for a table's Rows collection.
        /// </summary>
        internal static PrintOut[] Translate(DataRowCollection pole)
        {
            PrintOut[] retVal = new PrintOut[pole.Count];
            int i = 0;
            foreach (DataRow dataRow in pole)
            {
                retVal[i] = new PrintOut(dataRow);
                i++;
            }
            return retVal;
        }
    }
}
