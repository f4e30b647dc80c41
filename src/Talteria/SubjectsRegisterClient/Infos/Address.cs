/*
 * Holds a company's city, district, street and post number as plain strings. The internal
 * constructor leaves all four null, which CanBeSet treats as not yet set, so any client may fill
 * them.
 */
using Talteria.SubjectsRegisterClient.Abstract;

namespace Talteria.SubjectsRegisterClient.Infos
{
	public class Address : AbstractInfo
	{
		protected string m_City;
		protected string m_District;
		protected string m_Street;
		protected string m_PostNumber;

		internal Address()
		{
		}

		public string City
		{
			get	{ return m_City; }
			set	{ m_City = value; }
		}

		public string District
		{
			get	{ return m_District; }
			set	{ m_District = value; }
		}

		public string Street
		{
			get	{ return m_Street; }
			set	{ m_Street = value; }
		}

		public string PostNumber
		{
			get	{ return m_PostNumber; }
			set	{ m_PostNumber = value; }
		}
	}
}
