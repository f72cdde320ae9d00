/*
 * Builds an upload project for an instrument from a tree of transition objects, and turns download
 * progress events into display text. PrepareProjectToUploadStructure wraps each top-level item in
 * a TrStructureObject. getChildStructureObjects recurses through Children, so the project mirrors
 * the whole tree below each item. Translate is an extension on CallBackDownloadEvents that picks
 * one resource string per event.
 */
using System;
using System.Collections.Generic;
using Manager.Database.StructureHelper;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;

namespace Manager.Main.ApplicationStructureTranslator
{
    /// <summary>
    /// Helper class for structure translator operations
    /// </summary>
    public static class StructureTranslatorHelper
    {
        public static BaseStructureProject PrepareProjectToUploadStructure(StructureInstrument instrument, List<TransitionTreeObject> list, bool excludingRoot)
        {
            // Gives each top-level object its position, starting at 1. It only advances for items
            // that become objects, so a skipped root uses no number.
            int structureIndexLevel = 1;
            var project = new BaseStructureProject();
            foreach(var item in list)
            {
                // With excludingRoot set, an item whose ObjectID is 0 gets no object of its own,
                // and its children go straight into the project, numbered from 1 by the child
                // builder. Example: a root with children A and B, followed by item C, yields A=1,
                // B=2, C=1.
                if(excludingRoot && item.ObjectData.ObjectID == 0)
                {
                    project.AddObjects(getChildStructureObjects(instrument, item, 0));
                }
                else
                {
                    var obj = new TrStructureObject(instrument, item.ObjectData.Id);
                    obj.Name = item.ObjectData.Name;
                    obj.SetIndexOfLevel(structureIndexLevel++);
                    obj.SetBaseObjectId(item.ObjectData.ObjectID, false);
                    // The post-increment above has already advanced the counter, so its next value
                    // is passed here. Numbering inside the recursive call still restarts at 1.
                    obj.ChildList.AddRange(getChildStructureObjects(instrument, item, structureIndexLevel));
                    project.AddObject(obj);
                }
            }
            return project;
        }

        private static IEnumerable<TrStructureObject> getChildStructureObjects(StructureInstrument instrument, TransitionTreeObject baseTreeObject, int levelIndex)
        {
            // Each sibling list is numbered from 1 upward in the order of Children, whatever its
            // parent's index is.
            int structureIndexLevel = 1;
            var rtnObjects = new List<TrStructureObject>();
            TrStructureObject obj = null;
            foreach(var item in baseTreeObject.Children)
            {
                obj = new TrStructureObject(instrument,item.ObjectData.Id);
                obj.Name = item.ObjectData.Name;
                obj.SetBaseObjectId(item.ObjectData.ObjectID, false);
                obj.SetIndexOfLevel(structureIndexLevel++);
                // Recursion goes as deep as the tree. An item with no Children ends it with an
                // empty list.
                obj.ChildList.AddRange(getChildStructureObjects(instrument, item, levelIndex));
                rtnObjects.Add(obj);
            }
            return rtnObjects;
        }

        /// <summary>
        /// Extension translating callback download events to text
        /// </summary>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public static string Translate(this CallBackDownloadEvents eventName)
        {
            switch (eventName)
            {
                case CallBackDownloadEvents.DownloadingMeasuerment:
                    return Properties.Resources.DownloadingMeasurements;
                case CallBackDownloadEvents.DownloadingName:
                    return Properties.Resources.DownloadingNames;
                case CallBackDownloadEvents.FinishingOperation:
                    return Properties.Resources.FinishingOperation;
                case CallBackDownloadEvents.General:
                    return Properties.Resources.GeneralDownloading;
                case CallBackDownloadEvents.UploadingSchema:
                    return Properties.Resources.UploadingSchema;
                case CallBackDownloadEvents.ClearingMemory:
                    return Properties.Resources.CleraingMemory;
                case CallBackDownloadEvents.Converting:
                    return Properties.Resources.Converting;
                case CallBackDownloadEvents.DownloadXmlItems:
                    // XML item downloads reuse the measurement-download text here.
                    return Properties.Resources.DownloadingMeasurements;
                default:
                    // Events without a case, such as UploadXmlItems, fall back to the generic
                    // progress text.
                    return Properties.Resources.Progress;
            }
        }

    }
}
