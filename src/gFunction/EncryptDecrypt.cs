/*
 * Encrypts a string with DES under the class's static Key and IV and returns the ciphertext as
 * uppercase hex, two characters per byte; Decrypt parses such hex back into bytes and runs the DES
 * decryptor with the same Key and IV. Text becomes bytes and bytes become text through
 * Encoding.Default on both sides.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace gFunction
{
    public class EncryptDecrypt
    {
        public static string Encrypt(string EncryptStr)
        {
            byte[] rgbInput = Encoding.Default.GetBytes(EncryptStr);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = Key;
            des.IV = IV;

            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(),
            CryptoStreamMode.Write);

            cs.Write(rgbInput, 0, rgbInput.Length);
            // FlushFinalBlock pads and writes the last block, so a 3-byte input gives one 8-byte
            // block (16 hex characters) under the provider's default PKCS7 padding.
            cs.FlushFinalBlock();

            StringBuilder ret = new StringBuilder();

            foreach (byte b in ms.ToArray())
            {
                // X2 writes each byte as two uppercase hex digits, for example 10 as 0A, so the
                // result is always twice as long as the ciphertext.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }

        public static string Decrypt(string DecryptStr)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            // Each output byte takes two hex characters; an odd trailing character is dropped by
            // the integer division.
            byte[] inputByteArr = new byte[DecryptStr.Length / 2];

            int x, i;

            for (x = 0; x < DecryptStr.Length / 2; x++)
            {
                // Base 16 turns a pair such as "3F" into 63; a pair that isn't hex makes Convert
                // throw a FormatException.
                i = (Convert.ToInt32(DecryptStr.Substring(x * 2, 2), 16));
                inputByteArr[x] = (byte)i;
            }
            des.Key = Key;
            des.IV = IV;
            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(),
            CryptoStreamMode.Write);

            cs.Write(inputByteArr, 0, inputByteArr.Length);

            // A ciphertext whose length isn't a multiple of 8 bytes makes this throw a
            // CryptographicException.
            cs.FlushFinalBlock();

            return Encoding.Default.GetString(ms.ToArray());
        }

        static readonly byte[] Key = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        static readonly byte[] IV = { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };

    }
}
