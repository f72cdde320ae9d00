/*
 * Holds a hash as text. CalculateFromFile returns the Base64 form of a file's MD5 digest, and
 * AreHashesEqual compares codes ordinally, so a stored code matches only if it is that exact
 * Base64 text.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace RenreNex
{
    public class Hash
    {
        private string hashCode;
        public string Code { get { return hashCode; } }

        public bool AreHashesEqual(Hash hash)
        {
            // Ordinal comparison, so case and padding must match exactly.
            return String.CompareOrdinal(this.hashCode, hash.hashCode) == 0;
        }

        public Hash(string hashCode)
        {
            this.hashCode = hashCode;
        }

        public static Hash CalculateFromFile(string filePath)
        {
            using (var hasher = MD5.Create())
            {
                using (var fileStream = File.OpenRead(filePath))
                {
                    return new Hash(Convert.ToBase64String(hasher.ComputeHash(fileStream)));
                }
            }
        }
    }
}
