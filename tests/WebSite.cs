using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The portal under the web server stand-in on a free loopback port, driven over HTTP as a browser would: GET, and
	// POST back of a page's form with its view state, signed in by HTTP Basic (stubs/SignIn).
	public class WebSite : IDisposable
	{
		public readonly string Root;
		private readonly Process server;
		private readonly string copy;

		// The folder the site is served from (the test host's copy of web/).
		public string Folder
		{
			get { return copy; }
		}
		private readonly CookieContainer cookies = new CookieContainer();

		// licensed: the test host of tests/host.sh (a copy of web/ with the tests' licence module);
		// otherwise web/ itself as scripts/start.sh serves it.
		public WebSite(bool licensed)
		{
			string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Root = "http://127.0.0.1:" + port;
			copy = licensed ? Path.Combine(Path.GetTempPath(), "crm-site-" + port) : null;
			ProcessStartInfo info = licensed
				? new ProcessStartInfo("bash", "tests/host.sh " + port + " " + copy)
				: new ProcessStartInfo("mono", Path.Combine(repo, "stubs/WebServer/bin/WebServer.exe") + " --address 127.0.0.1 --port " + port + " --root " + Path.Combine(repo, "web"));
			info.WorkingDirectory = licensed ? repo : Path.Combine(repo, "web");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			server = Process.Start(info);
			server.OutputDataReceived += delegate { };
			server.ErrorDataReceived += delegate { };
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			for (int i = 0; i < 300 && !server.HasExited; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) return; }
				catch (SocketException) { System.Threading.Thread.Sleep(200); }
			}
			throw new Exception("the web server did not start on port " + port);
		}

		public void Dispose()
		{
			if (!server.HasExited)
				server.Kill();
			server.WaitForExit();
			if (copy != null && Directory.Exists(copy))
				Directory.Delete(copy, true);
		}

		public class Page
		{
			public int Status;
			public string Body;
			public Uri Url;
			public string ContentType;
		}

		// GET, following redirects, signed in as user (null: no credentials).
		public Page Get(string path, string user)
		{
			return Send(new Uri(new Uri(Root), path), user, null, null);
		}

		// POSTs the page's form back with its hidden fields (view state) and the given name/value pairs (these win
		// over hidden fields of the same name). A name "@field" uploads a file: its value is "filename:content",
		// and the form goes as multipart/form-data.
		public Page Post(Page page, string user, params string[] nameValues)
		{
			StringBuilder form = new StringBuilder();
			string boundary = Array.Exists(nameValues, delegate(string n) { return n.StartsWith("@"); }) ? "----crm" + Guid.NewGuid().ToString("N") : null;
			foreach (Match input in Regex.Matches(page.Body, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
				if (Array.IndexOf(nameValues, Attribute(input.Value, "name")) % 2 != 0)
					Add(form, boundary, Attribute(input.Value, "name"), WebUtility.HtmlDecode(Attribute(input.Value, "value")));
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				Add(form, boundary, nameValues[i], nameValues[i + 1]);
			if (boundary != null)
				form.Append("--").Append(boundary).Append("--\r\n");
			string action = WebUtility.HtmlDecode(Attribute(Regex.Match(page.Body, "<form[^>]*>", RegexOptions.IgnoreCase).Value, "action"));
			return Send(new Uri(page.Url, action), user, form.ToString(), boundary == null ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + boundary);
		}

		// The User-Agent header sent (null: none); the portal shows IE-only parts (HTML editor, IFrame) to IE 6+.
		public string UserAgent;

		// When set, a redirect is answered as it is (its Location in the page's Url), not followed.
		public bool StopAtRedirect;

		private Page Send(Uri url, string user, string form, string contentType)
		{
			for (int hop = 0; ; hop++)
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.AllowAutoRedirect = false;
				// the first page of a fresh site compiles the site's markup folders, which can take longer than the default 100 s
				request.Timeout = 300000;
				request.CookieContainer = cookies;
				request.UserAgent = UserAgent;
				if (user != null)
					request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":x"));
				if (form != null)
				{
					byte[] data = Encoding.UTF8.GetBytes(form);
					request.Method = "POST";
					request.ContentType = contentType;
					using (Stream stream = request.GetRequestStream())
						stream.Write(data, 0, data.Length);
				}
				HttpWebResponse response;
				try { response = (HttpWebResponse)request.GetResponse(); }
				catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
				using (response)
				{
					Page page = new Page();
					page.Status = (int)response.StatusCode;
					page.Url = url;
					page.ContentType = response.ContentType;
					using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
						page.Body = reader.ReadToEnd();
					string location = response.Headers["Location"];
					if (page.Status < 300 || page.Status >= 400 || location == null || hop == 5)
						return page;
					url = new Uri(url, location);
					if (StopAtRedirect)
					{
						page.Url = url;
						return page;
					}
					form = null;
				}
			}
		}

		private static string Attribute(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : "";
		}

		private static void Add(StringBuilder form, string boundary, string name, string value)
		{
			if (boundary != null)
			{
				form.Append("--").Append(boundary).Append("\r\nContent-Disposition: form-data; name=\"").Append(name.TrimStart('@')).Append('"');
				if (name.StartsWith("@"))
				{
					int colon = value.IndexOf(':');
					form.Append("; filename=\"").Append(value.Substring(0, colon)).Append("\"\r\nContent-Type: application/octet-stream");
					value = value.Substring(colon + 1);
				}
				form.Append("\r\n\r\n").Append(value).Append("\r\n");
				return;
			}
			if (form.Length > 0)
				form.Append('&');
			form.Append(WebUtility.UrlEncode(name)).Append('=').Append(WebUtility.UrlEncode(value));
		}
	}

	// Both sites start once for all web tests: the plain one and the test host behind the licence.
	public class WebSites : IDisposable
	{
		public readonly WebSite Plain = new WebSite(false);
		public readonly WebSite Licensed = new WebSite(true);

		public void Dispose()
		{
			Plain.Dispose();
			Licensed.Dispose();
		}
	}

	[CollectionDefinition("web")]
	public class WebCollection : ICollectionFixture<WebSites>
	{
	}
}
