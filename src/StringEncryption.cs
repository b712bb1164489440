/*
 * String helpers for DES encryption with Base64 text, and for MD5 hex digests. EncryptDES and
 * DecryptDES mirror each other. Both use the first eight characters of the key, as UTF-8 bytes,
 * with the shared Keys array as the IV, so text decrypts only with the same key prefix. On any
 * exception, each returns its input unchanged. GetMD5_32 gives the full lowercase hex digest, and
 * GetMd5_16 gives a 16-character uppercase slice of it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
public class StringEncryption
{

    public StringEncryption()
    { }

    /// <summary>
    /// Serves as the IV in both directions, so changing it makes earlier ciphertext undecryptable.
    /// </summary>
    private static byte[] Keys =  {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // A key shorter than eight characters throws here. DES also needs exactly 8 key bytes,
            // so non-ASCII characters that encode to several UTF-8 bytes make the encryptor throw.
            // Either case ends in the catch.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock pads and writes the last block; without it, the trailing bytes would
            // be missing.
            cStream.FlushFinalBlock();
            cStream.Close();
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
           // Failure hands back the plaintext instead of throwing.
           return  encryptString;
        }
        
      
        
    }

    public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            // The input must be Base64 as produced by EncryptDES. Invalid Base64, a different key
            // or bad padding all throw and return the input as it was.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            cStream.Close();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
           return   decryptString;
        }
        
       
        
        
    }
    public string GetMD5_32(string s, string _input_charset)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset)
        .GetBytes(s));
        StringBuilder sb = new StringBuilder(32);

        for (int i = 0; i < t.Length; i++)
        {
            // PadLeft keeps leading zeros, so byte 0x0A becomes "0a", and the 16-byte hash always
            // yields 32 characters.
            sb.Append(t[i].ToString("x").PadLeft(2, '0'));
        }

        return sb.ToString();
    }


    public static string GetMd5_16(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // BitConverter writes dash-separated uppercase hex. Taking 8 bytes from offset 4 (the
        // middle of the 16-byte hash) and removing the dashes leaves 16 characters.
        string hashvalue = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
        hashvalue = hashvalue.Replace("-", string.Empty);
        return hashvalue;
    }

}
