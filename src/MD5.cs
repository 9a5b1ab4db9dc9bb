/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as lowercase hexadecimal text.
 */
using UnityEngine;
using SimpleJSON;
using System.Text;

public class MD5 : MonoBehaviour 
{
	// Special md5 sum encryption algorithm to create unique ID's
	public static string Md5Sum(string strToEncrypt){
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();

		byte[] bytes = ue.GetBytes(strToEncrypt);

		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

		byte[] hashBytes = md5.ComputeHash(bytes);

		string hashString = string.Empty;
		for (int i = 0; i < hashBytes.Length; i++){
			// Each byte becomes two hex digits, so 10 gives "a", padded to "0a", and the 16 bytes
			// give 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return hashString.PadLeft(32, '0');
	}

}
