namespace Core.Licensing
{
	/// <summary>
	/// Provides a common interface for CryptObject implementations
	/// </summary>
	public interface ICryptObject
	{
		#region  ENCRYPTION METHODS

		/// <summary>
		/// Encrypt
		/// </summary>
		string Encrypt(string rawData);

		/// <summary>
		/// Same algorithm as used in Encrypt function.
		/// </summary>
		string Decrypt(string rawData);

		/// <summary>
		/// Compress</summary>
		/// <param name="rawData">Uncompressed string</param>
		/// <returns>Compressed string</returns>
		string Compress(string rawData);

		/// <summary>
		/// Decompress
		/// </summary>
		/// <param name="rawData">Compressed string</param>
		/// <returns>Uncompressed string</returns>
		string Decompress(string rawData);

		/// <summary>
		/// Set this to true to return a string in rawData with the encrypted RSA signature from the private key.<br/>
		/// When Decrypting the signature is used to validate the integrity of the file.
		/// </summary>
		bool SignData { set; }

		/// <summary>
		/// Return the Private Key in string format
		/// </summary>
		string PrivateKey { get; }

		/// <summary>
		/// Return the Public Key in string format
		/// </summary>
		string PublicKey { get; }


		#endregion
	}
}
