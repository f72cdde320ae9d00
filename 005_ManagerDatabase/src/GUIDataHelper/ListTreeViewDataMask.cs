/*
 * Copies one chosen item from another tree into the wrapped list. It adds the item and any
 * ancestors that are missing, then the item's direct children, and merges the children's
 * instruments and users into the list without duplicates by GuId. Attachment paths met along the
 * way are gathered in AttachmentsList. CopyImagesFromZipFile then copies the matching entries from
 * the master list's archive, so it must run after AddRecursiveTreeViewDataAndCopyEmptyChildreen.
 */
using Ionic.Zip;
using Manager.Database.Autotests;
using Manager.Database.Interfaces;
using Manager.Util;
using static Manager.Util.MStructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.Database.GUIDataHelper
{
    public class ListTreeViewDataMask
    {
        public ListTreeViewDataMask(ListTreeViewData list)
        {
            ListTVD = list;
        }

        ListTreeViewData ListTVD;
        /// <summary>
        /// Instruments and users gathered from children accumulate in these fields across calls;
        /// they are not reset.
        /// </summary>
        private Instruments instruments = new Instruments();
        private Users users = new Users();
        public List<string> AttachmentsList { get; set; }

        /// <summary>
        /// Nothing is added if an item with the same id is already in the list; AttachmentsList is
        /// rebuilt on each call.
        /// </summary>
        public void AddRecursiveTreeViewDataAndCopyEmptyChildreen(RecursiveTreeViewData item)
        {
            AttachmentsList = new List<string>();
            if (!ListTVD.Any(x => x.Id.Equals(item.Id)))
            {
                addItem(item);
                addChildren(item);
            }
            // Blank or whitespace-only attachment paths are removed before CopyImagesFromZipFile
            // uses the list.
            AttachmentsList.RemoveAll(x => x.Trim().Equals(""));
        }

        /// <summary>
        /// Adds only the item's direct children, under the item itself; grandchildren are not
        /// visited.
        /// </summary>
        private void addChildren(RecursiveTreeViewData item)
        {
            if (item == null)
            {
                return;
            }

            try
            {
                foreach (var child in item.Children)
                {
                    ListTVD.Add(child.iTVD.Element, item.iTVD, removeResultsdTag: false);
                    if (child.iTVD.HavingInstrumentData)
                    {
                        // Children that have instrument data are also passed to AddNew after the
                        // plain Add.
                        ListTVD.AddNew(child.iTVD.Element, item.iTVD, true);
                    }
                    this.instruments.AddRange(child.iTVD.GetInstrumentInfo());
                    this.users.Add(child.iTVD.GetUserData());
                    if (child.iTVD is TVDAutotest)
                    {
                        // Image paths of autotest children join the attachment list.
                        AttachmentsList.AddRange(AutotestParseHelper.GetImagePathList(child.iTVD.Element));
                    }
                }

                // Duplicates by GuId are collapsed first, then instruments the list already has
                // are skipped by InstrumentComparer.
                ListTVD.Instruments.AddRange(instruments.DistinctBy(x => x.GuId).Except(ListTVD.Instruments, new InstrumentComparer()));
                // Users without a GuId are dropped before the merge.
                users.RemoveAll(x => x.GuId == null);
                ListTVD.Users.AddRange(users.DistinctBy(x => x.GuId).Except(ListTVD.Users, new UserDataComparer()));
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Walks upward through Parent: the item is added before its parent, and the recursion goes
        /// on to the root even past ancestors that are already present.
        /// </summary>
        private void addItem(RecursiveTreeViewData item)
        {
            if (item == null)
            {
                return;
            }

            try
            {
                if (!ListTVD.Any(x => x.Id.Equals(item.iTVD.Id)))
                {
                    ListTVD.Add(item.iTVD.Element, item.Parent?.iTVD, removeResultsdTag: false);
                    // Attachment paths are collected only for items added here, from every
                    // descendant element with the attachment tag.
                    foreach (var att in item.iTVD.Element.Descendants(Attachment.StringValue))
                    {
                        AttachmentsList.Add(att.Value);
                    }
                }
                addItem(item.Parent);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void CopyImagesFromZipFile(ListTreeViewData masterList)
        {
            ZipEntry zipImage = null;
            foreach(var imagePath in AttachmentsList)
            {
                // The first master entry whose path matches by relative-path equality is taken.
                zipImage = masterList.FileArchiveInfo.ZipArchive.Entries.FirstOrDefault(x => MPath.IsEqualRelativePath(x.FileName, imagePath));
                // An entry already present in the destination under the same name is left as it
                // is.
                if (zipImage != null && ListTVD.FileArchiveInfo.ZipArchive[zipImage.FileName] == null)
                {
                    // The content is not copied now: the opener reads from the master archive when
                    // the destination is saved, so the master archive must stay open until then,
                    // and the closer closes that reader after the write.
                    ListTVD.FileArchiveInfo.ZipArchive.AddEntry(zipImage.FileName, (name) => masterList.FileArchiveInfo.ZipArchive[name].OpenReader(),
                        (name, stream) =>
                        {
                            stream.Close();
                        });
                }
            }
        }
    }
}
