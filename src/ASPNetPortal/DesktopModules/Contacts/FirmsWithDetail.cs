/*
 * Firm listing that links each row to the firm detail page and opens that page on double-click.
 * When the request names an Id_Contact, it passes along a return URL that brings the user back
 * with a FirmBookmarkID parameter. OnInit reads the CTI feature flag before the grid binds. The
 * ItemDataBound handler then uses it to show or hide each row's call control and to give it the
 * row's phone.
 */
using System;

using System.Collections;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using System.Data;
using System.Web.UI.WebControls;
using Coral.Components;

using System.Xml.Serialization;
using Ixleria.Torlafen.Contacts.Components;
using System.Data.SqlClient;
using Ixleria.Torlafen.Contacts.Business;

using Ixleria.Torlafen.Contacts.Security;
using ASPNetPortal.Components.WebControls;
using Talteria.CRM.Core.Localization;

namespace ASPNetPortal.DesktopModules.Contacts
{
    public abstract class FirmsWithDetail : Firms
    {
        private bool isCTIEnabled = false;

        private bool _showDetail = false;
        public bool ShowDetail
        {
            get
            {
                return _showDetail;
            }
            set
            {
                if (_showDetail != value)
                    _showDetail = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            string selectedFirmId;
            if (_showDetail)
                selectedFirmId = AllFirms.SelectedId;

            // Only a TrimmedHyperLinkColumn at index 1 gets the URL; any other column type is left
            // alone. For example, ModuleId 12 and TabId 3 give
            // ShowFirmDetail.aspx?Id_Contact={0}&mid=12&tabid=3, with {0} filled per row by the
            // column.
            TrimmedHyperLinkColumn column = AllFirms.Columns[1] as TrimmedHyperLinkColumn;
            if (column != null)
                column.DataNavigateUrlFormatString = "~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact={0}&mid=" + this.ModuleId + "&tabid=" + this.TabId;
            this.NewFirm.Enabled = true;
            base.OnPreRender(e);
        }

        /// <summary>
        /// Builds the query for the return URL. With Id_Contact=abc in the request it returns
        /// Id_Contact=abc&amp;FirmBookmarkID=2; without it, just FirmBookmarkID=2. Both values are
        /// URL-encoded.
        /// </summary>
        private string GetGoBackParams()
        {
            string goback_params = "";
            string target_bookmark_index = "2";
            if (Request["Id_Contact"] != null)
            {
                string iDContact = Request["Id_Contact"];
                goback_params += "Id_Contact=" + Server.UrlEncode(iDContact) + "&";
            }
            goback_params += "FirmBookmarkID=" + Server.UrlEncode(target_bookmark_index);
            return goback_params;
        }

        private void AllFirms_OnItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
        {
            // Without an Id_Contact in the request the firm is simply opened. With one, a
            // URL-encoded return address is added, built from the current URL plus
            // GetGoBackParams, and the Id_Contact passed on is the clicked firm's, not the
            // request's. The row key must be a Guid or the cast throws.
            if (Request["Id_Contact"] != null)
            {
                Hashtable targetPageParams = new Hashtable();
                string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
                goBackUrl = Server.UrlEncode(goBackUrl);
                targetPageParams.Add("GoBackUrl", goBackUrl);
                targetPageParams.Add("Id_Contact", ((Guid)e.PrimaryKeyValue).ToString());                
                ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(this, targetPageParams);
            }
            else
                ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(this, ((Guid)e.PrimaryKeyValue).ToString());
        }

        private void AllFirms_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.DataItem != null)
            {
                // Requires the grid to be bound to a DataView; a DBNull in Phone converts to an
                // empty string.
                DataRowView drv = (DataRowView)e.Item.DataItem;
                if (e.Item.FindControl("CTICallContactPhone") != null)
                {
                    global::CallCentrum.CTICaller.CTICall ctiCall = e.Item.FindControl("CTICallContactPhone") as global::CallCentrum.CTICaller.CTICall;
                    ctiCall.Visible = this.isCTIEnabled;
                    ctiCall.PhoneNumber = Convert.ToString(drv["Phone"]);
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Read here, before InitializeComponent and base init, so the flag is set before any
            // row binds.
            isCTIEnabled = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.CTI].IsEnabled;
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.AllFirms.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(this.AllFirms_OnItemDoubleClicked);
            this.AllFirms.ItemDataBound += new DataGridItemEventHandler(AllFirms_ItemDataBound);
        }
    }
}
