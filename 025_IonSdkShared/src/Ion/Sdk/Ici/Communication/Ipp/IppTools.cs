/*
 * Sends IPP application commands as standard packages, then polls the connection for the packages
 * that answer them, and turns the outcome into an IppCommandResult with error, cancel and value
 * fields. SendCommand sends, and ReadAnswer collects rows until the answer is complete. Fail
 * either throws an IppException or sets WasError, depending on the command's ErrorType. UploadFile
 * chains several exchanges: COM_BUF_SIZE for the chunk size, the FILE_WRITE header, hex chunks
 * through SendData, and then the final answer. DownloadFile decodes hex rows itself. Calls must
 * run one at a time on a connection, because each treats every received package as its own answer.
 */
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
        /// <summary>
        /// The limit is 15000 ms. ReadAnswer uses it unless actionTimeoutTime is given, and
        /// DownloadFile always uses it.
        /// </summary>
        private const int DefaultActionTimeout = 15000;

        /// <summary>
        /// Sends the command and reads packets until the answer ends, the action timeout passes
        /// (the result is then an error with ErrorNumber 0) or isCanceled says so.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> SendCommand(IppConnection connection, IppCommand command,
            Func<bool> isCanceled = null, Action<int> progressChanged = null, int? actionTimeoutTime = null)
        {
            // The empty Value lets callers enumerate even after a failure. This result only serves
            // the send-failure path, because ReadAnswer builds its own.
            var result = new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() };
            var sendResult = connection.SendPackage(IppPackageHelper.CreateStandardPackage(command.Serialize()));
            if (sendResult != IppConnection.SendResult.Ok)
                return Fail(result, command, "Sending failed: " + sendResult);

            // singleRow is false, so the answer ends only on DONE or ERROR.
            return ReadAnswer(connection, command, isCanceled, progressChanged, actionTimeoutTime, false);
        }

        /// <summary>
        /// Reads the rows that answer the command until DONE or ERROR, or, for a single-row answer,
        /// until its row.
        /// </summary>
        private static IppCommandResult<IEnumerable<TaggedValue>> ReadAnswer(IppConnection connection, IppCommand command,
            Func<bool> isCanceled, Action<int> progressChanged, int? actionTimeoutTime, bool singleRow)
        {
            var result = new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() };
            var answer = new IppAnswer { SingleRow = singleRow };
            // The stopwatch is never restarted, so the limit bounds the whole answer: an answer
            // spread over many packets still gets 15000 ms in total by default.
            var timeout = Stopwatch.StartNew();
            while (!answer.IsComplete)
            {
                // Cancellation is checked before every receive. It returns WasCanceled with an
                // empty Value, and neither WasError is set nor an exception thrown.
                if (isCanceled?.Invoke() == true)
                {
                    result.WasCanceled = true;
                    return result;
                }

                // For example, actionTimeoutTime 5000 fails after 5 s, and null falls back to
                // 15000 ms.
                if (timeout.ElapsedMilliseconds > (actionTimeoutTime ?? DefaultActionTimeout))
                    return Fail(result, command, "No answer");

                // Any result other than Ok or Connection_Closed, or a null package, just loops
                // again, so the loop polls until the timeout.
                var receiveResult = connection.ReceivePackage(out var package);
                if (receiveResult == IppConnection.ReceiveResult.Connection_Closed)
                    return Fail(result, command, "Connection closed");
                if (receiveResult != IppConnection.ReceiveResult.Ok || package == null)
                    continue;

                answer.Add(IppPackageHelper.ConvertByteListToText(package.GetContent()));
                // Progress is coarse: 50 after each packet that leaves the answer open, and 100 on
                // the packet that completes it.
                progressChanged?.Invoke(answer.IsComplete ? 100 : 50);
            }

            // An ERROR answer either throws with the error number or returns WasError and
            // ErrorNumber, with Value left empty.
            if (answer.ErrorNumber != 0)
            {
                if (command.ErrorType == IppCommandErrorType.ThrowIppException)
                    throw new IppException(command.Name + " answered ERROR;E" + answer.ErrorNumber, answer.ErrorNumber);
                result.WasError = true;
                result.ErrorNumber = answer.ErrorNumber;
                return result;
            }

            // NoValue commands return an empty Value even when rows arrived.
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
            // Only rows whose tag parses as an integer become properties, so "15=1.4" gives (15,
            // "1.4") and a non-numeric tag is skipped.
            var properties = answer.Value
                .Where(v => int.TryParse(v.Tag, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                .Select(v => new KeyValuePair<int, string>(int.Parse(v.Tag, CultureInfo.InvariantCulture), v.Value));
            // The flags are copied from the answer. Value is null after an error or cancel, so
            // callers must check the flags first.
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
            // The command expects no values and uses the default 15000 ms timeout.
            return SendCommand(connection,
                new IppCommand("MENU_DOWNLOAD_UPLOAD", null, IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber),
                isCanceled);
        }

        /// <summary>
        /// Creates basePath\relativeFolder on the instrument.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> CreateDirectory(IppConnection connection, string basePath, string relativeFolder)
        {
            // Path.Combine uses the platform separator, so "A" and "B" give "A\B" on Windows. A
            // rooted relativeFolder replaces basePath entirely.
            return SendCommand(connection,
                new IppCommand("DIR_CREATE", new[] { "F=" + Path.Combine(basePath, relativeFolder) }, IppCommandResultType.NoValue,
                    IppCommandErrorType.ReturnErrorNumber));
        }

        /// <summary>
        /// Writes the stream to the instrument's file: COM_BUF_SIZE gives the chunk size, then
        /// FILE_WRITE;F=path;S=size is followed by the content, chunk by chunk as rows of hex
        /// digits; the instrument answers after the last chunk.
        /// </summary>
        public static IppCommandResult<IEnumerable<TaggedValue>> UploadFile(IppConnection connection, Stream content, string instrumentPath)
        {
            // COM_BUF_SIZE is answered by its one row, without DONE.
            var bufferSizeCommand = new IppCommand("COM_BUF_SIZE", null, IppCommandResultType.TaggedValues, IppCommandErrorType.ReturnErrorNumber);
            // The command is sent directly rather than through SendCommand, so that ReadAnswer can
            // be called with singleRow true.
            if (connection.SendPackage(IppPackageHelper.CreateStandardPackage(bufferSizeCommand.Serialize())) != IppConnection.SendResult.Ok)
                return Fail(new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() }, bufferSizeCommand, "Sending failed");
            // This call has no cancel, no progress and the default timeout.
            var bufferSize = ReadAnswer(connection, bufferSizeCommand, null, null, null, true);
            // A failed COM_BUF_SIZE becomes the upload's result.
            if (bufferSize.WasError || bufferSize.WasCanceled)
                return bufferSize;

            // The first R row gives the buffer size, and a missing or unparsable value counts as
            // 0. For example, R=1024 gives 512-byte chunks sent as 1024 hex digits, and R=0 or R=1
            // gives 1-byte chunks.
            var size = bufferSize.Value.Where(v => v.Tag == "R")
                .Select(v => int.TryParse(v.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0)
                .FirstOrDefault();
            // Each byte travels as two hex digits.
            var chunkSize = Math.Max(1, size / 2);

            // S is the stream's whole Length in invariant digits, so the stream must support
            // Length.
            var write = new IppCommand("FILE_WRITE", new[] { "F=" + instrumentPath, "S=" + content.Length.ToString(CultureInfo.InvariantCulture) },
                IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber);
            // An empty file is answered at once; otherwise the answer comes after the last chunk.
            if (content.Length == 0)
                return SendCommand(connection, write);

            // The header is sent without waiting for a reply, because the instrument answers only
            // after the data.
            if (connection.SendPackage(IppPackageHelper.CreateStandardPackage(write.Serialize())) != IppConnection.SendResult.Ok)
                return Fail(new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() }, write, "Sending failed");

            // The buffer is reused for every chunk, and Take(read) sends only the bytes read. For
            // example, 1300 bytes in 512-byte chunks go as 512, 512 and 276.
            var buffer = new byte[chunkSize];
            int read;
            while ((read = content.Read(buffer, 0, buffer.Length)) > 0)
            {
                // A failed send stops the upload, and the instrument's final answer is then not
                // read.
                var chunk = SendData(connection, buffer.Take(read).ToList());
                if (chunk.WasError || chunk.WasCanceled)
                    return chunk;
            }

            // The final answer is read against FILE_WRITE, so that command's ErrorType decides
            // whether an error throws.
            return ReadAnswer(connection, write, null, null, null, false);
        }

        /// <summary>
        /// Reads an instrument's file: FILE_READ;F=path is answered by the content in rows of hex
        /// digits (COM_BUF_SIZE bytes a row), then DONE, or by ERROR;E&lt;n&gt;.
        /// </summary>
        public static IppCommandResult<byte[]> DownloadFile(IppConnection connection, string instrumentPath,
            Func<bool> isCanceled = null, Action<int> progressChanged = null)
        {
            // Value stays null on every failure path.
            var result = new IppCommandResult<byte[]>();
            var command = new IppCommand("FILE_READ", new[] { "F=" + instrumentPath }, IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber);
            // A send failure sets only WasError, with no ErrorNumber and no exception.
            if (connection.SendPackage(IppPackageHelper.CreateStandardPackage(command.Serialize())) != IppConnection.SendResult.Ok)
            {
                result.WasError = true;
                return result;
            }

            var content = new List<byte>();
            var timeout = Stopwatch.StartNew();
            while (true)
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

                // The timer restarts on each received package, so the 15 s limit applies between
                // packages, not to the whole download.
                timeout.Restart();
                // One package can hold several rows, so it is split on CR and LF and empty pieces
                // are dropped.
                foreach (var row in IppPackageHelper.ConvertByteListToText(package.GetContent()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (row == IppAnswer.EndMarker)
                    {
                        progressChanged?.Invoke(100);
                        result.Value = content.ToArray();
                        return result;
                    }

                    if (row.StartsWith("ERROR;E", StringComparison.Ordinal))
                    {
                        result.WasError = true;
                        // "ERROR;E" is seven characters, so "ERROR;E12" gives 12. A number that
                        // doesn't parse gives -1.
                        result.ErrorNumber = int.TryParse(row.Substring(7), NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : -1;
                        return result;
                    }

                    // Digits are taken in pairs: "0AFF" gives 0x0A and 0xFF, and a trailing odd
                    // digit is ignored.
                    for (var i = 0; i + 1 < row.Length; i += 2)
                        content.Add(byte.Parse(row.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    progressChanged?.Invoke(50);
                }
            }
        }

        /// <summary>
        /// Each byte goes as two uppercase hex digits in one package, e.g. {0x0A, 0xFF} as "0AFF".
        /// No reply is awaited, and only a send failure sets WasError.
        /// </summary>
        private static IppCommandResult<IEnumerable<TaggedValue>> SendData(IppConnection connection, IList<byte> data)
        {
            var result = new IppCommandResult<IEnumerable<TaggedValue>> { Value = Enumerable.Empty<TaggedValue>() };
            var sendResult = connection.SendPackage(IppPackageHelper.CreateStandardPackage(string.Concat(data.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)))));
            if (sendResult != IppConnection.SendResult.Ok)
                result.WasError = true;
            return result;
        }

        /// <summary>
        /// The exception carries error number 0 because no instrument error exists. Otherwise the
        /// result is returned with whatever Value it already had.
        /// </summary>
        private static IppCommandResult<IEnumerable<TaggedValue>> Fail(IppCommandResult<IEnumerable<TaggedValue>> result, IppCommand command, string reason)
        {
            if (command.ErrorType == IppCommandErrorType.ThrowIppException)
                throw new IppException(command.Name + ": " + reason, 0);
            result.WasError = true;
            return result;
        }
    }
}
