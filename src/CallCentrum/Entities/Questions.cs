using System;
using System.Data;

using Ixleria.Torlafen.Activities.Shared;

namespace CallCentrum.Entities
{
    /// <summary>
    /// A question of a campaign's form (a row of CC_FormQuestion): which kinds of answer it takes
    /// (yes/no, number, text), whether it goes into the lead's report, and the question to go on with
    /// after a yes, a no or any answer.
    /// </summary>
    public class FormQuestion
    {
        public int Id;
        public string QuestText;
        public bool IsReport, BooleanVisible, NumberVisible, TextVisible;
        public NullableInt BooleanTrue, BooleanFalse, NextStep;

        public FormQuestion(DataRow row)
        {
            Id = Convert.ToInt32(row["Id"]);
            QuestText = row["QuestText"] == DBNull.Value ? string.Empty : row["QuestText"].ToString();
            IsReport = Convert.ToBoolean(row["IsReport"]);
            BooleanVisible = Convert.ToBoolean(row["BooleanVisible"]);
            NumberVisible = Convert.ToBoolean(row["NumberVisible"]);
            TextVisible = Convert.ToBoolean(row["TextVisible"]);
            BooleanTrue = DbToBusinessTypesConverter.GetNullableInt(row, "BooleanTrue");
            BooleanFalse = DbToBusinessTypesConverter.GetNullableInt(row, "BooleanFalse");
            NextStep = DbToBusinessTypesConverter.GetNullableInt(row, "NextStep");
        }
    }

    /// <summary>
    /// The answer of a contact in campaign to a question (a row of CC_Response).
    /// </summary>
    public class Response
    {
        public int IdContInCamp, IdQuestion;
        public NullableBoolean RespBoolean = NullableBoolean.Null;
        public NullableInt RespNumeric = NullableInt.Null;
        public string RespText = string.Empty, EvalQuestion = string.Empty;

        public Response()
        {
        }

        public Response(DataRow row)
        {
            IdContInCamp = Convert.ToInt32(row["IdContInCamp"]);
            IdQuestion = Convert.ToInt32(row["IdQuestion"]);
            if (row["RespBoolean"] != DBNull.Value)
                RespBoolean = new NullableBoolean(Convert.ToBoolean(row["RespBoolean"]));
            RespNumeric = DbToBusinessTypesConverter.GetNullableInt(row, "RespNumeric");
            RespText = row["RespText"] == DBNull.Value ? string.Empty : row["RespText"].ToString();
            EvalQuestion = row["EvalQuestion"] == DBNull.Value ? string.Empty : row["EvalQuestion"].ToString();
        }
    }

    /// <summary>
    /// An option of a multiple-choice question (a row of CC_MultiSelectResponse); ContactResponse is
    /// whether the contact in campaign it was read for chose it.
    /// </summary>
    public class MultiSelectResponse
    {
        public int Id, ResponseNumber;
        public string Response;
        public bool ContactResponse;

        public MultiSelectResponse(DataRow row)
        {
            Id = Convert.ToInt32(row["Id"]);
            ResponseNumber = Convert.ToInt32(row["ResponseNumber"]);
            Response = row["Response"] == DBNull.Value ? string.Empty : row["Response"].ToString();
            ContactResponse = row.Table.Columns.Contains("ContactResponse") && row["ContactResponse"] != DBNull.Value
                && Convert.ToBoolean(row["ContactResponse"]);
        }
    }

    /// <summary>
    /// Whether a contact in campaign chose an option of a multiple-choice question.
    /// </summary>
    public class MultiSelectContactResponse
    {
        public int IdMultiSelectResponse, IdContactInCampaign;
        public bool Response;
    }

    /// <summary>
    /// A number found for a contact whose numbers did not reach it (validation).
    /// </summary>
    public class ValidNumber
    {
        public int IdContactInCampaign;
        public string LookForNumber;
    }
}
