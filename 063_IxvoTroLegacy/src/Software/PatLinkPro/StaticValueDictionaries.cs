using System.Collections.Generic;

namespace IxvoTro.Legacy.Software.PatLinkPro
{
    internal class StaticValueDictionaries
    {
        /// <summary>
        /// Maps a source status code to a target status. The pass variants and the fail variants
        /// each collapse to one value.
        /// </summary>
        internal static Dictionary<int, int> StatusEnumTranslators { get; } = new Dictionary<int, int>
        {
            {1, 1}, // Pass
            {4, 1}, // Pass Override
            {0, 0}, // Not testet
            {2, 2}, // Fail
            {3, 2}, // Serius Fail
            {5, 3}  // Warning
        };
    }
}
