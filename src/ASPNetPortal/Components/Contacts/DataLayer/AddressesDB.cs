using System;
using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.PublicEntities;

using ASPNetPortal;

namespace ASPNetPortal.Components.Contacts.DataLayer 
{
		#region AddressesDB
	/// <summary>
	/// Classe d'accès a la table des adresses
	/// </summary>
	public class AddressesDB
	{ 
		#region Constructeur
		/// <summary>
		/// Constructeur
		/// </summary>
		public AddressesDB() {
			
		}
		#endregion

		#region Méthode privée

		/// <summary>
		/// Permet de créer une adresse dans la db
		/// </summary>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="zipCode">Le code postal de l'addresse</param>
		/// <param name="city">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="type">Le type d'adresse (Home, Office, Residency)</param>
		/// <returns>En résultat retourne l'id de l'adresse crée</returns>
		private Guid CreateAddress(string street, string zipCode, string city, NullableGuid countryId, string note, Address.Type type)
		{
			// Opens its own connection with no transaction, so the insert commits on its own; the
			// using block disposes the connection afterwards.
			Guid idAddress = Guid.Empty;
			using (SqlConnection conn = Connections.Portal)
			{
				if (conn.State != ConnectionState.Open) conn.Open();
			idAddress = CreateAddress(conn, null,street, zipCode, city, countryId, note, type);
			}
			return idAddress;
		}

		/// <summary>
		/// Permet de créer une adresse dans la db sur une connexion donnee
		/// </summary>
		/// <param name="conn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="zipCode">Le code postal de l'addresse</param>
		/// <param name="city">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="type">Le type d'adresse (Home, Office, Residency)</param>
		/// <returns>En résultat retourne l'id de l'adresse crée</returns>
		private Guid CreateAddress(SqlConnection conn, SqlTransaction tra, string street, string zipCode, string city, NullableGuid countryId, string note, Address.Type type) 
		{
			// Permet de créer la commande
			SqlCommand com = new SqlCommand("sp_CreateAddress", conn, tra);
			com.CommandType = CommandType.StoredProcedure;
			// Timeout is in seconds, so 9999 allows a call to run nearly 2 h 47 min before it is
			// aborted.
			com.CommandTimeout = 9999;

			// Permet de créer les parametres de la requête
			SqlParameter parStreet = new SqlParameter ("@Street",SqlDbType.NVarChar,60);
			// Null and empty text are both sent as DBNull, so the database never receives an empty
			// street, only NULL.
			if(street == null || street == "")
				parStreet.Value = System.DBNull.Value;
			else
				parStreet.Value = street;
			com.Parameters.Add(parStreet);

			SqlParameter parZipCode = new SqlParameter ("@ZIPCode",SqlDbType.NVarChar,8);
			if( zipCode == null || zipCode == ""  )
				parZipCode.Value = System.DBNull.Value;
			else
				parZipCode.Value = zipCode;
			com.Parameters.Add(parZipCode);

			SqlParameter parCity = new SqlParameter ("@City",SqlDbType.NVarChar,50);
			if(city == null || city == "")
				parCity.Value = System.DBNull.Value;
			else
				parCity.Value = city;
			com.Parameters.Add(parCity);

			SqlParameter parCountryId = new SqlParameter ("@CountryId",SqlDbType.UniqueIdentifier,16);
			// A NullableGuid.Null country is stored as NULL; any other value is rebuilt as a Guid
			// from its string form, so ToString must yield a parseable Guid.
			if(countryId == NullableGuid.Null)
				parCountryId.Value = System.DBNull.Value;
			else
				parCountryId.Value = new System.Guid(countryId.ToString());
			com.Parameters.Add(parCountryId);

			SqlParameter parNote = new SqlParameter ("@Note",SqlDbType.NVarChar,150);
			if(note == null || note == "")
				parNote.Value = System.DBNull.Value;
			else
				parNote.Value = note;
			com.Parameters.Add(parNote);

			SqlParameter parType = new SqlParameter ("@Type",SqlDbType.TinyInt,1);
			// The enum's numeric value is sent as a TinyInt, so Address.Type values must stay
			// within 0 to 255.
			parType.Value = Convert.ToByte(type);
			com.Parameters.Add(parType);

			SqlParameter parIdAddress = new SqlParameter ("@IDAddress",SqlDbType.UniqueIdentifier,16);
			// The procedure assigns the new id through this output parameter; the cast below
			// throws if it is left as DBNull.
			parIdAddress.Direction = ParameterDirection.Output;
			com.Parameters.Add(parIdAddress);

			// Permet d'exécuter la requête
			if (conn.State != ConnectionState.Open) conn.Open();
			com.ExecuteNonQuery();
			// on retourne l'idAddress crée
			return (Guid) parIdAddress.Value;
		}

