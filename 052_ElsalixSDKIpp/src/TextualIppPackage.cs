using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elsalix.SDK.Ipp
{

    /// <summary>
    /// IPP package that contains textual data.
    /// </summary>
    public class TextualIppPackage : IIppPackage
    {

        #region CONSTANT FIELDS

        /// <summary>
        /// An array with all possible line terminators constants.
        /// </summary>
        public static readonly char[] PossibleLineTerminators = new char[] { '\n', '\r' };

        /// <summary>
        /// The standard line terminator to be used.
        /// </summary>
        public const char StandardLineTerminator = '\r';
        #endregion

        #region INSTANCE FIELDS
        /// <summary>
        /// Package content.
        /// </summary>
        private string content;

        /// <summary>
        /// Is this package waiting for an answer?
        /// </summary>
        private bool waitForAnswer;
        #endregion

        #region METHODS

        /// <summary>
        /// Sets the package content for textual message.
        /// </summary>
        /// <param name="text">Text to set.</param>
        private void SetContent (string text)
        {
            // Quit if nothing is given

            if (String.IsNullOrEmpty (text))
            {
                this.content = String.Empty;
                return;
            }

            // Remove all line terminators

            StringBuilder contentBuilder = new StringBuilder (text.Length);
            foreach (char c in text)
            {
                // Both '\n' and '\r' are stripped anywhere in the text, not only at the end, so
                // "A\r\nB" becomes "AB".
                if (TextualIppPackage.PossibleLineTerminators.Any (t => t == c))
                    continue;

                contentBuilder.Append (c);
            }

            string content = contentBuilder.ToString ();
            // Text made up only of terminators, such as "\r\n", becomes an empty string, never
            // null, so Serialize can rely on content being set.
            if (String.IsNullOrEmpty (content))
            {
                this.content = String.Empty;
                return;
            }

            // Set the final content

            this.content = content;
        }
        #endregion
        #region IIppPackage IMPLEMENTATION

        /// <summary>
        /// Returns if this package wants an acknowledge.
        /// This package type does not want it.
        /// </summary>
        public bool DemandAcknowledge => false;

        /// <summary>
        /// Defines if this package waits for an answer.
        /// </summary>
        public bool WaitForAnswer => this.waitForAnswer;

        /// <summary>
        /// Serializes this IPP package.
        /// </summary>
        /// <returns>The serialized IPP package.</returns>
        public byte[] Serialize ()
        {
            string msgString;

            // SetContent has already removed every '\r', so this test always succeeds and one '\r'
            // is always appended; the empty text serializes to the single byte for '\r'.
            if (this.content.IndexOf (StandardLineTerminator) < 0)
            {
                msgString = this.content + TextualIppPackage.StandardLineTerminator.ToString ();
            }
            else
            {
                msgString = this.content;
            }

            return Encoding.UTF8.GetBytes (msgString);
        }

        /// <summary>
        /// Gets the package content.
        /// </summary>
        /// <returns>The package content.</returns>
        public IList<byte> GetContent () => Encoding.UTF8.GetBytes (this.content).ToList ();

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Creates a new instance of the TextualIppPackage class.
        /// </summary>
        /// <param name="text">
        /// Text to send in the package.
        /// If there is no line terminator, it uses a '\r' as default.
        /// </param>
        /// <param name="waitForAnswer">Is this package waiting for an answer?</param>
        public TextualIppPackage (string text, bool waitForAnswer = false)
        {
            this.waitForAnswer = waitForAnswer;
            // waitForAnswer is stored first; SetContent does not read it, so the order of these
            // two calls is free.
            this.SetContent (text);
        }

        /// <summary>
        /// Creates a new instance of the TextualIppPackage
        /// deserializing the saved one.
        /// </summary>
        /// <param name="serializedPackage">The serialized package.</param>
        public TextualIppPackage (IList<byte> serializedPackage)
        {
            this.waitForAnswer = false;
            // Incoming bytes are decoded and stripped of terminators in the same way as outgoing
            // text, so the received terminator is not kept in the content.
            this.SetContent (Encoding.UTF8.GetString (serializedPackage.ToArray ()));
        }

        #endregion

    }

}
