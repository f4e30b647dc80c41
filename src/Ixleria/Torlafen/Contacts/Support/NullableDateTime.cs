using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ixleria.Torlafen.Contacts.Support
{
	/// <summary>
	/// Date and time that may be missing (a database NULL).
	/// </summary>
	[Serializable]
	public class NullableDateTime : NullableValue, IXmlSerializable
	{
		/// <summary>
		/// No date
		/// </summary>
		public static readonly NullableDateTime Null = new NullableDateTime((string)null);

		public NullableDateTime(DateTime value) : base(value) { }

		/// <summary>
		/// No date, for the XML serializer of the web services (an element with the date as its text,
		/// empty for none)
		/// </summary>
		public NullableDateTime() : base(null) { }

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			string text = reader.ReadElementString();
			value = text.Length == 0 ? null : (object)XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			if (!IsNull)
				writer.WriteString(XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		/// <summary>
		/// Parses the text as a date in the current culture; null or empty text gives no date
		/// </summary>
		public NullableDateTime(string value) : base(value == null || value.Length == 0 ? null : (object)DateTime.Parse(value)) { }

		/// <summary>
		/// The date; throws when there is none
		/// </summary>
		public DateTime GetDateTime
		{
			get { return (DateTime)value; }
		}

		/// <summary>
		/// The date; throws when there is none
		/// </summary>
		public DateTime _DateTime
		{
			get { return (DateTime)value; }
		}

		/// <summary>
		/// The date as short date text of the current culture; empty when there is none
		/// </summary>
		public string ToDateString()
		{
			return IsNull ? string.Empty : GetDateTime.ToShortDateString();
		}

		public static explicit operator DateTime(NullableDateTime x)
		{
			return x.GetDateTime;
		}

		public static explicit operator NullableDateTime(string value)
		{
			return new NullableDateTime(value);
		}
	}
}
