namespace Ixleria.Torlafen.Activities.Web
{
  using System;
  using System.Web.UI;
  using ASPNetPortal.UserControls;
  using Ixleria.Torlafen.Activities.Entities;

  /// <summary>
  /// The listing of activities that the activity lists share: the owner gives the activities
  /// (IActivity) as DataSource and binds; the rows show in Lister.
  /// </summary>
  public abstract class ActivityBaseList : UserControl
  {
    public Dorledex.Components.UserControls.SuperListingControl Lister;

    public object DataSource
    {
      get { return Lister.DataSource; }
      set { Lister.DataSource = value; }
    }

    public override void DataBind()
    {
      Lister.DataBind();
    }

    public bool AllowPaging
    {
      get { return Lister.AllowPaging; }
      set { Lister.AllowPaging = value; }
    }

    public bool Enabled
    {
      get { return Lister.Enabled; }
      set { Lister.Enabled = value; }
    }

    override protected void OnInit(EventArgs e)
    {
      Lister.PropertyNotFound += new SuperListingControlPropertyNotFoundEventHandler(Lister_PropertyNotFound);
      base.OnInit(e);
    }

    /// <summary>
    /// The fields of the listing that an activity does not have as such: its dates as dates.
    /// </summary>
    private object Lister_PropertyNotFound(object sender, SuperListingControlPropertyNotFoundEventArgs e)
    {
      IActivity activity = (IActivity)e.DataSourceObjectItem;
      switch (e.PropertyName)
      {
        case "StartDateText":
          return activity.StartDate.IsNull ? null : activity.StartDate.GetDateTime.ToShortDateString();
        case "FinishDateText":
          return activity.FinishDate.IsNull ? null : activity.FinishDate.GetDateTime.ToShortDateString();
      }
      return null;
    }
  }
}
