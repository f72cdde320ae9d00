using System.Text;

namespace RenleMex
{
    internal static class Utils
    {
        /// <summary>
        ///		Convert the input string to a byte array and compute the hash.
        /// </summary>
        /// <param name="text">The text.</param>
        internal static string ComputeHash(string text)
        {
            using (var hashAlgorithm = System.Security.Cryptography.SHA256.Create())
            {
                byte[] data = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sBuilder = new StringBuilder();

                foreach (byte b in data)
                {
                    sBuilder.Append(b.ToString("X2"));
                }

                return sBuilder.ToString();
            }
        }
    }
}