		/// <summary>
		/// Permet de créer une adresse, l'ajoute à la liste des adresses d'un contact 
		/// et marque cette addresse comme primaire
		/// </summary>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="zipCode">Le code postal de l'addresse</param>
		/// <param name="city">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="type">Le type d'adresse (Home, Office, Residency)</param>
		/// <param name="idContact">L'idf du contact</param>
		/// <param name="isPrimary">Flag si l'addresse est primaire ou non</param>
		public void CreateAddressForContact(string street, string zipCode, string city, NullableGuid countryId, string note, Address.Type type, Guid idContact, bool isPrimary) 
		{
			using (SqlConnection conn = Connections.Portal)
			{
				if (conn.State != ConnectionState.Open) conn.Open();
			CreateAddressForContact(conn, null, street, zipCode, city, countryId, note, type, idContact, isPrimary);
			}
		}

		/// <summary>
		/// Permet de créer une adresse, l'ajoute à la liste des adresses d'un contact 
		/// et marque cette addresse comme primaire
		/// </summary>
		/// <param name="conn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="zipCode">Le code postal de l'addresse</param>
		/// <param name="city">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="type">Le type d'adresse (Home, Office, Residency)</param>
		/// <param name="idContact">L'idf du contact</param>
		/// <param name="isPrimary">Flag si l'addresse est primaire ou non</param>
		public void CreateAddressForContact(SqlConnection conn, SqlTransaction tra, string street, string zipCode, string city, NullableGuid countryId, string note, Address.Type type, Guid idContact, bool isPrimary)
		{
			// Steps share the caller's connection and transaction, so with a non-null transaction
			// the address insert, primary flag and link succeed or roll back together.
			AddressesDB adDb = new AddressesDB();
			Guid idAddress = adDb.CreateAddress(conn, tra, street, zipCode, city, countryId, note, type);
			// The primary update runs before the link row exists and is passed the new address id
			// along with the same address values as the insert.
			if(isPrimary)
			{
				adDb.SetPrimaryAddressForContact(conn, tra, street, zipCode, city, countryId, note, idAddress, idContact);
			}

			// The link procedure takes the type as text, not as the byte used by CreateAddress; a
			// type other than Office, Residency or Home is sent as an empty string.
			string strType = "";
			if (type == Address.Type.Office)
				strType = "office";
			else if(type == Address.Type.Residency)
				strType = "residency";
			else if (type == Address.Type.Home)
				strType = "home";

			
			SqlCommand com = new SqlCommand("sp_CreateAddressForContact", conn, tra);
			com.CommandType = CommandType.StoredProcedure;
			com.CommandTimeout = 9999;

			SqlParameter parIdContact = new SqlParameter ("@ID_Contact",SqlDbType.UniqueIdentifier,16);
			parIdContact.Value = idContact;
			com.Parameters.Add(parIdContact);
			
			SqlParameter parIdAddress = new SqlParameter ("@ID_Address",SqlDbType.UniqueIdentifier,16);
			parIdAddress.Value = idAddress;
			com.Parameters.Add(parIdAddress);

			// Holds up to 10 characters, enough for "residency".
			SqlParameter parType = new SqlParameter ("@Type",SqlDbType.NVarChar,10);
			parType.Value = strType;
			com.Parameters.Add(parType);

			// Reached only if the caller supplied a closed connection; the public overloads open
			// it first.
			if (conn.State != ConnectionState.Open) conn.Open();
			com.ExecuteNonQuery();
		}

