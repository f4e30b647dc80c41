/*
 * Links a firm web link to a role. An instance can be built empty, from two ids or from a data
 * row, and arrays of them can be built from a table, a row array or XML.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.IO;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	[Serializable]
	public class FirmWWWLinkRoles
	{

		protected int _IdPrimKey;
		protected int _IdLink;
		protected int _IdRole;
		protected string _RoleName;

		public int IdPrimaryKey
		{
			get{return _IdPrimKey;}
			set{_IdPrimKey = value;}
		}

		public int IdLink
		{
			get{return _IdLink;}
			set{_IdLink = value;}
		}

		public int IdRole
		{
			get{return _IdRole;}
			set{_IdRole = value;}
		}

		public string RoleName
		{
			get{return _RoleName;}
			set{_RoleName = value;}
		}
		
        /// <summary>
        /// An IdPrimaryKey of -1 marks an instance that was not built from a data row; the two-id
        /// constructor sets it the same way.
        /// </summary>
        public FirmWWWLinkRoles(){
			this._IdPrimKey = -1;
			this._IdLink = 0;
			this._IdRole = 0;
			this._RoleName = null;
		}
 
		public FirmWWWLinkRoles(int _IdLink, int _IdRole)
		{
			this._IdPrimKey = -1;
			this._IdLink = _IdLink;
			this._IdRole = _IdRole;
		}

		/// <summary>
		/// Uses direct casts, so a DBNull in Id_LinkRole, Id_Link, Id_Role or RoleName throws
		/// InvalidCastException.
		/// </summary>
		public FirmWWWLinkRoles(DataRow data)
		{
			this._IdPrimKey = (int)data["Id_LinkRole"];
			this._IdLink = (int)data["Id_Link"];
			this._IdRole = (int)data["Id_Role"];
			this._RoleName = (string)data["RoleName"];
		}

		/// <summary>
		/// Keeps row order, and a table with no rows gives an empty array;
		/// InstancesFromDataRowArray does the same for a row array.
		/// </summary>
		public static FirmWWWLinkRoles[] InstancesFromTable(DataTable data)
		{
			FirmWWWLinkRoles[] instances = new FirmWWWLinkRoles[data.Rows.Count];
			
			int i=0;
			foreach (DataRow row in data.Rows)
				instances[i++] = new FirmWWWLinkRoles(row);

			
		
			return instances;
		}

		protected internal static FirmWWWLinkRoles[] InstancesFromDataRowArray(DataRow[] data)
		{
			FirmWWWLinkRoles[] instances = new FirmWWWLinkRoles[data.Length];
			
			int i=0;
			foreach (DataRow row in data)
				instances[i++] = new FirmWWWLinkRoles(row);

			
		
			return instances;
		}

		/// <summary>
		/// Expects an XmlSerializer array document, which by default is rooted at
		/// ArrayOfFirmWWWLinkRoles; malformed input throws InvalidOperationException.
		/// </summary>
		public static FirmWWWLinkRoles[] InstancesFromXML(string txtXML)
		{
			XmlSerializer ser = new XmlSerializer(typeof(FirmWWWLinkRoles[]));
			StringReader sr = new StringReader(txtXML);
			object obj = ser.Deserialize(sr);

			return obj as FirmWWWLinkRoles[];
		}
		
	}
}
