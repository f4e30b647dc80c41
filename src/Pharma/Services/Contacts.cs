/*
 * Declares two potential types and passes deletion of a contact's personal data, with the acting
 * user's id, to the data layer.
 */
using System;
using Pharma.DataLayer;

namespace Pharma.Services
{
	public class Contacts
	{
		public enum PotentialType
		{
			PCT = 1,
			HiProduct = 2
		}

		public static void DeleteContactPersonalData(Guid idContact, int modifiedByUserId)
		{
            Pharma.DataLayer.ContactsDB.DeleteContactPersonalData(idContact, modifiedByUserId);
		}
    }
}
