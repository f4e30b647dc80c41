/*
 * Holds the three parts of a firm-relation value and turns them into XML and back with
 * XmlSerializer; ReportDefinitionFirmRelationControl stores ToXml's text as its value and refills
 * its boxes from FromXml.
 */
using System.IO;
using System.Xml.Serialization;

namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Value of the firm-relation user field: the related firm, the kind of relation and a note,
	/// stored as XML.
	/// </summary>
	public class FirmRelationControlData
	{
		public string TripleWebServiceLookupFirms = string.Empty;
		public string TripleDDList = string.Empty;
		public string TripleNote = string.Empty;

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to build the object when
		/// reading.
		/// </summary>
		public FirmRelationControlData()
		{
		}

		public FirmRelationControlData(string firm, string relation, string note)
		{
			TripleWebServiceLookupFirms = firm;
			TripleDDList = relation;
			TripleNote = note;
		}

		/// <summary>
		/// Malformed XML makes Deserialize throw InvalidOperationException; the control never
		/// passes an empty string here.
		/// </summary>
		public static FirmRelationControlData FromXml(string xml)
		{
			XmlSerializer ser = new XmlSerializer(typeof(FirmRelationControlData));
			using (StringReader reader = new StringReader(xml))
				return (FirmRelationControlData)ser.Deserialize(reader);
		}

		public string ToXml()
		{
			XmlSerializer ser = new XmlSerializer(typeof(FirmRelationControlData));
			using (StringWriter writer = new StringWriter())
			{
				ser.Serialize(writer, this);
				return writer.ToString();
			}
		}
	}
}
