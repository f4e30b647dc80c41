using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixleria.Torlafen.Activities.Web;


namespace ASPNetPortal.DesktopModules.Activities
{
    /// <summary>
    /// Formular pro editaci faze obchodni prilezitosti
    /// </summary>
    public class EditBOPhaseForm : ActivityBaseWebForm
    {
        #region Page events
        /// <summary>
        /// The form has no logic of its own; behaviour comes from the base form and the hosted
        /// module control.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

        }
        #endregion //Page events

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Handlers are wired before base initialisation so Load is subscribed before the page
            // lifecycle raises it.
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
