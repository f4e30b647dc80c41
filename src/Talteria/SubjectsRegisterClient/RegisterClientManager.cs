/*
 * Lazily builds one shared manager whose constructor registers and initializes both clients with
 * overwriting off. GetCompanyInfo starts a fresh Company holding only the registration number,
 * passes it through each client in order and turns the number of successful clients into a status.
 */
using System.Collections;

using Talteria.SubjectsRegisterClient.Abstract;
using Talteria.SubjectsRegisterClient.Clients;
using Talteria.SubjectsRegisterClient.Infos;

namespace Talteria.SubjectsRegisterClient
{
	public class RegisterClientManager
	{
		private static RegisterClientManager m_Instance;

		protected AbstractClient[] m_Clients;

		protected RegisterClientManager()
		{
			this.RegisterClients();
			// If a client's configuration is invalid, Initialize throws out of this constructor,
			// m_Instance stays null, and the next Instance call tries again.
			this.InitializeClients();
		}

		protected void RegisterClients()
		{
			ArrayList clients = new ArrayList();
			// The subject data, then the tax number (the installer sets up both clients); results
			// depend on the count of clients here.
			clients.Add(new MfcrResClient());
			clients.Add(new MfcrListClient());

			m_Clients = (AbstractClient[])clients.ToArray(typeof(AbstractClient));
		}

		protected void InitializeClients()
		{
			foreach (AbstractClient client in m_Clients)
				client.Initialize(false);
		}

		public static RegisterClientManager Instance
		{
			get
			{
				if (m_Instance == null)
					m_Instance = new RegisterClientManager();

				return m_Instance;
			}
		}

		public RegisterClientResult GetCompanyInfo(string registrationNumber)
		{
			Company companyInfo = this.CreateCompanyInfo(registrationNumber);

			int receivedInfos = 0;
			foreach (AbstractClient client in m_Clients)
				if (client.Process(ref companyInfo))
					receivedInfos++;

			// With two clients, two successes give AllInfosReceived, one gives
			// PartialInfosReceived and none gives NoInfosReceived.
			RegisterClientResult.Status processingStatus = receivedInfos == m_Clients.Length ? RegisterClientResult.Status.AllInfosReceived : (receivedInfos != 0 ? RegisterClientResult.Status.PartialInfosReceived : RegisterClientResult.Status.NoInfosReceived);
			return new RegisterClientResult(processingStatus, companyInfo);
		}

		protected Company CreateCompanyInfo(string registrationNumber)
		{
			Company info = new Company();
			info.Header.RegistrationNumber = registrationNumber;

			return info;
		}
	}
}
