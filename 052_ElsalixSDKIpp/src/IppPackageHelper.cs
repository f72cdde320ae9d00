using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elsalix.SDK.Ipp
{
    /// <summary>
    /// Helper class with several static methods.
    /// </summary>
    public static class IppPackageHelper
    {

        #region CONSTANT FIELDS

        /// <summary>
        /// Home IPP address.
        /// </summary>
        public const char HOME_ADDRESS = 'p';

        /// <summary>
        /// Remote IPP address.
        /// </summary>
        public const char REMOTE_ADDRESS = 'G';

        #endregion

        #region STATIC METHODS

        /// <summary>
        /// Creates a standard IPP package using serial ports 0, predefined 'toDevice'
        /// and 'fromDevice' and standard IPP commands configuration.
        /// This package requires an acknowledge, and by default applies
        /// the UTF-8 encoding.
        /// </summary>
        /// <param name="content">Bytes that will be inside the package content.</param>
        /// <param name="encoding">The encoding to use with this package.</param>
        /// <param name="from">The device that sends the package.</param>
        /// <param name="to">The device that will receive the package.</param>
        /// <returns>A StandardIppPackage implementation.</returns>
        public static StandardIppPackage CreateStandardPackage (IList<byte> content, DataIppPackage.Encoding encoding = DataIppPackage.Encoding.Utf8, char from = IppPackageHelper.HOME_ADDRESS, char to = IppPackageHelper.REMOTE_ADDRESS) => new StandardIppPackage(from, to, '-', '-', content, encoding);

        /// <summary>
        /// Creates a standard IPP package using serial ports 0, predefined 'toDevice'
        /// and 'fromDevice' and standard IPP commands configuration.
        /// This package requires an acknowledge, and by default applies
        /// the UTF-8 encoding.
        /// </summary>
        /// <param name="text">Text that will be inside the package content.</param>
        /// <param name="encoding">The encoding to use with this package.</param>
        /// <param name="from">The device that sends the package.</param>
        /// <param name="to">The device that will receive the package.</param>
        /// <returns>A StandardIppPackage implementation.</returns>
        public static StandardIppPackage CreateStandardPackage (string text, DataIppPackage.Encoding encoding = DataIppPackage.Encoding.Utf8, char from = IppPackageHelper.HOME_ADDRESS, char to = IppPackageHelper.REMOTE_ADDRESS) => new StandardIppPackage(from, to, '-', '-', ConvertTextToByteList(text), encoding);

        /// <summary>
        /// Creates a textual IPP package with the given text, and uses
        /// the standard line terminator '\r' if none was found. This package does not require
        /// an acknowledge, and does not require an answer unless explicitly set.
        /// </summary>
        /// <param name="text">The text to use as package content.</param>
        /// <param name="waitForAnswer">Defines if the client application that sends this package demands an answer.</param>
        /// <returns>A TextualIppPackage implementation.</returns>
        public static TextualIppPackage CreateTextualPackage (string text, bool waitForAnswer = false) => new TextualIppPackage(text, waitForAnswer);

        /// <summary>
        /// Converts an IList&lt;byte&gt; to string using UTF-8 encoding.
        /// </summary>
        /// <param name="list">A list of bytes.</param>
        /// <returns>A string.</returns>
        public static string ConvertByteListToText (IList<byte> list) => Encoding.UTF8.GetString (list.ToArray ());

        /// <summary>
        /// Converts a string to an IList&lt;byte&gt; using UTF-8 encoding.
        /// </summary>
        /// <param name="text">A string.</param>
        /// <returns>A list of bytes.</returns>
        public static IList<byte> ConvertTextToByteList (string text) => Encoding.UTF8.GetBytes (text).ToList ();
        #endregion

    }

}
