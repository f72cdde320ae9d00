/*
 * Trims text and turns commas into points, so " 1,5 " becomes "1.5".
 */
using System;

namespace SmartHelpers
{
    public class SmartWriter
    {
        public static string ConvertDoubleAndTrim(string dataIn)
        {
            return dataIn.Trim().Replace(',', '.');
        }
    }
}
