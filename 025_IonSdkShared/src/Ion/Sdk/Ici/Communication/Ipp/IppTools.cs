using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Elsalix.SDK.Ipp;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    /// <summary>
    /// Sends application commands over an open IPP connection and collects their answers (see
    /// IppAnswer for the rows an answer is made of).
    /// </summary>
    public static class IppTools
    {
        private const int DefaultActionTimeout = 15000;

        /// <summary>
        /// Sends the command and reads packets until the answer ends, the action timeout passes
        /// (the result is then an error with ErrorNumber 0) or isCanceled says so.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> SendCommand(IppConnection connection, IppCommand command,
            Func<bool> isCanceled = null, Action<int> progressChanged = null, int? actionTimeoutTime = null)
        {
            var result = new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() };
            var sendResult = connection.SendPackage(IppPackageHelper.CreateStandardPackage(command.Serialize()));
            if (sendResult != IppConnection.SendResult.Ok)
                return Fail(result, command, "Sending failed: " + sendResult);

            var answer = new IppAnswer();
            var timeout = Stopwatch.StartNew();
            while (!answer.IsComplete)
            {
                if (isCanceled?.Invoke() == true)
                {
                    result.WasCanceled = true;
                    return result;
                }

                if (timeout.ElapsedMilliseconds > (actionTimeoutTime ?? DefaultActionTimeout))
                    return Fail(result, command, "No answer");

                var receiveResult = connection.ReceivePackage(out var package);
                if (receiveResult == IppConnection.ReceiveResult.Connection_Closed)
                    return Fail(result, command, "Connection closed");
                if (receiveResult != IppConnection.ReceiveResult.Ok || package == null)
                    continue;

                answer.Add(IppPackageHelper.ConvertByteListToText(package.GetContent()));
                progressChanged?.Invoke(answer.IsComplete ? 100 : 50);
            }

            if (answer.ErrorNumber != 0)
            {
                if (command.ErrorType == IppCommandErrorType.ThrowIppException)
                    throw new IppException(command.Name + " answered ERROR;E" + answer.ErrorNumber, answer.ErrorNumber);
                result.WasError = true;
                result.ErrorNumber = answer.ErrorNumber;
                return result;
            }

            if (command.ResultType == IppCommandResultType.TaggedValues)
                result.Value = answer.Values;
            return result;
        }

        /// <summary>
        /// Asks "INSTRUMENT_INFO"; the answer's fields are the numbered properties ("15=1.4",
        /// "17=1:licence").
        /// </summary>
        public static IppCommandResult<IInstrumentInfo> GetInstrumentInfo(IppConnection connection, Func<bool> isCanceled, Action<int> progressChanged)
        {
            var answer = SendCommand(connection,
                new IppCommand("INSTRUMENT_INFO", null, IppCommandResultType.TaggedValues, IppCommandErrorType.ReturnErrorNumber),
                isCanceled, progressChanged);
            var properties = answer.Value
                .Where(v => int.TryParse(v.Tag, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                .Select(v => new KeyValuePair<int, string>(int.Parse(v.Tag, CultureInfo.InvariantCulture), v.Value));
            return new IppCommandResult<IInstrumentInfo>
            {
                WasError = answer.WasError,
                ErrorNumber = answer.ErrorNumber,
                WasCanceled = answer.WasCanceled,
                Value = answer.WasError || answer.WasCanceled ? null : new InstrumentInfo(properties)
            };
        }

        /// <summary>
        /// Instruments from IPP protocol 1.4 on take transfers only in their download/upload menu.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> EnterDownloadUploadMenu(IppConnection connection, Func<bool> isCanceled)
        {
            return SendCommand(connection,
                new IppCommand("MENU_DOWNLOAD_UPLOAD", null, IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber),
                isCanceled);
        }

        /// <summary>
        /// Creates basePath\relativeFolder on the instrument.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> CreateDirectory(IppConnection connection, string basePath, string relativeFolder)
        {
            return SendCommand(connection,
                new IppCommand("DIR_CREATE", new[] { "F=" + Path.Combine(basePath, relativeFolder) }, IppCommandResultType.NoValue,
                    IppCommandErrorType.ReturnErrorNumber));
        }

        /// <summary>
        /// Writes the stream to the instrument's file: COM_BUF_SIZE gives the chunk size, then
        /// FILE_WRITE;F=path;S=size is followed by the content, chunk by chunk as hex, each chunk
        /// answered like a command.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> UploadFile(IppConnection connection, Stream content, string instrumentPath)
        {
            var bufferSize = SendCommand(connection,
                new IppCommand("COM_BUF_SIZE", null, IppCommandResultType.TaggedValues, IppCommandErrorType.ReturnErrorNumber));
            if (bufferSize.WasError || bufferSize.WasCanceled)
                return bufferSize;

            var size = bufferSize.Value.Where(v => v.Tag == "R")
                .Select(v => int.TryParse(v.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0)
                .FirstOrDefault();
            // Each byte travels as two hex digits.
            var chunkSize = Math.Max(1, size / 2);

            var start = SendCommand(connection,
                new IppCommand("FILE_WRITE", new[] { "F=" + instrumentPath, "S=" + content.Length.ToString(CultureInfo.InvariantCulture) },
                    IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber));
            if (start.WasError || start.WasCanceled)
                return start;

            var buffer = new byte[chunkSize];
            int read;
            while ((read = content.Read(buffer, 0, buffer.Length)) > 0)
            {
                var chunk = SendData(connection, buffer.Take(read).ToList());
                if (chunk.WasError || chunk.WasCanceled)
                    return chunk;
            }

            return start;
        }

        /// <summary>
        /// Reads an instrument's file: FILE_READ;F=path answers one row with S=size (or
        /// ERROR;E&lt;n&gt;), then the content follows in data packets until size bytes have come.
        /// </summary>
        public static IppCommandResult<byte[]> DownloadFile(IppConnection connection, string instrumentPath,
            Func<bool> isCanceled = null, Action<int> progressChanged = null)
        {
            var result = new IppCommandResult<byte[]>();
            var command = new IppCommand("FILE_READ", new[] { "F=" + instrumentPath }, IppCommandResultType.TaggedValues, IppCommandErrorType.ReturnErrorNumber);
            if (connection.SendPackage(IppPackageHelper.CreateStandardPackage(command.Serialize())) != IppConnection.SendResult.Ok)
            {
                result.WasError = true;
                return result;
            }

            IppAnswer header = null;
            int size = 0;
            var content = new List<byte>();
            var timeout = Stopwatch.StartNew();
            while (header == null || content.Count < size)
            {
                if (isCanceled?.Invoke() == true)
                {
                    result.WasCanceled = true;
                    return result;
                }

                if (timeout.ElapsedMilliseconds > DefaultActionTimeout)
                {
                    result.WasError = true;
                    return result;
                }

                var receiveResult = connection.ReceivePackage(out var package);
                if (receiveResult == IppConnection.ReceiveResult.Connection_Closed)
                {
                    result.WasError = true;
                    return result;
                }

                if (receiveResult != IppConnection.ReceiveResult.Ok || package == null)
                    continue;

                timeout.Restart();
                if (header != null)
                {
                    content.AddRange(package.GetContent());
                    progressChanged?.Invoke(content.Count * 100 / size);
                    continue;
                }

                header = new IppAnswer();
                header.Add(IppPackageHelper.ConvertByteListToText(package.GetContent()));
                if (header.ErrorNumber != 0)
                {
                    result.WasError = true;
                    result.ErrorNumber = header.ErrorNumber;
                    return result;
                }

                size = header.Values.Where(v => v.Tag == "S")
                    .Select(v => int.TryParse(v.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0)
                    .FirstOrDefault();
            }

            result.Value = content.Take(size).ToArray();
            return result;
        }

        private static IppCommandResult<IEnumerable<TaggedValue>> SendData(IppConnection connection, IList<byte> data)
        {
            var result = new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() };
            var sendResult = connection.SendPackage(IppPackageHelper.CreateStandardPackage(data, DataIppPackage.Encoding.Hex));
            if (sendResult != IppConnection.SendResult.Ok)
                result.WasError = true;
            return result;
        }

        private static IppCommandResult<IEnumerable<TaggedValue>> Fail(IppCommandResult<IEnumerable<TaggedValue>> result, IppCommand command, string reason)
        {
            if (command.ErrorType == IppCommandErrorType.ThrowIppException)
                throw new IppException(command.Name + ": " + reason, 0);
            result.WasError = true;
            return result;
        }
    }
}
