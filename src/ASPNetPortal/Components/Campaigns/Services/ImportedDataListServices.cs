/*
 * Reads imported data lists as entities and lists the column names of a report's template table.
 * GetColumnNames picks the template by report type in the same three ways as campaign creation. It
 * then copies each column name into a sorted list and also collects the integer columns into the
 * out list.
 */
using System;
using System.Data;
using System.Collections;
using System.Diagnostics;


using ASPNetPortal;
using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.DataLayer;
using Talteria.CRM.Campaigns.Entities;


namespace ASPNetPortal.Components.Campaigns.Services
{	
	public class ImportedDataListServices
	{

		#region Private Fields

		private const string className = "ASPNetPortal.Components.Campaigns.Services.ImportedDataListServices";


		#endregion
		#region GetAllImportedDataLists

		public static ImportedDataList[] GetAllImportedDataLists()
		{
			Trace.Write("Processing the GetAllImportedDataLists() service.", className);

			DataTable table = ImportedDataListDataServices.GetAllImportedDataLists();

			return ImportedDataList.InstancesFromTable(table);
		}

		#endregion

        #region GetColumnNames
        public static SortedList GetColumnNames(IReportQuery dataSource, ReportTypes reportType, out SortedList integerColumns)
        {
            Trace.Write("Processing the GetColumnNamesForReport() data service.", className);

            DataTable table;

            if (reportType == ReportTypes.ImportedDataList)
                table = ImportedDataListDataServices.GetDataTemplateForImportedDataList(dataSource);
            else if (reportType == ReportTypes.Dependencies)
                table = DependenciesDataServices.GetDataTemplateForDependencies();
            else
                table = ReportDataServices.GetDataTemplateForReport(dataSource);

            // Both lists use the column name as key and value, so they are ordered by name, not by
            // table position; integerColumns is always assigned, even when the table has no
            // columns.
            SortedList retValue = new SortedList(table.Columns.Count);
            integerColumns = new SortedList(table.Columns.Count);
            foreach (DataColumn column in table.Columns)
            {
                retValue.Add(column.ColumnName, column.ColumnName);
                // Only columns typed exactly as int match, so long, short or decimal columns are
                // left out of integerColumns.
                if (column.DataType == typeof(int))
                    integerColumns.Add(column.ColumnName, column.ColumnName);
            }

            return retValue;
        }
        #endregion


        
	}
}
