/*
 * Holds the currently selected test group, raises SelectedAutotestGroupModified whenever it is
 * assigned, and writes it to a JSON file on request.
 */
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using System;
using IxvoTro.StructureTranslator.SdkAggregator;

namespace AutoSequenceEditor.MI3309
{
    public class DeltaAutotestDescriptionHolder
    {
        private DeltaAtTestGroup _SelectedAutotestGroup;

        public event EventHandler SelectedAutotestGroupModified;

        public bool Modified { get; set; }

        public DeltaAtTestGroup SelectedAutotestGroup
        {
            get => _SelectedAutotestGroup;
            private set
            {
                _SelectedAutotestGroup = value;
                OnSelectedAutotestGroupModified(EventArgs.Empty);
            } 
        }

        protected virtual void OnSelectedAutotestGroupModified(EventArgs e)
        {
            // Handlers receive the group itself as sender, not this holder.
            SelectedAutotestGroupModified?.Invoke(_SelectedAutotestGroup, e);
        }

        public DeltaAutotestDescriptionHolder(DeltaAtTestGroup group)
        {
            // Goes through the private setter, so the event fires here, before any caller could
            // subscribe.
            SelectedAutotestGroup = group;
            Modified = false;
        }

        public void Save(string fileName)
        {
            using (var json = new SdkDeltaJsonFactory())
            {
                try
                {
                    // Exceptions are printed to the console and rethrown, and the using block
                    // disposes the factory either way.
                    json.SaveToJson(SelectedAutotestGroup, fileName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    throw;
                }
            }
        }

    }
}
