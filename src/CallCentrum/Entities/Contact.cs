using System;
using System.Data;

using Ixleria.Torlafen.Activities.Shared;

namespace CallCentrum.Entities
{
    /// <summary>
    /// A person or firm to be called (a row of CC_Contact); the operator corrects it during the
    /// call, and SystemId links it to the CRM contact made from it.
    /// </summary>
    public class Contact
    {
        private int _Id;
        public string LastName, FirstName, DegreeBefore, DegreeAfter, Job, Email, FaxNumber, Company, LegalForm;
        public string Street, NumberDesc, ZIP, City, Territory, ICO, DIC, OKEC;
        public string PhoneNumber, PhoneNumber2, PhoneNumber3, Mobile, ValidNumber;
        public NullableInt Employees, Revenue;
        public Guid SystemId;

        public Contact(DataRow row)
        {
            // The Id column must not be NULL, because the conversion fails on DBNull.
            _Id = Convert.ToInt32(row["Id"]);
            LastName = Text(row, "LastName");
            FirstName = Text(row, "FirstName");
            DegreeBefore = Text(row, "DegreeBefore");
            DegreeAfter = Text(row, "DegreeAfter");
            Job = Text(row, "Job");
            Email = Text(row, "Email");
            FaxNumber = Text(row, "FaxNumber");
            Company = Text(row, "Company");
            LegalForm = Text(row, "LegalForm");
            Street = Text(row, "Street");
            NumberDesc = Text(row, "NumberDesc");
            ZIP = Text(row, "ZIP");
            City = Text(row, "City");
            Territory = Text(row, "Territory");
            ICO = Text(row, "ICO");
            DIC = Text(row, "DIC");
            OKEC = Text(row, "OKEC");
            PhoneNumber = Text(row, "PhoneNumber");
            PhoneNumber2 = Text(row, "PhoneNumber2");
            PhoneNumber3 = Text(row, "PhoneNumber3");
            Mobile = Text(row, "Mobile");
            ValidNumber = Text(row, "ValidNumber");
            // Employees and Revenue keep NULL as a null value instead of turning it into 0.
            Employees = DbToBusinessTypesConverter.GetNullableInt(row, "Employees");
            Revenue = DbToBusinessTypesConverter.GetNullableInt(row, "Revenue");
            // A NULL SystemId reads as Guid.Empty, which UpdateContact writes back as NULL. A
            // non-null value must be text that Guid can parse.
            SystemId = row["SystemId"] == DBNull.Value ? Guid.Empty : new Guid(row["SystemId"].ToString());
        }

        // the texts are never null: an empty column reads as ""
        private static string Text(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? string.Empty : row[column].ToString();
        }

        public int Id
        {
            get { return _Id; }
        }
    }
}
