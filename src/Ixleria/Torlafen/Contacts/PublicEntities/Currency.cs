/*
 * Read-only currency value with a nullable Guid key, a name and a code, exposed through ICurrency;
 * only code in the same assembly or a subclass can construct one.
 */
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Summary description for Currency.
	/// </summary>
	public class Currency :ICurrency
	{
		public enum CurrencyPropertiesMaxLength
		{
			NameLength = 50,
			CodeLength = 3
		}

		protected NullableGuid id_Currency;
		protected string name;
		protected string code;
		
		protected static NullableGuid Safeid_Currency;

		/// <summary>
		/// Fills in the fixed CZK code and name and takes its id from the static Safeid_Currency,
		/// which every instance built this way shares.
		/// </summary>
		protected internal Currency()
		{
			this.id_Currency= Currency.Safeid_Currency;
			this.code		= "CZK";
			this.name		= "ceska koruna";
		}
		
		protected internal Currency(NullableGuid currencyId, string currencyCode, string currencyName)
		{
			this.id_Currency = currencyId;
			this.code = currencyCode;
			this.name = currencyName;
		}

		#region ICurrency Members

		/// <summary>
		/// The key is the string form of id_Currency.
		/// </summary>
		public string  PrimaryKey
		{
			get{return this.id_Currency.ToString();}
		}

		public NullableGuid  Id_Currency
		{
			get{return this.id_Currency;}
		}

		public string Name
		{
			get{return this.name;}
		}

		public string Code
		{
			get{return this.code;}
		}

		#endregion
	}

}
