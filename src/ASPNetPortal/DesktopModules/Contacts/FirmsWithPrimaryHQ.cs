/*
 * Extends the firm detail listing to mark one headquarters as primary, with its id held in
 * ViewState. When the listing asks for a property it cannot resolve, Control_PropertyNotFound
 * returns a space-prefixed category and a primary image for the matching row. After the base
 * pre-render it rewrites the name link to point at the CRM tab. It reads the CTI flag itself and
 * binds its own call-control handler alongside the one in FirmsWithDetail, so both set each row's
 * call control.
 */
using System;

using System.Data;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using System.Web.UI.WebControls;
using Coral.Components;

using Ixleria.Torlafen.Contacts.Components;
using System.Data.SqlClient;
using Ixleria.Torlafen.Contacts.Business;

using Ixleria.Torlafen.Contacts.Security;


using ASPNetPortal;
using ASPNetPortal.Components.WebControls;
using Talteria.CRM.Contacts.Business;

namespace ASPNetPortal.DesktopModules.Contacts
{
    public abstract class FirmsWithPrimaryHQ : FirmsWithDetail
    {
        private bool isCTIEnabled = false;

        /// <summary>
        /// Kept in ViewState so the marker survives postbacks; a missing entry reads as
        /// NullableGuid.Null.
        /// </summary>
        public Ixleria.Torlafen.Contacts.Support.NullableGuid PrimaryHQId
        {
            get
            {
                if (this.ViewState["PrimaryHQId"] == null)
                {
                    return Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
                }
                return (Ixleria.Torlafen.Contacts.Support.NullableGuid)this.ViewState["PrimaryHQId"];
            }
            set
            {
                this.ViewState["PrimaryHQId"] = value;
            }
        }

        #region Event Handlers

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// This calls base.OnPreRender first and then replaces the FirmsWithDetail URL.
        /// The link uses AdminDB.CRMTabID instead of this module's TabId.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            TrimmedHyperLinkColumn column = AllFirms.Columns[1] as TrimmedHyperLinkColumn;
            if (column != null)
                column.DataNavigateUrlFormatString = "~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact={0}&mid=" + this.ModuleId + "&tabid=" + AdminDB.CRMTabID;
        }

        /// <summary>
        /// Handles only two property names, compared case-insensitively; any other name, or an item
        /// that is not a contact, goes to the base handler.
        /// </summary>
        protected override object Control_PropertyNotFound(object source, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
        {
            string name = e.PropertyName;
            Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact contact = e.DataSourceObjectItem as Ixleria.Torlafen.Contacts.PublicEntities.IBasicContact;
            // A null item casts to null here and is then skipped by the check below.
            Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters hq = (Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters)contact;
            if (contact != null)
            {
                switch (name.ToLower())
                {
                    case "category2":
                        
                        // The primary HQ's category gets a leading space, so Retail becomes "
                        // Retail"; other rows, and every row when no primary is set, return the
                        // plain category.
                        if (this.PrimaryHQId != Ixleria.Torlafen.Contacts.Support.NullableGuid.Null)
                            if (hq.Id_Contact == this.PrimaryHQId._Guid)
                                return " " + hq.Category;
                        return hq.Category;
                    case "image":
                        {
                            // Only the primary row gets an image here; for other rows the break
                            // falls through to the base handler.
                            if (this.PrimaryHQId != Ixleria.Torlafen.Contacts.Support.NullableGuid.Null)
                                if (hq.Id_Contact == this.PrimaryHQId._Guid)
                                    return ContactType.Firm.CreatePrimaryImage();                            
                        }
                        break;
                    default:
                        break;
                }
            }

            return base.Control_PropertyNotFound(source, e);
        }

        /// <summary>
        /// Does the same work as the FirmsWithDetail handler, which is also attached to this grid,
        /// so both run on each row.
        /// </summary>
        private void AllFirms_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.DataItem != null)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                if (e.Item.FindControl("CTICallContactPhone") != null)
                {
                    global::CallCentrum.CTICaller.CTICall ctiCall = e.Item.FindControl("CTICallContactPhone") as global::CallCentrum.CTICaller.CTICall;
                    ctiCall.Visible = this.isCTIEnabled;
                    ctiCall.PhoneNumber = Convert.ToString(drv["Phone"]);
                }
            }
        }

        #endregion

        # region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
        {
            // This class's handler is attached before base.OnInit attaches the FirmsWithDetail
            // one, so it runs first on each row.
            isCTIEnabled = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.CTI].IsEnabled;
            InitializeComponent();
            base.OnInit(e);
        }

        //NOTE: The following procedure is required by the Web Form Designer
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.AllFirms.ItemDataBound += new DataGridItemEventHandler(AllFirms_ItemDataBound);
        }
        #endregion
    }
}
