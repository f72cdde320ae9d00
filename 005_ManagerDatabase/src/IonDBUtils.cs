using Newtonsoft.Json;
using System.Linq;

namespace Manager.Database
{
    /// <summary>
    /// Helpers for comparing stored records.
    /// </summary>
    public static class IonDBUtils
    {
        /// <summary>
        /// True when the records match element for element by their values; the arrays are
        /// expected to be of the same length.
        /// </summary>
        public static bool DoArraysMatch<T>(T[] first, T[] second)
        {
            return first.Zip(second, (a, b) => JsonConvert.SerializeObject(a) == JsonConvert.SerializeObject(b)).All(match => match);
        }
    }
}
