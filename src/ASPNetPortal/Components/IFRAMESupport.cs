using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient ;

using Dorledex ;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Support class for handling the IFRAME Module.  This class wraps up 
	/// the logic needed to manage IFRAME settings.
	/// </summary>
	public class IFRAMESupport
	{
		/// <summary>
		/// The values start at 1 and are stored as plain ints through UpdateIFRAMESetting's
		/// scrollOption.
		/// </summary>
		public enum Scrollbar 
		{
			auto = 0x1 ,
			yes  = 0x2 ,
			no   = 0x3
		}

		/// <summary>
		/// The values start at 1 and are stored as ints in HeightUnit and WidthUnit.
		/// </summary>
		public enum Units 
		{
			Pixels  = 0x1 , 
			Percent = 0x2
		}

		/// <summary>
		/// Height and width are kept as strings of up to 50 characters. Their units are passed
		/// separately as Units values.
		/// </summary>
		public void UpdateIFRAMESetting(int moduleId, 
										string height, 
										string width, 
										int heightUnit, 
										int widthUnit,
										int scrollOption) 
		{

			// Create Instance of Connection and Command Object
			SqlConnection myConnection = ASPNetPortal.Connections.Portal ;
			SqlCommand myCommand = new SqlCommand("UpdateIFRAMESetting", myConnection) ;

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure ;

			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4) ;
			parameterModuleId.Value = moduleId ;
			myCommand.Parameters.Add(parameterModuleId) ;

			SqlParameter parameterheight = new SqlParameter("@Height", SqlDbType.NVarChar, 50) ;
			parameterheight.Value = height ;
			myCommand.Parameters.Add(parameterheight) ;

			SqlParameter parameterwidth = new SqlParameter("@Width", SqlDbType.NVarChar, 50) ;
			parameterwidth.Value = width ;
			myCommand.Parameters.Add(parameterwidth) ;

			SqlParameter parameterheightUnit = new SqlParameter("@HeightUnit", SqlDbType.Int, 4) ;
			parameterheightUnit.Value = heightUnit ;
			myCommand.Parameters.Add(parameterheightUnit) ;

			SqlParameter parameterwidthUnit = new SqlParameter("@WidthUnit", SqlDbType.Int, 4) ;
			parameterwidthUnit.Value = widthUnit ;
			myCommand.Parameters.Add(parameterwidthUnit) ;

			SqlParameter parameterscrollOption = new SqlParameter("@ScrollOption", SqlDbType.Int, 4) ;
			parameterscrollOption.Value = scrollOption ;
			myCommand.Parameters.Add(parameterscrollOption) ;
	
			// Execute the command
			myConnection.Open() ;
			myCommand.ExecuteNonQuery() ;
			myConnection.Close() ;
		}

		/// <summary>
		/// The settings come back as the DataSet's first table. Fill opens and closes the
		/// connection itself.
		/// </summary>
		public DataSet GetIFRAMESetting(int moduleId) 
		{

			// Create Instance of Connection and Command Object
			SqlConnection myConnection = ASPNetPortal.Connections.Portal ;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetIFRAMESetting", myConnection) ;

			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure ;
	
			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4) ;
			parameterModuleId.Value = moduleId ;
			myCommand.SelectCommand.Parameters.Add(parameterModuleId) ;

			// Execute the command
			DataSet result = new DataSet() ;
			myCommand.Fill(result);

			return result;
		}
	}
}
