/*
 * Builds random strings of uppercase ASCII letters from one shared Random, seeded from the current
 * clock ticks when the class is first used.
 */
using System;
using System.Text;

namespace InterLayer
{
    public class RandomGen
    {
        public const int TreeViewNameSize = 32;
        private static Random random = new Random((int)DateTime.Now.Ticks);

        public static string RandomString(int size)
        {
            if (random == null)
            {
                random = new Random((int)DateTime.Now.Ticks);
            }
            StringBuilder builder = new StringBuilder();
            char ch;

            for (int i = 0; i < size; i++)
            {
                // Maps NextDouble in [0,1) to codes 65 to 90, that is 'A' to 'Z'; for example 0.5
                // gives 13 + 65 = 78, which is 'N'. A size of zero or less skips the loop and
                // returns an empty string.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }

            return builder.ToString();
        }
    }
}
