using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Manager.Util
{
    public static class MString
    {
        /// <summary>
        /// Characters an instrument accepts in a project name: letters, digits, space, '_', '-' and
        /// '.'.
        /// </summary>
        private static readonly Regex legalCharacters = new Regex(@"^[A-Za-z0-9 _\-\.]*$");

        /// <summary>
        /// True for text that reads as a number with '.' as the decimal point, e.g. "12", "-1.5",
        /// "2E3"; false for null, empty text and numbers with a unit.
        /// </summary>
        public static bool IsNumber(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// The integer in the text, or 0 when the text holds none.
        /// </summary>
        public static int ToInt(string text)
        {
            int value;
            return int.TryParse(text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// Keeps letters, digits, '_', '-' and '.', so "My image (1).jpg" becomes "Myimage1.jpg".
        /// </summary>
        public static string RemoveSpecialCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replaces every character a file name may not hold with '_', e.g. the ':' and '/' of a
        /// date: "Project_1.2.2024 10:15:00" becomes "Project_1.2.2024 10_15_00".
        /// </summary>
        public static string PrepareForFileSystemRemoveSpecialCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { ':', '\\', '/', '*', '?', '"', '<', '>', '|' }).ToArray();
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                sb.Append(invalid.Contains(c) ? '_' : c);
            }

            return sb.ToString();
        }

        public static bool AllCharactersAreLegal(this string text)
        {
            return text != null && legalCharacters.IsMatch(text);
        }

        /// <summary>
        /// Substring that never throws: at most length characters from startIndex, fewer when the
        /// text is shorter; null stays null. "Insulation resistance".MSubString(0, 10) gives
        /// "Insulation".
        /// </summary>
        public static string MSubString(this string text, int startIndex, int length)
        {
            if (text == null || startIndex >= text.Length)
            {
                return text == null ? null : string.Empty;
            }

            return text.Substring(startIndex, Math.Min(length, text.Length - startIndex));
        }

        /// <summary>
        /// Turns character references in a caption into the characters, e.g. "&amp;#937;" into
        /// "Ω" and "&amp;lt;" into "&lt;".
        /// </summary>
        public static string ConvertToSpecialCharacter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return WebUtility.HtmlDecode(text);
        }

        /// <summary>
        /// Breaks the text into lines of at most maxLength characters at spaces; a word longer
        /// than maxLength stays whole on its own line. Existing line breaks are kept.
        /// </summary>
        public static string WrapString(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text) || maxLength <= 0)
            {
                return text;
            }

            StringBuilder result = new StringBuilder();
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int l = 0; l < lines.Length; l++)
            {
                if (l > 0)
                {
                    result.Append(Environment.NewLine);
                }

                int lineLength = 0;
                foreach (string word in lines[l].Split(' '))
                {
                    if (lineLength > 0 && lineLength + 1 + word.Length > maxLength)
                    {
                        result.Append(Environment.NewLine);
                        lineLength = 0;
                    }
                    else if (lineLength > 0)
                    {
                        result.Append(' ');
                        lineLength++;
                    }

                    result.Append(word);
                    lineLength += word.Length;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Drops HTML tags and decodes character references, e.g. "&lt;b&gt;News&lt;/b&gt; &amp;amp; more" gives
        /// "News &amp; more".
        /// </summary>
        public static string StripHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html;
            }

            return WebUtility.HtmlDecode(Regex.Replace(html, "<.*?>", string.Empty)).Trim();
        }
    }
}
