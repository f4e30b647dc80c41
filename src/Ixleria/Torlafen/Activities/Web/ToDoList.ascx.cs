namespace Ixleria.Torlafen.Activities.Web
{
  using System;
  using Ixleria.Torlafen.Activities.Services;

  /// <summary>
  /// The signed-in user's to-do list: his tasks that are not completed yet.
  /// </summary>
  public abstract class ToDoList : System.Web.UI.UserControl
  {
    public ActivityBaseList ActivityListBase;

    private void Page_Load(object sender, System.EventArgs e)
    {
      if (!Visible) return;

      ActivityListBase.DataSource = ActivityServices.ListAllOpenTasksForUser(Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId);
      ActivityListBase.DataBind();
    }

    override protected void OnInit(EventArgs e)
    {
      this.Load += new System.EventHandler(this.Page_Load);
      base.OnInit(e);
    }
  }
}
