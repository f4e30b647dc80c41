/*
 * Fetches a page for a company's registration number and takes the tax number from the text
 * between "&dic=" and the next double quote, prefixing it with "CZ". Failures throw out of
 * ProcessClient and are logged by Process in the base class; there is no retry.
 */
using System;
using System.IO;
using System.Net;

using Talteria.SubjectsRegisterClient.Abstract;
using Talteria.SubjectsRegisterClient.Infos;

namespace Talteria.SubjectsRegisterClient.Clients
{
	public class MfcrListClient : AbstractClient
	{
		protected string m_ServerUrl;

		public MfcrListClient()
		{
		}

		protected override void InitializeClient()
		{
			base.InitializeClient();

			m_ServerUrl = this.GetConfigurationParameterAsString("ServerUrl");
		}

		protected override void ProcessClient(ref Company company)
		{
			// ServerUrl is a format string whose {0} receives the registration number.
			string url = string.Format(m_ServerUrl, company.Header.RegistrationNumber);

			WebRequest request = WebRequest.Create(url);
			request.Timeout = m_RequestTimeout;

			WebResponse response = null;
			StreamReader reader = null;

			try
			{
				response = request.GetResponse();
				reader = new StreamReader(response.GetResponseStream());

				this.ProcessResponseStream(reader, ref company);
			}
			finally
			{
				if (response != null)
					response.Close();
				if (reader != null)
					reader.Close();
			}
		}

		protected void ProcessResponseStream(StreamReader reader, ref Company company)
		{
			string buffer = reader.ReadToEnd();

			int indexOfDic = buffer.IndexOf("&dic=");
			int indexOfQuote = buffer.IndexOf("\"", indexOfDic+5);

			if (indexOfDic < 1 || indexOfQuote < 1 || indexOfQuote < indexOfDic)
				throw new Exception("Response of 'MfcrListClient' does not contain required data. Got '"+buffer+"' with no '&dic=' to \"");

			// For a body containing &dic=12345678" the result is CZ12345678; it is stored only if
			// CanBeSet allows it.
			string taxNumber = string.Format("{0}{1}", "CZ", buffer.Substring(indexOfDic+5, indexOfQuote-indexOfDic-5));

			if (this.CanBeSet(company.Header.TaxNumber, taxNumber))
				company.Header.TaxNumber = taxNumber;
		}
	}
}
