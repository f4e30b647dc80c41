/*
 * Exposes one RSA key as a static XML string, and the class keeps no other state.
 */
using System.Web;
using System.Web.SessionState;

namespace Core
{
	/// <summary>
	/// RSA key in XML format.
	/// </summary>
	public class VersionPrivateKey
	{
		public VersionPrivateKey()
		{
		}

		/// <summary>
		/// Besides Modulus and Exponent, the XML holds the private parameters P, Q, DP, DQ,
		/// InverseQ and D.
		/// </summary>
		public static string Key = 
			"<RSAKeyValue>" +
			"<Modulus>" +
			"MODULUS_PLACEHOLDER" +
			"</Modulus>" +
			"<Exponent>EXPONENT_PLACEHOLDER</Exponent>" +
			"<P>P_PLACEHOLDER</P>" +
			"<Q>Q_PLACEHOLDER</Q>" +
			"<DP>DP_PLACEHOLDER</DP>" +
			"<DQ>DQ_PLACEHOLDER</DQ>" +
			"<InverseQ>INVERSEQ_PLACEHOLDER</InverseQ>" +
			"<D>" +
			"D_PLACEHOLDER" + 
			"</D>" +
			"</RSAKeyValue>";
  }
}
