using System;
using System.Linq;
using System.Text;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.IppPacketComposer
{
  /// <summary>
  /// File data travels inside the rows as text: the instrument sends two uppercase hex digits a
  /// byte; the PC sends in the transfer encoding it chooses (UTF-8 text, Base64 or hex).
  /// </summary>
  public class IppPacketEncoderDecoder : IIppPacketEncoderInterfaces
  {
    public string DecodeDataFromTheInstrumentInString(string dataIn)
    {
      return Encoding.UTF8.GetString(DecodeDataFromTheInstrumentInByte(dataIn).ToArray());
    }

    public ByteArrayBuilder DecodeDataFromTheInstrumentInByte(string dataIn)
    {
      var bytes = new ByteArrayBuilder();
      bytes.Append(Enumerable.Range(0, dataIn.Length / 2).Select(i => Convert.ToByte(dataIn.Substring(i * 2, 2), 16)));
      return bytes;
    }

    public string EncodeDataForTheInstrument(byte[] dataIn, IppTransferEncoding encoding)
    {
      switch (encoding)
      {
        case IppTransferEncoding.Ascii:
          return Encoding.UTF8.GetString(dataIn);
        case IppTransferEncoding.Base64:
          return Convert.ToBase64String(dataIn);
        case IppTransferEncoding.Hex:
          return string.Concat(dataIn.Select(b => b.ToString("X2")));
        default:
          throw new ArgumentOutOfRangeException(nameof(encoding));
      }
    }
  }
}
