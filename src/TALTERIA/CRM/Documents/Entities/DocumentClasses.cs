/*
 * Turns ADO.NET data rows into two simple entity classes: a template type with an id and a name,
 * and a template with an id, a name and a path. Each constructor reads fixed column names and
 * parses the id column as an int. A static helper converts a whole row collection into an array of
 * template types.
 */
using System.Data;
using System.Web.UI.WebControls;

namespace TALTERIA.CRM.Documents.Entities
{
	public class DocumentTemplateType
	{
		#region " Private Member Variables "
		private int _IdDocumentTemplateType;
		private string _Name;
		#endregion

		#region " Constructors "
		public DocumentTemplateType (DataRow dr)
		{
			// int.Parse throws if the id column is DBNull (ToString gives an empty string) or not
			// numeric. A missing column also throws.
			IdDocumentTemplateType = int.Parse (dr["id_DocumentTemplateType"].ToString ());
			Name = dr["Name"].ToString ();
		}

		public static DocumentTemplateType[] GetObjectsFromDataTable (DataRowCollection drc)
		{
			// A null collection yields null, but an empty collection yields a zero-length array.
			if (drc == null)
				return null;
			DocumentTemplateType[] dtt = new DocumentTemplateType[drc.Count]; 
			for (int i=0; i < drc.Count; i++)
				dtt[i] = new DocumentTemplateType (drc[i]);
			return dtt;			
		}
		#endregion

		#region " Public Properties "
		public int IdDocumentTemplateType
		{
			get { return _IdDocumentTemplateType; }
			set { _IdDocumentTemplateType = value; }
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		#endregion
	}

	public class Template
	{
		#region " PRIVATE MEMBERS "
		private int _idTemplate;
		private string _name;
		private string _path;
		#endregion

		#region " CONSTRUCTORS "
		public Template (DataRow dr)
		{
			// Name and Path become empty strings when their columns hold DBNull. The id parse
			// throws the same way as in DocumentTemplateType.
			_idTemplate = int.Parse (dr["id_Template"].ToString ());
			_name = dr["Name"].ToString ();
			_path = dr["Path"].ToString ();
		}

		public int IdTemplate {
			get { return _idTemplate;  }
			set { _idTemplate = value; }
		}

		public string Name {
			get { return _name; }
			set { _name = value; }
		}

		public string Path {
			get { return _path; }
			set { _path = value; }
		}
		#endregion
	}

}
