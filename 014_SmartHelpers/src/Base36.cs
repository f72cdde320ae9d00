/*
 * Converts non-negative 64-bit integers to and from base-36 text using the digits 0-9 and then
 * A-Z. Encode writes upper case, and Decode upper-cases its input, so it accepts either case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartHelpers
{

    public class Base36
    {
        private const string CharList = "0123456789abcdefghijklmnopqrstuvwxyz";

        public static string Encode(Int64 input)
        {
            if (input < 0)
            {
                throw new ArgumentOutOfRangeException("input", input, "input cannot be negative");
            }

            var charArray = CharList.ToUpper().ToCharArray();

            var result = new Stack<char>();
            // Digits come out least significant first, so the stack puts them back in reading
            // order. For example, 1295 pushes Z (35) and then Z again, giving "ZZ". An input of 0
            // skips the loop and returns an empty string.
            while (input != 0)
            {
                result.Push(charArray[input % 36]);
                input /= 36;
            }
            return new string(result.ToArray());
        }

        public static Int64 Decode(string input)
        {
            var reversed = input.ToUpper().Reverse();
            Int64 result = 0;
            int pos = 0;
            foreach (char c in reversed)
            {
                result += CharList.ToUpper().IndexOf(c) * (long)Math.Pow(36, pos);
                pos++;
            }
            return result;
        }
    }
}
