/*
 * Recomputes formula-driven values for measurements taken with virtual instruments in a tree data
 * list. It also decides from the list header's last data display version whether a list needs that
 * pass at all.
 */
using Manager.AppUtility;
using Manager.Database.DataSets;
using Manager.Util;
using System.Linq;

namespace Manager.Database.GUIDataHelper
{
    public static class FileUpdaterExtensions
    {
        public static void ConvertFileUsingFormulas(this ListTreeViewData ltvd)
        {
            foreach (var treeViewData in ltvd)
            {
                // Only measurements whose instruments report virtual are converted; a null
                // instruments value skips the item.
                if (treeViewData is TVDMeasurement && (treeViewData as TVDMeasurement)?.Instruments?.IsVirtual() == true)
                {
                    // Pairs the tree item with the interlayer measurement of the same id, which is
                    // null when none matches.
                    var ovd = new ObjectFunctionViewData(
                        new MeasurementInterlayerObject(
                            InterLayer.InterLayer.IntLayer.Measurements.FirstOrDefault(
                                f => f.Id == treeViewData.ObjectID
                            ),
                            treeViewData
                        ),
                        ltvd.Header.DatabaseRegion
                    );
                    ovd.InterpretAll();
                    // Status is copied to TempStatus after interpreting and before UpdateValues,
                    // so the update sees the freshly interpreted status.
                    ovd.TempStatus = ovd.Status;
                    ovd.UpdateValues();
                }
            }

        }

        public static bool ShouldConvertFileUsingFormulas(this ListTreeViewData treeViewData)
        {
            if (treeViewData == null) throw new System.ArgumentNullException(nameof(treeViewData));
            // A missing version or exactly "1.0" means the conversion is due; any other string,
            // such as "1.1", means it is not.
            return treeViewData.Header.LastUsedDataDisplayVersion == null || treeViewData.Header.LastUsedDataDisplayVersion.Equals("1.0");
        }
    }
}
