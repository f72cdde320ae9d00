/*
 * Builds identifier strings: either a prefix plus a dash-free new GUID, or a run of random letters
 * with optional digits.
 */
namespace Ion.Sdk.Shared
{
    using System;
    using System.Text;

    internal static class SdkGuid
    {
        private static readonly Random Random = new Random((int) DateTime.Now.Ticks);

        public static string Create(string prefix="S")
        {
            var guid = Guid.NewGuid();
            // With the default prefix this gives S plus 32 hex digits, 33 characters in all.
            return prefix + guid.ToString().Replace("-", "");
        }

        public static string Create(int size, bool includeNumbers = false)
        {
            var builder = new StringBuilder();
            // Draws of 0–50 pick uppercase and 51–100 pick lowercase, so range 100 splits 51 upper
            // to 49 lower, and range 150 adds 49 digit draws.
            var range = includeNumbers ? 150 : 100;

            for (var i = 0; i < size; i++)
            {
                var rnd = Random.Next(range);

                char ch;
                if (rnd <= 50)
                {
                    ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * Random.NextDouble() + 65)));
                }

                else if (rnd > 50 && rnd <= 100)
                {
                    ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * Random.NextDouble() + 97)));
                }
                else
                {
                    ch = Convert.ToChar(Convert.ToInt32(Math.Floor(10 * Random.NextDouble() + 48)));
                }

                builder.Append(ch);
            }

            return builder.ToString();
        }
    }
}
