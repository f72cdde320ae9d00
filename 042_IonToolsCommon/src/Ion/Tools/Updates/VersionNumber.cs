/*
 * Parses a dotted version string into an int array and orders versions field by field, treating a
 * missing trailing field as 0.
 */
using System;
using System.Linq;

namespace Ion.Tools.Updates
{
    /// <summary>
    /// Dotted version such as "3.1.0.1234", compared field by field; missing fields count as 0, so
    /// "3.1" equals "3.1.0.0".
    /// </summary>
    public class VersionNumber : IComparable<VersionNumber>
    {
        private readonly int[] fields;

        public VersionNumber(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                throw new ArgumentException("Version text is empty.", nameof(version));
            }

            // Each field goes through int.Parse, so text such as "3.1-beta" or "3..1" throws
            // FormatException.
            fields = version.Trim().Split('.').Select(int.Parse).ToArray();
        }

        public int CompareTo(VersionNumber other)
        {
            if (other == null)
            {
                return 1;
            }

            for (int i = 0; i < Math.Max(fields.Length, other.fields.Length); i++)
            {
                int compare = Field(i).CompareTo(other.Field(i));
                if (compare != 0)
                {
                    return compare;
                }
            }

            return 0;
        }

        private int Field(int index)
        {
            return index < fields.Length ? fields[index] : 0;
        }

        public override string ToString()
        {
            // Prints the parsed fields, so "03.1" comes back as "3.1" and no zero fields are
            // added.
            return string.Join(".", fields);
        }
    }
}
