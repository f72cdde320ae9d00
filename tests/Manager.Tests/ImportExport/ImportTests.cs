using System.IO;
using System.Linq;
using Manager.Controls.Browser;
using ResourceDealer.Properties;
using Xunit;

namespace Manager.Tests.ImportExport
{
    /// <summary>
    /// The main window's Import menu: an instrument's or a PC program's export file becomes a new
    /// unsaved project.
    /// </summary>
    public class ImportTests : MainWindow
    {
        /// <summary>
        /// A file that is no aPAT export and a PATLink export of which nothing can be translated (so
        /// there is no instrument to take the region from) are reported as empty or corrupted; EUL
        /// files, whose layout the SDK can't read, are reported with the SDK's reasons. No document
        /// opens.
        /// </summary>
        [Theory]
        [InlineData("btnImportAPAT_ItemClick", ".apat", true)]
        [InlineData("btnImportFromPATLink_ItemClick", ".pat", true)]
        [InlineData("btnImportDataFromEUL_ItemClick", ".eul", false)]
        [InlineData("btnImportStructure_ItemClick", ".eul", false)]
        public void AFileThatGivesNoProjectIsReported(string handler, string extension, bool emptyOrCorrupted)
        {
            var file = Temp(extension);
            if (extension == ".pat")
                File.Copy(Data("Instruments", "Data", "PatLinkPro", "export.xml"), file);
            else
                File.WriteAllText(file, "no export");
            var form = Start();
            using (var user = new User(file))
            {
                Click(form, handler);

                Assert.True(User.WaitFor(() => user.Said.Count > 0));
                if (emptyOrCorrupted)
                    Assert.Contains(Messages.FileIsEmptyOrCorrupted, user.Said.Last());
                Assert.False(form.ActiveMdiChild is BaseBrowser);
                Close(form);
            }
        }
    }
}
