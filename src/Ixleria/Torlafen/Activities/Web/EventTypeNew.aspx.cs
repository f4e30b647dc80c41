/*
 * Hosts the page for creating an event type. On the first request only, not on postbacks, it moves
 * input focus to the first field of the embedded EventTypeNewControl.
 */
namespace Ixleria.Torlafen.Activities.Web
{
    using System;

    public class EventTypeNew : ActivityBaseWebForm
    {
        protected EventTypeNewControl EventTypeNewControl;

        private void Page_Load (object sender, EventArgs e)
        {
            if (!this.IsPostBack)
                this.EventTypeNewControl.SetFocusToFirst();
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit (e);
        }

        private void InitializeComponent()
        {    
            this.Load += new EventHandler (Page_Load);
        }
    }
}
