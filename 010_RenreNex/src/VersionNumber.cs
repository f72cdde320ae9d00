using System;
using System.Linq;

namespace RenreNex
{
	/// <summary>
	/// A dotted version such as "1.2.3.4"; parts compare as numbers from the left, and a missing
	/// part counts as 0, so "1.2" equals "1.2.0.0".
	/// </summary>
	public class VersionNumber : IComparable<VersionNumber>
	{
		private readonly int[] parts;

		public VersionNumber(string version)
		{
			this.parts = version.Trim().Split('.').Select(int.Parse).ToArray();
		}

		public int CompareTo(VersionNumber other)
		{
			for (int i = 0; i < Math.Max(this.parts.Length, other.parts.Length); i++)
			{
				int result = this.Part(i).CompareTo(other.Part(i));
				if (result != 0)
					return result;
			}

			return 0;
		}

		private int Part(int index)
		{
			return index < this.parts.Length ? this.parts[index] : 0;
		}

		public override string ToString()
		{
			return string.Join(".", this.parts);
		}
	}
}
