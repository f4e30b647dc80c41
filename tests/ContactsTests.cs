using System;
using System.Security.Principal;
using System.Threading;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Xunit;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;
using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

namespace Tests
{
	// The contacts facade (Ixleria.Torlafen.Contacts) through the SQL Server stand-in and MariaDB (db/03-contacts.sql).
	public class ContactsTests
	{
		[Fact]
		public void CreatesAFirmFindsItByExampleAndReadsItBack()
		{
			// Each test sets the principal itself, because Thread.CurrentPrincipal belongs to the
			// running thread and xUnit may run a test on any thread. The identity has no roles.
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			// Eight hex characters of a new Guid make the name unique, so the exact search below
			// finds this one firm and no firm from an earlier run.
			string name = "Firma " + Guid.NewGuid().ToString("N").Substring(0, 8);
			INewFirm firm = new NewFirm();
			firm.Name = name;
			firm.ICO = "12345678";
			firm.Phone = new NewPhone("+420 123 456 789");
			IAddress office = new NewAddress("110 00", "Praha", "", NullableGuid.Null, "", "Václavské náměstí 1");

			Guid id = ContactServices.CreateContact(firm, office, null, Address.Type.Office, -1, true);

			BasicFirmSearchExample example = new BasicFirmSearchExample();
			example.Name = name;
			IBasicFirm[] found = ContactServices.FindFirmsByExample(example, Search.Type.Exact, null);
			Assert.Single(found);
			Assert.Equal(id, found[0].Id_Contact);

			IFirm read = ContactServices.GetFirmById(id);
			Assert.Equal(name, read.Name);
			Assert.Equal("12345678", read.ICO);
			Assert.Equal("+420 123 456 789", read.Phone.Number);
			Assert.Equal("Praha", read.OfficeAddress.City);
		}

		// The person record's plain slips: a last name of more than 25 characters is kept whole when the person is
		// created and updated, and whether the person is preferred reads back as stored.
		[Fact]
		public void APersonKeepsItsLongLastNameAndItsPreferredFlag()
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			// The prefix has 16 characters and the Guid's "N" form has 32, which gives 48
			// characters, well over 25.
			string last = "Dlouhé-příjmení-" + Guid.NewGuid().ToString("N");
			NewPerson created = new NewPerson();
			created.FirstName = "Marie";
			created.LastName = last;
			Guid id = ContactServices.CreateContact(created, null, null, Address.Type.Office, -1, false);
			IPerson person = ContactServices.GetPersonById(id);
			Assert.Equal(last, person.LastName);
			Assert.False(person.IsPreferred);

			// Dropping the first character and appending "a" keeps the length at 48 but changes
			// the value, so the update is really stored.
			person.LastName = last.Substring(1) + "a";
			ContactServices.UpdateContact(person, null, null, Address.Type.Office, false);
			Assert.Equal(last.Substring(1) + "a", ContactServices.GetPersonById(id).LastName);

			created = new NewPerson();
			created.LastName = last + "b";
			created.IsPreferred = true;
			// The flag is set here, against the default false read back above.
			Assert.True(ContactServices.GetPersonById(ContactServices.CreateContact(created, null, null, Address.Type.Office, -1, false)).IsPreferred);
		}
	}
}
