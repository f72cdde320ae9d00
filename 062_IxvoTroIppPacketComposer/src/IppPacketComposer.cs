/*
 * Runs request and answer exchanges with an instrument over the shared IppCommunicationInterface
 * instance. Each public operation first opens the link from the serial-port settings and sends one
 * or more standard packages. It then lets ReceiveRows fill an aggregated package until an ending
 * row, an error row on a command that breaks on errors, a closed connection or the time budget.
 * ReceiveFile reuses SendReciveStandardPackage with a FILE_READ command and decodes the collected
 * rows into bytes. SendFile announces the file with FILE_WRITE, streams it in chunks and waits for
 * the closing rows. None of these operations closes the link; only CloseCommunicationHandle does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Elsalix.SDK.Ipp;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.IppPacketComposer
{
  /// <summary>
  /// Sends one command as a standard package over the shared IppCommunicationInterface and
  /// collects the answer rows (one row per package) until an ending row or the global timeout.
  /// A file travels as rows of encoded text (see IppPacketEncoderDecoder) after a FILE_READ or
  /// FILE_WRITE command, up to a closing DONE row.
  /// </summary>
  public class IppPacketComposer : IIppPacketCmps
  {
    private const string FileReadCommand = "FILE_READ;F=";
    private const string FileWriteCommand = "FILE_WRITE;F=";
    private const string DoneRow = "DONE";
    private const string ErrorRowStart = "ERROR;E";

    private readonly IIppPacketEncoderInterfaces _encoder;

    public event GeneralCallBackObjects.CountReset DownloadCountReset;
    public event GeneralCallBackObjects.DownloadStep DownloadStepExecuted;
    public event GeneralCallBackObjects.ProgressStep ProgressStepExecuted;

    public IppPacketComposer(IIppPacketEncoderInterfaces encoder)
    {
      _encoder = encoder;
    }

    #region Interface Implementation

    public IppPackageComposerStatus SendReciveStandardPackage(SerialPortProperties serialPort, IppCommand commandIn,
      out IIppAggregatedPck outPackage, int globalTimeOut = AggregatorLevelTimeOutSettings.AggregatorIppCommandDefaultTimeOut)
    {
      // The answer stays null only when the link cannot be opened; after a failed send or receive
      // the caller still gets the partly filled aggregate.
      outPackage = null;
      var status = OpenConnection(serialPort);
      if (status != IppPackageComposerStatus.Successful)
        return status;

      var aggregated = new IppAggregatedPackage();
      // The aggregate is handed out before sending, so rows that arrive before a timeout are not
      // lost to the caller.
      outPackage = aggregated;
      status = Send(IppPackageHelper.CreateStandardPackage(commandIn.Command));
      if (status != IppPackageComposerStatus.Successful)
        return status;

      return ReceiveRows(commandIn, aggregated, globalTimeOut);
    }

    public IppPackageComposerStatus ReceiveFile(SerialPortProperties serialPort, string fileName,
      out ByteArrayBuilder fileContainer, out List<string> errorCode, int globalTimeOut = AggregatorLevelTimeOutSettings.AggregatorIppCommandDefaultTimeOut)
    {
      fileContainer = new ByteArrayBuilder();
      errorCode = new List<string>();

      var command = new IppCommand(FileReadCommand + fileName, new List<string> { DoneRow },
        new List<string> { ErrorRowStart }, false, true);
      IIppAggregatedPck answer;
      var status = SendReciveStandardPackage(serialPort, command, out answer, globalTimeOut);
      // Rows collected before a timeout are decoded as well, so fileContainer can hold part of a
      // file while the status is not Successful.
      if (answer != null)
      {
        errorCode.AddRange(answer.GetErrorCodes(Encoding.UTF8));
        foreach (var row in answer.GetAllPackagesDatas(Encoding.UTF8))
          fileContainer.Append(_encoder.DecodeDataFromTheInstrumentInByte(row).ToArray());
      }
      // A read that reached its ending row but also carried error rows becomes
      // OperationNotComplete, with the codes left in errorCode.
      if (status == IppPackageComposerStatus.Successful && errorCode.Any())
        return IppPackageComposerStatus.OperationNotComplete;
      return status;
    }

    public IppPackageComposerStatus SendFile(SerialPortProperties serialPort, string fileName, FileInfo fileInfo,
      IppTransferEncoding encoding, out List<string> errorCode, int globalTimeOut = AggregatorLevelTimeOutSettings.AggregatorIppCommandDefaultTimeOut)
    {
      errorCode = new List<string>();
      byte[] content;
      try
      {
        // Any failure to read the local file is reported before the port is touched.
        content = File.ReadAllBytes(fileInfo.FullName);
      }
      catch (Exception)
      {
        return IppPackageComposerStatus.FileMissingOrInaccessible;
      }

      var status = OpenConnection(serialPort);
      if (status != IppPackageComposerStatus.Successful)
        return status;

      // A buffer size of zero or less sends the file as one chunk. Example: 2500 bytes with a
      // 1024-byte buffer gives (2500 + 1023) / 1024 = 3 chunks of 1024, 1024 and 452 bytes. An
      // empty file gives no chunks.
      int chunkSize = serialPort.UploadDownloadBufferSize > 0 ? serialPort.UploadDownloadBufferSize : content.Length;
      int chunks = chunkSize == 0 ? 0 : (content.Length + chunkSize - 1) / chunkSize;
      DownloadCountReset?.Invoke(chunks, CallBackDownloadEvents.UploadXmlItems);

      // The header carries the name, the byte count and the encoding. The loop stops at the first
      // failed send, while DownloadStepExecuted fires after every attempted chunk.
      status = Send(IppPackageHelper.CreateStandardPackage($"{FileWriteCommand}{fileName};S={content.Length};E={encoding}"));
      for (int i = 0; i < chunks && status == IppPackageComposerStatus.Successful; i++)
      {
        var chunk = content.Skip(i * chunkSize).Take(chunkSize).ToArray();
        status = Send(IppPackageHelper.CreateStandardPackage(_encoder.EncodeDataForTheInstrument(chunk, encoding)));
        DownloadStepExecuted?.Invoke();
      }
      if (status != IppPackageComposerStatus.Successful)
        return status;

      var answer = new IppAggregatedPackage();
      // The file name serves only as command text here; ReceiveRows uses just the ending and error
      // rows of the command.
      status = ReceiveRows(new IppCommand(fileName, new List<string> { DoneRow }, new List<string> { ErrorRowStart }, false, true),
        answer, globalTimeOut);
      errorCode.AddRange(answer.GetErrorCodes(Encoding.UTF8));
      if (status == IppPackageComposerStatus.Successful && errorCode.Any())
        return IppPackageComposerStatus.OperationNotComplete;
      return status;
    }

    public IppPackageComposerStatus CloseCommunicationHandle()
    {
      IppCommunicationInterface.Instance.CloseTheCommunication();
      return IppPackageComposerStatus.Successful;
    }

    #endregion Interface Implementation

    /// <summary>
    /// An exception while linking or opening, or a link that still reports closed afterwards, both
    /// give ConnectionClosedAfterOpenRetries.
    /// </summary>
    private static IppPackageComposerStatus OpenConnection(SerialPortProperties serialPort)
    {
      try
      {
        IppCommunicationInterface.Instance.CreateLinkAndConnection(serialPort.Name, serialPort.Speed, serialPort.BlueToothLagIn_ms);
        IppCommunicationInterface.Instance.OpenConnection();
      }
      catch (Exception)
      {
        return IppPackageComposerStatus.ConnectionClosedAfterOpenRetries;
      }
      return IppCommunicationInterface.Instance.IsOpen()
        ? IppPackageComposerStatus.Successful
        : IppPackageComposerStatus.ConnectionClosedAfterOpenRetries;
    }

    private static IppPackageComposerStatus Send(IIppPackage package)
    {
      // Any send result other than Ok, Not_Ack or Timeout counts as a closed connection.
      switch (IppCommunicationInterface.Instance.SendPackageInternal(package))
      {
        case IppConnection.SendResult.Ok:
          return IppPackageComposerStatus.Successful;
        case IppConnection.SendResult.Not_Ack:
          return IppPackageComposerStatus.NotAck;
        case IppConnection.SendResult.Timeout:
          return IppPackageComposerStatus.Timeout;
        default:
          return IppPackageComposerStatus.ConnectionClosed;
      }
    }

    /// <summary>
    /// A row that starts with an ending closes the answer (kept as data unless the command drops
    /// it); a row that starts with an error start goes to the error packages and closes the answer
    /// when the command breaks on errors; any other row is data.
    /// </summary>
    private IppPackageComposerStatus ReceiveRows(IppCommand command, IppAggregatedPackage aggregated, int globalTimeOut)
    {
      // globalTimeOut bounds the whole answer in milliseconds, not each package. A failed or empty
      // receive is retried at once until the time runs out.
      var stopwatch = Stopwatch.StartNew();
      while (stopwatch.ElapsedMilliseconds <= globalTimeOut)
      {
        IIppPackage package;
        var result = IppCommunicationInterface.Instance.ReceivePackage(out package);
        if (result == IppConnection.ReceiveResult.Connection_Closed)
          return IppPackageComposerStatus.ConnectionClosed;
        if (result != IppConnection.ReceiveResult.Ok || package?.GetContent() == null)
          continue;

        var row = Encoding.UTF8.GetString(package.GetContent().ToArray());
        // Error rows are tested before ending rows, so a row that matches both counts as an error.
        // Without BreakOnError the error is kept and reading goes on.
        if (command.ErrorRows.Any(e => row.StartsWith(e)))
        {
          aggregated.GetIppErrorPackages().Add(package);
          if (command.BreakOnError)
            return IppPackageComposerStatus.Successful;
          continue;
        }
        if (command.EndingRows.Any(e => row.StartsWith(e)))
        {
          if (!command.DropEndingRow)
            aggregated.GetIppPackages().Add(package);
          return IppPackageComposerStatus.Successful;
        }
        aggregated.GetIppPackages().Add(package);
        // Progress fires once per data row; error and ending rows do not raise it.
        DownloadStepExecuted?.Invoke();
      }
      return IppPackageComposerStatus.Timeout;
    }
  }
}
