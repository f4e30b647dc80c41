/*
 * Builds the form for creating a new invoicing request for a firm, or for viewing and editing an
 * existing one; the mode depends on whether the IdInvoicing query value parses as an integer. On
 * the first request Page_Load binds the contact, type, currency and applicant lists. In detail
 * mode OnPreRender then refills every field from the stored record and locks the form unless the
 * record is periodical. Item rows are not server controls: the DropDownList* properties produce
 * HTML select templates, and SaveItems reads their Item_*_n field names back from the posted form.
 * ButtonSave_Click creates or updates the record, rewrites its items, mails a notification for new
 * non-periodical records and redirects to the firm detail page.
 */
using System;
using System.Web;
using System.Text;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

using ASPNetPortal;
using ASPNetPortal.Components;
using ASPNetPortal.DesktopModules;
using ASPNetPortal.Data;

using System.Data;
using System.Data.SqlClient;

using RadAjax ;

using Dorledex.Components;

using Ixleria.Torlafen.Activities.Shared;

namespace Dorledex.DesktopModules.Omega
{
    /// <summary>
    ///		Summary description for OmegaCreateInvoicingControl.
    /// </summary>
    public class OmegaCreateInvoicingControl : CRMWebControl
    {
        protected System.Web.UI.WebControls.Label LabelDescription;
        protected ASPNetPortal.Components.UserControls.LabelEdit LabelEditDescription;
        protected System.Web.UI.WebControls.DropDownList DropDownListContactPerson;
        protected System.Web.UI.WebControls.Label LabelDateOfExposition;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorDateOfExposition;
        protected System.Web.UI.WebControls.TextBox TextBoxOrderNumber;
        protected System.Web.UI.WebControls.Label LabelDateOfTaxFilling;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorDateOfTaxFilling;
        protected System.Web.UI.WebControls.CheckBox CheckBoxPeriodical;
        protected System.Web.UI.WebControls.DropDownList DropDownListInvoicingType;
        protected System.Web.UI.WebControls.DropDownList DropDownListCurrency;
        protected System.Web.UI.WebControls.DropDownList DropDownListApplicant;
        protected System.Web.UI.WebControls.Button ButtonSave;
        protected System.Web.UI.WebControls.CheckBox CheckBoxPeriodicalIsActive;
        protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorDateOfPeriodicalBegin;
        protected System.Web.UI.WebControls.Label LabelDateOfPeriodicalBegin;




