using System;
using System.IO;
using System.Xml.Serialization;
using System.Data;

namespace Core
{
	/// <summary>
	/// Business Object for MD_Roles table
	/// </summary>
	[Serializable]
    public class Roles
	{
		#region Private Attributes

		/// <summary>
		/// RoleID attribute
		/// </summary>
		protected int _RoleID;
		/// <summary>
		/// PortalID attribute
		/// </summary>
		protected int _PortalID;
		/// <summary>
		/// RoleName attribute
		/// </summary>
		protected string _RoleName;

		#endregion

		#region Public Properties

		/// <summary>
		/// RoleID property
		/// </summary>
		public int RoleID
		{
			get { return _RoleID; }
			set { _RoleID = value; }
		}

		/// <summary>
		/// PortalID property
		/// </summary>
		public int PortalID
		{
			get { return _PortalID; }
			set { _PortalID = value; }
		}

		/// <summary>
		/// RoleName property
		/// </summary>
		public string RoleName
		{
			get { return _RoleName; }
			set { _RoleName = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public Roles()
		{
			// Initialize members
			_RoleID = -1;
			_PortalID = 0;
			_RoleName = null;
		}

		/// <summary>
		/// Constructor with specific values
		/// </summary>
		/// <param name="_RoleID">RoleID parameter</param>
		/// <param name="_PortalID">PortalID parameter</param>
		/// <param name="_RoleName">RoleName parameter</param>
		public Roles(int
  _RoleID, int
  _PortalID, string
  _RoleName)
		{
			// Copy parameters where necessary
			// Initialize members
			this._RoleID = _RoleID;
			this._PortalID = _PortalID;
			this._RoleName = _RoleName;
		}

		/// <summary>
		/// Constructor based on DataRow parameter
		/// </summary>
        /// <param name="data">DataRow object</param>
		public Roles(DataRow data)
		{
			// Each column is unboxed directly, so a DBNull value or a column of another numeric
			// type, such as long, throws InvalidCastException.
			_RoleID = (int)data["RoleID"];
			_PortalID = (int)data["PortalID"];
			_RoleName = (string)data["RoleName"];
		}
		#endregion

        #region  Helper functions

        public static Roles[] InstancesFromTable(System.Data.DataTable data)
		{
			// The array is sized from the row count, so an empty table yields an empty array
			// rather than null.
			Roles[] array = new Roles[data.Rows.Count];

			int i = 0;
			foreach (DataRow dr in data.Rows)
				array[i++] = new Roles(dr);

			return array;
		}

        /// <summary>
        /// Same mapping as InstancesFromTable, but for rows already selected, for example by
        /// DataTable.Select.
        /// </summary>
        protected internal static Roles[] InstancesFromDataRowArray(DataRow[] data)
		{
			Roles[] array = new Roles[data.Length];

			int i = 0;
			foreach (DataRow dr in data)
				array[i++] = new Roles(dr);

            return array;
		}

		public static Roles[] InstancesFromXML(String txtXML)
		{
			
			// The XML must be a Roles array in XmlSerializer's default layout; malformed input
			// makes Deserialize throw InvalidOperationException.
			XmlSerializer serializer = new XmlSerializer(typeof(Roles[]));
			StringReader sr = new StringReader(txtXML);
			Object o = serializer.Deserialize(sr);

			return o as Roles[];
		}
		#endregion
    }
}
