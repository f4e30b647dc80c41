// Stand-in for the Windows integrated sign-in of IIS (which put "DOMAIN\login" into HttpContext.User).
// Takes the user name from HTTP Basic credentials, checks no password, and sets HttpContext.User and
// Thread.CurrentPrincipal to a principal of that name without roles (the portal's own
// AuthenticateRequest adds them). Without credentials it answers 401 and ends the request.
// Registered in web.config: <httpModules><add name="SignIn" type="SignIn.BasicSignInModule, SignIn" /></httpModules>
using System;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;

namespace SignIn
{
	public class BasicSignInModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			// Modules are hooked before Global.asax, so this runs ahead of the portal's AuthenticateRequest.
			application.AuthenticateRequest += new EventHandler(OnAuthenticateRequest);
		}

		public void Dispose()
		{
		}

		private void OnAuthenticateRequest(object sender, EventArgs e)
		{
			HttpApplication application = (HttpApplication) sender;
			string name = UserName(application.Request.Headers["Authorization"]);
			if (name == null || name.Length == 0)
			{
				application.Response.StatusCode = 401;
				application.Response.AddHeader("WWW-Authenticate", "Basic realm=\"CRM\"");
				application.CompleteRequest();
				return;
			}
			IPrincipal user = new GenericPrincipal(new GenericIdentity(name, "Basic"), new string[0]);
			application.Context.User = user;
			Thread.CurrentPrincipal = user;
		}

		/// <summary>The part before ':' of "Basic base64(name:password)"; null when there is none.</summary>
		private static string UserName(string authorization)
		{
			if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
				return null;
			string credentials;
			try
			{
				credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
			}
			catch (FormatException)
			{
				return null;
			}
			int colon = credentials.IndexOf(':');
			return colon < 0 ? credentials : credentials.Substring(0, colon);
		}
	}
}
