/*
 * Reads and saves the drug promotions of one activity through two stored procedures. Saving
 * serializes the promotion array into an XML string with CreateXMLForSQLParamValue and passes it
 * as a single xml parameter, so the whole set reaches the database in one call. Each method opens
 * and disposes of its own portal connection.
 */
using System.Data;
using System.Data.SqlClient;
using Pharma.Entities;
using System.IO;
using System.Xml;
using System.Globalization;

namespace Pharma.DataLayer
{
    public class DrugPromotionDataLayer
    {
        /// <summary>
        /// Fill opens and closes the connection itself, so no Open call is needed here. Only the
        /// first result set is returned.
        /// </summary>
        public static DataTable ListActivityDrugPromotion(int activityPrimaryKey)
        {
            using (SqlConnection cnn = ASPNetPortal.Connections.Portal)
            {
                SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_ListActivityDrugPromotion", cnn);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter para = new SqlParameter("@idActivity", SqlDbType.Int);
                para.Value = activityPrimaryKey;
                da.SelectCommand.Parameters.Add(para);

                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds.Tables[0];
            }
        }

        public static void SaveActivityDrugPromotion(int activityPrimaryKey, DrugPromotion[] arrayOfPromotion)
        {

            using (SqlConnection cnn = ASPNetPortal.Connections.Portal)
            {
                // The adapter only holds its SelectCommand, which is executed directly.
                // ExecuteNonQuery, unlike Fill, needs the explicit Open below.
                SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_SaveActivityDrugPromotion", cnn);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter para = new SqlParameter("@idActivity", SqlDbType.Int);
                para.Value = activityPrimaryKey;
                da.SelectCommand.Parameters.Add(para);

                SqlParameter parDrugPromo = new SqlParameter("@DrugPromotionKeys", SqlDbType.Xml);
                // A null or empty array gives a null parameter value instead of an empty Root
                // element.
                parDrugPromo.Value = CreateXMLForSQLParamValue(arrayOfPromotion);
                da.SelectCommand.Parameters.Add(parDrugPromo);

                cnn.Open();
                da.SelectCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds a Root element with one Item child per non-null entry, each carrying percentage
        /// and drugId attributes. Null entries are skipped, so an array holding only nulls yields
        /// an empty Root element.
        /// </summary>
        public static string CreateXMLForSQLParamValue(DrugPromotion[] values)
        {
            if (values == null)
                return null;
            else
                if (values.Length == 0)
                    return null;

            StringWriter sw = new StringWriter();
            XmlTextWriter xtWr = new XmlTextWriter(sw);

            xtWr.WriteStartElement("Root");

            foreach (DrugPromotion drugPromo in values)
            {
                if (drugPromo != null)
                {
                    xtWr.WriteStartElement("Item");
                    // Written with the invariant culture, so a fractional percentage always
                    // uses a dot as decimal separator.
                    xtWr.WriteAttributeString("percentage", System.Convert.ToString(drugPromo.Percentage, CultureInfo.InvariantCulture));
                    xtWr.WriteAttributeString("drugId", drugPromo.DrugId.ToString());
                    xtWr.WriteEndElement();
                }
            }
            xtWr.WriteEndElement();

            // Closing the writer flushes everything it has written into the StringWriter before
            // the text is read.
            xtWr.Close();
            string xmlValue = sw.ToString();
            sw.Close();

            return xmlValue;
        }
    }
}
