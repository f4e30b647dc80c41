using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A software product (licence) of a contact, as kept by proc_SW_GetProducts.
	/// </summary>
	[Serializable]
	public class SwProduct
	{
		/// <summary>
		/// Plain public fields. The int members default to 0 and the nullable ones to Null, which
		/// stands for a missing value.
		/// </summary>
		public int IdProduct;
		public int IdProductLine;
		public int IdProductName;
		public int IdLicenseType;
		public int IdProductMaintainance;
		public int IdProductSupport;
		public string ProductLine;
		public string ProductName;
		public string LicenseType;
		public string ProductMaintainance;
		public string ProductSupport;
		public string Version;
		public int NumberOfLicence;
		public NullableDateTime MaintainanceExpiration = NullableDateTime.Null;
		public string AuthorizationNumber;
		public NullableDateTime AuthorizationNumberExpiration = NullableDateTime.Null;
		public NullableDateTime SupportExpiration = NullableDateTime.Null;
		public string LoginName;
		public string Password;
		public string ContactInternalID;
		public NullableInt OperationSystemId = NullableInt.Null;
		public NullableInt NumberOfCPU = NullableInt.Null;
		public string ProductLineSubCategories;
	}
}