        /// <summary>
        /// Sender address for the notification mail, read from the OmegaInvoicingFrom app setting
        /// on every access.
        /// </summary>
        private string OmegaInvoicingFrom
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("OmegaInvoicingFrom");
            }
        }

        /// <summary>
        /// Recipient address for the notification mail, read from the OmegaInvoicingTo app setting
        /// on every access.
        /// </summary>
        private string OmegaInvoicingTo
        {
            get
            {
                return ASPNetPortal.Functions.GetStringFromAppSettings("OmegaInvoicingTo");
            }
        }

        /// <summary>
        /// In detail mode this is the stored flag. Otherwise it comes from the Periodical query
        /// value, which must parse with bool.Parse ("true" or "false", any case) or the getter
        /// throws.
        /// </summary>
        private bool Periodical
        {
            get
            {
                bool Periodical;
                if (IsDetail)
                    Periodical = Invoicing.Periodical;
                else
                    Periodical = bool.Parse(Request["Periodical"]);
                return Periodical;
                
            }
        }

        /// <summary>
        /// Cache for DropDownListItemType: while it is null the getter rebuilds the markup, and any
        /// non-null value is returned as it stands. The control instance lives for one request, so
        /// item types are fetched at most once per request.
        /// </summary>
        public string _DropDownListItemType = null;

        public string DropDownListItemType
        {
            get
            {
                if (_DropDownListItemType != null)
                    return _DropDownListItemType;
                
                // Opening tag of a composite format string: {0} is the row index that also ends
                // the field name, {1} takes extra attributes and {2} the tab index. Braces in
                // names are doubled below so a later string.Format keeps them literal; for
                // example, a name "A{1}" becomes "A{{1}}" and renders as "A{1}".
                _DropDownListItemType = @"<select tabindex=""{2}"" {1} id=""Item_ItemType_{0}"" name=""Item_ItemType_{0}"">";

                global::Omega.Entities.ItemType[] AllItemTypes = global::Omega.Services.ItemTypeServices.GetAllItemType();

                foreach (global::Omega.Entities.ItemType u in AllItemTypes)
                {
                    // One option per item type, with the numeric Id as value; SaveItems reads that
                    // value back with int.Parse from Item_ItemType_n.
                    _DropDownListItemType += @"<option value=""" + u.Id.ToString() + @""">" + u.Name.Replace("{", "{{").Replace("}", "}}") + @"</option>";
                }
                
                _DropDownListItemType += @"</select>";
                
                return _DropDownListItemType;
            }
        }

        /// <summary>
        /// Cache for DropDownListProductGroup, filled on first access in the same way as
        /// _DropDownListItemType.
        /// </summary>
        public string _DropDownListProductGroup = null;
        
        public string DropDownListProductGroup
        {
            get
            {
                if (_DropDownListProductGroup != null)
                    return _DropDownListProductGroup;
                
                // Same template scheme as the item type list; the posted field Item_ProductGroup_n
                // becomes the item's IdProductGroup in SaveItems.
                _DropDownListProductGroup = @"<select tabindex=""{2}"" {1} id=""Item_ProductGroup_{0}"" name=""Item_ProductGroup_{0}"">";

                global::Omega.Entities.ProductGroup[] AllProductGroup = global::Omega.Services.ProductGroupServices.GetAllProductGroup();

                foreach (global::Omega.Entities.ProductGroup pg in AllProductGroup)
                {
                    _DropDownListProductGroup += @"<option value=""" + pg.Id.ToString() + @""">" + pg.Name.Replace("{", "{{").Replace("}", "}}") + @"</option>";
                }
                
                _DropDownListProductGroup += @"</select>";
                
                return _DropDownListProductGroup;
            }
        }

        /// <summary>
        /// Cache for DropDownListUnit, filled on first access.
        /// </summary>
        public string _DropDownListUnit = null;
        
        public string DropDownListUnit
        {
            get
            {
                if (_DropDownListUnit != null)
                    return _DropDownListUnit;
                
                // Template for the unit select; SaveItems stores its posted Id value as IdUnit.
                _DropDownListUnit = @"<select tabindex=""{2}"" {1} id=""Item_Unit_{0}"" name=""Item_Unit_{0}"">";

                global::Omega.Entities.Unit[] AllUnit = global::Omega.Services.UnitServices.GetAllUnit();

                foreach (global::Omega.Entities.Unit u in AllUnit)
                {
                    _DropDownListUnit += @"<option value=""" + u.Id.ToString() + @""">" + u.Name.Replace("{", "{{").Replace("}", "}}") + @"</option>";
                }
                
                _DropDownListUnit += @"</select>";
                
                return _DropDownListUnit;
            }
        }

        /// <summary>
        /// Cache for DropDownListTaxRate, filled on first access.
        /// </summary>
        public string _DropDownListTaxRate = null;
        
        public string DropDownListTaxRate
        {
            get
            {
                if (_DropDownListTaxRate != null)
                    return _DropDownListTaxRate;
                
                // Unlike the other templates, this select also calls the client function ReCount
                // with the row index whenever the choice changes. The {0} inside the handler is
                // filled by the same format call as the field name.
                _DropDownListTaxRate = @"<select tabindex=""{2}"" {1} id=""Item_TaxRate_{0}"" name=""Item_TaxRate_{0}"" onchange=""ReCount( {0} )"">";

                global::Omega.Entities.TaxRate[] AllTaxRate = global::Omega.Services.TaxRateServices.GetAllTaxRate();

                foreach (global::Omega.Entities.TaxRate tr in AllTaxRate)
                {
                    // Options carry the tax rate Id as value and its name as text; SaveItems
                    // stores the posted value as IdTaxRate.
                    _DropDownListTaxRate += @"<option value=""" + tr.Id.ToString() + @""">" + tr.Name.ToString().Replace("{", "{{").Replace("}", "}}") + @"</option>";
                }
                
                _DropDownListTaxRate += @"</select>";
                
                return _DropDownListTaxRate;
            }
        }
       
        
        
        /// <summary>
        /// Upper bound on item rows, read from the app setting. SaveItems checks indexes 0 to this
        /// value minus one and reads the setting again on every loop pass.
        /// </summary>
        public int MaxNumberOfOmegaInvoicingItems
        {
            get
            {
                return ASPNetPortal.Functions.GetIntFromAppSettings("MaxNumberOfOmegaInvoicingItems");
            }
        }

        /// <summary>
        /// Number of rows to show at first: the count of stored items in detail mode, otherwise one
        /// row for a new record.
        /// </summary>
        public int NumberOfVisibleInvoicingItems
        {
            get
            {
                int NumberOfVisibleInvoicingItems;
                if (IsDetail)
                    NumberOfVisibleInvoicingItems = Invoicing.InvoicingItems.Length;
                else
                    NumberOfVisibleInvoicingItems = 1;
                return NumberOfVisibleInvoicingItems;
                
            }
        }

        /// <summary>
        /// Holds the record loaded lazily by the Invoicing property. In detail mode, Page_Load's
        /// read of IdFirm fills it before any click handler runs, and ButtonSave_Click's update
        /// branch relies on that when it uses this field directly.
        /// </summary>
        private global::Omega.Entities.Invoicing _Invoicing = null;

        /// <summary>
        /// Loads the record for IdInvoicing on first access and caches it for the rest of the
        /// request. Every caller in this class reads it only when IsDetail is true.
        /// </summary>
        public global::Omega.Entities.Invoicing Invoicing
        {
            get
            {
                if (_Invoicing != null)
                    return _Invoicing;

                _Invoicing = global::Omega.Services.InvoicingServices.GetInvoicingById(IdInvoicing);
                    
                return _Invoicing;
            }
        }

        /// <summary>
        /// Firm the invoicing belongs to. It comes from the stored record in detail mode, otherwise
        /// from the IdFirm query value, which must be a Guid string or the Guid constructor throws.
        /// </summary>
        private Guid IdFirm
        {
            get
            {
                Guid IdFirm;
                if (IsDetail)
                    IdFirm = Invoicing.IdFirm;
                else
                    IdFirm = new Guid(Request["IdFirm"]);
                return IdFirm;
            }
        }

        /// <summary>
        /// Parses the IdInvoicing query value on every access. A missing or non-numeric value makes
        /// int.Parse throw; the exception is swallowed and -1 is returned. For example, "abc" gives
        /// -1 and "42" gives 42.
        /// </summary>
        private int IdInvoicing
        {
            get
            {
                int IdInvoicing = -1;
                try
                {
                    IdInvoicing = int.Parse(Request["IdInvoicing"]);
                }
                catch
                {

                }
                return IdInvoicing;
            }
        }

        /// <summary>
        /// -1 from IdInvoicing is the marker for create mode; any parsed value selects detail mode.
        /// </summary>
        public bool IsDetail
        {
            get
            {
                return (IdInvoicing != -1);
            }
        }
        
        /// <summary>
        /// Heading for the page: the detail text when IsDetail is true, the creation text
        /// otherwise.
        /// </summary>
        public string Title
        {
            get
            {
                return IsDetail ? "Detail fakturace" : "Vytvoření nové fakturace";
            }
        }
       

        /// <summary>
        /// Runs on every request, before the save handler. It publishes the firm as the current
        /// contact through the static Functions.ContactId, then wires the checkbox to the client
        /// PeriodicalChange script.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            Dorledex.Components.Functions.ContactId = new NullableGuid(IdFirm);


            CheckBoxPeriodical.Attributes.Add("onclick", "PeriodicalChange();");


            // Binding happens only on the first request, so postbacks do not rebind and reset the
            // lists the user chose from.
            if (!Page.IsPostBack )
            {
                Bind();
                // Initial values for a new record. In detail mode, FillForm in OnPreRender
                // overwrites the checkbox and, when the record has one, the periodical start date.
                CheckBoxPeriodical.Checked = Periodical;
                DaySelectorDateOfPeriodicalBegin.SelectedDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(DateTime.Now);
            }
        }

       

        /// <summary>
        /// In detail mode the form is refilled from the stored record on every request, after
        /// Page_Load's binding, so the dropdown items exist for FillForm to select. Non-periodical
        /// records are shown read-only, including the save button. A successful save redirects
        /// before this point, which ends the response, so this refill does not undo the save.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (IsDetail)
            {
                FillForm();
                if (!Invoicing.Periodical)
                {
                    DisableForm();
                }
            }
            base.OnPreRender(e);
        }

        /// <summary>
        /// Mails a request to issue the invoice for a newly created non-periodical record. The HTML
        /// template OmegaInvoicing.htm from the current templates folder is filled through
        /// BodyContentDynamicValues, keyed by placeholder text. Free text from the record is
        /// HTML-encoded, while the URLs and the prebuilt Items table go in as markup.
        /// </summary>
        private void SendNotification(global::Omega.Entities.Invoicing i)
        {
            
            Mail m = new Mail();

            // Body and template content share the windows-1250 encoding, which covers the Czech
            // characters in the subject and table headers.
            m.BodyEncoding = System.Text.Encoding.GetEncoding("windows-1250");
            m.BodyContentEncoding = System.Text.Encoding.GetEncoding("windows-1250");
            

            m.Subject = "Žádost o vystavení faktury - " + i.Firm.Name;
            m.From = OmegaInvoicingFrom;
            m.To = OmegaInvoicingTo;
            m.BodyContentPath = Server.MapPath(ASPNetPortal.Functions.GetCurrentEmailTemplatesFolder + "/OmegaInvoicing.htm");

            m.BodyContentDynamicValues.Add("{FirmName}", HttpUtility.HtmlEncode(i.Firm.Name));

                string FirmUrl = ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.GetRedirectURL(i.Firm.Id_Contact);
            m.BodyContentDynamicValues.Add("{FirmUrl}", FirmUrl);

            m.BodyContentDynamicValues.Add("{Description}", HttpUtility.HtmlEncode(i.Description));
            m.BodyContentDynamicValues.Add("{DateOfExposition}", i.DateOfExposition.ToShortDateString());
            m.BodyContentDynamicValues.Add("{DateOfTaxFilling}", i.DateOfTaxFilling.ToShortDateString());
            // The contact person is optional; with none chosen, both of its placeholders still get
            // values, as empty strings.
            if (i.ContactPerson == null)
            {
                m.BodyContentDynamicValues.Add("{ContactPersonName}", string.Empty);
                m.BodyContentDynamicValues.Add("{ContactPersonUrl}", string.Empty);
            }
            else
            {
                m.BodyContentDynamicValues.Add("{ContactPersonName}", HttpUtility.HtmlEncode(i.ContactPerson.Name)); 
                string ContactPersonUrl = ASPNetPortal.DesktopModules.Contacts.ShowPersonDetail.GetRedirectURL((Guid)i.IdContactPerson);
                m.BodyContentDynamicValues.Add("{ContactPersonUrl}", ContactPersonUrl);
            }
            m.BodyContentDynamicValues.Add("{OrderNumber}", HttpUtility.HtmlEncode(i.OrderNumber));
            m.BodyContentDynamicValues.Add("{InvoicingType}", HttpUtility.HtmlEncode(i.InvoicingType.Name));
            // Price uses the same digit-group pattern as the item table, followed by the currency
            // name, and the whole text is encoded.
            m.BodyContentDynamicValues.Add("{Price}", HttpUtility.HtmlEncode(i.Price.ToString("### ### ### ###.00") + " " + i.Currency.Name));
            m.BodyContentDynamicValues.Add("{Applicant}", HttpUtility.HtmlEncode(i.Applicant));


            // Header row of the item table. Each InvoicingItem then adds one row with columns in
            // this order: description, item type, product group, amount, unit, unit price, price,
            // tax rate.
            string Items = "<table border=" + "\"" + "1" + "\"" + ">" + "<tr>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "Popis" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "Typ položky" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "Skupina" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "Počet" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "Jednotka" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "JC" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "Cena" + "</b>" + "</td>" +
            "<td align=" + "\"" + "center" + "\"" + ">" + "<b>" + "DPH" + "</b>" + "</td>" + 
                "</tr>";

                foreach (global::Omega.Entities.InvoicingItem ii in i.InvoicingItems)
                {
                    Items += "<tr>";
                    Items += string.Format("<td>{0}</td>", HttpUtility.HtmlEncode(ii.Description));
                    Items += string.Format("<td>{0}</td>", HttpUtility.HtmlEncode(ii.ItemType.Name));
                    Items += string.Format("<td>{0}</td>", HttpUtility.HtmlEncode(ii.ProductGroup.Name));
                    // Numeric cells are right-aligned and use the "### ### ### ###.00" pattern, so
                    // they always show two decimals.
                    Items += string.Format("<td align=\"right\">{0}</td>", ii.Amount.ToString("### ### ### ###.00"));
                    Items += string.Format("<td>{0}</td>", HttpUtility.HtmlEncode(ii.Unit.Name));
                    Items += string.Format("<td align=\"right\">{0}</td>", ii.UnitPrice.ToString("### ### ### ###.00"));
                    Items += string.Format("<td align=\"right\">{0}</td>", ii.Price.ToString("### ### ### ###.00"));
                    Items += string.Format("<td>{0}</td>", HttpUtility.HtmlEncode(ii.TaxRate.Name));
                    Items += "</tr>";
                }

            Items += "</table>";

            m.BodyContentDynamicValues.Add("{OmegaInvoicingTitle}", _["EmailTemplates_OmegaInvoicing_Title"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingFirmName}", _["EmailTemplates_OmegaInvoicing_FirmName"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingDescription}", _["EmailTemplates_OmegaInvoicing_Description"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingExpositionDate}", _["EmailTemplates_OmegaInvoicing_ExpositionDate"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingTaxFillingDate}", _["EmailTemplates_OmegaInvoicing_TaxFillingDate"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingContactPerson}", _["EmailTemplates_OmegaInvoicing_ContactPerson"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingOrderNumber}", _["EmailTemplates_OmegaInvoicing_OrderNumber"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingInvoicingType}", _["EmailTemplates_OmegaInvoicing_InvoicingType"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingPrice}", _["EmailTemplates_OmegaInvoicing_Price"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingApplicant}", _["EmailTemplates_OmegaInvoicing_Applicant"]);
            m.BodyContentDynamicValues.Add("{OmegaInvoicingItems}", _["EmailTemplates_OmegaInvoicing_Items"]);
                                                   
            // Items is added unencoded because it is already HTML whose cell texts were encoded
            // above.
            m.BodyContentDynamicValues.Add("{Items}", Items);
            
            m.SendMail();
        }


        /// <summary>
        /// Creates one InvoicingItem for each active row from posted fields named
        /// Item_&lt;Field&gt;_&lt;index&gt;, the same names the select templates emit. Every index
        /// from 0 to MaxNumberOfOmegaInvoicingItems minus one must post Item_IsActive_n, because
        /// bool.Parse throws on null; inactive rows are skipped. Values are parsed without checks,
        /// so a bad number aborts the loop after earlier rows were already created.
        /// </summary>
        private void SaveItems(int id)
        {
            for (int i = 0;  i < MaxNumberOfOmegaInvoicingItems; i++)
            {
                if (bool.Parse(Request["Item_IsActive_" + i.ToString()]))
                {
                    string Description = Request["Item_Description_" + i.ToString()];
                    int IdItemType = int.Parse(Request["Item_ItemType_" + i.ToString()]);
                    int IdProducGroup = int.Parse(Request["Item_ProductGroup_" + i.ToString()]);
                    // decimal.Parse uses the current culture, so the decimal separator in the
                    // posted amount and unit price must match it.
                    decimal Amount = decimal.Parse(Request["Item_Amount_" + i.ToString()]);
                    int IdUnit = int.Parse(Request["Item_Unit_" + i.ToString()]);
                    decimal UnitPrice = decimal.Parse(Request["Item_UnitPrice_" + i.ToString()]);
                    int IdTaxRate = int.Parse(Request["Item_TaxRate_" + i.ToString()]);
                    
                    global::Omega.Entities.InvoicingItem ii = new global::Omega.Entities.InvoicingItem();

                    // Each item points to its parent through the id passed in: the new key on
                    // create, the existing key on update.
                    ii.IdInvoicing = id;
                    ii.Description = Description;
                    ii.IdItemType = IdItemType;
                    ii.IdProductGroup = IdProducGroup;
                    ii.Amount = Amount;
                    ii.IdUnit = IdUnit;
                    ii.UnitPrice = UnitPrice;
                    ii.IdTaxRate = IdTaxRate;

                    global::Omega.Services.InvoicingItemServices.CreateInvoicingItem(ii);

                }
            }
        }

        /// <summary>
        /// Locks every editable field and the save button. OnPreRender calls it only for stored
        /// records that are not periodical.
        /// </summary>
        private void DisableForm()
        {
            LabelEditDescription.Enabled = false;
            DropDownListContactPerson.Enabled = false;
            DaySelectorDateOfExposition.Enabled = false;
            TextBoxOrderNumber.ReadOnly = true;
            DaySelectorDateOfTaxFilling.Enabled = false;
            CheckBoxPeriodical.Enabled = false;
            DropDownListInvoicingType.Enabled = false;
            DropDownListCurrency.Enabled = false;
            DropDownListApplicant.Enabled = false;
            ButtonSave.Enabled = false;
            CheckBoxPeriodicalIsActive.Enabled = false;
            DaySelectorDateOfPeriodicalBegin.Enabled = false;
        }

        /// <summary>
        /// Copies the stored record into the controls. The lists must already be bound; a value not
        /// found in a list leaves that list's current selection unchanged.
        /// </summary>
        private void FillForm()
        {
            LabelEditDescription.Text = Invoicing.Description;
            DaySelectorDateOfExposition.SelectedDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(Invoicing.DateOfExposition);
            DaySelectorDateOfTaxFilling.SelectedDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(Invoicing.DateOfTaxFilling);
            TextBoxOrderNumber.Text = Invoicing.OrderNumber;
            CheckBoxPeriodical.Checked = Invoicing.Periodical;
            CheckBoxPeriodicalIsActive.Checked = Invoicing.PeriodicalIsActive;

            ListItem li = DropDownListCurrency.Items.FindByValue(Invoicing.IdCurrency.ToString());
            if (li != null)
            {
                // The old selection is cleared first, because a DropDownList throws when rendering
                // with more than one selected item. A found item means the list is non-empty, so
                // SelectedItem is not null here.
                DropDownListCurrency.SelectedItem.Selected = false;
                li.Selected = true;
            }

            li = DropDownListApplicant.Items.FindByValue(Invoicing.IdApplicant.ToString());
            if (li != null)
            {
                DropDownListApplicant.SelectedItem.Selected = false;
                li.Selected = true;
            }

            li = DropDownListInvoicingType.Items.FindByValue(Invoicing.IdInvoicingType.ToString());
            if (li != null)
            {
                DropDownListInvoicingType.SelectedItem.Selected = false;
                li.Selected = true;
            }

            // The contact person is matched only when the record has one; otherwise the list keeps
            // its current selection.
            if (!Invoicing.IdContactPerson.IsNull)
            {
                li = DropDownListContactPerson.Items.FindByValue(Invoicing.IdContactPerson.ToString());
                if (li != null)
                {
                    DropDownListContactPerson.SelectedItem.Selected = false;
                    li.Selected = true;
                }
            }

            // A stored start date replaces the one set in Page_Load; with none stored, the
            // selector keeps its current value.
            if (!Invoicing.DateOfPeriodicalBegin.IsNull)
                DaySelectorDateOfPeriodicalBegin.SelectedDate = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(Invoicing.DateOfPeriodicalBegin.GetDateTime);

        }




        /// <summary>
        /// Fills the selection lists on the first request. IdFirm must identify a contact that
        /// implements IHeadQuarters, because the as cast yields null otherwise and reading Persons
        /// then throws.
        /// </summary>
        private void Bind()
        {
            // ovoe moze byt takisto firma, skountakti, tak je to spravne
            Ixleria.Torlafen.Contacts.PublicEntities.IHeadQuarters hq = Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(IdFirm) as Ixleria.Torlafen.Contacts.PublicEntities.IHeadQuarters;
            DropDownListContactPerson.DataSource = hq.Persons;
            DropDownListContactPerson.DataBind();
            // Inserted after DataBind, which replaces the items, so it stays the first entry. Its
            // empty value is what ButtonSave_Click maps to NullableGuid.Null.
            DropDownListContactPerson.Items.Insert(0, new ListItem(">>> není vybrána <<<", string.Empty));

            DropDownListInvoicingType.DataSource = global::Omega.Services.InvoicingTypeServices.GetAllInvoicingType();
            DropDownListInvoicingType.DataBind();

            DropDownListCurrency.DataSource = global::Omega.Services.CurrencyServices.GetAllCurrency();
            DropDownListCurrency.DataBind();
            
            DropDownListApplicant.DataSource = Ixleria.Torlafen.Activities.Services.GetUsersByFilter.ExecuteActive("All users");
            DropDownListApplicant.DataBind();

                // Preselects the signed-in user as applicant when that user is in the list.
                // Nothing else is selected after the fresh bind, so no deselect is needed.
                ListItem li = DropDownListApplicant.Items.FindByValue(PortalSecurity.UserId.ToString());
                if (li != null)
                    li.Selected = true;
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
        /// before those events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            this.DaySelectorDateOfExposition.AttachedLabel = this.LabelDateOfExposition;
            this.DaySelectorDateOfTaxFilling.AttachedLabel = this.LabelDateOfTaxFilling;
            this.LabelEditDescription.AttachedLabel = this.LabelDescription;
            this.DaySelectorDateOfPeriodicalBegin.AttachedLabel = this.LabelDateOfPeriodicalBegin;
        }
        #endregion

        /// <summary>
        /// On create, builds a new record from the controls, stores it, adds the items and mails a
        /// notification unless it is periodical. On update, copies the same fields onto the cached
        /// record, saves it, deletes all its items and re-creates them from the posted rows. Both
        /// paths end by redirecting to the firm detail page.
        /// </summary>
        private void ButtonSave_Click(object sender, System.EventArgs e)
        {
            int id;

            if (!IsDetail) // vytvoreni 
            {
                global::Omega.Entities.Invoicing i = new global::Omega.Entities.Invoicing();
                i.IdFirm = IdFirm;
                i.Description = LabelEditDescription.Text;
                i.DateOfExposition = DaySelectorDateOfExposition.SelectedDate.GetDateTime;
                i.DateOfTaxFilling = DaySelectorDateOfTaxFilling.SelectedDate.GetDateTime;
                i.IdInvoicingType = int.Parse(DropDownListInvoicingType.SelectedValue);
                // The empty value of the placeholder entry means no contact person; any other
                // value must be a Guid string.
                i.IdContactPerson = (DropDownListContactPerson.SelectedValue == string.Empty) ? NullableGuid.Null : new NullableGuid(new Guid(DropDownListContactPerson.SelectedValue));
                i.OrderNumber = TextBoxOrderNumber.Text;
                i.IdCurrency = int.Parse(DropDownListCurrency.SelectedValue);
                i.IdApplicant = int.Parse(DropDownListApplicant.SelectedValue);
                i.Periodical = CheckBoxPeriodical.Checked;
                i.PeriodicalIsActive = CheckBoxPeriodicalIsActive.Checked;
                // The periodical start date is stored only when the selector holds a date;
                // otherwise the stored value is null.
                i.DateOfPeriodicalBegin = (DaySelectorDateOfPeriodicalBegin.SelectedDate.IsNull) ? NullableDateTime.Null : new NullableDateTime( DaySelectorDateOfPeriodicalBegin.SelectedDate.GetDateTime );
                
                

                id = global::Omega.Services.InvoicingServices.CreateInvoicing(i);
                // The new key is set on i so the record carries it into SendNotification;
                // SaveItems links the items to the same id.
                i.Id = id;
                // vlozit polozky
                SaveItems(id);

                //posle se e-mail
                if (!i.Periodical)
                    SendNotification(i);

            }
            else // update
            {
                // IdFirm is not copied on update, so the record stays with its firm.
                id = _Invoicing.Id;
                _Invoicing.Description = LabelEditDescription.Text;
                _Invoicing.DateOfExposition = DaySelectorDateOfExposition.SelectedDate.GetDateTime;
                _Invoicing.DateOfTaxFilling = DaySelectorDateOfTaxFilling.SelectedDate.GetDateTime;
                _Invoicing.IdInvoicingType = int.Parse(DropDownListInvoicingType.SelectedValue);
                _Invoicing.IdContactPerson = (DropDownListContactPerson.SelectedValue == string.Empty) ? NullableGuid.Null : new NullableGuid(new Guid(DropDownListContactPerson.SelectedValue));
                _Invoicing.OrderNumber = TextBoxOrderNumber.Text;
                _Invoicing.IdCurrency = int.Parse(DropDownListCurrency.SelectedValue);
                _Invoicing.IdApplicant = int.Parse(DropDownListApplicant.SelectedValue);
                _Invoicing.Periodical = CheckBoxPeriodical.Checked;
                _Invoicing.PeriodicalIsActive = CheckBoxPeriodicalIsActive.Checked;
                _Invoicing.DateOfPeriodicalBegin = (DaySelectorDateOfPeriodicalBegin.SelectedDate.IsNull) ? NullableDateTime.Null : new NullableDateTime(DaySelectorDateOfPeriodicalBegin.SelectedDate.GetDateTime);

                global::Omega.Services.InvoicingServices.UpdateInvoicing(_Invoicing);

                // Existing items are deleted before SaveItems re-creates the active rows, so the
                // posted rows fully replace the stored ones; no notification is sent on update.
                _Invoicing.DeleteAllItems();
                SaveItems(id);
            }

            // In create mode IdFirm comes from the query string; in detail mode it comes from the
            // stored record.
            string redirectURL = ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.GetRedirectURL(IdFirm);

            Response.Redirect(redirectURL);
      
        }

        

    }
}
