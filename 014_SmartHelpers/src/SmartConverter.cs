using System;
using System.Globalization;
using System.Linq;

namespace SmartHelpers
{
    public static class SmartConverter
    {
        public static double ToDouble(string str)
        {
            // A '.' selects invariant parsing; otherwise sl-SI treats ',' as the decimal mark.
            // "1,5" and "1.5" both give 1.5, while "1.234" gives 1.234, not 1234. A null string
            // throws NullReferenceException.
            var culture = str.Contains('.')
                ? CultureInfo.InvariantCulture
                : CultureInfo.GetCultureInfo("sl-SI");

            try
            {
                return double.Parse(str.Trim(), culture);
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }

        /// <summary>
        /// Convert object into double, '.' is taken as decimal separator if present, otherwise the sl-SI culture is used
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double ToDouble(Object str)
        {
            // A boxed double prints with the current culture's separator, so both the comma and
            // the point forms parse back.
            var strInput = str.ToString();

            var culture = strInput.Contains('.')
                ? CultureInfo.InvariantCulture
                : CultureInfo.GetCultureInfo("sl-SI");

            return double.Parse(strInput, culture);
        }

        public static bool TryParseToDouble(string strIn, out double val)
        {
            // Any failure, including null input, returns false with val left at 0.
            val = 0;
            try
            {
                val = SmartConverter.ToDouble(strIn);
                return true;
            }
            catch (Exception E)
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to convert object into double, returns false if it cannot be parsed
        /// </summary>
        /// <param name="ObjIn"></param>
        /// <returns></returns>
        public static bool TryParseToDouble(Object ObjIn, out double val)
        {
            val = 0;
            try
            {
                val = SmartConverter.ToDouble(ObjIn);
                return true;
            }
            catch (Exception E)
            {
                return false;
            }
        }

        /// <summary>
        /// Convert string into double, '.' is taken as decimal separator if present, otherwise the sl-SI culture is used
        /// </summary>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public static double ToSmDouble(this string strIn)
        {
            return SmartConverter.ToDouble(strIn);
        }


        /// <summary>
        /// converts value for 0.#### format
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        public static string ConvertDoubleToString(double dataIn, string mask, bool round = false)
        {
            // The mask must contain '.'. Decimals count the characters after it, so "0.####" gives
            // 4.
            var cNDecPlaces = mask.Split('.')[1].Length;
            var dataIntern = dataIn;

            // Math.Round rounds halves to even, while ToString(mask) alone rounds them away from
            // zero.
            if (round)
                dataIntern = Math.Round(dataIntern, cNDecPlaces);


            // Values below 1 get a leading "0" when the mask leaves it out, so a "#.##" mask turns
            // 0.5 into "0.5" rather than ".5". The separator follows the current culture.
            if (dataIntern >= 1)
                return (dataIntern).ToString(mask);

            var formatted = dataIntern.ToString(mask);
            return formatted.StartsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) ? "0" + formatted : formatted;
        }


        /// <summary>
        /// Returns defined culture based on decSign, decSign . is invariant culture and , is sl
        /// </summary>
        /// <param name="decSign"></param>
        /// <returns></returns>
        public static CultureInfo GetCultInfo(string decSign)
        {
            // izmed standardnih culture devov with a "decimal point" neki najdt ki ma "," decimal separator
            // potem ta culture uporabis v toString()

            if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == decSign)
            {
                // This compares the currency separator, not the number separator, and the current
                // culture wins whenever it matches decSign.
                return CultureInfo.CurrentCulture; // dann mach cur culture
            }
            else if (decSign == ".")
            {
                return CultureInfo.InvariantCulture; //e.g. a;a
            }
            else if (decSign == ",")
            {
                return CultureInfo.GetCultureInfo("sl-SI");  //e.g. {:n} for 12.000,12' on slowenian os
            }

            // wenn nix hü geht, nimm current culture :)
            return CultureInfo.CurrentCulture;

        }

        public static string ToDoublePointString(this double valIn)
        {
            // Default ToString has no group separators, so only the culture's decimal comma needs
            // swapping.
            return valIn.ToString().Replace(',', '.');
        }

        public static int ToInt32(string str)
        {
            return Convert.ToInt32(str);
        }

        /// <summary>
        /// SQLite supports storing floats as volatile data types, so convert double data type to
        /// exponential form everywhere double values are written to string commands in code
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToSqliteReal(this double value)
        {
            // "E16" keeps sixteen decimals, so 1234.5678 becomes "1.2345678000000000E+003". This gives
            // seventeen significant digits, enough to round-trip a double.
            return value.ToString("E16").Replace(',', '.');
        }
    }
}
