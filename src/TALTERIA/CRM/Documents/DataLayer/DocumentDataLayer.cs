using System.Data;
using System.Data.SqlClient;
using Ixleria.Invoicing.DataLayer;
using ASPNetPortal;
using TALTERIA.CRM.Documents.Entities;

namespace TALTERIA.CRM.Documents.DataLayer{
    public class DocumentTemplateTypeDataLayer{

		/// <summary>
		/// Runs the stored procedure and returns its rows; an empty result gives an empty
		/// collection, never null.
		/// </summary>
		public static DataRowCollection GetAllTemplateTypes(){
            
			SqlConnection connexion= new SqlConnection(TALTERIA.CRM.Documents.Services.CommonServices.ConnectionString);
            SqlDataAdapter adapter = new SqlDataAdapter("proc_DOC_GetAllTemplateTypes",connexion);
			adapter.SelectCommand.CommandType=CommandType.StoredProcedure;

			DataTable dataTableTemplateTypes = new DataTable();
			// Fill opens and closes the connection itself, so no explicit Open or Close is needed
			// here.
			adapter.Fill(dataTableTemplateTypes);
			return dataTableTemplateTypes.Rows;
		}
	}

	public class TemplateDataLayer : DataLayerService {

		/// <summary>
		/// Returns the first row of the first result set, or null when the procedure returns no
		/// table or no rows.
		/// </summary>
		public static DataRow GetTemplateById(int idTemplate){
			// Creamos conexion a partir del connectionString, adapter y el tipo de comando
			SqlConnection connexion;
			SqlDataAdapter adapter;
			GetConnectionAndAdapterForStoredProcedure("proc_DOC_GetTemplateById",out connexion,out adapter);
			// The parameter name must match the one declared by the stored procedure.
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@id_Template",SqlDbType.Int)).Value=idTemplate;

			DataRow row=null;

			// Creando el DataSet para almacenar el resultado
			DataSet ds=new DataSet();
			adapter.Fill(ds);
			// Comprobamos que si hay resultados devolvemos el registro
			if(ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0) row= ds.Tables[0].Rows[0];

			return row;
		}
		
		/// <summary>
		/// Returns the first result table, or null if the procedure returns no result set at all.
		/// </summary>
		public static DataTable GetAllTemplates(TALTERIA.CRM.Documents.Services.TemplateServices.ETypeOfTemplate type){

			SqlConnection connexion;
			SqlDataAdapter adapter;
			GetConnectionAndAdapterForStoredProcedure("proc_DOC_GetAllTemplates",out connexion,out adapter);
			// The enum value is sent as its integer, so Document sends 1, Offer 2 and Activity 3.
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdDocumentTemplateType",SqlDbType.Int)).Value=(int)type;
			
			DataTable resultTable=null;
			
			// Creando el DataSet para almacenar el resultado
			DataSet ds=new DataSet();
			adapter.Fill(ds);
			// Comprobamos que si hay resultados devolvemos la tabla
			if(ds.Tables.Count>0) resultTable= ds.Tables[0];

			return resultTable;
		}
	}
}
