/*
 * Carries the status and the Company built by GetCompanyInfo through read-only properties;
 * PartialInfosReceived or NoInfosReceived means at least one client's Process returned false.
 */
using Talteria.SubjectsRegisterClient.Infos;

namespace Talteria.SubjectsRegisterClient
{
	public class RegisterClientResult
	{
		public enum Status
		{
			AllInfosReceived		= 0,
			PartialInfosReceived	= 1,
			NoInfosReceived			= 2
		}

		protected Status m_InfoStatus;
		protected Company m_CompanyInfo;

		internal RegisterClientResult(Talteria.SubjectsRegisterClient.RegisterClientResult.Status infoStatus, Talteria.SubjectsRegisterClient.Infos.Company companyInfo)
		{
			m_InfoStatus = infoStatus;
			m_CompanyInfo = companyInfo;
		}

		public Status InfoStatus
		{
			get { return m_InfoStatus; }
		}

		public Company CompanyInfo
		{
			get { return m_CompanyInfo; }
		}
	}
}
