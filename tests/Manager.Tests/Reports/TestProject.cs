/*
 * Writes a project file into a folder and opens it as the project window's data. The file is a zip
 * with one DataSource.padf entry. That entry holds a Database root with a fixed header and the
 * given data, checksummed into the root's Id.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Ionic.Zip;
using Manager.Util;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// A project file as the program saves one (DataSource.padf in a zip, its checksum in the root's
    /// Id): a workshop holding a kettle with one R low measurement (R PE 0.12 Ω at 10 A).
    /// </summary>
    internal static class TestProject
    {
        private const string Data =
            "<Data>" +
            "<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
            "<SO Id=\"a1\"><OID>35</OID><N>Kettle</N><PID>s1</PID><C>Blue handle</C><Ms>" +
            "<M Id=\"m1\"><MID>12</MID><S>1</S><C>After repair</C><Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs><MPs><MP Id=\"2\"><V>10 A</V></MP></MPs></M>" +
            "</Ms></SO>" +
            "</Data>";

        public static ListTreeViewData Open(string folder, string data = Data)
        {
            Assert(Catalogues.IntLayer != null);
            var root = new XElement("Database",
                new XElement("Header",
                    new XElement("RegionId", "3000"), new XElement("ChildRegionId", "1"),
                    new XElement("FileCreator", "PC"), new XElement("AssemblyVersion", "1.0.0.0"), new XElement("FileOwner", "CA")),
                XElement.Parse(data));
            var crc = new CRCheck();
            // The checksum is computed from the root before the Id attribute exists, and then
            // stored in it.
            root.SetAttributeValue("Id", crc.ComputeCRC(crc.getContentForElsalixCrcChecking(root.ToString())));
            var path = Path.Combine(folder, "Workshop.solrerel");
            using (var zip = new ZipFile(path, Encoding.UTF8))
            {
                // XElement's text has no XML declaration, so the declaration and a line break are
                // written in front of it by hand.
                zip.AddEntry("DataSource.padf", new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).Declaration + Environment.NewLine + root, Encoding.UTF8);
                zip.Save();
            }
            // The data is read from the saved zip, not from the elements built here.
            return new ListTreeViewData(new ZipFileInfo(new FileInfo(path)));
        }

        /// <summary>
        /// A local check that throws InvalidOperationException when the catalogue is missing.
        /// </summary>
        private static void Assert(bool condition)
        {
            if (!condition) throw new InvalidOperationException();
        }
    }
}
