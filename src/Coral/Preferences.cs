/*
 * Holds one user's string preferences as key and value pairs, stored as XML in the database
 * through two stored procedures. The private hashtable is the working store; the public Keys and
 * Values arrays mirror it so that XmlSerializer, which writes only public members, can persist the
 * pairs. Load rebuilds the hashtable from those arrays. GetMy keeps one instance per user id in a
 * static cache and creates a saved default set for users who have none.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using ASPNetPortal;

namespace Coral
{
	[System.Serializable]
	public class Preferences
	{
		[NonSerialized]
		static private Hashtable cached = new Hashtable();

		/// <summary>
		/// Rewritten by every indexer set. Hashtable returns its keys and values in matching order,
		/// so Keys[i] pairs with Values[i].
		/// </summary>
		public string[] Keys = null;
		public string[] Values = null;
		public int UserId = 0;

		/// <summary>
		/// Parameterless constructor needed by XmlSerializer.
		/// </summary>
		public Preferences(){}

		private Hashtable data = new Hashtable();

		public string this[string Key]
		{
			get{return data[Key] as string;}
			set{data[Key]=value; Keys = new string[data.Count]; Values = new string[data.Count]; data.Keys.CopyTo(Keys, 0); data.Values.CopyTo(Values, 0);}
		}

		public void Save(){Save(this);}


		/// <summary>
		/// Sets the default sort types and fields for a user with no stored preferences and saves
		/// them at once.
		/// </summary>
		private Preferences(int UserId)
		{
			this.UserId = UserId;

			// SetDefaults:
			this["SLC_SortType_BusinessOpportunities"]="False";
			this["SLC_SortType_Invoice"]="False";
			this["SLC_SortType_Firms"]="True";
			this["SLC_SortField_BusinessOpportunities"]="Phase";
			this["SLC_SortType_Orders"]="True";
			this["SLC_SortType_Contacts"]="True";
			this["SLC_SortField_Persons"]="PersonName";
			this["SLC_SortType_Activities"]="False";
			this["SLC_SortField_Contacts"]="DisplayedName";
			this["SLC_SortType_Persons"]="True";
			this["SLC_SortField_Firms"]="Category";
			this["SLC_SortField_Activities"]="FinishDateValue";

			Save(this);
		}

		/// <summary>
		/// Every error is swallowed, including a serializer that cannot be built, so a failed save
		/// leaves nothing in the database and the caller is not told.
		/// </summary>
		private static void Save(Preferences pref)
		{
			try
			{
				XmlSerializer x = null;
				try
				{
					x = new XmlSerializer(pref.GetType());
				}
				catch{}
				if (x==null) return;

				StringWriter sw = new StringWriter();
				x.Serialize(sw, pref);
				string s = sw.ToString();

				SqlConnection cn = Connections.Portal;
				SqlCommand cmd = new SqlCommand("proc_PREF_SetUserPreferences", cn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter pp = new SqlParameter("@UserId", System.Data.SqlDbType.Int);
				pp.Value = pref.UserId;
				cmd.Parameters.Add(pp);
				pp = new SqlParameter("@Preferences", System.Data.SqlDbType.NVarChar, s.Length);
				pp.Value = s;
				cmd.Parameters.Add(pp);

				using(cn)
				{
					if (cn.State != ConnectionState.Open) cn.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch{}
		}

		private static Preferences Load(int UserId)
		{
			SqlCommand cmd = new SqlCommand("proc_PREF_GetUserPreferences", ASPNetPortal.Connections.Portal);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter pp = new SqlParameter("@UserId", System.Data.SqlDbType.Int);
			pp.Value = UserId;
			cmd.Parameters.Add(pp);


			SqlDataAdapter da = new SqlDataAdapter();
			da.SelectCommand=cmd;
			DataTable dt = new DataTable();
			da.Fill(dt);
			// Only a single row counts as stored preferences; no rows, or several, give null.
			if (dt.Rows.Count == 1)
			{
				string pref = (string)dt.Rows[0]["Preferences"];
				Preferences o = null;
				try
				{
					XmlSerializer x = new XmlSerializer(typeof(Preferences));
					StringReader sr = new StringReader(pref);
					object xtemp = x.Deserialize(sr);
					o = xtemp as Preferences;
				}
				catch{}
				if (o==null) return null;
				
				// Rebuilds the working hashtable from the deserialized arrays by position.
				o.data.Clear();
				int i=0;
				foreach(string key in o.Keys)
				{
					o.data[key]=o.Values[i];
					i++;
				}

				return o;
			}
			else return null;
		}

		/// <summary>
		/// Returns preferences for logged user
		/// </summary>
		public static Preferences GetMy()
		{
			int UserId = PortalSecurity.UserId;
			// A user's preferences are loaded or created once and then served from the cache,
			// which nothing in this class ever clears. Changes made through the indexer reach the
			// database only when Save is called.
			lock(cached)
			{
				Preferences pref = (Preferences)cached[UserId];
				if (pref == null)
				{
					pref = Load(UserId);
					if (pref==null) pref = new Preferences(UserId);
					cached[UserId]=pref;
				}
				return pref;
			}
		}
	}
}
