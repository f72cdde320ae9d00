using System;
using System.Linq;

namespace SmartHelpers
{
    internal class EnumHelpers
    {
    }

    public static class EnumHelper
    {
        /// <summary>
        /// Case-sensitive. An unknown name throws, and a numeric string is accepted by Enum.Parse.
        /// </summary>
        public static T FromString<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }

    public static class EnumUtils
    {


        /// <summary>
        /// gib dei parsed enum wenns ned daba is, den null fgib
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static T? NullableParse<T>(string input) where T : struct
        {
            // Ensure the incoming generic type is an enum
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Generic Type 'T' must be an Enum");
            }

            // Edge case where an empty or null string is passed in, no further processing needed
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            // See if the users string value is part of the enumeration
            if (Enum.GetNames(typeof(T)).Any(e => e.Trim().ToUpperInvariant() == input.Trim().ToUpperInvariant()))
            {
                // Names are compared trimmed and case-insensitively, so a numeric string such as
                // "3" never matches a name and falls through to null.
                return (T)Enum.Parse(typeof(T), input, true);
            }

            return null;
        }


        /// <summary>
        /// parst enum mitm string oder threadt an exception
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static T Parse<T>(string input) where T : struct
        {
            // Ensure the incoming generic type is an enum
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Generic Type 'T' must be an Enum");
            }

            // See if the users string value is part of the enumeration; an empty or null string is rejected
            if (!string.IsNullOrEmpty(input) && Enum.GetNames(typeof(T)).Any(e => e.Trim().ToUpperInvariant() == input.Trim().ToUpperInvariant()))
            {
                // Same name check as NullableParse, so a numeric string is rejected here even
                // though Enum.Parse alone would accept it.
                return (T)Enum.Parse(typeof(T), input, true);
            }

            throw new ArgumentException("input not from Enum!");
        }

        /// <summary>
        /// parste enum aus in integer, und threadet exception wen ers ned pack
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static T Parse<T>(int input) where T : struct
        {
            // Ensure the incoming generic type is an enum
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Generic Type 'T' must be an Enum");
            }

            // Unboxing to int only works for int-backed enums. Any other underlying type throws
            // InvalidCastException, which is reported as the same ArgumentException.
            try
            {
                foreach (var x in Enum.GetValues(typeof(T)))
                {
                    if ((int)x == input)
                        return (T)x;
                }
            }
            catch (Exception exc)
            {
                throw new ArgumentException("input not from Enum!");
            }

            throw new ArgumentException("input not from Enum!");

        }

        public static T ParseStringInt<T>(string input) where T : struct
        {
            // Ensure the incoming generic type is an enum
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Generic Type 'T' must be an Enum");
            }

            // Runs outside the try: non-numeric text throws FormatException. A null string
            // converts to 0, which then matches a member valued 0.
            int intInput = Convert.ToInt32(input);


            try
            {
                foreach (var x in Enum.GetValues(typeof(T)))
                {
                    if ((int)x == intInput)
                        return (T)x;
                }
            }
            catch (Exception exc)
            {
                throw new ArgumentException("input not from Enum!");
            }

            throw new ArgumentException("input not from Enum!");

        }

    }

}
