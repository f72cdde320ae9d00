/*
 * Holds a tree built from flat tree view data: the flat source, a node list and an id-to-node
 * dictionary. FindById reads the dictionary. RemoveItemWithDescentants edits only List, so removed
 * nodes stay findable by id.
 */
using Manager.Database.Interfaces;
using System;
using System.Collections.Generic;

namespace Manager.Database.GUIDataHelper
{
    public class RecursiveTreeViewdataCollection : IDisposable
    {
        public RecursiveTreeViewdataCollection(IEnumerable<ITreeViewData> flatObjects)
        {
            this.FlatObjects = flatObjects;
        }
        public IEnumerable<ITreeViewData> FlatObjects { get; private set; }

        public List<RecursiveTreeViewData> List { get; set; }

        public Dictionary<string, RecursiveTreeViewData> ItemDictionary { get; set; }

        public ReportFilter ReportFilter { get; set; }

        public void Dispose()
        {
            List.Clear();
            ItemDictionary.Clear();
        }

        public RecursiveTreeViewData FindById(string _id)
        {
            // A null id cannot be a dictionary key, so it returns null before lookup.
            if (_id == null) return null;

            try
            {
                return this.ItemDictionary.ContainsKey(_id) ? this.ItemDictionary[_id] : null;
            }
            catch
            {
                // A missing dictionary also yields null.
                return null;
            }
        }

        public void RemoveItemWithDescentants(RecursiveTreeViewData item)
        {
            // The descendants are collected before any removal, so the walk is not affected by
            // list edits.
            foreach (var child in item.GetAllDescendants())
                this.List.Remove(child);
            
            this.List.Remove(item);
        }
    }
}
