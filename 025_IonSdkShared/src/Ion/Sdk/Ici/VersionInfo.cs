using System;
using System.Globalization;
using System.Linq;

namespace Ion.Sdk.Ici
{
    /// <summary>
    /// A dotted version ("1.4", "1.10.2") compared part by part as numbers; missing parts count
    /// as 0, so "1.4" equals "1.4.0".
    /// </summary>
    public class VersionInfo : IComparable<VersionInfo>
    {
        private readonly int[] parts;

        private VersionInfo(int[] parts)
        {
            this.parts = parts;
        }

        /// <summary>
        /// Reads the leading digits of each dotted part ("1.4b" is 1.4); a part without digits
        /// counts as 0.
        /// </summary>
        public static VersionInfo Parse(string text)
        {
            var parts = (text ?? string.Empty).Trim().Split('.')
                .Select(p => new string(p.Trim().TakeWhile(char.IsDigit).ToArray()))
                .Select(p => p.Length == 0 ? 0 : int.Parse(p, CultureInfo.InvariantCulture))
                .ToArray();
            return new VersionInfo(parts);
        }

        public int CompareTo(VersionInfo other)
        {
            if (other == null)
                return 1;

            for (var i = 0; i < Math.Max(parts.Length, other.parts.Length); i++)
            {
                var mine = i < parts.Length ? parts[i] : 0;
                var theirs = i < other.parts.Length ? other.parts[i] : 0;
                if (mine != theirs)
                    return mine.CompareTo(theirs);
            }

            return 0;
        }

        public override string ToString() => string.Join(".", parts);
    }
}
