using System;

namespace TALTERIA.CRM.Core.Exceptions.ViewState
{
    /// <summary>
    /// The view state of the page is no longer stored.
    /// </summary>
    public class ViewStateExpiredException : System.ApplicationException
    {
        public ViewStateExpiredException() : base("The view state has expired.") { }
    }
}
