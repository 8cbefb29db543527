using System;
using System.Security.Cryptography;

namespace Prisanor.RENNENEX.Platform.Security
{
	/// <summary>
	/// What the licence key (Account.ActivationCode) allows. The key is read as the database
	/// manager's activation wizard reads it (frmActivationWizard.TestActivationCode): Base64 of 24
	/// bytes, decrypted to 23, with the marker byte, the XOR checksum, the product and the edition.
	/// A key that fails any of these, or can't be read at all, allows nothing.
	/// </summary>
	public class ProgramOptions
	{
		private bool m_keyValid = false;
		private byte m_edition = 0;

		/// <summary>
		/// ProgramID is the number the caller gives for itself; the key is not checked against it.
		/// </summary>
		public ProgramOptions(string activationCode, int programID)
		{
			if (activationCode == null || activationCode == "")
				return;

			byte[] keyBytes;
			try
			{
				keyBytes = Decrypt(Convert.FromBase64String(activationCode.Replace("-", "")));
			}
			catch (FormatException)
			{
				return;
			}
			catch (CryptographicException)
			{
				return;
			}
			if (keyBytes == null || keyBytes.Length != 23)
				return;

			byte check = 0;
			for (int i = 0; i < 22; i++)
				check ^= keyBytes[i];

			m_edition = keyBytes[13];
			m_keyValid = keyBytes[19] == 66
				&& keyBytes[22] == check
				&& keyBytes[6] == 'S'
				&& (m_edition == 'S' || m_edition == 'N' || m_edition == 'E');
		}

		/// <summary>
		/// True for a valid key of an edition with the web: Standard ('S') or Enterprise ('E'),
		/// not Standard without web ('N').
		/// </summary>
		public bool WebEnabled
		{
			get { return m_keyValid && (m_edition == 'S' || m_edition == 'E'); }
		}

		//----------------------
		// The 24 key bytes decrypt with the key and init vector TestActivationCode passes to
		// Utilities.Decrypt, kept as written there: RC2, CBC, PKCS7 padding.
		private static byte[] Decrypt(byte[] cipherBytes)
		//----------------------
		{
			if (cipherBytes.Length != 24)
				return null;
			using (RC2CryptoServiceProvider rc2 = new RC2CryptoServiceProvider())
			{
				rc2.Mode = CipherMode.CBC;
				rc2.Padding = PaddingMode.PKCS7;
				using (ICryptoTransform decryptor = rc2.CreateDecryptor(new byte[16], new byte[8]))
				{
					return decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
				}
			}
		}
	}
}
