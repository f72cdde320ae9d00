/*
 * Holds the state of a new-item dialog: the item type, the name being typed, and the names already
 * taken.
 */
using System.Collections.Generic;
using Manager.Database.FileSystemItem;
using Manager.Util;
using ResourceDealer.Properties;

namespace CommonControls.Forms.WinExplorer
{
    public class NewItemViewModel
    {
        public string NewName { get; set; }

        public FileSystemItemType ItemType { get; set; }

        /// <summary>
        /// Assigned only in the constructor. It is enumerated again on each duplicate check.
        /// </summary>
        public IEnumerable<string> List { get; }


        public NewItemViewModel(FileSystemItemType itemtype, IEnumerable<string> lists)
        {
            ItemType = itemtype;
            List = lists;
        }
    }
}
