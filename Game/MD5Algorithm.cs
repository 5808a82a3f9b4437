using System;
using System.Text;
using System.Security.Cryptography;

public class MD5Algorithm
{
    public MD5Algorithm() { }
    public static string Encrypt(string strPwd)
    {
        MD5 md5Hash = new MD5CryptoServiceProvider();
        // Convert the input string to a byte array and compute the hash
        byte[] data = System.Text.Encoding.Default.GetBytes(strPwd);

        // Encoding.Default follows the machine's code page, so non-ASCII input may hash
        // differently elsewhere.
        byte[] bHash = md5Hash.ComputeHash(data);
        // Clear the hash Object
        md5Hash.Clear();
        // Collect the bytes into a string.
        string sHash = string.Empty;
        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < bHash.Length; i++)
        {
            // Pads single digits, e.g. 10 becomes "0a", giving 32 characters.
            sHash += bHash[i].ToString("x").PadLeft(2, '0');
        }
        return sHash;
    }
}
