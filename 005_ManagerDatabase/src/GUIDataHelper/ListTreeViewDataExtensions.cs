/*
 * Builds XML for the subtree under one item of a tree data list by following ParentID links down
 * from the item with the given id. One walk yields structure objects and the other yields
 * measurements that carry user data. Both walks are lazy iterators that find each item's children
 * by scanning the whole list, so nothing runs until the result is enumerated.
 */
using Manager.Database.Autotests;
using Manager.Database.Interfaces;
using static Manager.Util.MStructure;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.GUIDataHelper
{
    public static class ListTreeViewDataExtensions
    {
        public static IEnumerable<XElement> GetStructureObjectsSubTreeXData(this ListTreeViewData data, string structureObjectId)
        {
            // If no item has the id, the sequence is empty; all items sharing the id are walked.
            return getStructureObjectsSubTreeXData(data, data.Where(a => a.Id == structureObjectId));
        }

        /// <summary>
        /// Gets a list of XML Elements that represent a structure object in the data structure.
        /// </summary>
        internal static IEnumerable<XElement> getStructureObjectsSubTreeXData(ListTreeViewData treeViewData, IEnumerable<ITreeViewData> items)
        {
            // Items that are not structure objects are neither yielded nor descended into, so a
            // branch stops at the first other kind of item.
            foreach (var item in items.OfType<TVDStructureObject>())
            {
                yield return item.ToXML();

                // Pre-order: an element is yielded before the elements of its descendants.
                foreach (var element in getStructureObjectsSubTreeXData(treeViewData, treeViewData.Where(a => a.ParentID == item.Id)))
                {
                    yield return element;
                }
            }
        }

        public static IEnumerable<XElement> GetMeasurementSubTreeXData(this ListTreeViewData data, string structureObjectId)
        {
            return getMeasurementSubTreeXData(data, data.Where(a => a.Id == structureObjectId));
        }

        /// <summary>
        /// Gets a list of XML Elements that represent a measurement object in the data structure.
        /// </summary>
        internal static IEnumerable<XElement> getMeasurementSubTreeXData(ListTreeViewData treeViewData, IEnumerable<ITreeViewData> items)
        {
            // Unlike the structure walk, every item is descended into and only the yield is
            // filtered, so measurements under any kind of parent are reached.
            foreach (var item in items)
            {
                if (item is TVDMeasurementWithUserData)
                {
                    yield return item.ToXML();
                }

                foreach (var element in getMeasurementSubTreeXData(treeViewData, treeViewData.Where(a => a.ParentID == item.Id)))
                {
                    yield return element;
                }

            }
        }
    }
}
