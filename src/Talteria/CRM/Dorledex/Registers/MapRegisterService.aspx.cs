using System;
using System.IO;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using Talteria.CRM.Registers.Interfaces;
using Talteria.CRM.Registers.Lookup;

namespace Talteria.CRM.Dorledex.Registers
{
	/// <summary>
	/// Target of the "show on map" links (ShowOnMap): reads the address (Value = XML of
	/// MapRegisterQuery) and sends the browser to the map of the country's map register; tells the
	/// user when no map register is stored.
	/// </summary>
	public class MapRegisterService : ASPNetPortal.Portal
	{
		protected Label LabelMessage;

		private void Page_Load(object sender, EventArgs e)
		{
			XmlSerializer ser = new XmlSerializer(typeof(MapRegisterQuery));
			MapRegisterQuery query;
			using (StringReader reader = new StringReader(Request.QueryString["Value"]))
				query = (MapRegisterQuery)ser.Deserialize(reader);

			MapRegisterInfo info = null;
			if (Service.Instance != null)
				info = ((MapRegisterCollection)Service.Instance[RegisterType.Map])[query.CountryISO3 + ""];

			if (info == null)
				LabelMessage.Text = _["REGISTERS_NoMapRegister"];
			else
				Response.Redirect(info.Register.GetMapUrl(query.Street, query.City, query.CountryName, query.CountryISO3));
		}

		protected override void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			base.OnInit(e);
		}
	}
}
