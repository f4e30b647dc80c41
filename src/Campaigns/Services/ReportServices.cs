/*
 * Maps ReportDataLayer results into report entities. GetDataForBOLineGraph builds thirteen monthly
 * points, from six months back to six months ahead. GetDataForBOPipeLine pairs each row with the
 * row before it. The other methods wrap single rows or row collections in Report objects.
 */
using System;
using System.Data;
using System.Linq;

using Campaigns.DataLayer;
using Campaigns.Entities;

namespace Campaigns.Services
    {
    public class ReportServices
        {
        public static PartOfBOLineGraph[] GetDataForBOLineGraph()
            {
            DataTable boGraphData = ReportDataLayer.GetDataForBOLineGraph();
            // There are thirteen slots for offsets -6 through +6 months around now.
            PartOfBOLineGraph[] months = new PartOfBOLineGraph[13];

            DateTime now = DateTime.Now;
            DateTime from = now.AddMonths(-6);
            DateTime to = now.AddMonths(6);

            int i = 0;
            // Each step is recomputed from now instead of adding a month to timeF, because
            // AddMonths clamps the day. Stepping from Jan 31 would give Feb 28 and then Mar 28,
            // while now.AddMonths keeps Mar 31.
            for (DateTime timeF = from; timeF <= to; timeF = now.AddMonths(i - 6))
                {
                // The month is not zero-padded, so March ends in "/3".
                string monthName = timeF.Year + "/" + timeF.Month;
                // Past months use the true variant, future months use the false variant, and the
                // current month (offset 0, where timeF equals now exactly) adds the false
                // variant's Summary onto the true one.
                if (timeF < now)
                    {
                    months[i] = PartOfBOLineGraph.GetObject(monthName, true, boGraphData);
                    }
                else if (timeF == now)
                    {
                    months[i] = PartOfBOLineGraph.GetObject(monthName, true, boGraphData);
                    PartOfBOLineGraph s = PartOfBOLineGraph.GetObject(monthName, false, boGraphData);
                    months[i].Summary += s.Summary;
                    }
                else if (timeF > now)
                    {
                    months[i] = PartOfBOLineGraph.GetObject(monthName, false, boGraphData);
                    }
                i += 1;
                }
            return months;
            }

        public static PartOfBOPipeLine[] GetDataForBOPipeLine()
            {
            DataRowCollection boGraphData = ReportDataLayer.GetDataForBOPipeLine();
            // n rows give n-1 pipes, so 4 rows give 3; Math.Max turns zero rows into an empty
            // array.
            PartOfBOPipeLine[] pipes = new PartOfBOPipeLine[Math.Max(0, boGraphData.Count - 1)];
            for (int i = 1; i < boGraphData.Count; i++)
                {
                pipes[i - 1] = new PartOfBOPipeLine(boGraphData[i - 1], boGraphData[i]);
                }
            return pipes;
            }

        public static Report GetReportById(int id)
            {
            // Returns null when no row is found.
            DataRow categoryData = ReportDataLayer.GetReportById(id);
            Report category = null;
            if (categoryData != null)
                category = new Report(categoryData);
            return category;
            }

        public static Report[] GetAllReports()
            {
            DataRowCollection categoriesData = ReportDataLayer.GetAllReports();
            return Report.GetObjectFromDataTable(categoriesData);

            }

        public static Report[] GetActiveReports()
            {
            DataRowCollection categoriesData = ReportDataLayer.GetActiveReports();
            return Report.GetObjectFromDataTable(categoriesData);

            }

        public static DataTable GetAllReportCategories(int userId)
            {
            return ReportDataLayer.GetAllReportCategories(userId);
            }

        public static Report[] GetReportsByCategoryId(Ixleria.Torlafen.Activities.Shared.NullableInt idCategory, Ixleria.Torlafen.Activities.Shared.NullableBoolean isActive)
            {
            DataRowCollection categoriesData = ReportDataLayer.GetReportsByCategoryId(idCategory, isActive);
            return Report.GetObjectFromDataTable(categoriesData);

            }
        }
    }
