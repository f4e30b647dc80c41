using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using ListX.Components;
using Dorledex.Communications.Mail.Components;
using Dorledex.Components.Namespaces;
using Dorledex;
using Dorledex.Contacts.Components.EmailChooser;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Activities
{
    /// <summary>
    /// The page has no behaviour beyond the designer load hook; Page_Load does nothing.
    /// </summary>
    public class Outbox : System.Web.UI.UserControl
    {
        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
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

        }
        #endregion


    }


}
