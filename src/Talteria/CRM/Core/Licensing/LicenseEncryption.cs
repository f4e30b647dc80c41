/*
 * Declares two cipher provider choices and a string-in, string-out contract for encryption,
 * compression, a write-only signing flag and key access.
 */
namespace Talteria.CRM.Core.Licensing
{
	public enum CypherProvider
	{
		CryptObject,
		CryptObjectSimple
	}


	public interface ICryptObject
	{
		string Encrypt(string rawData);
		string Decrypt(string rawData);
		string Compress(string rawData);
		string Decompress(string rawData);

		bool SignData { set; }

		string PrivateKey { get; }
		string PublicKey { get; }
	}
}
