using System;
using System.Data;

namespace Campaigns.Entities
{
    /// <summary>
    /// A report of the report list (a row of RPT_Report): its name, the path it runs from, its note,
    /// its category and whether it is offered.
    /// </summary>
    public class Report
    {
        private int _Id;
        private string _Name;
        private string _Path;
        private string _Note;
        private int _IdCategory;
        private bool _IsActive;

        public Report(DataRow row)
        {
            _Id = Convert.ToInt32(row["id_Report"]);
            _Name = row["ReportName"].ToString();
            _Path = row["Path"].ToString();
            _Note = row["Note"].ToString();
            _IdCategory = row["id_Category"] == DBNull.Value ? -1 : Convert.ToInt32(row["id_Category"]);
            _IsActive = Convert.ToBoolean(row["IsActive"]);
        }

        public static Report[] GetObjectFromDataTable(DataRowCollection rows)
        {
            Report[] result = new Report[rows.Count];
            for (int i = 0; i < rows.Count; i++)
                result[i] = new Report(rows[i]);
            return result;
        }

        public int Id
        {
            get { return _Id; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Path
        {
            get { return _Path; }
        }

        public string Note
        {
            get { return _Note; }
        }

        /// <summary>
        /// -1 when the report is in no category.
        /// </summary>
        public int IdCategory
        {
            get { return _IdCategory; }
        }

        public bool IsActive
        {
            get { return _IsActive; }
        }
    }

    /// <summary>
    /// One month of the business-opportunity line graph: the sum of the opportunities closed in it
    /// (closed) or expected to close in it (not closed). Rows of proc_RPT_GetDataForBOLineGraph:
    /// Month ("yyyy/M"), IsClosed, Summary.
    /// </summary>
    public class PartOfBOLineGraph
    {
        public string Month;
        public decimal Summary;

        public static PartOfBOLineGraph GetObject(string month, bool closed, DataTable data)
        {
            PartOfBOLineGraph part = new PartOfBOLineGraph();
            part.Month = month;
            foreach (DataRow row in data.Rows)
                if (row["Month"].ToString() == month && Convert.ToBoolean(row["IsClosed"]) == closed && row["Summary"] != DBNull.Value)
                    part.Summary += Convert.ToDecimal(row["Summary"]);
            return part;
        }
    }

    /// <summary>
    /// The step between two neighbouring phases of the business-opportunity pipeline: the numbers of
    /// opportunities in the first and in the second phase. Rows of proc_RPT_GetDataForBOPipeLine:
    /// PhaseName, NumberOfBO, in phase order.
    /// </summary>
    public class PartOfBOPipeLine
    {
        public string PhaseName_1, PhaseName_2;
        public int NumberOfBO_1, NumberOfBO_2;

        public PartOfBOPipeLine(DataRow previous, DataRow current)
        {
            PhaseName_1 = previous["PhaseName"].ToString();
            PhaseName_2 = current["PhaseName"].ToString();
            NumberOfBO_1 = Convert.ToInt32(previous["NumberOfBO"]);
            NumberOfBO_2 = Convert.ToInt32(current["NumberOfBO"]);
        }
    }
}
