/*
 * Shows the open tasks of one user in a shared activity list and passes paging and enabled
 * settings through to that list. OnInit first sets a 500-character limit on the list's trimmed
 * columns. It then clears the hover style and only after that wires Page_Load. On every Load,
 * including postbacks, the tasks for UserID are fetched from ActivityServices and bound as the
 * list's data source. UserID defaults to the logged user, and a host page can set it to show
 * another user's tasks.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;
using ASPNetPortal.Components.WebControls;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Constants;

namespace ASPNetPortal.DesktopModules.Activities
{
  public abstract class AllOpenTasksForUser : Ixleria.Torlafen.Activities.Web.ActivityBaseWebUserControl
  {
    protected Ixleria.Torlafen.Activities.Web.ActivityBaseList BaseActivityList;

    private void Page_Load(object sender, System.EventArgs e)
    {
      

      // The tasks come from whatever UserID holds at Load time, so a host must set UserID before
      // the Load event for the change to take effect.
      IActivity[] activities = ActivityServices.ListAllOpenTasksForUser(UserID);

      BaseActivityList.DataSource = activities;
      BaseActivityList.DataBind();
    }

    public bool AllowPaging
    {
      get
      {
        return BaseActivityList.AllowPaging;
      }

      set
      {
        BaseActivityList.AllowPaging = value;
      }
    }

    public bool Enabled
    {
      get 
      { 
        return BaseActivityList.Enabled;
      }        
      set 
      { 
        BaseActivityList.Enabled = value;
        
      }
    }

    /// <summary>
    /// The field initializer runs when the control is constructed, so the default is the logged
    /// user id read from the shared Context at that moment.
    /// </summary>
    protected int userID = Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId;

    public int UserID
    {
      get 
      { 
        return userID; 
      }
      
      set
      {
        userID = value;        
      }
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

    }

    override protected void OnInit(EventArgs e)
    {
      // This runs in OnInit, before Page_Load binds data, so the limit applies to the first
      // render; columns of any other type keep their own settings.
      foreach (DataGridColumn column in BaseActivityList.Lister.Columns)
      {
        if (column is TrimmedBoundColumn)
        {
          TrimmedBoundColumn trimmedBoundColumn = column as TrimmedBoundColumn;
          trimmedBoundColumn.TrimmedStringLength = 500;

        }
        else if (column is TrimmedHyperLinkColumn)
        {
          TrimmedHyperLinkColumn linkTrimmedBoundColumn = column as TrimmedHyperLinkColumn;
          linkTrimmedBoundColumn.TrimmedStringLength = 500;

        }
      }
      // An empty class name is assigned, so rows get no hover style class.
      BaseActivityList.Lister.MouseOverItemCssClass = "";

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

  }
}
