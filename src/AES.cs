// Encoding of the save requests (game.save, game.save.event[.time], game.save.event.mega,
// net.game.save): the whole request JSON is encrypted and sent as the form field "data".
//
// Scheme: AES-128 in CBC mode with PKCS7 padding.
//   key = UTF-8 bytes of the key text (CGamePlayerMgr.mPass, 16 characters = 16 bytes)
//   IV  = the same 16 key bytes
//   plaintext = UTF-8 bytes of the JSON text
//   output = Base64 (standard alphabet, with '=' padding) of the ciphertext
// The "256" in the method name is the caller's name; the key length decides the AES variant.
// The server decrypts "data" with the same key and scheme.
using System;
using System.Security.Cryptography;
using System.Text;

public class AES
{
	public string AESEncrypt256(string tText, string tKey)
	{
		byte[] tKeyBytes = Encoding.UTF8.GetBytes(tKey);
		byte[] tPlain = Encoding.UTF8.GetBytes(tText);

		using (Aes tAes = Aes.Create())
		{
			tAes.Mode = CipherMode.CBC;
			tAes.Padding = PaddingMode.PKCS7;
			tAes.Key = tKeyBytes;
			tAes.IV = tKeyBytes;

			using (ICryptoTransform tEncryptor = tAes.CreateEncryptor())
			{
				byte[] tCipher = tEncryptor.TransformFinalBlock(tPlain, 0, tPlain.Length);
				return Convert.ToBase64String(tCipher);
			}
		}
	}
}
