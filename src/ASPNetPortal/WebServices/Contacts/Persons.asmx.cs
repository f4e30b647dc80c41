/*
 * Exposes contact-person operations as ASMX web methods: editing an existing person, creating a
 * new one, checking whether a person with given names already exists, and listing special persons
 * that match a text. String arguments arrive URL-encoded and are decoded first; in the edit and
 * create methods they are then trimmed. The edit and create methods build or load a person entity
 * and map each phone, e-mail, web and address field onto it. They pick primary slots from the
 * boolean flags and pass the entity, two addresses and a primary-address choice to the contacts
 * service in one call. Errors inside those two are returned to the caller as message text, while
 * failures during argument preparation are traced and rethrown as faults.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

using ASPNetPortal.Security;

using Dorledex.Core;
using Dorledex.Core.NewActions;

using Ixleria.Torlafen.Contacts;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.DataLayer.Search;

namespace ASPNetPortal.WebServices.Contacts {
    /// <summary>
    /// Holds no per-request state besides the designer container, so each web method works only
    /// from its own arguments and the contacts service, and the methods can be called in any order.
    /// </summary>
    public class Persons : System.Web.Services.WebService {
        private System.ComponentModel.IContainer components = null;

        public Persons() {
            InitializeComponent();
        }

        private void InitializeComponent() {
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal and only when one exists;
        /// since InitializeComponent adds nothing, components stays null and only the base disposal
        /// does work.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Updates an existing person identified by idContact from a complete set of form fields
        /// and returns null on success or the exception message on failure. Every field is
        /// overwritten from the arguments: an empty phone, e-mail or web value clears that entry
        /// and empty address fields pass a null address, so callers must resend current values for
        /// anything they do not intend to change.
        /// </summary>
        [WebMethod]
        public string EditPerson(string idContact, string sex, string titleBefore, string titleAfter, string salutation, string firstName, string lastName, string birthDate, string nameDay, string position, string mobilePhone, string fax, string category, string note, bool mobilePhoneIsPrimary, string personalWWW,
                    string homePhone, string homeEmail, bool homeEmailIsPrimary, bool homePhoneIsPrimary, bool homeWWWIsPrimary, string homeAddressCountry, string homeAddressCountryId, string homeAddressZIP,
                    string homeAddressCity, string homeAddressNote, string homeAddressStreet, string officeWWW, string officeEmail, string officePhone, bool officeEmailIsPrimary, bool officePhoneIsPrimary,
                    bool officeWWWIsPrimary, string firmAddressCountry, string firmAddressCountryId, string firmAddressZIP, string firmAddressCity,
                    string firmAddressNote, string firmAddressStreet, string idManager) {
            // Only failures outside the inner try, which means those raised while decoding or
            // trimming, reach the outer catch; they are traced and then surface to the client as a
            // SOAP fault instead of a returned message.
            try {
                // Decoding runs before trimming so that encoded whitespace such as %20 or '+' is
                // turned into real spaces first and then removed. HttpUtility.UrlDecode converts a
                // bare '+' into a space, so a phone number written with a leading '+' must arrive
                // as %2B to keep its sign.
                idManager = HttpUtility.UrlDecode(idManager);
                idContact = HttpUtility.UrlDecode(idContact);
                sex = HttpUtility.UrlDecode(sex);
                titleBefore = HttpUtility.UrlDecode(titleBefore);
                titleAfter = HttpUtility.UrlDecode(titleAfter);
                salutation = HttpUtility.UrlDecode(salutation);
                firstName = HttpUtility.UrlDecode(firstName);
                lastName = HttpUtility.UrlDecode(lastName);
                birthDate = HttpUtility.UrlDecode(birthDate);
                nameDay = HttpUtility.UrlDecode(nameDay);
                position = HttpUtility.UrlDecode(position);
                officePhone = HttpUtility.UrlDecode(officePhone);
                mobilePhone = HttpUtility.UrlDecode(mobilePhone);
                homePhone = HttpUtility.UrlDecode(homePhone);
                officeEmail = HttpUtility.UrlDecode(officeEmail);
                homeEmail = HttpUtility.UrlDecode(homeEmail);
                officeWWW = HttpUtility.UrlDecode(officeWWW);
                personalWWW = HttpUtility.UrlDecode(personalWWW);
                fax = HttpUtility.UrlDecode(fax);
                category = HttpUtility.UrlDecode(category);
                note = HttpUtility.UrlDecode(note);
                firmAddressCountry = HttpUtility.UrlDecode(firmAddressCountry);
                firmAddressCountryId = HttpUtility.UrlDecode(firmAddressCountryId);
                homeAddressCountry = HttpUtility.UrlDecode(homeAddressCountry);
                homeAddressCountryId = HttpUtility.UrlDecode(homeAddressCountryId);
                firmAddressZIP = HttpUtility.UrlDecode(firmAddressZIP);
                firmAddressCity = HttpUtility.UrlDecode(firmAddressCity);
                firmAddressNote = HttpUtility.UrlDecode(firmAddressNote);
                firmAddressStreet = HttpUtility.UrlDecode(firmAddressStreet);
                homeAddressZIP = HttpUtility.UrlDecode(homeAddressZIP);
                homeAddressCity = HttpUtility.UrlDecode(homeAddressCity);
                homeAddressNote = HttpUtility.UrlDecode(homeAddressNote);
                homeAddressStreet = HttpUtility.UrlDecode(homeAddressStreet);
                // The emptiness and Guid checks further down all test these trimmed values, so a
                // field holding only spaces is handled the same way as an empty one.
                idManager = Dorledex.Core.StringFunctions.TrimString(idManager);
                idContact = Dorledex.Core.StringFunctions.TrimString(idContact);
                sex = Dorledex.Core.StringFunctions.TrimString(sex);
                titleBefore = Dorledex.Core.StringFunctions.TrimString(titleBefore);
                titleAfter = Dorledex.Core.StringFunctions.TrimString(titleAfter);
                salutation = Dorledex.Core.StringFunctions.TrimString(salutation);
                firstName = Dorledex.Core.StringFunctions.TrimString(firstName);
                lastName = Dorledex.Core.StringFunctions.TrimString(lastName);
                birthDate = Dorledex.Core.StringFunctions.TrimString(birthDate);
                nameDay = Dorledex.Core.StringFunctions.TrimString(nameDay);
                position = Dorledex.Core.StringFunctions.TrimString(position);
                officePhone = Dorledex.Core.StringFunctions.TrimString(officePhone);
                mobilePhone = Dorledex.Core.StringFunctions.TrimString(mobilePhone);
                homePhone = Dorledex.Core.StringFunctions.TrimString(homePhone);
                officeEmail = Dorledex.Core.StringFunctions.TrimString(officeEmail);
                homeEmail = Dorledex.Core.StringFunctions.TrimString(homeEmail);
                officeWWW = Dorledex.Core.StringFunctions.TrimString(officeWWW);
                personalWWW = Dorledex.Core.StringFunctions.TrimString(personalWWW);
                fax = Dorledex.Core.StringFunctions.TrimString(fax);
                category = Dorledex.Core.StringFunctions.TrimString(category);
                note = Dorledex.Core.StringFunctions.TrimString(note);
                firmAddressCountry = Dorledex.Core.StringFunctions.TrimString(firmAddressCountry);
                firmAddressCountryId = Dorledex.Core.StringFunctions.TrimString(firmAddressCountryId);
                homeAddressCountry = Dorledex.Core.StringFunctions.TrimString(homeAddressCountry);
                homeAddressCountryId = Dorledex.Core.StringFunctions.TrimString(homeAddressCountryId);
                firmAddressZIP = Dorledex.Core.StringFunctions.TrimString(firmAddressZIP);
                firmAddressCity = Dorledex.Core.StringFunctions.TrimString(firmAddressCity);
                firmAddressNote = Dorledex.Core.StringFunctions.TrimString(firmAddressNote);
                firmAddressStreet = Dorledex.Core.StringFunctions.TrimString(firmAddressStreet);
                homeAddressZIP = Dorledex.Core.StringFunctions.TrimString(homeAddressZIP);
                homeAddressCity = Dorledex.Core.StringFunctions.TrimString(homeAddressCity);
                homeAddressNote = Dorledex.Core.StringFunctions.TrimString(homeAddressNote);
                homeAddressStreet = Dorledex.Core.StringFunctions.TrimString(homeAddressStreet);

                // Every exception in this block becomes the method's return value as plain message
                // text rather than a fault. That covers the explicit validation throws, a
                // non-numeric sex value and a failed update.
                try {
                    // The id must parse as a Guid before any lookup happens; otherwise the call
                    // ends here with a message and nothing is loaded or changed.
                    if (!Functions.IsConvertibleToGuid(idContact)) throw new Exception("Identifikátor editovaného kontaktu není platný!!!");
                    Guid guid = new Guid(idContact);
                    // The lookup result is cast with 'as', so a contact that exists but is not a
                    // person yields null and is reported with the same message as a contact that
                    // does not exist.
                    Ixleria.Torlafen.Contacts.PublicEntities.IPerson person = Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(guid) as IPerson;
                    if (person == null) throw new Exception("Editovaný kontakt neexistuje!!!");

                    // Each call starts all three primary types at Unchanged. The stored primary
                    // e-mail, phone and web choices are therefore kept unless a flag below points
                    // at a slot that still holds a value after the edit.
                    person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.Unchanged;
                    person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.Unchanged;

                    // Each contact slot follows one pattern. With no stored entry, a non-empty
                    // value creates one that is not marked primary. With a stored entry, a
                    // non-empty value updates it in place and an empty value clears it to null. No
                    // stored entry and an empty value leaves the slot null.
                    if (person.HomeEmail == null) {
                      if (!Functions.IsEmptyString(homeEmail)) person.HomeEmail = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryEmail(homeEmail, false);
                    } else {
                      if (!Functions.IsEmptyString(homeEmail)) person.HomeEmail.Address = homeEmail; else person.HomeEmail = null;
                    }
                    if (person.OfficeEmail == null) {
                      if (!Functions.IsEmptyString(officeEmail)) person.OfficeEmail = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryEmail(officeEmail, false);
                    } else {
                      if (!Functions.IsEmptyString(officeEmail)) person.OfficeEmail.Address = officeEmail; else person.OfficeEmail = null;
                    }
                    // Flags are evaluated after both e-mail slots are settled, so a flag counts
                    // only when its slot is non-null after this edit, and a flag for a slot just
                    // cleared sets Unchanged. The home check runs after the office check, so when
                    // both flags are true the home outcome decides the type.
                    if (officeEmailIsPrimary)
                      if (person.OfficeEmail != null) person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.OfficeEmail;
                      else person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.Unchanged;
                    if (homeEmailIsPrimary)
                      if (person.HomeEmail != null) person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.HomeEmail;
                      else person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.Unchanged;

                    // Phones repeat the create, update or clear pattern. Home, mobile and office
                    // use PrimaryPhone entries created with false, while fax uses NewPhone and is
                    // never a candidate for the primary phone.
                    if (person.HomePhone == null) {
                        if (!Functions.IsEmptyString(homePhone)) person.HomePhone = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryPhone(homePhone, false);
                    } else {
                        if (!Functions.IsEmptyString(homePhone)) person.HomePhone.Number = homePhone; else person.HomePhone = null;
                    }
                    if (person.MobilePhone == null) {
                        if (!Functions.IsEmptyString(mobilePhone)) person.MobilePhone = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryPhone(mobilePhone, false);
                    } else {
                        if (!Functions.IsEmptyString(mobilePhone)) person.MobilePhone.Number = mobilePhone; else person.MobilePhone = null;
                    }
                    if (person.OfficePhone == null) {
                        if (!Functions.IsEmptyString(officePhone)) person.OfficePhone = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryPhone(officePhone, false);
                    } else {
                        if (!Functions.IsEmptyString(officePhone)) person.OfficePhone.Number = officePhone; else person.OfficePhone = null;
                    }
                    if (person.Fax == null) {
                        if (!Functions.IsEmptyString(fax)) person.Fax = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(fax);
                    } else {
                        if (!Functions.IsEmptyString(fax)) person.Fax.Number = fax; else person.Fax = null;
                    }
                    // Checks run home, office, then mobile, so with several true flags the last
                    // true one decides the type, either to its slot or to Unchanged. For example,
                    // home and office both true with both numbers present gives OfficePhone.
                    if (homePhoneIsPrimary)
                        if (person.HomePhone != null) person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.HomePhone;
                        else person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    if (officePhoneIsPrimary)
                        if (person.OfficePhone != null) person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.OfficePhone;
                        else person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    if (mobilePhoneIsPrimary)
                        if (person.MobilePhone != null) person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.MobilePhone;
                        else person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;

                    // Web addresses follow the same pattern. The homeWWWIsPrimary flag refers to
                    // the PersonalWWW slot, because there is no separate home web field.
                    if (person.OfficeWWW == null) {
                        if (!Functions.IsEmptyString(officeWWW)) person.OfficeWWW = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryWWW(officeWWW, false);
                    } else {
                        if (!Functions.IsEmptyString(officeWWW)) person.OfficeWWW.Url = officeWWW; else person.OfficeWWW = null;
                    }
                    if (person.PersonalWWW == null) {
                        if (!Functions.IsEmptyString(personalWWW)) person.PersonalWWW = new Ixleria.Torlafen.Contacts.PublicEntities.PrimaryWWW(personalWWW, false);
                    } else {
                        if (!Functions.IsEmptyString(personalWWW)) person.PersonalWWW.Url = personalWWW; else person.PersonalWWW = null;
                    }
                    if (officeWWWIsPrimary)
                        if (person.OfficeWWW != null) person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.OfficeWWW;
                        else person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.Unchanged;
                    if (homeWWWIsPrimary)
                        if (person.PersonalWWW != null) person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.PersonalWWW;
                        else person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.Unchanged;

                    // The birth date text is handed to NullableDateTime as is, whether empty or
                    // not; unlike the name day, no year is added to it.
                    person.BirthDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(birthDate);
                    person.Category = category;
                    person.FirstName = firstName;
                    person.LastName = lastName;
                    person.Id_Manager = idManager;
                    // The name day arrives without a year, so the fixed year 2000 is appended to
                    // form a full date string. Because 2000 is a leap year, every day and month,
                    // including 29 February, exists in that year. An empty name day is passed
                    // through unchanged instead.
                    if (!Functions.IsEmptyString(nameDay))
                        person.NameDay = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(nameDay + "2000");
                    else
                        person.NameDay = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(nameDay);
                    person.Note = note;
                    person.Position = position;
                    // sex must be the integer text of a SexTypes value. Convert.ToInt32 throws
                    // FormatException on non-numeric text, and the inner catch returns that as the
                    // message. The enum cast itself accepts any integer, whether or not it names a
                    // defined member.
                    person.Sex = (Ixleria.Torlafen.Contacts.PublicEntities.BasicPerson.SexTypes)Convert.ToInt32(sex);
                    // Title and salutation references are Guid strings. Any value that does not
                    // parse, including an empty one, sets the reference to NullableGuid.Null
                    // instead of failing the edit.
                    if (Functions.IsConvertibleToGuid(titleBefore)) person.TitleBeforeId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(titleBefore));
                    else person.TitleBeforeId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    if (Functions.IsConvertibleToGuid(titleAfter)) person.TitleAfterId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(titleAfter));
                    else person.TitleAfterId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    if (Functions.IsConvertibleToGuid(salutation)) person.SalutationId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(salutation));
                    else person.SalutationId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;

                    // An unparsable country id clears both the id and the free-text country name
                    // for that address. A country typed without a valid selected id is therefore
                    // dropped rather than saved as text alone.
                    Ixleria.Torlafen.Contacts.Support.NullableGuid firmAddrCountryId;
                    if (Functions.IsConvertibleToGuid(firmAddressCountryId))
                        firmAddrCountryId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new System.Guid(firmAddressCountryId));
                    else {
                        firmAddrCountryId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                        firmAddressCountry = System.String.Empty;
                    }
                    Ixleria.Torlafen.Contacts.Support.NullableGuid homeAddrCountryId;
                    if (Functions.IsConvertibleToGuid(homeAddressCountryId))
                        homeAddrCountryId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new System.Guid(homeAddressCountryId));
                    else {
                        homeAddrCountryId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                        homeAddressCountry = System.String.Empty;
                    }
                    // Each address is built from all six of its fields. When IsAddressEmpty
                    // reports the result as empty, null is passed to the update instead of an
                    // address object.
                    Ixleria.Torlafen.Contacts.PublicEntities.IAddress officeAddress = null;
                    Ixleria.Torlafen.Contacts.PublicEntities.IAddress homeAddress = null;

                    // vytvoreni uplne novych adres
                    if (person.OfficeAddress == null) {
                        // There is no stored office address, so a NewAddress without an id is
                        // built from the firm fields.
                        officeAddress = new Ixleria.Torlafen.Contacts.PublicEntities.NewAddress(firmAddressZIP, firmAddressCity, firmAddressCountry, firmAddrCountryId, firmAddressNote, firmAddressStreet);
                        if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(officeAddress)) officeAddress = null;
                    }
                    else { // editace existujici adresy
                        // A stored office address is rewritten through UpdatedAddress carrying its
                        // existing id. The explicit Guid cast requires Id_OfficeAddress to hold a
                        // value whenever OfficeAddress is set.
                        officeAddress =
                            new Ixleria.Torlafen.Contacts.PublicEntities.UpdatedAddress((System.Guid)person.Id_OfficeAddress, firmAddressZIP, firmAddressCity, firmAddressCountry, firmAddrCountryId, firmAddressNote, firmAddressStreet);
                        if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(officeAddress))
                            officeAddress = null;
                    }
                    // The home address goes through the same choice: NewAddress when none is
                    // stored, otherwise UpdatedAddress with the stored home address id.
                    if (person.HomeAddress == null) { // vytvoreni nove adresy
                        homeAddress = new Ixleria.Torlafen.Contacts.PublicEntities.NewAddress(homeAddressZIP, homeAddressCity, homeAddressCountry, homeAddrCountryId, homeAddressNote, homeAddressStreet);
                        if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(homeAddress)) homeAddress = null;
                    } else { // editace existujici adresy
                        homeAddress = new Ixleria.Torlafen.Contacts.PublicEntities.UpdatedAddress((System.Guid)person.Id_HomeAddress, homeAddressZIP, homeAddressCity, homeAddressCountry, homeAddrCountryId, homeAddressNote, homeAddressStreet);
                        if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(homeAddress)) homeAddress = null;
                    }
                    // The primary address stays Unchanged unless the office address is null and
                    // the home address is not. For example, all firm fields empty and a home
                    // street given make home primary, while both addresses present keep Unchanged.
                    Ixleria.Torlafen.Contacts.PublicEntities.Address.Type primaryAddress = // overeni primarni adresy
                        Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Unchanged;
                    if (officeAddress == null && homeAddress != null) primaryAddress = Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.HomeAddress;
                    // The person changes made above are submitted together with both addresses and
                    // the primary-address choice in this single service call.
                    Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContact(person, officeAddress, homeAddress, primaryAddress, true);
                } catch (Exception ex) {
                    // Returning the message instead of throwing lets the client display validation
                    // text directly; success is signalled by the null that follows.
                    return ex.Message;
                }
                return null;
            } catch (Exception ex) {
                // The exception is traced before it is rethrown, so it is recorded even though the
                // client receives only a fault.
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Creates a new person from form fields and returns a two-element array. Index 0 holds an
        /// error message, empty on success, and index 1 holds the new contact id as text, empty on
        /// failure. Unlike EditPerson, no existing record is read, and sex is neither decoded nor
        /// trimmed.
        /// </summary>
        [WebMethod]
        public string[] CreatePerson(string idPrimaryHQ, string fax, string category, string note, string idManager, string sex,
                    string titleBeforeId, string titleAfterId, string salutationId, string firstName, string lastName, string birthDate, string nameDay,
                    string position, string officePhone, string mobilePhone, string homePhone, string officeEmail, string homeEmail, string officeWWW, string personalWWW, string firmAddressCountryId, string firmAddressCountryText,
                    string firmAddressZIP, string firmAddressCity, string firmAddressNote, string firmAddressStreet, bool officePhoneIsPrimary, bool officeEmailIsPrimary, bool officeWWWIsPrimary,
                    string homeAddressCountryId, string homeAddressCountryText, string homeAddressZIP, string homeAddressCity, string homeAddressNote, string homeAddressStreet, bool homePhoneIsPrimary, bool mobilePhoneIsPrimary, bool homeEmailIsPrimary, bool homeWWWIsPrimary) {
            try {
                // Arguments get the same decode-then-trim preparation as in EditPerson. Here the
                // country names arrive in separate Text parameters alongside the country ids.
                idPrimaryHQ = HttpUtility.UrlDecode(idPrimaryHQ);
                fax = HttpUtility.UrlDecode(fax);
                category = HttpUtility.UrlDecode(category);
                note = HttpUtility.UrlDecode(note);
                idManager = HttpUtility.UrlDecode(idManager);
                titleBeforeId = HttpUtility.UrlDecode(titleBeforeId);
                titleAfterId = HttpUtility.UrlDecode(titleAfterId);
                salutationId = HttpUtility.UrlDecode(salutationId);
                firstName = HttpUtility.UrlDecode(firstName);
                lastName = HttpUtility.UrlDecode(lastName);
                birthDate = HttpUtility.UrlDecode(birthDate);
                nameDay = HttpUtility.UrlDecode(nameDay);
                position = HttpUtility.UrlDecode(position);
                officePhone = HttpUtility.UrlDecode(officePhone);
                mobilePhone = HttpUtility.UrlDecode(mobilePhone);
                homePhone = HttpUtility.UrlDecode(homePhone);
                officeEmail = HttpUtility.UrlDecode(officeEmail);
                homeEmail = HttpUtility.UrlDecode(homeEmail);
                officeWWW = HttpUtility.UrlDecode(officeWWW);
                personalWWW = HttpUtility.UrlDecode(personalWWW);
                firmAddressCountryId = HttpUtility.UrlDecode(firmAddressCountryId);
                firmAddressCountryText = HttpUtility.UrlDecode(firmAddressCountryText);
                firmAddressZIP = HttpUtility.UrlDecode(firmAddressZIP);
                firmAddressCity = HttpUtility.UrlDecode(firmAddressCity);
                firmAddressNote = HttpUtility.UrlDecode(firmAddressNote);
                firmAddressStreet = HttpUtility.UrlDecode(firmAddressStreet);
                homeAddressCountryId = HttpUtility.UrlDecode(homeAddressCountryId);
                homeAddressCountryText = HttpUtility.UrlDecode(homeAddressCountryText);
                homeAddressZIP = HttpUtility.UrlDecode(homeAddressZIP);
                homeAddressCity = HttpUtility.UrlDecode(homeAddressCity);
                homeAddressNote = HttpUtility.UrlDecode(homeAddressNote);
                homeAddressStreet = HttpUtility.UrlDecode(homeAddressStreet);
                idPrimaryHQ = Dorledex.Core.StringFunctions.TrimString(idPrimaryHQ);
                fax = Dorledex.Core.StringFunctions.TrimString(fax);
                category = Dorledex.Core.StringFunctions.TrimString(category);
                note = Dorledex.Core.StringFunctions.TrimString(note);
                idManager = Dorledex.Core.StringFunctions.TrimString(idManager);
                titleBeforeId = Dorledex.Core.StringFunctions.TrimString(titleBeforeId);
                titleAfterId = Dorledex.Core.StringFunctions.TrimString(titleAfterId);
                salutationId = Dorledex.Core.StringFunctions.TrimString(salutationId);
                firstName = Dorledex.Core.StringFunctions.TrimString(firstName);
                lastName = Dorledex.Core.StringFunctions.TrimString(lastName);
                birthDate = Dorledex.Core.StringFunctions.TrimString(birthDate);
                nameDay = Dorledex.Core.StringFunctions.TrimString(nameDay);
                position = Dorledex.Core.StringFunctions.TrimString(position);
                officePhone = Dorledex.Core.StringFunctions.TrimString(officePhone);
                mobilePhone = Dorledex.Core.StringFunctions.TrimString(mobilePhone);
                homePhone = Dorledex.Core.StringFunctions.TrimString(homePhone);
                officeEmail = Dorledex.Core.StringFunctions.TrimString(officeEmail);
                homeEmail = Dorledex.Core.StringFunctions.TrimString(homeEmail);
                officeWWW = Dorledex.Core.StringFunctions.TrimString(officeWWW);
                personalWWW = Dorledex.Core.StringFunctions.TrimString(personalWWW);
                firmAddressCountryId = Dorledex.Core.StringFunctions.TrimString(firmAddressCountryId);
                firmAddressCountryText = Dorledex.Core.StringFunctions.TrimString(firmAddressCountryText);
                firmAddressZIP = Dorledex.Core.StringFunctions.TrimString(firmAddressZIP);
                firmAddressCity = Dorledex.Core.StringFunctions.TrimString(firmAddressCity);
                firmAddressNote = Dorledex.Core.StringFunctions.TrimString(firmAddressNote);
                firmAddressStreet = Dorledex.Core.StringFunctions.TrimString(firmAddressStreet);
                homeAddressCountryId = Dorledex.Core.StringFunctions.TrimString(homeAddressCountryId);
                homeAddressCountryText = Dorledex.Core.StringFunctions.TrimString(homeAddressCountryText);
                homeAddressZIP = Dorledex.Core.StringFunctions.TrimString(homeAddressZIP);
                homeAddressCity = Dorledex.Core.StringFunctions.TrimString(homeAddressCity);
                homeAddressNote = Dorledex.Core.StringFunctions.TrimString(homeAddressNote);
                homeAddressStreet = Dorledex.Core.StringFunctions.TrimString(homeAddressStreet);

                // Both results start empty, so the returned pair carries exactly one meaningful
                // element: the message after a failure, or the id after success.
                string strException = string.Empty;
                string strIdPerson = string.Empty;

                try {
                    // A fresh NewPerson starts with all primary types set to Unchanged. Only flags
                    // whose matching input value is non-empty move them away from that.
                    Ixleria.Torlafen.Contacts.PublicEntities.INewPerson person = new Ixleria.Torlafen.Contacts.PublicEntities.NewPerson();
                    person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.Unchanged;
                    person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.Unchanged;

                    // The primary headquarters reference is optional; an empty or unparsable value
                    // stores NullableGuid.Null.
                    if (!Functions.IsConvertibleToGuid(idPrimaryHQ)) person.Id_PrimaryHQ = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    else person.Id_PrimaryHQ = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(idPrimaryHQ));
                    // Unlike EditPerson, an unparsable country id here clears only the id, and the
                    // country text is still stored with the address.
                    Ixleria.Torlafen.Contacts.Support.NullableGuid homeAddrCountryId;
                    if (Functions.IsConvertibleToGuid(homeAddressCountryId))
                        homeAddrCountryId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new System.Guid(homeAddressCountryId));
                    else homeAddrCountryId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    Ixleria.Torlafen.Contacts.Support.NullableGuid firmAddrCountryId;
                    if (Functions.IsConvertibleToGuid(firmAddressCountryId))
                        firmAddrCountryId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new System.Guid(firmAddressCountryId));
                    else firmAddrCountryId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    Ixleria.Torlafen.Contacts.PublicEntities.IAddress officeAddress = null;
                    Ixleria.Torlafen.Contacts.PublicEntities.IAddress homeAddress = null;
                    // Both addresses are always built as NewAddress and then set to null when
                    // IsAddressEmpty reports them empty, so the service receives only addresses
                    // that carry some data.
                    officeAddress = new Ixleria.Torlafen.Contacts.PublicEntities.NewAddress(firmAddressZIP, firmAddressCity, firmAddressCountryText, firmAddrCountryId, firmAddressNote, firmAddressStreet);
                    if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(officeAddress)) officeAddress = null;
                    homeAddress = new Ixleria.Torlafen.Contacts.PublicEntities.NewAddress(homeAddressZIP, homeAddressCity, homeAddressCountryText, homeAddrCountryId, homeAddressNote, homeAddressStreet);
                    if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(homeAddress)) homeAddress = null;
                    // The primary-address rule matches EditPerson: HomeAddress only when the
                    // office address is null and the home address is present, otherwise Unchanged.
                    Ixleria.Torlafen.Contacts.PublicEntities.Address.Type primaryAddress =
                        Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Unchanged;
                    if (officeAddress == null && homeAddress != null) primaryAddress = Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.HomeAddress;

                    // Only non-empty values create entries, and empty ones leave the slot unset.
                    // All four phones use NewPhone here, and fax is never a candidate for primary.
                    if (!Functions.IsEmptyString(officePhone)) person.OfficePhone = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(officePhone);
                    if (!Functions.IsEmptyString(mobilePhone)) person.MobilePhone = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(mobilePhone);
                    if (!Functions.IsEmptyString(homePhone)) person.HomePhone = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(homePhone);
                    if (!Functions.IsEmptyString(fax)) person.Fax = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(fax);

                    // E-mails and web addresses follow the same rule, using NewEmail and NewWWW
                    // for each non-empty value.
                    if (!Functions.IsEmptyString(officeEmail)) person.OfficeEmail = new Ixleria.Torlafen.Contacts.PublicEntities.NewEmail(officeEmail);
                    if (!Functions.IsEmptyString(homeEmail)) person.HomeEmail = new Ixleria.Torlafen.Contacts.PublicEntities.NewEmail(homeEmail);
                    if (!Functions.IsEmptyString(officeWWW)) person.OfficeWWW = new Ixleria.Torlafen.Contacts.PublicEntities.NewWWW(officeWWW);
                    if (!Functions.IsEmptyString(personalWWW)) person.PersonalWWW = new Ixleria.Torlafen.Contacts.PublicEntities.NewWWW(personalWWW);

                    // These flags test the input strings rather than the entity slots. The outcome
                    // is the same, because a slot is set only for a non-empty string. Phone checks
                    // run office, home, mobile, so the last true flag decides the type.
                    if (officePhoneIsPrimary)
                        if (!Functions.IsEmptyString(officePhone)) person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.OfficePhone;
                        else person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    if (homePhoneIsPrimary)
                        if (!Functions.IsEmptyString(homePhone)) person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.HomePhone;
                        else person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    if (mobilePhoneIsPrimary)
                        if (!Functions.IsEmptyString(mobilePhone)) person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.MobilePhone;
                        else person.PrimaryPhoneType = Ixleria.Torlafen.Contacts.PublicEntities.Phone.PersonPhoneTypes.Unchanged;
                    // For e-mail the office check runs first and the home check last, so the home
                    // outcome decides when both flags are true.
                    if (officeEmailIsPrimary)
                        if (!Functions.IsEmptyString(officeEmail)) person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.OfficeEmail;
                        else person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.Unchanged;
                    if (homeEmailIsPrimary)
                        if (!Functions.IsEmptyString(homeEmail)) person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.HomeEmail;
                        else person.PrimaryEmailType = Ixleria.Torlafen.Contacts.PublicEntities.Email.PersonEmailTypes.Unchanged;
                    if (officeWWWIsPrimary)
                        if (!Functions.IsEmptyString(officeWWW)) person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.OfficeWWW;
                        else person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.Unchanged;
                    if (homeWWWIsPrimary)
                        if (!Functions.IsEmptyString(personalWWW)) person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.PersonalWWW;
                        else person.PrimaryWWWType = Ixleria.Torlafen.Contacts.PublicEntities.WWW.PersonWWWTypes.Unchanged;

                    // Title and salutation references use the same rule as in EditPerson: a
                    // parsable Guid is stored, and anything else becomes NullableGuid.Null.
                    if (Functions.IsConvertibleToGuid(titleBeforeId)) person.TitleBeforeId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(titleBeforeId));
                    else person.TitleBeforeId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    if (Functions.IsConvertibleToGuid(titleAfterId)) person.TitleAfterId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(titleAfterId));
                    else person.TitleAfterId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                    if (Functions.IsConvertibleToGuid(salutationId)) person.SalutationId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(salutationId));
                    else person.SalutationId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;

                    // idManager is stored as the decoded, trimmed string with no Guid check,
                    // unlike the title and headquarters references.
                    person.Id_Manager = idManager;
                    person.FirstName = firstName;
                    person.LastName = lastName;

                    // Dates are handled as in EditPerson: birth date text is passed as is, and a
                    // non-empty name day gets the year 2000 appended before parsing.
                    person.BirthDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(birthDate);
                    if (!Functions.IsEmptyString(nameDay))
                        person.NameDay = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(nameDay + "2000");
                    else
                        person.NameDay = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(nameDay);
                    person.Position = position;
                    person.Note = note;
                    // sex reaches Convert.ToInt32 raw, without decoding or trimming. Surrounding
                    // spaces still parse and a null value gives 0, but other non-numeric text
                    // throws, and that message ends up at index 0.
                    person.Sex = (Ixleria.Torlafen.Contacts.PublicEntities.BasicPerson.SexTypes)Convert.ToInt32(sex);
                    person.Category = category;
                    // The new contact's id comes back from CreateContact and is converted to text;
                    // it is assigned only when creation returns normally.
                    strIdPerson = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(person, officeAddress, homeAddress, primaryAddress, Ixleria.Torlafen.Contacts.PublicEntities.Contact.ContactTypes.Person, true).ToString();
                } catch (Exception ex) {
                    // On failure the message is kept and strIdPerson stays empty, so a non-empty
                    // first element reliably signals that no id was produced.
                    strException = ex.Message;
                }
                // The pair is returned even after a failure; only exceptions from argument
                // preparation escape as faults.
                return new string[] { strException, strIdPerson };
            } catch (Exception ex) {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when no person exactly matches both names and false when at least one does.
        /// A null search result is treated as no match.
        /// </summary>
        [WebMethod]
        public bool IsPersonNotCreated(string FirstName, string LastName) {
            try {
                FirstName = System.Web.HttpUtility.UrlDecode(FirstName);
                LastName = System.Web.HttpUtility.UrlDecode(LastName);
                // Both decoded names pass through FilterSearchedText before being placed in the
                // search example; they are not trimmed with TrimString as in the edit and create
                // methods.
                BasicPersonSearchExample basicPersonSearchExample = new Ixleria.Torlafen.Contacts.PublicEntities.BasicPersonSearchExample();
                basicPersonSearchExample.FirstName = Dorledex.Core.StringFunctions.FilterSearchedText(FirstName);
                basicPersonSearchExample.LastName = Dorledex.Core.StringFunctions.FilterSearchedText(LastName);
                // The search uses the Exact search type, so partial name matches do not make the
                // method return false.
                IBasicPerson[] res = Ixleria.Torlafen.Contacts.Services.Contacts.FindPersonsByExample(
                                                    basicPersonSearchExample, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.Exact, null);
                if (res != null && res.Length != 0)
                    return false;

                return true;
            } catch (Exception ex) {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        [WebMethod]
        public string GetPersonIdByNames(string FirstName, string LastName) {
            try {
                FirstName = System.Web.HttpUtility.UrlDecode(FirstName);
                LastName = System.Web.HttpUtility.UrlDecode(LastName);
                return null;
            } catch (Exception ex) {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns one two-element array per matching row, holding a combined id and the Name
        /// column. With no rows the result is an empty outer array rather than null.
        /// </summary>
        [WebMethod]
        public string[][] GetSpecialPersonsByName(string text) {
            try {
                text = HttpUtility.UrlDecode(text);
                // The text is URL-decoded but neither trimmed nor filtered before it reaches the
                // data layer.
                DataTable dataTable = Ixleria.Torlafen.Contacts.DataLayer.ContactsDB.GetSpecialPersonsByName(text);
                // The outer array is sized from the row count, and each loop pass fills exactly
                // its own index.
                string[][] people = new string[dataTable.Rows.Count][];
                for (int x = 0; x < dataTable.Rows.Count; x++) {
                    DataRow row = dataTable.Rows[x];
                    // When Id_PrimaryHQ is present, the id becomes the contact id and the
                    // headquarters id joined by '|'; otherwise it is the contact id alone. For
                    // example, contact A with headquarters B gives 'A|B', so clients split on '|'
                    // to recover both ids.
                    string idContact = Convert.ToString(row["Id_Contact"]);
                    if (!row.IsNull("Id_PrimaryHQ")) idContact += ("|" + Convert.ToString(row["Id_PrimaryHQ"]));
                    people[x] = new string[] { idContact, Convert.ToString(row["Name"]) };
                }
                return people;
            } catch (Exception ex) {
                TraceFunctions.AddExceptionToTrace(ex);
                throw ex;
            }
        }
    }
}
