// Stand-in for the Windows integrated sign-in of IIS (which put "DOMAIN\login" into HttpContext.User).
// Takes the user name from HTTP Basic credentials, checks no password, and sets HttpContext.User and
// Thread.CurrentPrincipal to a principal of that name without roles (the portal's own
// AuthenticateRequest adds them). Without credentials it answers 401 and ends the request.
// Registered in web.config: <httpModules><add name="SignIn" type="SignIn.BasicSignInModule, SignIn" /></httpModules>
// As integrated sign-in does, a page that the portal itself fetches with the default credentials
// (CredentialCache.DefaultCredentials, e.g. a mail whose body is a page) is fetched as the signed-in
// user: DefaultCredentialsClient answers the Basic challenge with the name of the request's user.
using System;
using System.Net;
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
			AuthenticationManager.Register(new DefaultCredentialsClient());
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

	/// <summary>
	/// The Basic client of outgoing requests: named credentials as given; the default credentials
	/// as the user of the current request (Thread.CurrentPrincipal), without a password.
	/// </summary>
	public class DefaultCredentialsClient : IAuthenticationModule
	{
		public string AuthenticationType
		{
			get { return "Basic"; }
		}

		public bool CanPreAuthenticate
		{
			get { return false; }
		}

		public Authorization Authenticate(string challenge, WebRequest request, ICredentials credentials)
		{
			if (challenge == null || !challenge.TrimStart().StartsWith("Basic", StringComparison.OrdinalIgnoreCase) || credentials == null)
				return null;
			NetworkCredential credential = credentials.GetCredential(request.RequestUri, "Basic");
			string name = credential == null ? null : credential.UserName;
			string password = credential == null ? null : credential.Password;
			if (name == null || name.Length == 0)
			{
				IPrincipal user = Thread.CurrentPrincipal;
				if (user == null || user.Identity == null || !user.Identity.IsAuthenticated)
					return null;
				name = user.Identity.Name;
				password = string.Empty;
			}
			return new Authorization("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(name + ":" + password)));
		}

		public Authorization PreAuthenticate(WebRequest request, ICredentials credentials)
		{
			return null;
		}
	}
}
