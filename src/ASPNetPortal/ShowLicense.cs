/*
 * Page that writes the portal's license details to the response, one value per line: customer,
 * expiry date, group, issuer and product ID, then each allowed subsystem with its named-user
 * count. OnInit attaches Page_Load to the Load event before calling the base OnInit.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Resources;
using Core;
using Talteria.CRM.Core.Licensing;

namespace ASPNetPortal
{
	public class ShowLicense : Portal
	{
		/// <summary>
		/// Adds an HTML line break after each value, so a null value prints as an empty line.
		/// </summary>
		void WriteLine(object s) => Response.Write(s + "<br />");
		void Page_Load(object sender, EventArgs e)
		{
			PortalBase p = portalBase;
			License l = p.License;
			WriteLine(l.Customer);
			WriteLine(l.ExpireDate);
			WriteLine(l.GroupName);
			WriteLine(l.IssuedBy);
			WriteLine(l.OSProductID);
			var slist= l.AllowedSubSystems;
			foreach (var s in slist) WriteLine(s.Name + " " + s.NamedUsers);
		}
		protected override void OnInit(EventArgs e) 
		{
			InitializeComponent();
			base.OnInit( e );
		}
		private void InitializeComponent() 
		{
			this.Load+=new EventHandler(this.Page_Load);
		}
	}
}
