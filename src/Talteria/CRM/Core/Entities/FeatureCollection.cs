using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A parameter of a feature: its text value, and its value as a small number.
	/// </summary>
	public class FeatureParameter
	{
		public string Name;
		public object Value;
		public byte TinyInt1;
	}

	/// <summary>
	/// A feature of this installation: on or off, with named parameters.
	/// </summary>
	public class Feature
	{
		private bool isEnabled;
		private Hashtable parameters = new Hashtable();

		public Feature(DataSet ds)
		{
			isEnabled = ds.Tables[0].Rows.Count > 0 && (bool)ds.Tables[0].Rows[0]["IsEnabled"];
			foreach (DataRow row in ds.Tables[1].Rows)
			{
				FeatureParameter parameter = new FeatureParameter();
				parameter.Name = (string)row["Name"];
				parameter.Value = row["Value"];
				parameter.TinyInt1 = row["TinyInt1"] == System.DBNull.Value ? (byte)0 : System.Convert.ToByte(row["TinyInt1"]);
				parameters[parameter.Name] = parameter;
			}
		}

		public bool IsEnabled
		{
			get { return isEnabled; }
		}

		public FeatureParameter this[string name]
		{
			get { return (FeatureParameter)parameters[name]; }
		}

		public ICollection Parameters
		{
			get { return parameters.Values; }
		}
	}

	/// <summary>
	/// The features, each read from the database once (a feature without a row is off).
	/// </summary>
	public class FeatureCollection
	{
		private static FeatureCollection instance = new FeatureCollection();
		private Hashtable features = new Hashtable();

		public static FeatureCollection Instance
		{
			get { return instance; }
		}

		public Feature this[FeatureType type]
		{
			get
			{
				lock (features.SyncRoot)
				{
					if (!features.ContainsKey(type))
					{
						SqlDataAdapter adapter = new SqlDataAdapter("proc_CORE_GetFeature", ASPNetPortal.Connections.Portal);
						adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
						adapter.SelectCommand.Parameters.Add(new SqlParameter("@Id_Feature", SqlDbType.Int)).Value = (int)type;
						DataSet ds = new DataSet();
						adapter.Fill(ds);
						features[type] = new Feature(ds);
					}
					return (Feature)features[type];
				}
			}
		}
	}
}
