using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Ints kept in PlayerPrefs under a hashed name, encrypted with AES-256 (CBC, a fresh IV per
/// write, stored in front of the cipher text, all as Base64).
/// </summary>
public static class EncryptedPlayerPref {

	const string SECRET = "dark-runner-lights-v1";
	static byte[] key;

	public static void Init () {
		key = SHA256.HashData (Encoding.UTF8.GetBytes (SECRET));
	}

	static string HashedName (string name) {
		if (key == null)
			Init ();
		byte[] hash = HMACSHA256.HashData (key, Encoding.UTF8.GetBytes (name));
		return "E" + Convert.ToHexString (hash, 0, 8);
	}

	public static void SetInt (string name, int value) {
		string prefName = HashedName (name);
		using (Aes aes = Aes.Create ()) {
			aes.Key = key;
			byte[] iv = RandomNumberGenerator.GetBytes (16);
			byte[] cipher = aes.EncryptCbc (BitConverter.GetBytes (value), iv);
			byte[] stored = new byte[iv.Length + cipher.Length];
			iv.CopyTo (stored, 0);
			cipher.CopyTo (stored, iv.Length);
			PlayerPrefs.SetString (prefName, Convert.ToBase64String (stored));
		}
	}

	/// <summary>
	/// A missing or unreadable value gives defaultValue.
	/// </summary>
	public static int GetInt (string name, int defaultValue) {
		string prefName = HashedName (name);
		string text = PlayerPrefs.GetString (prefName, "");
		if (text.Length == 0)
			return defaultValue;
		try {
			byte[] stored = Convert.FromBase64String (text);
			using (Aes aes = Aes.Create ()) {
				aes.Key = key;
				byte[] plain = aes.DecryptCbc (stored.AsSpan (16), stored.AsSpan (0, 16));
				return plain.Length == 4 ? BitConverter.ToInt32 (plain, 0) : defaultValue;
			}
		} catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException) {
			return defaultValue;
		}
	}
}
