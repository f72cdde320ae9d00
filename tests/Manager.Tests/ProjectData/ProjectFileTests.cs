/*
 * Checks that a project keeps its items through ListTreeViewData. The first test opens the demo
 * archive, saves it under a new temp name and reopens the copy, expecting the same item ids in the
 * same order. The second hands a nested autotest layout to TestProject.Open and expects each item
 * read once under its own parent. Each test disposes the archive handles it opened and removes its
 * temp file or folder in finally.
 */
using System;
using System.IO;
using System.Linq;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class ProjectFileTests
    {
        [Fact]
        public void ProjectSavedAndOpenedAgainKeepsItsItems()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var demo = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            // A Guid name keeps the copy unique across runs, and the zip extension makes it read
            // as a project archive.
            var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Constants.ZIP_FILE_EXTENSION);
            try
            {
                var list = new ListTreeViewData(new ZipFileInfo(new FileInfo(demo)));
                list.SaveAs(copy);
                // Releases the demo archive handle once the copy is saved.
                list.FileArchiveInfo.ZipArchive.Dispose();
                var reopened = new ListTreeViewData(new ZipFileInfo(new FileInfo(copy)));
                reopened.FileArchiveInfo.ZipArchive.Dispose();

                Assert.NotEmpty(list);
                // Ids are compared as ordered sequences, so the copy must keep item order, not
                // only the set of items.
                Assert.Equal(list.Select(x => x.Id), reopened.Select(x => x.Id));
            }
            finally
            {
                File.Delete(copy);
            }
        }

        /// <summary>
        /// An autotest holding a measurement and a child autotest with a measurement of its own
        /// is read with each item once, each under its own autotest.
        /// </summary>
        [Fact]
        public void AutotestInsideAnAutotestIsReadOnce()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Outer autotest t1 holds measurement m1 and inner autotest t2, which holds m2;
                // both measurements share MID 12 and the same result layout.
                var list = Manager.Tests.Reports.TestProject.Open(folder,
                    "<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID><Ms>" +
                    "<AT Id=\"t1\"><AT_Header><N>Outer</N></AT_Header><Ms>" +
                    "<M Id=\"m1\"><MID>12</MID><S>1</S><Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs></M>" +
                    "<AT Id=\"t2\"><AT_Header><N>Inner</N></AT_Header><Ms>" +
                    "<M Id=\"m2\"><MID>12</MID><S>1</S><Rs><R Id=\"1\"><V>0.15 Ohm</V></R></Rs></M>" +
                    "</Ms></AT></Ms></AT></Ms></SO></Data>");
                // The ?. skips the dispose when no archive handle was set.
                list.FileArchiveInfo.ZipArchive?.Dispose();

                // Sorting lets the check count each of the five ids once regardless of read order;
                // a duplicate read would add a sixth entry.
                Assert.Equal(new[] { "m1", "m2", "s1", "t1", "t2" }, list.Select(x => x.Id).OrderBy(x => x));
                // m2 must hang under t2, not t1, even though it sits inside both.
                Assert.Equal("t2", list.Single(x => x.Id == "m2").ParentID);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
