using System.Collections.Generic;

namespace Elsalix.SDK.Ipp
{
    /// <summary>
    /// Interface for any IPP package
    /// </summary>
    public interface IIppPackage
    {

        /// <summary>
        /// Defines if this package waits for an acknowledge.
        /// </summary>
        bool DemandAcknowledge { get; }

        /// <summary>
        /// Serializes this IPP package.
        /// </summary>
        /// <returns>The serialized IPP package.</returns>
        byte[] Serialize ();

        /// <summary>
        /// Gets the package content.
        /// </summary>
        /// <returns>The package content.</returns>
        IList<byte> GetContent ();
    }
}
