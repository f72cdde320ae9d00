/*
 * Decides whether tree items copied from one region may be pasted into another. It uses a fixed
 * table of allowed region pairs, each row naming a source region, a target region and the
 * structure object Ids permitted across it. The table is built once, on first read of
 * TransitionTable, from the structure objects loaded at that moment. Later callers reuse it unless
 * the setter replaces it. AllowPaste checks a single item. AllowPasteAll applies it across a whole
 * selection and prunes rejected items together with everything below them.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.Database.Interfaces;
using InterLayer.Core;

namespace Manager.Database.StructureHelper
{
    public class TransionMixingRegion
    {

        /// <summary>
        /// Null until first read of TransitionTable, which then creates and keeps the instance.
        /// </summary>
        private static TransitionMixingRegionTable transitionTable;
        public class TransitionMixingRegionRow
        {
            /// <summary>
            /// Each region is built from a master mask and a region mask, so a row's direction
            /// matters: (2000,1 to 2000,2) differs from (2000,2 to 2000,1).
            /// </summary>
            public TransitionMixingRegionRow(int fromMasterRegionMask, int fromRegionMask, int toMasterRegionMask, int toRegionMask, HashSet<int> ids)
            {
                FromRegion = new SimpleRegion(fromMasterRegionMask, fromRegionMask);
                ToRegion = new SimpleRegion(toMasterRegionMask, toRegionMask);
                AllowedObjectIds = ids;
            }
            #region Properties

            public SimpleRegion FromRegion { get; set; }
            public SimpleRegion ToRegion { get; set; }
            public HashSet<int> AllowedObjectIds { get; set; }

            #endregion
        }

        /// <summary>
        /// Rows are only added in the constructor, and the table is a BindingList, so bound views
        /// see the same rows that AllowPaste searches.
        /// </summary>
        public class TransitionMixingRegionTable : BindingList<TransitionMixingRegionRow>
        {
            public TransitionMixingRegionTable()
            {
                // This one set instance is shared by the next eight rows, so changing
                // AllowedObjectIds on any of them changes all eight.
                HashSet<int> ids = getIds(new SimpleRegion(2000, 1L));
                ids.RemoveWhere(x => x == 76 || x == 78);

                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 2, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 4, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 8, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 16, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 32, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 64, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 128, ids));
                this.Add(new TransitionMixingRegionRow(2000, 1, 2000, 256, ids));

                // A fresh set is built rather than editing the previous one, so removing these Ids
                // leaves the first eight rows untouched.
                ids = getIds(new SimpleRegion(2000, 1L));
                ids.RemoveWhere(x => x == 109 || x == 111 || x == 118);

                this.Add(new TransitionMixingRegionRow(2000, 2, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 4, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 8, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 16, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 32, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 64, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 128, 2000, 1, ids));
                this.Add(new TransitionMixingRegionRow(2000, 256, 2000, 1, ids));

                // Each of these rows gets its own copy of localIds. The masks are paired but not
                // always equal: 1000,1 goes to 2000,4 and 1000,512 goes to 2000,256, while mask 4
                // never appears on the 1000 side.
                int[] localIds = { 109, 113, 115, 117, 118, 125 };
                this.Add(new TransitionMixingRegionRow(1000, 2, 2000, 2, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 1, 2000, 4, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 8, 2000, 8, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 32, 2000, 32, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 64, 2000, 64, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 16, 2000, 16, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 128, 2000, 128, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(1000, 512, 2000, 256, new HashSet<int>(localIds)));

                // These rows are the reverse of the previous eight, with the same mask pairing
                // turned around.
                this.Add(new TransitionMixingRegionRow(2000, 2, 1000, 2, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 4, 1000, 1, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 8, 1000, 8, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 32, 1000, 32, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 64, 1000, 64, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 16, 1000, 16, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 128, 1000, 128, new HashSet<int>(localIds)));
                this.Add(new TransitionMixingRegionRow(2000, 256, 1000, 512, new HashSet<int>(localIds)));

                // Every region 2000 mask from 2 to 256 may paste into 3000,1, limited to
                // exportIds.
                int[] exportIds = { 42, 35, 109, 111, 113, 115, 117 };
                this.Add(new TransitionMixingRegionRow(2000, 2, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 4, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 8, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 16, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 32, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 64, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 128, 3000, 1, new HashSet<int>(exportIds)));
                this.Add(new TransitionMixingRegionRow(2000, 256, 3000, 1, new HashSet<int>(exportIds)));

                // getIds runs again for each of these eight rows, so each row holds its own set,
                // and the constructor scans all structure objects once per call.
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 2, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 4, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 8, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 16, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 32, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 64, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 128, getIds(new SimpleRegion(3000, 1L))));
                this.Add(new TransitionMixingRegionRow(3000, 1, 2000, 256, getIds(new SimpleRegion(3000, 1L))));

                // Pastes between 3000,1 and each listed 1000 mask are limited to crossLocalIds in
                // both directions, with a separate set per row.
                int[] crossLocalIds = { 109, 113, 115, 117 };
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 2, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 8, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 16, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 32, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 64, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 128, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(3000, 1, 1000, 512, new HashSet<int>(crossLocalIds)));

                this.Add(new TransitionMixingRegionRow(1000, 1, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 2, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 8, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 16, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 32, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 64, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 128, 3000, 1, new HashSet<int>(crossLocalIds)));
                this.Add(new TransitionMixingRegionRow(1000, 512, 3000, 1, new HashSet<int>(crossLocalIds)));
            }

            /// <summary>
            /// Collects the Id of every structure object that has at least one parent in the given
            /// region. It also adds the Ids of that object's parents under Constants.CurrentRegion,
            /// not under the passed region. The result therefore also depends on the current region
            /// at the time the table is built. The Contains checks only skip Ids already present,
            /// since the HashSet ignores duplicates anyway.
            /// </summary>
            private HashSet<int> getIds(SimpleRegion region)
            {
                HashSet<int> ids = new HashSet<int>();
                foreach (InterLayer.DBParameters.DataSets.StructureObjects.StructureObject structureObject in InterLayer.InterLayer.IntLayer.StructureObjects)
                {
                    if (structureObject.Parents.GetByRegion(region, !Constants.Nadstandard).Any())
                    {
                        if (!ids.Contains(structureObject.Id))
                            ids.Add(structureObject.Id);
                        foreach (int parentId in structureObject.Parents.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Where(parent => !ids.Contains(parent.BaseObject.Id)).Select(parent => parent.BaseObject.Id))
                            ids.Add(parentId);
                    }
                }
                return ids;
            }

            /// <summary>
            /// Any row whose source and target regions match is enough. Only TVDStructureObject
            /// items must also have their ObjectID in that row's allowed set; all other tree items
            /// pass on the region pair alone.
            /// </summary>
            public bool AllowPaste(SimpleRegion _fromRegion, SimpleRegion _toRegion, ITreeViewData iTVD)
            {
                if (!(iTVD is TVDStructureObject))
                    return this.Any(x => x.FromRegion.Equal(_fromRegion) && x.ToRegion.Equal(_toRegion));
                else
                    return this.Any(x => x.FromRegion.Equal(_fromRegion) && x.ToRegion.Equal(_toRegion) && x.AllowedObjectIds.Contains(iTVD.ObjectID));
            }

            /// <summary>
            /// The flat list is turned into a tree first, so rejecting an item also drops its
            /// descendants, even ones that would pass on their own. For example, if a parent fails
            /// and its child passes, neither is returned. The result is false as soon as any item
            /// fails.
            /// </summary>
            public bool AllowPasteAll(SimpleRegion _fromRegion, SimpleRegion _toRegion, IEnumerable<ITreeViewData> iTVDlist, out IEnumerable<ITreeViewData> outiTVDlist)
            {
                bool outValue = true;
                GUIDataHelper.RecursiveTreeViewdataCollection rc = GUIDataHelper.RecursiveTreeViewData.FlatObjectsToRecursiveObjects(iTVDlist, false);
                foreach (ITreeViewData iTVDi in iTVDlist)
                {
                    if (!AllowPaste(_fromRegion, _toRegion, iTVDi))
                    {
                        rc.RemoveItemWithDescentants(rc.FindById(iTVDi.Id));
                        outValue = false;
                    }
                }

                // The Select is deferred, so the output list reflects rc.List at the time it is
                // enumerated.
                outiTVDlist = rc.List.Select(x => x.iTVD);
                return outValue;
            }
        }

        /// <summary>
        /// The setter lets callers replace or clear the table; after setting null, the next read
        /// rebuilds it from current data.
        /// </summary>
        public static TransitionMixingRegionTable TransitionTable
        {
            get
            {
                if (transitionTable == null)
                {
                    transitionTable = new TransitionMixingRegionTable();
                }
                return transitionTable;
            }
            set
            {
                transitionTable = value;
            }
        }
    }
}
