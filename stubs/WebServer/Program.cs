// Stand-in for xsp4, Mono's small ASP.NET web server: Debian's mono-xsp4 4.2 does not start under
// Mono 6.8 (its TLS types are gone from Mono.Security). It serves an ASP.NET site folder over HTTP on
// one address and port through HttpListener and the framework's own hosting (ApplicationHost,
// HttpRuntime): usage WebServer.exe --address 127.0.0.1 --port 8080 --root DIR. When the site's
// application domain ends (web.config or bin changed) it starts the site anew.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebServer
{
	public class Program
	{
		static int Main(string[] args)
		{
			string address = "127.0.0.1", root = ".";
			int port = 8080;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--address") address = args[++i];
				else if (args[i] == "--port") port = int.Parse(args[++i]);
				else if (args[i] == "--root") root = args[++i];
			}
			root = Path.GetFullPath(root);
			// the host class is loaded in the site's domain, from the site's bin folder
			Directory.CreateDirectory(Path.Combine(root, "bin"));
			File.Copy(Assembly.GetExecutingAssembly().Location, Path.Combine(root, "bin", "WebServer.exe"), true);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://{0}:{1}/", address, port));
			listener.Start();
			Console.WriteLine("Listening on http://{0}:{1}/ for {2}", address, port, root);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				if (host == null)
					host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
				// each request on a thread of its own, as xsp4 and IIS serve them (a page may fetch
				// another page of the site while it runs)
				ThreadPool.QueueUserWorkItem(new WaitCallback(Serve), new object[] { host, context });
			}
		}

		static volatile Host host;

		static void Serve(object state)
		{
			Host current = (Host)((object[])state)[0];
			HttpListenerContext context = (HttpListenerContext)((object[])state)[1];
			try
			{
				current.Process(new Exchange(context));
			}
			catch (AppDomainUnloadedException)
			{
				host = null;
				context.Response.StatusCode = 503;
				context.Response.Close();
			}
			catch (HttpException)
			{
				// a path that ASP.NET refuses (e.g. a quote in it): a bad request, as xsp4 answers it
				context.Response.StatusCode = 400;
				context.Response.Close();
			}
		}
	}

	// Lives in the site's application domain and runs each request through HttpRuntime.
	public class Host : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Process(Exchange exchange)
		{
			HttpRuntime.ProcessRequest(new WorkerRequest(exchange));
		}
	}
}
