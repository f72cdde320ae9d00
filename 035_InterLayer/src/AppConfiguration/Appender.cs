/*
 * Prefixes a path with a folder via Path.Combine, and returns the input unchanged when the folder
 * is null or empty.
 */
using System.IO;


namespace InterLayer.AppConfiguration
{
    public static class Appender
    {
        public static string AppendPath(this string dataIn, string prepend)
        {
            if (string.IsNullOrEmpty(prepend))
                return dataIn;

            return Path.Combine(prepend, dataIn);
        }
    }
}
