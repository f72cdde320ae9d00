using System;
using System.Text;

namespace InterLayer.Helpers
{
	/// <summary>
	/// String extensions that convert between plain text and Base64 through UTF-8 bytes. For
	/// example, "hi" encodes to "aGk=" and decodes back to "hi".
	/// </summary>
	public static class Base64Encoders
	{
		public static string Base64Encode(this string plainText)
		{
			var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
			return Convert.ToBase64String(plainTextBytes);
		}

		public static string Base64Decode(this string base64EncodedData)
		{
			// Input that is not valid Base64 makes Convert.FromBase64String throw a
			// FormatException.
			var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
			return Encoding.UTF8.GetString(base64EncodedBytes);
		}
	}
}
