using System;
using System.IO;
using System.Threading.Tasks;
using Ion.Sdk.Delta.Interfaces;
using Ion.Sdk.Delta.Models;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication.Ipp;

namespace Ion.Sdk.Delta
{
    /// <summary>
    /// Moves an MI 3309's autotest group over its channel. The instrument keeps the group as an
    /// autotest JSON file (the format, CRC included, that AutoTestJsonManipulator reads and
    /// writes), which travels as a file over IPP.
    /// </summary>
    public class AutoTestManipulator : IDisposable
    {
        private const string AutoTestsPath = @".\__MOS__\DELTA_AUTOTESTS.json";

        private readonly InstrumentChannel _channel;

        public event ActionStateHandler ActionStateEvent;

        public event ProgressChangedHandler ProgressUpdateEvent;

        public AutoTestManipulator(InstrumentChannel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// Reads the instrument's group; a transfer that fails or a file whose CRC does not match
        /// throws.
        /// </summary>
        public Task<DeltaAutoTestGroup> DownloadAutoTestGroupAsync()
        {
            return Task.Run(() =>
            {
                ActionStateEvent?.Invoke(nameof(DownloadAutoTestGroupAsync), "Started");
                var answer = IppTools.DownloadFile(Connection(), AutoTestsPath, progressChanged: p => ProgressUpdateEvent?.Invoke(p, 100));
                if (answer.WasError || answer.WasCanceled)
                    throw new Exception("Downloading " + AutoTestsPath + " failed, error " + answer.ErrorNumber);

                var tempFile = Path.GetTempFileName();
                try
                {
                    File.WriteAllBytes(tempFile, answer.Value);
                    using (var json = new AutoTestJsonManipulator())
                    {
                        var group = json.LoadFromJson(tempFile, out _, out _);
                        ActionStateEvent?.Invoke(nameof(DownloadAutoTestGroupAsync), "Finished");
                        return group;
                    }
                }
                finally
                {
                    File.Delete(tempFile);
                }
            });
        }

        /// <summary>
        /// Writes the group to the instrument; false when the transfer fails.
        /// </summary>
        public bool UploadAutoTestGroup(DeltaAutoTestGroup group)
        {
            ActionStateEvent?.Invoke(nameof(UploadAutoTestGroup), "Started");
            var tempFile = Path.GetTempFileName();
            try
            {
                using (var json = new AutoTestJsonManipulator())
                {
                    if (!json.SaveToJson(group, tempFile))
                        return false;
                }

                using (var content = File.OpenRead(tempFile))
                {
                    var answer = IppTools.UploadFile(Connection(), content, AutoTestsPath);
                    if (answer.WasError || answer.WasCanceled)
                        return false;
                }

                ProgressUpdateEvent?.Invoke(100, 100);
                ActionStateEvent?.Invoke(nameof(UploadAutoTestGroup), "Finished");
                return true;
            }
            finally
            {
                File.Delete(tempFile);
            }
        }

        private Elsalix.SDK.Ipp.IppConnection Connection()
        {
            if (!(_channel is IppInstrumentChannel ippChannel))
                throw new NotSupportedException("Autotest groups travel over IPP only.");
            return ippChannel.GetIppConnection();
        }

        public void Dispose()
        {
        }
    }
}
