/*
 * Produces random strings and doubles from one shared Random instance, seeded with the current
 * tick count. The nested StringRandomizer and DoubleRandomizer classes both draw from that
 * instance.
 */
using System;
using System.Text;

namespace SmartHelpers
{
    public class Randomizer
    {
        private static Random random = new Random((int)DateTime.Now.Ticks);
        

        public class StringRandomizer
        {
            public static string RandomString(int size)
            {
                StringBuilder builder = new StringBuilder();
                char ch;

                for (int i = 0; i < size; i++)
                {
                    // 26 * NextDouble() lies in [0, 26), so adding 65 and flooring yields the
                    // codes 65-90, which are the letters A-Z.
                    ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                    builder.Append(ch);
                }

                return builder.ToString();
            }



            public static string RandomStringUpperLower(int size, bool includeNumbers = false)
            {
                StringBuilder builder = new StringBuilder();
                char ch;
                // flag runs from 0 to maxRandom-1. Values 0-50 pick an upper-case letter and
                // 51-100 a lower-case one, and 101-149 pick a digit only when the 150 range allows
                // them.
                var maxRandom = includeNumbers ? 150 : 100;

                for (int i = 0; i < size; i++)
                {
                    var flag = random.Next(maxRandom);
                    if (flag <= 50)
                    {
                        ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                    }
                    else if (flag > 50 && flag <= 100)
                    {
                        // The offset 97 maps to a-z. The digit branch below takes 10 values
                        // starting at 48, which are the characters 0-9.
                        ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 97)));
                    }
                    else
                    {
                        // mit zahlen 
                        ch = Convert.ToChar(Convert.ToInt32(Math.Floor(10 * random.NextDouble() + 48)));
                    }

                    builder.Append(ch);
                }

                return builder.ToString();
            }
        }



        public class DoubleRandomizer
        {
            public static double RandomDuble()
            {
                return random.NextDouble();

            }
        }
    }
}
