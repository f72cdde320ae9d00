using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using InterLayer.Instruments;
using Manager.Database.GUIDataHelper;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.AppUtility;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using static InterLayer.InterLayer;

namespace Manager.Forms
{
    /// <summary>
    /// Leads through the import of an instrument's export file (EUL): picks the file, then reads
    /// which instrument wrote it, whose profile the SDK needs to translate the measurements.
    /// </summary>
    public class ImportEULfileWizard : Component
    {
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// The header of the project the file becomes: the region of the instrument that wrote it;
        /// set by ReadFile.
        /// </summary>
        public Header FileHeader { get; private set; }

        public FileInfo SourceFileInfo { get; private set; }

        /// <summary>
        /// The profile of the instrument that wrote the file; set by ReadFile.
        /// </summary>
        public InstrumentProfile InstrumentProfile { get; private set; }

        public bool OpenFileDialog()
        {
            using (var dialog = new XtraOpenFileDialog())
            {
                dialog.Filter = "EUL files (*.eul)|*.eul|All files (*.*)|*.*";
                dialog.InitialDirectory = CommonData.GetDefaultFolder();
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;

                SourceFileInfo = new FileInfo(dialog.FileName);
                return true;
            }
        }

        public bool ReadFile()
        {
            using (new WaitCursor())
            using (var parser = new SdkLegacyAggregatorFactory())
            {
                var result = parser.GetInstrumentsFromFile(SourceFileInfo);
                if (result.IsFailed)
                {
                    Prompt.ShowMessageBox(result);
                    return false;
                }

                InstrumentProfile = IntLayer.InstrumentProfiles.GetByCode(result.Value.ProfileCode);
                FileHeader = new Header(InterlayerUtils.GetInstrumentChildRegion(result.Value));
            }

            if (InstrumentProfile == null)
            {
                Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            base.Dispose(disposing);
        }
    }
}
