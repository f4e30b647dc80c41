namespace Talteria.CRM.Core.Licensing
{
	using System;

	/// <summary>
	/// The simple key format, tried first by License.Decrypt. Its layout is known nowhere in the
	/// program, so no key is recognised as simple and every one goes on to CryptObject.
	/// </summary>
	public class CryptObjectSimple : ICryptObject
	{
		public class NotCryptObjectSimpleExeption : ApplicationException
		{
			public NotCryptObjectSimpleExeption(string message) : base(message)
			{}
		}

		public string Decrypt(string rawData)
		{
			throw new NotCryptObjectSimpleExeption("The key is not in the simple format.");
		}

		public string Encrypt(string rawData)
		{
			throw new NotSupportedException("Licence keys are not made here.");
		}

		public string Compress(string rawData)
		{
			throw new NotSupportedException();
		}

		public string Decompress(string rawData)
		{
			throw new NotSupportedException();
		}

		public bool SignData
		{
			set {}
		}

		public string PrivateKey
		{
			get {return null;}
		}

		public string PublicKey
		{
			get {return null;}
		}
	}
}
