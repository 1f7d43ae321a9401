/*
 * Keeps save values in PlayerPrefs under the lowercase hex SHA-256 of "key:" plus the key, each
 * value stored as UTF-8 text encrypted with AES in CBC mode and then written as Base64. The IV for
 * a key is the first 16 bytes of the SHA-256 of "iv:" plus that key, so a value can only be read
 * back under the key it was written with. Integers travel as invariant-culture strings, and every
 * SetString or DeleteKey ends in Changed, which raises the events.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// The game's save values, kept in PlayerPrefs under hashed keys with AES-encrypted values.
public static class EncryptedPlayerPrefs
{
	public static bool restoring;
	public static event Action<string> OnValueChanged;
	public static event Action OnCurrencyBalanceChanged;

	static Aes aes;

	public static void Init()
	{
		if (aes != null)
			return;
		Aes a = Aes.Create();
		a.Key = Hash("CatFishing-Prefs-Key");
		aes = a;
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(Name(key));
	}

	public static int GetInt(string key)
	{
		int value;
		// A missing key gives "" and text that fails to parse leaves value at 0, so in either case
		// GetInt returns 0.
		int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static string GetString(string key)
	{
		string name = Name(key);
		if (!PlayerPrefs.HasKey(name))
			return "";
		Init();
		byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(name));
		return Encoding.UTF8.GetString(aes.DecryptCbc(data, Iv(key)));
	}

	public static void SetString(string key, string value)
	{
		Init();
		byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), Iv(key));
		PlayerPrefs.SetString(Name(key), Convert.ToBase64String(data));
		Changed(key);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(Name(key));
		Changed(key);
	}

	static void Changed(string key)
	{
		if (!restoring && OnValueChanged != null)
			OnValueChanged(key);
		if ((key == "coin_currency_ID" || key == "jewel_currency_ID") && OnCurrencyBalanceChanged != null)
			OnCurrencyBalanceChanged();
	}

	static string Name(string key)
	{
		return Convert.ToHexString(Hash("key:" + key)).ToLowerInvariant();
	}

	static byte[] Iv(string key)
	{
		return Hash("iv:" + key)[..16];
	}

	static byte[] Hash(string text)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(text));
	}
}
