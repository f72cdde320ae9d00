/*
 * Checks SelectedDataHelper's paste rules on two copies of the demo project bound to DevExpress
 * TreeLists. The test sets the current region to the project's own region and holds the root of
 * one copy through SetCopiedNode, as a cut for one row. It then adjusts the case and asks
 * AllowPaste whether the held node may drop onto a root. Because region and held data are static,
 * finally restores the region, clears the held node and disposes both archives.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraTreeList;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectWindow
{
    public class PasteRuleTests
    {
        private static ListTreeViewData OpenDemo()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var demo = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            return new ListTreeViewData(new ZipFileInfo(new FileInfo(demo)));
        }

        private static TreeList Bind(ListTreeViewData list)
        {
            // Key and parent field names match the items' Id and ParentID, so the TreeList builds
            // its hierarchy from the list itself.
            return new TreeList { KeyFieldName = "Id", ParentFieldName = "ParentID", DataSource = list };
        }

        /// <summary>
        /// The four cases the theory runs; only the same-region other-project case expects a paste
        /// to be allowed.
        /// </summary>
        public enum Target { OtherProjectSameRegion, OtherProjectOtherRegion, OwnNodeAfterCut, NothingHeld }

        [Theory]
        [InlineData(Target.OtherProjectSameRegion, true)]
        // The demo's region (3000/1) has no transition into PAT 2000/1: mixing the regions is refused.
        [InlineData(Target.OtherProjectOtherRegion, false)]
        [InlineData(Target.OwnNodeAfterCut, false)]
        [InlineData(Target.NothingHeld, false)]
        public void PasteIsAllowedOnlyWithinTheRegionRulesAndNeverIntoTheCutNodes(Target target, bool allowed)
        {
            var source = OpenDemo();
            var other = OpenDemo();
            var region = Constants.CurrentRegion;
            // The program works in the region of the project it shows (the parent links of the
            // catalogue's objects are read in it).
            Constants.CurrentRegion = source.Header.DatabaseRegion;
            try
            {
                var sourceTree = Bind(source);
                var otherTree = Bind(other);
                var sourceRoot = sourceTree.Nodes.FirstNode;
                // The last argument marks the copy as a cut only for OwnNodeAfterCut.
                SelectedDataHelper.SetCopiedNode(source, sourceTree, new[] { sourceRoot }, target == Target.OwnNodeAfterCut);
                if (target == Target.NothingHeld)
                    SelectedDataHelper.ClearCopiedData();
                if (target == Target.OtherProjectOtherRegion)
                    other.Header.DatabaseRegion = new SimpleRegion(2000, 1L);

                // The cut case targets the very node that was cut, in its own tree; the other
                // cases target the other copy's first node.
                var result = target == Target.OwnNodeAfterCut
                    ? SelectedDataHelper.AllowPaste(source.Header.DatabaseRegion, (ITreeViewData)sourceTree.GetDataRecordByNode(sourceRoot), sourceTree)
                    : SelectedDataHelper.AllowPaste(other.Header.DatabaseRegion, (ITreeViewData)otherTree.GetDataRecordByNode(otherTree.Nodes.FirstNode), otherTree);

                Assert.Equal(allowed, result);
            }
            finally
            {
                // Reset even when the assert fails, so later tests don't inherit this region or
                // held node.
                Constants.CurrentRegion = region;
                SelectedDataHelper.ClearCopiedData();
                source.FileArchiveInfo.ZipArchive.Dispose();
                other.FileArchiveInfo.ZipArchive.Dispose();
            }
        }
    }
}
