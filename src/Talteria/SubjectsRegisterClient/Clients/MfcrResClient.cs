/*
 * Requests an XML document for a company's registration number and copies selected elements into
 * its header and address. A request is tried up to three times; any exception, including an error
 * element in the response, fails that attempt, and after the third failure the last exception is
 * thrown wrapped. Values written during a failed attempt stay on the company.
 */
using System;
using System.Net;

using System.Xml;

using Talteria.SubjectsRegisterClient.Abstract;
using Talteria.SubjectsRegisterClient.Infos;

namespace Talteria.SubjectsRegisterClient.Clients
{
	public class MfcrResClient : AbstractClient
	{
		protected string m_ServerUrl;

		public MfcrResClient()
		{
		}

		protected override void InitializeClient()
		{
			base.InitializeClient();

			m_ServerUrl = this.GetConfigurationParameterAsString("ServerUrl");
		}

		protected override void ProcessClient(ref Company company)
		{
			string url = string.Format(m_ServerUrl, company.Header.RegistrationNumber);

			bool success = false;
			Exception throwedException = null;

			// Each attempt builds a new request with the default credentials and proxy; success is
			// reset to true at its start so only the current attempt decides the break.
			for (int i = 0; i < 3; i++)
			{
				success = true;

				WebRequest request = WebRequest.Create(url);
				request.PreAuthenticate = true;
				request.Credentials = CredentialCache.DefaultCredentials;
				request.Proxy = WebProxy.GetDefaultProxy();
				request.Timeout = m_RequestTimeout;

				WebResponse response = null;
				XmlReader reader = null;

				try
				{
					response = request.GetResponse();
					XmlTextReader textReader = new XmlTextReader(response.GetResponseStream());
					// A null resolver keeps the reader from fetching external resources, such as
					// DTDs, referenced by the response.
					textReader.XmlResolver = null;
					reader = textReader;

					while(reader.Read())
						this.ProcessXmlNode(reader, ref company);
				}
				catch (Exception e)
				{
					success = false;
					throwedException = e;
				}
				finally
				{
					if (response != null)
						response.Close();
					if (reader != null)
						reader.Close();
				}

				if (success)
					break;
			}

			if (!success)
				throw new Exception("Error in communication.", throwedException);
		}

		protected void ProcessXmlNode(XmlReader reader, ref Company company)
		{
			// MoveToContent skips whitespace, comments and processing instructions; anything other
			// than an element start, such as an end tag or text, is ignored.
			if (reader.MoveToContent() != XmlNodeType.Element)
				return;

			string nodeType = reader.Name;
			string nodeValue = reader.ReadString();

			// Throwing here fails the whole attempt, so the loop in ProcessClient requests again.
			if (nodeType == "D:E")
				throw new Exception("Response of 'MfcrResClient' contains error report.");

			if (nodeType == "D:OF" && this.CanBeSet(company.Header.Name, nodeValue))
				company.Header.Name = nodeValue;

			// The value must be in yyyy-MM-dd form, for example 2001-05-17.
			if (nodeType == "D:DV" && this.CanBeSet(company.Header.DateOfEstabilishment, nodeValue))
				company.Header.DateOfEstabilishment = NullableTypes.NullableDateTime.ParseExact(nodeValue, "yyyy-MM-dd", null);
			if (nodeType == "D:N" && this.CanBeSet(company.Address.City, nodeValue))
				company.Address.City = nodeValue;
			if (nodeType == "D:NCO" && this.CanBeSet(company.Address.District, nodeValue))
				company.Address.District = nodeValue;
			if (nodeType == "D:NU" && this.CanBeSet(company.Address.Street, nodeValue))
				company.Address.Street = nodeValue;
			if (nodeType == "D:PSC" && this.CanBeSet(company.Address.PostNumber, nodeValue))
				company.Address.PostNumber = nodeValue;

			// A container's text read stops on its first child start tag; handle that child here.
			if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				this.ProcessXmlNode(reader, ref company);
		}
	}
}
