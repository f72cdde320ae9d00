using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace SmartHelpers
{
    public class Md5Calculations
    {
        public static string CalculateHash(FileStream stream)
        {
            StringBuilder sb = new StringBuilder();
            if (stream != null)
            {
                // Rewinding before and after makes the hash cover the whole file whatever the
                // current position, and leaves the stream ready to be read again.
                stream.Seek(0, SeekOrigin.Begin);


                MD5 md5 = MD5.Create();
                byte[] hash = md5.ComputeHash(stream);


                // The 16 hash bytes as lowercase hex give 32 characters. A null stream gives an
                // empty string.
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }


                stream.Seek(0, SeekOrigin.Begin);
            }

            return sb.ToString();

        }


        /// <summary>
        /// Calculates a base64 encoded md5 hash for the string form of an XElement.
        /// </summary>
        /// <param name="messageBody">element to calculate hash for</param>
        /// <returns></returns>
        public static string CalculateHash(XElement messageBody)
        {
            try
            {
                // Non-ASCII characters become '?' before hashing. The hash follows ToString's
                // indented formatting, and the result is 24 Base64 characters.
                byte[] inputBytes = Encoding.ASCII.GetBytes(messageBody.ToString());

                // Calculate the hash for the xml string
                string base64Hash = System.Convert.ToBase64String(MD5.Create().ComputeHash(inputBytes));

                return base64Hash;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