		/// <summary>
		/// Met l'adresse specifiee comme primaire
		/// </summary>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="zipCode">Le code postal de l'addresse</param>
		/// <param name="city">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="idAddress">L'id de l'adresse a mettre primaire</param>
		/// <param name="idContact">L'idf du contact</param>
		private void SetPrimaryAddressForContact(string street, string zipCode, string city, NullableGuid countryId, string note, Guid idAddress, Guid idContact)
		{
			// Runs alone on its own connection; the transaction argument is null.
			using (SqlConnection conn = Connections.Portal)
			{
				if (conn.State != ConnectionState.Open) conn.Open();
			SetPrimaryAddressForContact(conn, null, street, zipCode, city, countryId, note, idAddress, idContact);
			}
		}

		/// <summary>
		/// Met l'adresse specifiee comme primaire
		/// </summary>
		/// <param name="conn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="zipCode">Le code postal de l'addresse</param>
		/// <param name="city">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="idAddress">L'id de l'adresse a mettre primaire</param>
		/// <param name="idContact">L'idf du contact</param>
		private void SetPrimaryAddressForContact(SqlConnection conn, SqlTransaction tra, string street, string zipCode, string city, NullableGuid countryId, string note, Guid idAddress, Guid idContact)
		{
			// Receives the address values as well as the ids, so the procedure can store them with
			// the primary flag for the contact.
			SqlCommand com = new SqlCommand("sp_SetPrimaryAddressForContact", conn, tra);
			com.CommandType = CommandType.StoredProcedure;
			com.CommandTimeout = 9999;

			SqlParameter parIdContact = new SqlParameter ("@ID_Contact",SqlDbType.UniqueIdentifier,16);
			parIdContact.Value = idContact;
			com.Parameters.Add(parIdContact);
			
			SqlParameter parIdAddress = new SqlParameter ("@ID_Address",SqlDbType.UniqueIdentifier,16);
			parIdAddress.Value = idAddress;
			com.Parameters.Add(parIdAddress);

			SqlParameter parStreet = new SqlParameter ("@Street",SqlDbType.NVarChar,60);
			if(street == null || street == "")
				parStreet.Value = System.DBNull.Value;
			else
				parStreet.Value = street;
			com.Parameters.Add(parStreet);

			SqlParameter parZipCode = new SqlParameter ("@ZIPCode",SqlDbType.NVarChar,8);
			if(zipCode == null || zipCode == "")
				parZipCode.Value = System.DBNull.Value;
			else
				parZipCode.Value = zipCode;
			com.Parameters.Add(parZipCode);

			SqlParameter parCity = new SqlParameter ("@City",SqlDbType.NVarChar,50);
			if(city == null || city == "")
				parCity.Value = System.DBNull.Value;
			else
				parCity.Value = city;
			com.Parameters.Add(parCity);

			SqlParameter parCountryId = new SqlParameter ("@CountryId",SqlDbType.UniqueIdentifier,16);
			if(countryId == NullableGuid.Null)
				parCountryId.Value = System.DBNull.Value;
			else
				parCountryId.Value = new System.Guid(countryId.ToString());
			com.Parameters.Add(parCountryId);

			SqlParameter parNote = new SqlParameter ("@Note",SqlDbType.NVarChar,150);
			if(note == null || note == "")
				parNote.Value = System.DBNull.Value;
			else
				parNote.Value = note;
			com.Parameters.Add(parNote);

			if (conn.State != ConnectionState.Open) conn.Open();
			com.ExecuteNonQuery(); 
		}

		/// <summary>
		/// Affecte au contact specifie l'addresse specifiee
		/// </summary>
		/// <param name="idContact">L'id du contact</param>
		/// <param name="idAddress">L'id de l'addresse</param>
		public void SetAddressLinkForPerson(Guid idContact, Guid idAddress)
		{
			// Uses a fresh connection per call; for several links in one unit of work use the
			// overload taking a connection and transaction.
			using (SqlConnection conn = Connections.Portal)
			{
				if (conn.State != ConnectionState.Open) conn.Open();
			SetAddressLinkForPerson(conn, null, idContact, idAddress);
			}
		}

