using System;
using System.Text;

namespace IxvoTro.StructureTranslator.Helpers
{
    /// <summary>
    /// Random identifiers of the given length: upper- and lowercase letters, and digits too when asked.
    /// </summary>
    public static class RandomGenerator
    {
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        private const string Digits = "0123456789";
        private static readonly Random Random = new Random();

        public static string Generate(int length, bool includeNumbers = false)
        {
            var characters = includeNumbers ? Letters + Digits : Letters;
            var builder = new StringBuilder(length);
            lock (Random)
            {
                for (int i = 0; i < length; i++)
                    builder.Append(characters[Random.Next(characters.Length)]);
            }
            return builder.ToString();
        }
    }
}
