// Part of the xsp4 stand-in: the request as HttpListener took it (Exchange, in the server's domain) and
// as ASP.NET reads it (WorkerRequest, in the site's domain). The response is kept whole and sent at the
// end of the request.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;

namespace WebServer
{
	[Serializable]
	public class RequestData
	{
		public string Verb, Path, Query, Version, RemoteAddress, LocalAddress;
		public int RemotePort, LocalPort;
		public string[] HeaderNames, HeaderValues;
		public byte[] Body;
	}

	public class Exchange : MarshalByRefObject
	{
		private readonly HttpListenerContext context;

		public Exchange(HttpListenerContext context)
		{
			this.context = context;
		}

		public RequestData Read()
		{
			HttpListenerRequest request = context.Request;
			RequestData data = new RequestData();
			data.Verb = request.HttpMethod;
			string raw = request.RawUrl;
			int q = raw.IndexOf('?');
			data.Path = q < 0 ? raw : raw.Substring(0, q);
			data.Query = q < 0 ? "" : raw.Substring(q + 1);
			data.Version = "HTTP/" + request.ProtocolVersion;
			data.RemoteAddress = request.RemoteEndPoint.Address.ToString();
			data.RemotePort = request.RemoteEndPoint.Port;
			data.LocalAddress = request.LocalEndPoint.Address.ToString();
			data.LocalPort = request.LocalEndPoint.Port;
			data.HeaderNames = request.Headers.AllKeys;
			data.HeaderValues = new string[data.HeaderNames.Length];
			for (int i = 0; i < data.HeaderNames.Length; i++)
				data.HeaderValues[i] = request.Headers[data.HeaderNames[i]];
			MemoryStream body = new MemoryStream();
			if (request.HasEntityBody)
				request.InputStream.CopyTo(body);
			data.Body = body.ToArray();
			return data;
		}

		public void Respond(int status, string description, string[] headers, byte[] body)
		{
			HttpListenerResponse response = context.Response;
			response.StatusCode = status;
			response.StatusDescription = description;
			for (int i = 0; i + 1 < headers.Length; i += 2)
			{
				string name = headers[i];
				if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(name, "Connection", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(name, "Keep-Alive", StringComparison.OrdinalIgnoreCase))
					continue;
				if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
					response.ContentType = headers[i + 1];
				else
					response.AppendHeader(name, headers[i + 1]);
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}

	public class WorkerRequest : HttpWorkerRequest
	{
		private readonly Exchange exchange;
		private readonly RequestData data;
		private int status = 200;
		private string description = "OK";
		private readonly ArrayList headers = new ArrayList();
		private readonly MemoryStream output = new MemoryStream();
		private bool ended;
		private string filePath, pathInfo = "", query;

		public WorkerRequest(Exchange exchange)
		{
			this.exchange = exchange;
			data = exchange.Read();
			// a folder is served by its default page, as xsp4 does
			if (data.Path.EndsWith("/") && File.Exists(MapPath(GetUriPath() + "Default.aspx")))
				data.Path += "Default.aspx";
			// a path that goes on past a file (Service.asmx/Method) hands the rest on as the path info, as IIS does
			filePath = GetUriPath();
			for (int slash = filePath.IndexOf('/', 1); slash > 0; slash = filePath.IndexOf('/', slash + 1))
				if (File.Exists(MapPath(filePath.Substring(0, slash))))
				{
					pathInfo = filePath.Substring(slash);
					filePath = filePath.Substring(0, slash);
					break;
				}
			// IIS hands a %uXXXX escape of the query (HttpUtility.UrlEncodeUnicode) on as its letter; Mono's decoding
			// turns one below U+0100 (í, á) into a lone byte that the request encoding loses, so it comes as the
			// letter's escapes in the request encoding
			query = data.Query;
			if (query.IndexOf("%u") >= 0)
			{
				Encoding encoding = ((GlobalizationSection)WebConfigurationManager.GetSection("system.web/globalization")).RequestEncoding;
				query = Regex.Replace(query, "%u([0-9a-fA-F]{4})", delegate(Match m)
					{ return HttpUtility.UrlEncode(((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString(), encoding); });
			}
		}

		public override string GetUriPath() { return HttpUtility.UrlDecode(data.Path); }
		public override string GetQueryString() { return query; }
		public override byte[] GetQueryStringRawBytes() { return Encoding.ASCII.GetBytes(query); }
		public override string GetRawUrl() { return data.Query.Length == 0 ? data.Path : data.Path + "?" + data.Query; }
		public override string GetHttpVerbName() { return data.Verb; }
		public override string GetHttpVersion() { return data.Version; }
		public override string GetRemoteAddress() { return data.RemoteAddress; }
		public override int GetRemotePort() { return data.RemotePort; }
		public override string GetLocalAddress() { return data.LocalAddress; }
		public override int GetLocalPort() { return data.LocalPort; }
		public override string GetServerName() { return data.LocalAddress; }
		public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
		public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
		public override string GetFilePath() { return filePath; }
		public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }
		public override string GetPathInfo() { return pathInfo; }

		// Paths are matched without regard to case where the exact one is missing, as IIS on Windows does (the code
		// lower-cases image URLs).
		public override string MapPath(string virtualPath)
		{
			string path = HttpRuntime.AppDomainAppPath;
			foreach (string name in virtualPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string next = Path.Combine(path, name);
				if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(path))
					foreach (string entry in Directory.GetFileSystemEntries(path))
						if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase))
							next = entry;
				path = next;
			}
			return virtualPath.EndsWith("/") ? path + Path.DirectorySeparatorChar : path;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
		}

		public override string GetUnknownRequestHeader(string name)
		{
			for (int i = 0; i < data.HeaderNames.Length; i++)
				if (string.Equals(data.HeaderNames[i], name, StringComparison.OrdinalIgnoreCase))
					return data.HeaderValues[i];
			return null;
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < data.HeaderNames.Length; i++)
				if (GetKnownRequestHeaderIndex(data.HeaderNames[i]) < 0)
					list.Add(new string[] { data.HeaderNames[i], data.HeaderValues[i] });
			return (string[][])list.ToArray(typeof(string[]));
		}

		public override byte[] GetPreloadedEntityBody() { return data.Body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

		public override void SendStatus(int statusCode, string statusDescription)
		{
			status = statusCode;
			description = statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			// Mono's HttpResponse leaves out the charset (web.config's responseEncoding) that ASP.NET adds to a text type
			if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase) && value.StartsWith("text/") && value.IndexOf("charset=") < 0
				&& HttpContext.Current != null && !string.IsNullOrEmpty(HttpContext.Current.Response.Charset))
				value += "; charset=" + HttpContext.Current.Response.Charset;
			headers.Add(name);
			headers.Add(value);
		}

		public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (FileStream file = File.OpenRead(filename))
			{
				byte[] buffer = new byte[length == -1 ? file.Length - offset : length];
				file.Seek(offset, SeekOrigin.Begin);
				output.Write(buffer, 0, file.Read(buffer, 0, buffer.Length));
			}
		}

		public override void SendResponseFromFile(IntPtr handle, long offset, long length)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Flushes send nothing; the whole response goes out at EndOfRequest, so output a page
		/// flushes early reaches the client only at the end, unlike under IIS.
		/// </summary>
		public override void FlushResponse(bool finalFlush) { }

		public override void EndOfRequest()
		{
			if (ended)
				return;
			ended = true;
			exchange.Respond(status, description, (string[])headers.ToArray(typeof(string)), output.ToArray());
		}
	}
}