		/// <summary>
		/// Affecte au contact specifie l'addresse specifiee
		/// </summary>
		/// <param name="conn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="idContact">L'id du contact</param>
		/// <param name="idAddress">L'id de l'addresse</param>
		public void SetAddressLinkForPerson(SqlConnection conn, SqlTransaction tra, Guid idContact, Guid idAddress)
		{
			SqlCommand com = new SqlCommand("proc_CON_SetAddressLinkForPerson", conn, tra);
			com.CommandType = CommandType.StoredProcedure;
			com.CommandTimeout = 9999;

			SqlParameter parIdContact = new SqlParameter ("@ID_Contact",SqlDbType.UniqueIdentifier,16);
			parIdContact.Value = idContact;
			com.Parameters.Add(parIdContact);
			SqlParameter parIdAddress = new SqlParameter ("@ID_Address",SqlDbType.UniqueIdentifier,16);
			parIdAddress.Value = idAddress;
			com.Parameters.Add(parIdAddress);

			if (conn.State != ConnectionState.Open) conn.Open();
			com.ExecuteNonQuery();
		}

		/// <summary>
		/// Supprime l'adresse du contact
		/// </summary>
		/// <param name="idContact">L'id du contact</param>
		/// <param name="type">Le type d'adresse a supprimer (Home, Office ou Residency)</param>
		/// <param name="idAddress">L'id de l'adresse a supprimer</param>
		public void DeleteAddressForContact(Guid idContact, Address.Type type, Guid idAddress)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				if (conn.State != ConnectionState.Open) conn.Open();
			DeleteAddressForContact(conn, null, idContact, type, idAddress);
			}
		}

		/// <summary>
		/// Supprime l'adresse du contact
		/// </summary>
		/// <param name="conn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="idContact">L'id du contact</param>
		/// <param name="type">Le type d'adresse a supprimer (Home, Office ou Residency)</param>
		/// <param name="idAddress">L'id de l'adresse a supprimer</param>
		public void DeleteAddressForContact(SqlConnection conn, SqlTransaction tra, Guid idContact, Address.Type type, Guid idAddress)
		{
			// Same mapping as in CreateAddressForContact, so both procedures receive "home",
			// "office" or "residency"; any other type goes as an empty string.
			string strType = "";
			if (type == Address.Type.Home)
				strType = "home";
			else if (type == Address.Type.Office)
				strType = "office";
			else if (type == Address.Type.Residency)
				strType = "residency";
			
			SqlCommand com = new SqlCommand("sp_DeleteAddressForContact", conn, tra);
			com.CommandType = CommandType.StoredProcedure;
			com.CommandTimeout = 9999;

			SqlParameter parIdContact = new SqlParameter ("@ID_Contact", SqlDbType.UniqueIdentifier, 16);
			parIdContact.Value = idContact;
			com.Parameters.Add(parIdContact);
			
			SqlParameter parIdAddress = new SqlParameter ("@ID_Address", SqlDbType.UniqueIdentifier, 16);
			parIdAddress.Value = idAddress;
			com.Parameters.Add(parIdAddress);

			// Sized 20 here but 10 in the create call; both fit every mapped value.
			SqlParameter parType = new SqlParameter("@Type", SqlDbType.NVarChar, 20 );
			parType.Value = strType;
			com.Parameters.Add(parType);

			if (conn.State != ConnectionState.Open) conn.Open();
			com.ExecuteNonQuery();
		}

		/// <summary>
		/// Supprime le lien entre un contact et l'adresse
		/// </summary>
		/// <param name="idContact">L'id du contact</param>
		public void DeleteAddressLinkForPerson(Guid idContact)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				if (conn.State != ConnectionState.Open) conn.Open();
			DeleteAddressLinkForPerson(conn, null, idContact);
			}
		}

		/// <summary>
		/// Supprime le lien entre un contact et l'adresse
		/// </summary>
		/// <param name="cnn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="idContact">L'id du contact</param>
		public void DeleteAddressLinkForPerson(SqlConnection cnn, SqlTransaction tra, Guid idContact)
		{
			// Only the contact id is passed, so whatever links the procedure removes are selected
			// by contact alone.
			SqlCommand com = new SqlCommand("proc_CON_DeleteAddressLinkForPerson", cnn, tra);
			com.CommandType = CommandType.StoredProcedure;
			com.CommandTimeout = 9999;

			SqlParameter parIdContact = new SqlParameter ("@ID_Contact",SqlDbType.UniqueIdentifier,16);
			parIdContact.Value = idContact;
			com.Parameters.Add(parIdContact);

			if (cnn.State != ConnectionState.Open) cnn.Open();
			com.ExecuteNonQuery();
		}

		/// <summary>
		/// Met a jour une adresse
		/// </summary>
		/// <param name="conn">La connection</param>
		/// <param name="tra">La transaction</param>
		/// <param name="idAddress">L'id de l'adresse</param>
		/// <param name="street">La rue de l'adresse</param>
		/// <param name="ZIPCode">Le code postal de l'adresse</param>
		/// <param name="City">La ville de l'adresse</param>
		/// <param name="countryId">L'id du pays de l'adresse</param>
		/// <param name="note">La note sur l adresse</param>
		/// <param name="idContact">L'id du contact</param>
		public void UpdateAddressForContact(SqlConnection conn, SqlTransaction tra, Guid idAddress, string street, string ZIPCode, string City, NullableGuid countryId, string note, Guid idContact)
		{
			// Unlike the create path, no type is sent, so an update cannot change the address
			// type.
			SqlCommand com = new SqlCommand("sp_UpdateAddress", conn, tra);
			com.CommandType = CommandType.StoredProcedure;
			com.CommandTimeout = 9999;

			SqlParameter parIdContact = new SqlParameter ("@ID_Contact",SqlDbType.UniqueIdentifier,16);
			parIdContact.Value = idContact;
			com.Parameters.Add(parIdContact);
			
			SqlParameter parIdAddress = new SqlParameter ("@ID_Address",SqlDbType.UniqueIdentifier,16);
			parIdAddress.Value = idAddress;
			com.Parameters.Add(parIdAddress);

			SqlParameter parStreet = new SqlParameter ("@Street",SqlDbType.NVarChar,60);
			if(street == null || street == "")
				parStreet.Value = System.DBNull.Value;
			else
				parStreet.Value = street;
			com.Parameters.Add(parStreet);

			SqlParameter parZipCode = new SqlParameter ("@ZIPCode",SqlDbType.NVarChar,8);
			if(ZIPCode == null || ZIPCode == "")
				parZipCode.Value = System.DBNull.Value;
			else
				parZipCode.Value = ZIPCode;
			com.Parameters.Add(parZipCode);

			SqlParameter parCity = new SqlParameter ("@City",SqlDbType.NVarChar,50);
			if(City == null || City == "")
				parCity.Value = System.DBNull.Value;
			else
				parCity.Value = City;
			com.Parameters.Add(parCity);

			// The note is added before the country here; with stored procedures parameters bind by
			// name, so this order does not matter.
			SqlParameter parNote = new SqlParameter ("@Note",SqlDbType.NVarChar,150);
			if(note == null || note == "")
				parNote.Value = System.DBNull.Value;
			else
				parNote.Value = note;
			com.Parameters.Add(parNote);

			SqlParameter parCountryId = new SqlParameter ("@CountryId",SqlDbType.UniqueIdentifier,16);
			// As on insert, NullableGuid.Null clears the country to NULL rather than leaving it
			// unchanged.
			if(countryId == NullableGuid.Null)
				parCountryId.Value = System.DBNull.Value;
			else
				parCountryId.Value = new System.Guid(countryId.ToString());
			com.Parameters.Add(parCountryId);

			if (conn.State != ConnectionState.Open) conn.Open();
			com.ExecuteNonQuery();
		}
		#endregion
	}
	#endregion
}
