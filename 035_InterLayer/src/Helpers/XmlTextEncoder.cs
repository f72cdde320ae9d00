/*
 * Extensions that swap line-feed and carriage-return characters with their numeric character
 * references. Null or empty input gives an empty string.
 */
namespace InterLayer.Helpers
{
	public static class XmlTextEncoder
	{
		/// <summary>
		/// xmlEncoding
		/// </summary>
		public static string XmlEncode(this string dataIn)
		{
			if (string.IsNullOrEmpty(dataIn))
			{
				return string.Empty;
			}
			// For example, "a\r\nb" becomes "a&#13;&#10;b".
			return dataIn.Replace("\n", "&#10;").Replace("\r", "&#13;");
		}

		/// <summary>
		/// xmlDecoding
		/// </summary>
		public static string XmlDecode(this string dataIn)
		{
			if (string.IsNullOrEmpty(dataIn))
			{
				return string.Empty;
			}
			return dataIn.Replace("&#10;", "\n").Replace("&#13;", "\r");
		}
	}
}
