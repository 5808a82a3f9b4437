/*
 * Encrypts and decrypts byte arrays through the AES helper with one fixed key built from a UTF-8
 * string, and can decode straight to UTF-8 text.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class Encryptor
{
	private static byte[] pwd = Encoding.UTF8.GetBytes("AES_KEY_16_BYTES");
    public static byte[] DecodeBytes(byte[] vInput)
    {
		return AES.AES_Decrypt(vInput, pwd);
    }

    public static string DecodeString(byte[] vInput)
    {
		byte[] decodeData = AES.AES_Decrypt(vInput, pwd);
	    return Encoding.UTF8.GetString(decodeData);
    }

    public static byte[] EncodeBytes(byte[] vInput)
    {
		return AES.AES_Encrypt(vInput, pwd);
    }
}
