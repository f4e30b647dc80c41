using System.Web;
using TALTERIA.CRM.Documents.Entities;
using Ixleria.Invoicing.DataLayer;
using System.Data;
using TALTERIA.CRM.Documents.DataLayer;

namespace TALTERIA.CRM.Documents.Services{
	public class CommonServices{

		public static string ConnectionString { 
			get {
				string payload = ASPNetPortal.Functions.GetStringFromAppSettings("ConnectionString");
				
				return payload;
			}
		}
	}

	public class DocumentTemplateTypeServices{

		public static DocumentTemplateType[] GetAllTemplateTypes(){
			DataRowCollection rows=DocumentTemplateTypeDataLayer.GetAllTemplateTypes();
			DocumentTemplateType[] templates=DocumentTemplateType.GetObjectsFromDataTable(rows);
			return templates;
		}
	}

	public class TemplateServices{
		/// <summary>
		/// These numbers are passed to the database as template type ids and must match the ids
		/// stored there.
		/// </summary>
		public enum ETypeOfTemplate{
			Document=1,
			Offer=2,
			Activity=3
		}

		/// <summary>
		/// Returns null rather than throwing when no template has the given id.
		/// </summary>
		public static Template GetTemplateById(int idTemplate){
					
			DataRow row= TemplateDataLayer.GetTemplateById(idTemplate);
			Template template=null;
			if(row!=null) template = new Template(row);
			return template;
		}
		
		/// <summary>
		/// Reads Rows without a null check, so a call that yields no result table throws here.
		/// </summary>
		public static Template[] GetAllTemplates(ETypeOfTemplate type){
			DataTable dataTable= TemplateDataLayer.GetAllTemplates(type);
			
			Template[] templates= new Template[dataTable.Rows.Count];
			
			for(int i=0;i<dataTable.Rows.Count;i++)
				templates[i]=new Template(dataTable.Rows[i]);
			
			return templates;
		}
	}
}
