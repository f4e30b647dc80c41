/*
 * Adds nothing of its own to ListBusinessOpportunity: all listing, selection and navigation come
 * from the base class, and only an empty Load handler is wired here.
 */
using System;

namespace Dorledex.DesktopModules.Activities
{
    public abstract class ListBusinessOpportunityForAllUsers : Ixleria.Torlafen.Activities.Web.ListBusinessOpportunity
    {
        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
