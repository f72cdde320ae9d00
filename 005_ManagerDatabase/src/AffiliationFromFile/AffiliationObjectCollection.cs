using InterLayer;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Util;
using static Manager.Util.MLogger;
using static Manager.Util.MStructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Manager.Database.AffiliationFromFile
{
    public class AffiliationObjectCollection
    {
        /// <summary>
        /// Local XML store of user-defined value lists, kept under the application data folder.
        /// </summary>
        private static readonly string dataPath =
            Path.Combine(Constants.ApplicationDataFolder, "GenericValues.xml");

        private static AffiliationObjectTypedList affObjectColl = null;

        private static XDocument xDoc;


        /// <summary>
        /// Loaded lazily on first read; setting it to null makes the next read reload from file.
        /// </summary>
        public static AffiliationObjectTypedList AffObjectColl
        {
            get
            {
                if (affObjectColl == null)
                {
                    loadObjectCollection();
                }
                return affObjectColl;
            }
            set
            {
                affObjectColl = value;

            }
        }

        private static void loadObjectCollection()
        {
            try
            {
                FileInfo fileInfo = new FileInfo(dataPath);
                // When the file is missing, an empty GVDataBase file is created so later loads and
                // saves find a valid document.
                if (fileInfo.Exists)
                {
                    xDoc = XDocument.Load(dataPath, LoadOptions.PreserveWhitespace);
                }
                else
                {
                    Logger.Trace(dataPath + " not exists");
                    Directory.CreateDirectory(Constants.ApplicationDataFolder);
                    xDoc = new XDocument();
                    xDoc.Add(new XElement("GVDataBase"));
                    xDoc.Save(dataPath);
                }
            }
            catch (Exception ex)
            {
                // If loading fails, the collection stays null, so every later read of
                // AffObjectColl tries to load again.
                Logger.Trace("error: " + dataPath, ex.StackTrace);
                return;
            }
               
                

            AffObjectColl = new AffiliationObjectTypedList();
            if (xDoc != null)
            {
                // Every matching element at any depth is read, not only direct children of the
                // root.
                foreach (XElement clientEntry in xDoc.Descendants(MStructure.GenericValue.StringValue))
                {
                    try
                    {
                        affObjectColl.Add(new GenericValueParameter(clientEntry));
                    }
                    catch (Exception ex)
                    {
                        // An entry that fails to parse is skipped; the file is left as it is
                        // and the other entries are still read.
                        Logger.Trace("error: " + dataPath, ex.StackTrace);
                    }
                }
                affObjectColl.IsDirty = false;
            }
        }

        /// <summary>
        /// Raised after the collection has been written to the file.
        /// </summary>
        public static event EventHandler AffObjectCollSaved;

        /// <summary>
        /// Drops the loaded collection, so the next read of AffObjectColl loads the file again.
        /// </summary>
        public static void ResetAffiliationObjects()
        {
            affObjectColl = null;
            xDoc = null;
        }

        public static void Save()
        {
            Save(null);
        }

        /// <summary>
        /// Writes the collection to the file; a collection given here first becomes AffObjectColl.
        /// </summary>
        public static void Save(AffiliationObjectTypedList collection)
        {
            if (collection != null)
            {
                AffObjectColl = collection;
            }
            if (affObjectColl != null)
            {
                try
                {
                    if (!new DirectoryInfo(Constants.ApplicationDataFolder).Exists)
                    {
                        Directory.CreateDirectory(Constants.ApplicationDataFolder);
                    }
                    // The whole file is rewritten from memory, so entries changed only on disk are
                    // overwritten.
                    xDoc = new XDocument();
                    xDoc.Add(new XElement("GVDataBase"));
                    foreach (var item in affObjectColl)
                    {
                        xDoc.Element("GVDataBase").Add(item.ToXML(true));
                    }
                    xDoc.Save(dataPath);
                    affObjectColl.IsDirty = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while saving an error: " + ex.Message);
                    return;
                }
                AffObjectCollSaved?.Invoke(affObjectColl, EventArgs.Empty);
            }
        }          

        /// <summary>
        /// The stored entries, each converted by the given function; failed when the file could
        /// not be loaded or an entry could not be converted.
        /// </summary>
        public static Result<T[]> AreAffiliationsValid<T>(Func<GenericValueParameter, T> convert)
        {
            try
            {
                if (AffObjectColl == null)
                {
                    return Ion.Tools.Results.Result.Fail<T[]>("Error loading " + dataPath);
                }
                return Ion.Tools.Results.Result.Ok(AffObjectColl.Select(convert).ToArray());
            }
            catch (Exception ex)
            {
                return Ion.Tools.Results.Result.Fail<T[]>(ex.Message);
            }
        }

        /// <summary>
        /// Removes every stored entry and writes the empty list to the file.
        /// </summary>
        public static void EmptyAffiliationTable()
        {
            // A list that could not be loaded is replaced by an empty one.
            if (AffObjectColl == null)
            {
                AffObjectColl = new AffiliationObjectTypedList();
            }
            AffObjectColl.Clear();
            Save();
        }

        /// <summary>
        /// Adds the entries received from the cloud and writes the list to the file.
        /// </summary>
        public static void InsertAffiliationsFromCloud(GenericValueParameter[] affiliations)
        {
            foreach (var affiliation in affiliations)
            {
                AffObjectColl.Add(affiliation);
            }
            Save();
        }

        public static void EraseList(int parameterId)
        {
            // ToList takes a snapshot first, since the list is being changed inside the loop.
            var list = AffObjectColl;
            if (list == null)
            {
                return;
            }
            foreach (var item in list.Where(x => x.ParameterId == parameterId).ToList())
            {
                list.Remove(item);
            }
            Save();
        }
    }
}
