/*
 * Wraps one firm category row (code, description, colour and active flag) and converts a whole
 * DataTable into an array of them.
 */
using System.Data;

namespace Contacts.publicentities
{
	public class FirmCategory
	{
		private string _Code=string.Empty;
		private string _Description=string.Empty;
		private string _Color=string.Empty;
		private bool _IsActive=false;

		public FirmCategory()
		{
		}

		/// <summary>
		/// The code comes from the column named value. IsActive is parsed from its text, so True or
		/// False in any case works, while a DBNull gives an empty string that makes bool.Parse
		/// throw FormatException.
		/// </summary>
		public FirmCategory(DataRow dr)
		{
            Code = dr["value"].ToString();
			Description=dr["Description"].ToString();
			Color=dr["Color"].ToString();
			IsActive=bool.Parse(dr["IsActive"].ToString());
		}

		/// <summary>
		/// Returns null for a null table and an empty array for a table with no rows.
		/// </summary>
		public static FirmCategory[] GetObjectsFromDataTable(DataTable dt)
		{
			FirmCategory[] objects=null;

			if (dt!=null)
			{
				objects=new FirmCategory[dt.Rows.Count];

				for (int i=0;i<dt.Rows.Count;i++)
					objects[i]=new FirmCategory(dt.Rows[i]);
			}

			return objects;
		}

		public string Code
		{
			get{return _Code;}
			set{_Code=value;}
		}

		public string Description
		{
			get{return _Description;}
			set{_Description=value;}
		}

		public string Color
		{
			get{return _Color;}
			set{_Color=value;}
		}

		public bool IsActive
		{
			get{return _IsActive;}
			set{_IsActive=value;}
		}
	}
}
