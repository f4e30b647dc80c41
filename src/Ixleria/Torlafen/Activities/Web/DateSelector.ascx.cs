namespace Ixleria.Torlafen.Activities.Web
{
  using System;
  using System.Web.UI;

  using Ixleria.Torlafen.Activities.Entities;
  using Ixleria.Torlafen.Activities.Services;
  using Dorledex.Components.UserControls;

  /// <summary>
  ///		Summary description for DateSelector.
  /// </summary>
  public partial class CalendarDateSelector : System.Web.UI.UserControl
  {
    #region Web Form Designer generated code
    /// <summary>Raises the System.Web.UI.Control.Init event. This event initializes the control and is the first step in its lifecycle.</summary>
    /// <param name="e">An System.EventArgs that contains the event data.</param>
    override protected void OnInit(EventArgs e)
    {
      // Both week buttons share AddDays_Click and the three date buttons share ChangeDate_Click,
      // so each handler gets the clicked button as sender.
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {
      this.PreviousWeek.Click += new System.EventHandler(this.AddDays_Click);
      this.NextWeek.Click += new System.EventHandler(this.AddDays_Click);
      this.ChDay.Click += new System.EventHandler(this.ChangeDate_Click);
      this.ChWeek.Click += new System.EventHandler(this.ChangeDate_Click);
      this.Today.Click += new System.EventHandler(this.ChangeDate_Click);
    }
    #endregion
  }
}
