using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CallCentrum.CTICaller
{
	/// <summary>
	/// Dial link beside a phone number: a callto: link that the user's CTI client takes over. It is
	/// rendered only for a number and only while the signed-in user's CTI client is running
	/// (CTIStatus).
	/// </summary>
	public class CTICall : WebControl
	{
		public CTICall() : base(HtmlTextWriterTag.A)
		{
		}

		public string PhoneNumber
		{
			get { return (string)ViewState["PhoneNumber"]; }
			set { ViewState["PhoneNumber"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			string number = PhoneNumber == null ? "" : PhoneNumber.Replace(" ", "");
			if (number.Length == 0 || !CTIStatus.IsEnabled(ASPNetPortal.PortalSecurity.UserId))
				return;
			base.Render(writer);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Href, "callto:" + PhoneNumber.Replace(" ", ""));
			writer.AddAttribute(HtmlTextWriterAttribute.Title, ASPNetPortal._.__["CTI_Call"] + " " + PhoneNumber);
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.WriteEncodedText(ASPNetPortal._.__["CTI_Call"]);
		}
	}
}
