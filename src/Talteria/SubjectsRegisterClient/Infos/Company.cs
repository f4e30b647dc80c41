/*
 * Pairs one Header and one Address, both created in the constructor and exposed read-only, so
 * clients can write fields without null checks.
 */
using Talteria.SubjectsRegisterClient.Abstract;

namespace Talteria.SubjectsRegisterClient.Infos
{
	public class Company : AbstractInfo
	{
		protected Header m_Header;
		protected Address m_Address;

		internal Company()
		{
			m_Header = new Header();
			m_Address = new Address();
		}

		public Header Header
		{
			get { return m_Header; }
		}

		public Address Address
		{
			get { return m_Address; }
		}
	}
}
