/*
 * Declares conversion between text exchanged with the instrument and data: decoding to a string or
 * ByteArrayBuilder, and encoding bytes with an IppTransferEncoding.
 */
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces
{
    public interface IIppPacketEncoderInterfaces
    {
        string DecodeDataFromTheInstrumentInString(string dataIn);
        ByteArrayBuilder DecodeDataFromTheInstrumentInByte(string dataIn);
        string EncodeDataForTheInstrument(byte[] dataIn, IppTransferEncoding encoding);
    }
}
