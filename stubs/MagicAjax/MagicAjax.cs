// Stand-in for the MagicAjax.NET library, written from its callers (the chat pages). A page whose markup holds an
// AjaxPanel posts its form back by XMLHttpRequest (the field __MAGICAJAXCALL=1) instead of reloading: on its
// submit and on the timer that AjaxCallHelper.SetAjaxCallTimerInterval sets. The page then runs as a normal
// postback; the module (registered in web.config: <add name="MagicAjax" type="MagicAjax.MagicAjaxModule, MagicAjax" />)
// answers, in place of the page, the JavaScript that puts each panel's new HTML and the new view state into the
// page and runs the lines given to AjaxCallHelper.WriteLine. Outside a callback those lines run when the page loads.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace MagicAjax
{
	public class AjaxCallHelper
	{
		internal const string CallField = "__MAGICAJAXCALL";

		// true while the request is a callback of an AjaxPanel page
		public static bool IsAjaxCall
		{
			get { return HttpContext.Current != null && HttpContext.Current.Request.Form[CallField] == "1"; }
		}

		// the page calls back every milliseconds (0: no timer)
		public static void SetAjaxCallTimerInterval(int milliseconds)
		{
			HttpContext.Current.Items["MagicAjax.Timer"] = milliseconds;
		}

		// a line of JavaScript run in the page when the answer arrives
		public static void WriteLine(string script)
		{
			Lines(HttpContext.Current).Add(script);
		}

		internal static ArrayList Lines(HttpContext context)
		{
			ArrayList lines = (ArrayList)context.Items["MagicAjax.Lines"];
			if (lines == null)
				context.Items["MagicAjax.Lines"] = lines = new ArrayList();
			return lines;
		}
	}

	public class MagicAjaxModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.PreRequestHandlerExecute += new EventHandler(OnPreRequestHandlerExecute);
			application.PostRequestHandlerExecute += new EventHandler(OnPostRequestHandlerExecute);
		}

		public void Dispose()
		{
		}

		private void OnPreRequestHandlerExecute(object sender, EventArgs e)
		{
			HttpContext context = ((HttpApplication)sender).Context;
			if (AjaxCallHelper.IsAjaxCall)
				context.Response.Filter = new CallbackFilter(context.Response.Filter, context);
		}

		private void OnPostRequestHandlerExecute(object sender, EventArgs e)
		{
			if (AjaxCallHelper.IsAjaxCall)
				((HttpApplication)sender).Context.Response.ContentType = "text/javascript";
		}
	}

	// Takes the page as rendered and writes the callback's JavaScript in its place.
	internal class CallbackFilter : MemoryStream
	{
		private readonly Stream inner;
		private readonly HttpContext context;

		public CallbackFilter(Stream inner, HttpContext context)
		{
			this.inner = inner;
			this.context = context;
		}

		public override void Close()
		{
			string page = context.Response.ContentEncoding.GetString(ToArray());
			StringBuilder script = new StringBuilder();
			ArrayList panels = (ArrayList)context.Items["MagicAjax.Panels"];
			if (panels != null)
				foreach (string[] panel in panels)
					script.AppendFormat("MagicAjax_SetHtml({0},{1});\n", Quote(panel[0]), Quote(panel[1]));
			foreach (Match field in Regex.Matches(page, "<input[^>]*name=\"(__VIEWSTATE|__VIEWSTATEGENERATOR|__EVENTVALIDATION)\"[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase))
				script.AppendFormat("MagicAjax_SetField({0},{1});\n", Quote(field.Groups[1].Value), Quote(HttpUtility.HtmlDecode(field.Groups[2].Value)));
			foreach (string line in AjaxCallHelper.Lines(context))
				script.Append(line).Append('\n');
			byte[] data = context.Response.ContentEncoding.GetBytes(script.ToString());
			inner.Write(data, 0, data.Length);
			inner.Close();
			base.Close();
		}

		internal static string Quote(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/") + "\"";
		}
	}
}

namespace MagicAjax.UI.Controls
{
	// A panel whose content the page's callbacks refresh.
	public class AjaxPanel : System.Web.UI.WebControls.Panel
	{
		private const string Library = @"
function MagicAjax_Call() {
	var f = document.forms[0], d = ['__MAGICAJAXCALL=1'];
	for (var i = 0; i < f.elements.length; i++) {
		var e = f.elements[i];
		if (!e.name || e.disabled || ((e.type == 'checkbox' || e.type == 'radio') && !e.checked) || e.type == 'submit' || e.type == 'button' || e.type == 'image') continue;
		d.push(encodeURIComponent(e.name) + '=' + encodeURIComponent(e.value));
	}
	var x = window.XMLHttpRequest ? new XMLHttpRequest() : new ActiveXObject('Microsoft.XMLHTTP');
	x.open('POST', f.action, true);
	x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
	x.onreadystatechange = function() { if (x.readyState == 4 && x.status == 200) eval(x.responseText); };
	x.send(d.join('&'));
}
function MagicAjax_SetHtml(id, html) { var e = document.getElementById(id); if (e) e.innerHTML = html; }
function MagicAjax_SetField(name, value) { var e = document.forms[0].elements[name]; if (e) e.value = value; }
";

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ClientScriptManager scripts = Page.ClientScript;
			scripts.RegisterClientScriptBlock(typeof(AjaxPanel), "MagicAjax", Library, true);
			if (scripts.IsStartupScriptRegistered(typeof(AjaxPanel), "MagicAjaxStart") || AjaxCallHelper.IsAjaxCall)
				return;
			StringBuilder start = new StringBuilder("document.forms[0].onsubmit = function() { MagicAjax_Call(); return false; };\n");
			object timer = Context.Items["MagicAjax.Timer"];
			if (timer != null && (int)timer > 0)
				start.AppendFormat("setInterval(MagicAjax_Call, {0});\n", timer);
			foreach (string line in AjaxCallHelper.Lines(Context))
				start.Append(line).Append('\n');
			scripts.RegisterStartupScript(typeof(AjaxPanel), "MagicAjaxStart", start.ToString(), true);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			StringWriter content = new StringWriter();
			RenderChildren(new HtmlTextWriter(content));
			if (AjaxCallHelper.IsAjaxCall)
			{
				ArrayList panels = (ArrayList)Context.Items["MagicAjax.Panels"];
				if (panels == null)
					Context.Items["MagicAjax.Panels"] = panels = new ArrayList();
				panels.Add(new string[] { ClientID, content.ToString() });
			}
			writer.Write("<div id=\"" + ClientID + "\">" + content + "</div>");
		}
	}
}
