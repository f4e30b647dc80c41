namespace Dorledex
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Security.Principal;

  /// <summary>
  /// Více chceme používat a tím rozšířit potřeby (logovací proceduru které jsou implementovány v ASPNetPortal.Global.cs).
  /// Jsou rozdělené na pomocné dvě metody které mají v nadřazené třídě metody protected a to bylo potřeba změnit, abychom mohli definovat
  /// v Dorledex.Global.cs
  /// protected override void Application_BeginRequest(object sender, EventArgs e)
  /// Viz:  Coral (Global.cs)
  /// 
  /// Metoda je zde používaná jakou nedílná součást ASP.Net Frameworku. Zdroj(http://msdn.microsoft.com/en-us/library/ms178473.aspx)
  /// 
  /// </summary>
  public class Global : Coral.Global
  {
    /// <summary>
    /// ASP.NET may create several HttpApplication instances, and this constructor, with
    /// WFEngine.Run, runs once per instance.
    /// </summary>
    public Global()
    {
      // nastartování WF Enginu.
      ASPNetPortal.Components.WorkFlow.WFEngine.Run();

      InitializeComponent();
    }

    /// <summary>
    /// Only forwards to Coral.Global. Any added handling must keep the base call.
    /// </summary>
    protected override void Application_BeginRequest(Object sender, EventArgs e)
    {
      base.Application_BeginRequest(sender, e);
    }

    /// <summary>
    /// Only forwards to Coral.Global. Any added handling must keep the base call.
    /// </summary>
    protected override void Application_AuthenticateRequest(Object sender, EventArgs e)
    {
      base.Application_AuthenticateRequest(sender, e);
    }

    #region Web Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
    }
    #endregion
  }
}
