namespace Talteria.CRM.Core.Licensing
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// RSA key format: base64 of the issuer's signature (SHA1, PKCS#1 v1.5, checked with the public key)
	/// followed by the text, encrypted block by block (PKCS#1 v1.5) for the version key and decrypted
	/// with its private key. Only decryption is done here: no key is made.
	/// </summary>
	public class CryptObject : ICryptObject
	{
		private string privateKey;
		private string publicKey;
		private bool signData;

		public CryptObject(string privateKeyXml, string publicKeyXml, bool sign)
		{
			this.privateKey = privateKeyXml;
			this.publicKey = publicKeyXml;
			this.signData = sign;
		}

		public string Decrypt(string rawData)
		{
			// Unsigned keys are decrypted from byte 0.
			byte[] data = Convert.FromBase64String(rawData);
			int start = 0;
			if (this.signData)
			{
				RSACryptoServiceProvider issuer = CreateRsa(this.publicKey);
				// The signature is one issuer modulus long and comes first, e.g. 128 bytes for a
				// 1024-bit key.
				start = issuer.KeySize / 8;
				if (data.Length < start)
					throw new CryptographicException("The licence key is shorter than its signature.");
				byte[] signature = new byte[start];
				byte[] signedData = new byte[data.Length - start];
				Array.Copy(data, 0, signature, 0, start);
				Array.Copy(data, start, signedData, 0, signedData.Length);
				if (!issuer.VerifyData(signedData, new SHA1CryptoServiceProvider(), signature))
					throw new CryptographicException("The licence key does not carry a valid signature.");
			}

			RSACryptoServiceProvider version = CreateRsa(this.privateKey);
			int blockSize = version.KeySize / 8;
			MemoryStream text = new MemoryStream();
			// Each ciphertext block is one modulus of the version key long. The last block takes
			// whatever bytes are left.
			for (int i = start; i < data.Length; i += blockSize)
			{
				byte[] block = new byte[Math.Min(blockSize, data.Length - i)];
				Array.Copy(data, i, block, 0, block.Length);
				// false selects PKCS#1 v1.5 padding instead of OAEP.
				byte[] plain = version.Decrypt(block, false);
				text.Write(plain, 0, plain.Length);
			}
			// The plain blocks are joined before decoding, so a UTF-8 character split across two
			// blocks still decodes.
			return Encoding.UTF8.GetString(text.ToArray());
		}

		private static RSACryptoServiceProvider CreateRsa(string keyXml)
		{
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			// Keeps the imported key from being stored in a machine key container.
			rsa.PersistKeyInCsp = false;
			rsa.FromXmlString(keyXml);
			return rsa;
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
			set {this.signData = value;}
		}

		public string PrivateKey
		{
			get {return this.privateKey;}
		}

		public string PublicKey
		{
			get {return this.publicKey;}
		}
	}
}
