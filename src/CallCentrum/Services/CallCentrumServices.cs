using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using CallCentrum.DataLayer;
using CallCentrum.Entities;

namespace CallCentrum.Services
{
    /// <summary>
    /// Turns data-layer rows of the contacts in campaigns into entities.
    /// </summary>
    public class ContactInCampaignServices
    {
        /// <summary>
        /// PositionInGrid is the row's index in the returned array, in the order the procedure
        /// returns rows. GetContact relies on this to step through the leads.
        /// </summary>
        private static ContactInCampaign[] InstancesFromTable(DataTable table)
        {
            ContactInCampaign[] result = new ContactInCampaign[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                result[i] = new ContactInCampaign(table.Rows[i]);
                result[i].PositionInGrid = i;
            }
            return result;
        }

        public static ContactInCampaign[] GetOpenContactInCampaign(int idCampaign, int idOperator)
        {
            return InstancesFromTable(ContactInCampaignDataLayer.GetOpenContactInCampaign(idCampaign, idOperator));
        }

        public static ContactInCampaign[] GetBackCallContactInCampaign(int idCampaign, int idOperator)
        {
            return InstancesFromTable(ContactInCampaignDataLayer.GetBackCallContactInCampaign(idCampaign, idOperator));
        }

        public static ContactInCampaign[] GetContactInCampaignForValidation(int idCampaign, int idOperator)
        {
            return InstancesFromTable(ContactInCampaignDataLayer.GetContactInCampaignForValidation(idCampaign, idOperator));
        }

        public static ContactInCampaign[] GetAllContactInCampaign(int idCampaign, int idOperator)
        {
            return InstancesFromTable(ContactInCampaignDataLayer.GetAllContactInCampaign(idCampaign, idOperator));
        }

        public static int GetNumberOfContactsInCampaign(int idCampaign, int idOperator)
        {
            return ContactInCampaignDataLayer.GetNumberOfContactsInCampaign(idCampaign, idOperator);
        }

        public static int GetNumberOfOpenContactsInCampaign(int idCampaign, int idOperator)
        {
            return ContactInCampaignDataLayer.GetNumberOfOpenContactsInCampaign(idCampaign, idOperator);
        }

        /// <summary>
        /// Null when there is no contact in campaign of this id.
        /// </summary>
        public static ContactInCampaign GetContactInCampaignById(int id)
        {
            DataRow row = ContactInCampaignDataLayer.GetContactInCampaignById(id);
            return row == null ? null : new ContactInCampaign(row);
        }

        public static void SaveContactInCampaign(ContactInCampaign contactInCampaign)
        {
            ContactInCampaignDataLayer.SaveContactInCampaign(contactInCampaign);
        }

        /// <summary>
        /// The leads (contacts that showed interest, in every campaign), in the order of the leads
        /// list; PositionInGrid is the place in it.
        /// </summary>
        public static ContactInCampaign[] GetLeads()
        {
            return InstancesFromTable(ContactInCampaignDataLayer.GetLeads());
        }

        /// <summary>
        /// The lead that follows the one at position in the leads list (index is its place), or null
        /// at the end of the list.
        /// </summary>
        public static ContactInCampaign GetContact(int position, out int index)
        {
            // The whole leads list is reloaded on every call.
            ContactInCampaign[] leads = GetLeads();
            // position must be at least -1. For example, position -1 gives index 0, the first
            // lead, and position 2 gives index 3, which is null when there are fewer than 4 leads.
            // Below -1 the index is negative and the array access throws.
            index = position + 1;
            return index < leads.Length ? leads[index] : null;
        }

        public static ContactInCampaign[] GetContactsByCriteria(ContactInCampaignSearchCriteria criteria)
        {
            return InstancesFromTable(ContactInCampaignDataLayer.GetContactsByCriteria(criteria));
        }

        /// <summary>
        /// Gives the contacts in campaign (ids) to the operator.
        /// </summary>
        public static void AssignContacts(int[] ids, int idOperator)
        {
            // The ids travel as one comma-separated text. For example, { 3, 17, 42 } becomes
            // "3,17,42".
            string[] marked = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                marked[i] = ids[i].ToString();
            ContactInCampaignDataLayer.AssignContacts(string.Join(",", marked), idOperator);
        }

        public static void ChangeContactStatus(int idContactInCampaign, EContactStatus status)
        {
            // The status is stored as its int value, so the numbering of EContactStatus must stay
            // fixed.
            ContactInCampaignDataLayer.ChangeContactStatus(idContactInCampaign, (int)status);
        }
    }

    public class OperatorsServices
    {
        /// <summary>
        /// The call-centre operators: UserId, Name.
        /// </summary>
        public static DataTable GetOperators()
        {
            return OperatorsDataLayer.GetOperators();
        }
    }

    /// <summary>
    /// The contacts to be called (CC_Contact).
    /// </summary>
    public class ContactServices
    {
        /// <summary>
        /// Each command gets a new connection; Fill and Execute close it again.
        /// </summary>
        private static SqlCommand Procedure(string name)
        {
            return CampaignDataLayer.Procedure(name, new SqlConnection(CommonServices.ConnectionString));
        }

