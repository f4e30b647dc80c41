/*
 * An address to be inserted. It gets a fresh Guid on construction and, unlike UpdatedAddress, lets
 * that id be replaced.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	public class NewAddress : UpdatedAddress , INewAddress
	{
		public NewAddress(string zipCode, string city, string country, NullableGuid countryId, string note, string street)
			   :base(Guid.NewGuid(),zipCode,city,country,countryId,note,street)
		{			
		}

		#region Properties
		public Guid Id_Address
		{
			get
			{
				return id_Address;
			}
			set
			{
				id_Address = value;
			}
		} 
        #endregion

	}
}
