/*
 * Groups stateless crypto helpers: AES-128 CBC encryption and decryption of byte arrays with a
 * password-derived key and IV, lowercase hex MD5 digests of files or byte arrays, and checking a
 * file's RSA PKCS#1 signature over its MD5 hash against an embedded public key. Signature checking
 * logs failures and returns false rather than throwing.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System.Text;


#region AES
public class AES
{
	/// <summary>
	/// The key and IV come from one Rfc2898DeriveBytes stream: the first 16 bytes become the key
	/// and the next 16 the IV, so a given password always yields the same pair. Because the
	/// password is also passed as the salt, it must be at least 8 bytes or the constructor throws.
	/// AES_Decrypt must keep the same sizes, the same 1000 iterations and the same order to read
	/// this output back.
	/// </summary>
	public static byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
	{
		byte[] encryptedBytes = null;
		
		byte[] saltBytes = passwordBytes;
		
		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 128;
				AES.BlockSize = 128;
				
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);
				
				AES.Mode = CipherMode.CBC;
				
				using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
					// Closing the stream flushes the final padded block into ms before ToArray
					// reads it. With the default PKCS7 padding, output is rounded up to the next
					// multiple of 16: 20 bytes give 32, and 16 bytes give 32.
					cs.Close();
				}
				encryptedBytes = ms.ToArray();
			}
		}
		return encryptedBytes;
	}
	
	public static byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
	{
		byte[] decryptedBytes = null;
		byte[] saltBytes = passwordBytes;
		
		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 128;
				AES.BlockSize = 128;
				
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);
				
				AES.Mode = CipherMode.CBC;
				
				using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
					// Closing processes the last block and strips the padding. A wrong password or
					// corrupted input can throw CryptographicException here, and the exception
					// reaches the caller.
					cs.Close();
				}
				decryptedBytes = ms.ToArray();
			}
		}
		return decryptedBytes;
	}
}
#endregion
#region MD5
public static class MD5Creator
{
	/// <summary>
	/// create a Lower md5 string from the file
	/// </summary>
	public static string GetLowerMD5HashFromFile(string fileName)
	{
		using (var md5 = MD5.Create())
		{
			using (var stream = File.OpenRead(fileName))
			{
				// BitConverter yields dash-separated byte pairs; removing the dashes and
				// lowercasing gives 32 hex characters.
				return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
			}
		}
	}
    
    /// <summary>
    /// create a Lower md5 string from the bytes
    /// </summary>
    public static string GetLowerMD5HashFromBytes(byte[] data)
    {
        using (var md5 = MD5.Create())
        {
			return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", string.Empty).ToLower();
        }
    }
}
#endregion
#region RSA
internal static class RSASign
{
	private static string mb_vPubkey = "<RSAKeyValue><Modulus>tsUa2cc0BNsjLMdWtK5kNy06OIcTZyNhCEw3cMeZpFGDPffklAxCW2HcL2zThcesZBL532MP5pFm0MQm0azdM/Yq+ETnSeh5kUaqu8zk2+i6QMK5BASC8/7vx5AvctswMhk0xqvzpHlTkaD3E9Z6TWHj0MxzOgpZX0p/zxHy9sc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
	
	private static bool GetHash(FileStream objFile, ref byte[] HashData)
	{
		try
		{
			HashAlgorithm hashImpl = HashAlgorithm.Create("MD5");
			// Hashes the whole stream with MD5 from its current position and closes the file on
			// success.
			HashData = hashImpl.ComputeHash(objFile);
			objFile.Close();
			return true;
		}
		catch (Exception ex)
		{
			ToolKitBaseDebugManager.LogError(ex.Message);
            return false;
		}
	}
	
	/// <summary>
	/// A missing file, an unreadable signature or a malformed key ends in the catch, is logged and
	/// yields false.
	/// </summary>
	public static bool VerifySignature(string dataFile, string signFile)
	{
		try
		{
			FileStream sourceFile = new FileStream(dataFile, FileMode.Open);
			byte[] sourceData = null;
			if(!GetHash(sourceFile, ref sourceData))
			{
				return false;
			}

			byte[] signature = System.IO.File.ReadAllBytes(signFile);
			
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			rsa.FromXmlString(mb_vPubkey);
			RSAPKCS1SignatureDeformatter rdf = new RSAPKCS1SignatureDeformatter(rsa);
			rdf.SetHashAlgorithm("MD5");
			if(rdf.VerifySignature(sourceData, signature))
			{
				return true;
			}

			return false;
	    }
		catch (Exception ex)
        {
			ToolKitBaseDebugManager.LogError(ex.Message);
            return false;
        }
	}
}
#endregion
