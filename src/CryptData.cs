using UnityEngine;
using System.Text;

/// <summary>
/// One function both encrypts and decrypts, since XOR with the same value twice restores each char.
/// The * binds tighter than ^, so the mask is (4662+1)*4 = 18652. Changing key makes existing saves
/// unreadable.
/// </summary>
public static class CryptData 
{
	// Key for encrypting
	public static int key = 4662;

	// Return encrypted string (JSON) 
	public static string EncryptDecrypt(string textToEncrypt)
	{
		// Create string/char builde to handle encryption
		StringBuilder encrypted = new StringBuilder(textToEncrypt);
		StringBuilder encryptedmessage = new StringBuilder(textToEncrypt.Length);
		
		// Go thru all chars in string
		for (int i = 0; i < textToEncrypt.Length; i++)
		{
			// Get next char in a string by index
			char c = encrypted[i];

			// Xor char with modified key (key + 1) * 4
			c = (char)(c ^ (key + 1) * 4);

			// reasemble encrypted message char by char
			encryptedmessage.Append(c);  
		}
		
		return encryptedmessage.ToString();
	}
}
