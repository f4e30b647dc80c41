namespace ASPNetPortal.DesktopModules.Activities
{
    using Ixleria.Torlafen.Activities.Shared;
    using Ixleria.Torlafen.Contacts.PublicEntities;

    public partial class PhoneCallMessage
    {
        /// <summary>
        /// The caller as the saved event and task name it: the person created for the call (a new
        /// caller), else the chosen firm as customer and the chosen person as contact person.
        /// </summary>
        private void GetContactIDs()
        {
            if (WebServiceLookupFirms.Value == "new")
            {
                contactPersonId = new NullableGuid(newContactPersonId);
                return;
            }
            IBasicHeadQuarters firm;
            IBasicPerson person;
            GetSelectedContact(out firm, out person);
            if (firm != null)
                customerId = new NullableGuid(firm.Id_Contact);
            if (person != null)
                contactPersonId = new NullableGuid(person.Id_Contact);
        }
    }
}
