/*
 * String helpers: clamped left and right slicing, fluent formatting and null checks, plus
 * password-based AES encryption of text to Base64 and back.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ion.Tools.Common
{
    public static class StringExtensions
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

        public static string Left(this string text, int length)
        {
            // The length is clamped to the text, so Left("hello", 3) is "hel" and Left("hi", 5) is
            // "hi". A negative length makes Substring throw.
            return text.Substring(0, Math.Min(text.Length, length));
        }

        public static string Right(this string text, int length)
        {
            // For "hello" and 3, the start is max(5-3, 0) = 2 and the count is min(3, 5) = 3,
            // giving "llo". A length beyond the text returns the whole text.
            return text.Substring(Math.Max(text.Length - length, 0), Math.Min(length, text.Length));
        }

        public static string FormatWith(this string value, params object[] args)
        {
            return string.Format(value, args);
        }

        /// <summary>
        /// As an extension method, this can be called on a null reference, and it then returns
        /// true.
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string Encrypt(this string plainText, string encryptionKey)
        {
            // The text is encoded as UTF-16 bytes, so Decrypt must decode with the same encoding.
            byte[] plainBytes = Encoding.Unicode.GetBytes(plainText);

            using (Aes aes = Aes.Create()) 
            {
                // Key and IV both come from the password and the fixed salt: the first 32 derived
                // bytes form the key (AES-256) and the next 16 the IV. So the same text and
                // password always give the same output.
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(encryptionKey, Salt);
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);

                using (MemoryStream ms = new MemoryStream()) 
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write)) 
                    {
                        cs.Write(plainBytes, 0, plainBytes.Length);
                        // Closing the CryptoStream writes the final padded block, so ms is read
                        // only after this.
                        cs.Close();
                    }

                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public static string Decrypt(this string cipherText, string encryptionKey)
        {
            try 
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);

                using (Aes aes = Aes.Create()) 
                {
                    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(encryptionKey, Salt);
                    aes.Key = pdb.GetBytes(32);
                    aes.IV = pdb.GetBytes(16);

                    using (MemoryStream ms = new MemoryStream()) 
                    {
                        using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write)) 
                        {
                            cs.Write(cipherBytes, 0, cipherBytes.Length);
                            cs.Close(); 
                        }

                        return Encoding.Unicode.GetString(ms.ToArray());
                    }                
                }
            }
            catch
            {
                // Any failure, such as invalid Base64 or failed padding removal, returns an empty
                // string instead of throwing.
                return "";
            }
        }
    }
}
