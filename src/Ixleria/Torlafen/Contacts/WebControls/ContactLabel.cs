using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Contacts.PublicEntities;

namespace Ixleria.Torlafen.Contacts.WebControls
{
	/// <summary>
	/// Label of a contact: its Text (a caption) followed by the name of ContactToShow, which links to
	/// the firm or person detail.
	/// </summary>
	public class ContactLabel : Label
	{
		private IBasicContactWithName contactToShow;

		/// <summary>
		/// The contact of this request (not kept in the view state: set it on every request).
		/// </summary>
		public IBasicContactWithName ContactToShow
		{
			get { return contactToShow; }
			set { contactToShow = value; }
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (Text != null && Text.Length > 0)
				writer.WriteEncodedText(Text + " ");
			IBasicContactWithName contact = ContactToShow;
			if (contact == null)
				return;
			string page = contact is IBasicPerson ? "ShowPersonDetail.aspx" : "ShowFirmDetail.aspx";
			writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl("~/DesktopModules/Contacts/" + page + "?Id_Contact=" + contact.Id_Contact));
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.WriteEncodedText(contact.Name);
			writer.RenderEndTag();
		}
	}
}
