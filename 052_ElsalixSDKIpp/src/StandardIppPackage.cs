using System.Collections.Generic;

namespace Elsalix.SDK.Ipp
{
    /// <summary>
    /// Implementation of the standard IPP package.
    /// </summary>
    public class StandardIppPackage : DataIppPackage
    {

        #region CONSTANT FIELDS

        /// <summary>
        /// Command identifier for Standard IPP package.
        /// </summary>
        public const char COMMAND = 'S';
        #endregion

        #region DataIppPackage IMPLEMENTATION

        /// <summary>
        /// Command identifier for Standard IPP package.
        /// </summary>
        protected override char Command => StandardIppPackage.COMMAND;

        /// <summary>
        /// Data extracted from the serialized package in the constructor.
        /// </summary>
        protected override byte[] AdditionalData => base.AdditionalData;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// The port arguments are passed through unchanged; the helper factory methods always pass
        /// '-' for both ports.
        /// </summary>
        public StandardIppPackage(char fromDevice, char toDevice, char srcPort, char dstPort, IList<byte> content, Encoding encoding) : base(fromDevice, toDevice, srcPort, dstPort, content, encoding)
        {
        }

        /// <summary>
        /// Builds a package from bytes received on the link, parsing them in the base class.
        /// </summary>
        public StandardIppPackage(byte[] serializedPackage) : base(serializedPackage)
        {
        }
        #endregion

    }
}
