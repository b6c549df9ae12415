/*
 * Encrypts strings to Base64 text and decrypts them back using DES in ECB mode with PKCS7 padding.
 * Each method builds its own provider from the shared static key. Both sides must use the same
 * key, mode, padding and Encoding.Default, or the text will not round-trip.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class Cypher {
	/// <summary>
	/// DES takes exactly 8 key bytes, and the ASCII bytes of this string are used as they are, so a
	/// string of any other length makes the Key setter throw.
	/// </summary>
	private static string key = "CHANGEME";

	public static  string Decrypt(string encryptedString)
	{
		DESCryptoServiceProvider cryptAlgo = new DESCryptoServiceProvider ();
		cryptAlgo.Mode = System.Security.Cryptography.CipherMode.ECB;
		cryptAlgo.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		cryptAlgo.Key = Encoding.ASCII.GetBytes (key);

		// Input that is not valid Base64 throws in FromBase64String before any decryption starts;
		// the reader pulls decrypted bytes through the crypto stream.
		using( var memoryStream = new MemoryStream( System.Convert.FromBase64String( encryptedString ) ) )
		using( var cryptoStream = new CryptoStream( memoryStream, cryptAlgo.CreateDecryptor(), CryptoStreamMode.Read ) )
		using( var streamReader = new StreamReader( cryptoStream, Encoding.Default ) )
		{
			return streamReader.ReadToEnd();
		}
	}

	public static  string Encrypt(string decryptedString)
	{
		DESCryptoServiceProvider cryptAlgo = new DESCryptoServiceProvider ();
		cryptAlgo.Mode = System.Security.Cryptography.CipherMode.ECB;
		cryptAlgo.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		cryptAlgo.Key = Encoding.ASCII.GetBytes (key);

		using (var memoryStream = new MemoryStream())
			using (var cryptoStream = new CryptoStream (memoryStream, cryptAlgo.CreateEncryptor (), CryptoStreamMode.Write))
			{
				var plainBytes = Encoding.Default.GetBytes (decryptedString);
				cryptoStream.Write (plainBytes, 0, plainBytes.Length);
				// Writes the final padded block, without which ToArray would lack the last bytes;
				// PKCS7 always pads, so 5 input bytes become 8 (12 Base64 characters) and 8 become
				// 16 (24 characters).
				cryptoStream.FlushFinalBlock ();
				return System.Convert.ToBase64String (memoryStream.ToArray ());
			}
	}
}