        public static Contact GetContactById(int id)
        {
            SqlCommand cmd = Procedure("proc_CC_GetContactById");
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            DataTable dt = CampaignDataLayer.Fill(cmd).Tables[0];
            // Null when no row has this id.
            return dt.Rows.Count == 0 ? null : new Contact(dt.Rows[0]);
        }

        public static void UpdateContact(Contact contact)
        {
            SqlCommand cmd = Procedure("proc_CC_UpdateContact");
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = contact.Id;
            // names and values are paired by position, so an entry added to one array must go at
            // the same place in the other. PhoneNumber, PhoneNumber2, PhoneNumber3 and Mobile are
            // not among them.
            string[] names = new string[] { "LastName", "FirstName", "DegreeBefore", "DegreeAfter", "Job", "Email", "FaxNumber", "Company",
                "LegalForm", "Street", "NumberDesc", "ZIP", "City", "Territory", "ICO", "DIC", "OKEC", "ValidNumber" };
            string[] values = new string[] { contact.LastName, contact.FirstName, contact.DegreeBefore, contact.DegreeAfter, contact.Job,
                contact.Email, contact.FaxNumber, contact.Company, contact.LegalForm, contact.Street, contact.NumberDesc, contact.ZIP,
                contact.City, contact.Territory, contact.ICO, contact.DIC, contact.OKEC, contact.ValidNumber };
            for (int i = 0; i < names.Length; i++)
                cmd.Parameters.Add(new SqlParameter("@" + names[i], SqlDbType.NVarChar, 200)).Value = values[i] == null ? (object)DBNull.Value : values[i];
            // A null number is sent as SQL NULL.
            cmd.Parameters.Add(new SqlParameter("@Employees", SqlDbType.Int)).Value = contact.Employees.IsNull ? (object)DBNull.Value : contact.Employees.ToInt();
            cmd.Parameters.Add(new SqlParameter("@Revenue", SqlDbType.Int)).Value = contact.Revenue.IsNull ? (object)DBNull.Value : contact.Revenue.ToInt();
            // Guid.Empty is sent as NULL, the reverse of how the Contact constructor reads a NULL
            // SystemId.
            cmd.Parameters.Add(new SqlParameter("@SystemId", SqlDbType.UniqueIdentifier)).Value = contact.SystemId == Guid.Empty ? (object)DBNull.Value : contact.SystemId;
            CampaignDataLayer.Execute(cmd);
        }
    }

    public class ValidNumberServices
    {
        /// <summary>
        /// Records a number found for the contact in campaign during validation.
        /// </summary>
        public static void CreateValidNumber(ValidNumber validNumber)
        {
            SqlCommand cmd = CampaignDataLayer.Procedure("proc_CC_CreateValidNumber", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = validNumber.IdContactInCampaign;
            // The number is sent as NVarChar(50).
            cmd.Parameters.Add(new SqlParameter("@LookForNumber", SqlDbType.NVarChar, 50)).Value = validNumber.LookForNumber;
            CampaignDataLayer.Execute(cmd);
        }
    }

    public class ResponseServices
    {
        /// <summary>
        /// The answers of the contact in campaign, in the order of the form's questions.
        /// </summary>
        public static Response[] GetResponses(int idContactInCampaign)
        {
            DataTable table = ResponseDataLayer.GetResponses(idContactInCampaign);
            // One Response per row, in the order the data layer returns them.
            Response[] result = new Response[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
                result[i] = new Response(table.Rows[i]);
            return result;
        }

        public static void SaveResponse(Response response)
        {
            ResponseDataLayer.SaveResponse(response);
        }
    }

    public class FormQuestionServices
    {
        /// <summary>
        /// One question per row, in the order of the rows.
        /// </summary>
        private static FormQuestion[] InstancesFromTable(DataTable table)
        {
            FormQuestion[] result = new FormQuestion[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
                result[i] = new FormQuestion(table.Rows[i]);
            return result;
        }

        /// <summary>
        /// The questions of the campaign's form that have a text, in their order.
        /// </summary>
        public static FormQuestion[] GetNonEmptyQuestionsForCampaign(int idCampaign)
        {
            return InstancesFromTable(FormQuestionDataLayer.GetNonEmptyQuestionsForCampaign(idCampaign));
        }
    }

    public class MultiSelectResponseServices
    {
        /// <summary>
        /// One option per row, in the order of the rows.
        /// </summary>
        private static MultiSelectResponse[] InstancesFromTable(DataTable table)
        {
            MultiSelectResponse[] result = new MultiSelectResponse[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
                result[i] = new MultiSelectResponse(table.Rows[i]);
            return result;
        }

        /// <summary>
        /// The options of the question that have a text, each with the contact's choice.
        /// </summary>
        public static MultiSelectResponse[] GetNonEmptyResponsesForQuestionAndContact(int idQuestion, int idContactInCampaign)
        {
            return InstancesFromTable(MultiSelectResponseDataLayer.GetNonEmptyResponsesForQuestionAndContact(idQuestion, idContactInCampaign));
        }

        public static void SaveMultiSelectContactResponse(MultiSelectContactResponse response)
        {
            MultiSelectContactResponseDataLayer.SaveMultiSelectContactResponse(response);
        }
    }
}
