/*
 * Loads instrument profiles from SQLite or from one XML file per profile, and writes them back to
 * those per-profile files. The SQLite path joins each profile row to its area-group connections
 * and its KopaData row. The XML path reads header and group data from the given element, then
 * parses every IV_ file in the configured folder in parallel. Saving serializes each profile,
 * skips any whose MD5 hash matches LoadedMd5CheckSum, and writes the rest to IV_ files. The list
 * file gets only the header node.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Common.HeaderData;
using InterLayer.Core;
using SmartHelpers;
using SmartHelpers.MessageBus;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using static InterLayer.InterLayer;
using static ExceptionHandler.Logger;

namespace InterLayer.Instruments
{
    public class InstrumentProfiles : CoreEntities<InstrumentProfile, InstrumentProfiles>
    {
        private readonly string root = "InstrumentVariants";
        private readonly string baseElementString = "InstrumentVariant";
        private readonly string variantRoot = "InstrumentVariantObject";
        private readonly string overallrootObject = "InstrumentVariantObjects";

        /// <summary>
        /// The element supplies only header and group data; the profiles themselves come from the
        /// separate IV_ files read by LoadGenericFromXml.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);

            LoadGenericFromXml();
        }
        public override void LoadFromSqLite(string path)
        {
            var hasEncryptionKey = false;
            // The encryption flag is set only when database passwords are managed in Integrated
            // mode, and is passed on to the connection.
            if (InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated)
            {
                hasEncryptionKey = true;
            }
            var baseCommand = ToSqlInterface.ConnectToTheDataBase(path, false, hasEncryptionKey);

            // The non-null ProfileId filter keeps only KopaData rows that belong to profiles;
            // instrument rows have a null ProfileId and are loaded by Instruments.
            var connectionKopaRecords = baseCommand.GetDataTable("SELECT * FROM InstrumentAndProfilesKopaData WHERE ProfileId IS NOT NULL");
            var instrumentProfiles = baseCommand.GetDataTable($"SELECT * FROM InstrumentProfiles");
            var areaGroupsConnectionsTable = baseCommand.GetDataTable($"SELECT * FROM AreaGroupsConnections  WHERE FamilyId = {EntityType.InstrumentProfile.ToIntString()}");

            //area groups

            foreach (DataRow instrProfRow in instrumentProfiles.Rows)
            {
                var newVariant = new InstrumentProfile(instrProfRow)
                {
                    ProfileCode = instrProfRow["Code"].ToString()
                };
                // Connection rows are matched on ConnectedObjectId, because the query already
                // limited them to the instrument-profile family.
                var connectionAreaGroups = from selectedRow in areaGroupsConnectionsTable.AsEnumerable()
                               where selectedRow.Field<long>("ConnectedObjectId") == newVariant.Id
                               select selectedRow;
                foreach (var conAreGr in connectionAreaGroups)
                {
                    var connectedGroupId = Convert.ToInt32(conAreGr["AreaGroupId"].ToString());
                    newVariant.AreaGroups.Add(IntLayer.AreaGroups.GetById(connectedGroupId));
                }

                // KopaData
                var tableKData = from selectedRow in connectionKopaRecords.AsEnumerable()
                                 where selectedRow.Field<long>("ProfileId") == newVariant.Id
                                 select selectedRow;

                // KopaData is copied only when exactly one row matches, so zero or several rows
                // leave the profile's default KopaData untouched.
                if (tableKData.Count() == 1)
                {
                    KopaData.WriteFromSqlite(newVariant.KopaInfoData, tableKData.First());
                }

                // add to the list
                Add(newVariant);
            }
        }

        public override XElement ToXml()
        {
            return CreateBaseXmlNode(ObjectHeaderDataValues, this.overallrootObject);
        }

        public override SavableErrors SaveList()
        {
            try
            {
                // The true argument is passed to the collection-level check, and any error stops
                // the save before a file is touched.
                var savableErrors = IsSavable(true);
                if (savableErrors.Any())
                {
                    return savableErrors;
                }

                var taskList = new List<Task<bool>>();

                // Each profile is saved on its own task; each writes a different IV_ file named by
                // its id, and WaitAll blocks until every task has finished.
                foreach (var instrumentVariant in this)
                {
                    taskList.Add(Task.Run(() => { return SaveVariant(instrumentVariant); }));
                }

                Task[] ValidTaskList = taskList.ToArray();
                Task.WaitAll(ValidTaskList);

                // Only the header node goes to the list file, because ToXml adds no profile
                // elements.
                ToXml().Save(InterLayer.AppConfigInstance.XmlAppConfig.Instruments.XmlInstrumentVariantsFilePath);

                return savableErrors;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        private bool SaveVariant(InstrumentProfile instrumentProfile)
        {
            // An unchanged profile is not written; the method returns false after publishing a
            // progress message on the message bus.
            var (save, xVal) =  CreateXElement(instrumentProfile);

            if (!save)
            {
                SmartHelpers.MessageBus.MessageBus.MsgBus.Publish(new LoadingMsgBusMessage()
                { ActionName = "Loading profile!", Value = 1 });
                return false;
            }

            SaveProfile(instrumentProfile, xVal);
            return true;
        }

        /// <summary>
        /// Saves one existing profile. It throws when the id is unknown, returns validation errors,
        /// and refuses new profiles with a GeneralError. An unchanged profile returns the empty
        /// error list without writing.
        /// </summary>
        public SavableErrors SaveSingleProfile(int id)
        {
            var instrumentProfile = GetById(id);

            if (instrumentProfile == null)
            {
                throw new Exception($"Implementation error => public SavableErrors SaveSingleProfile(int id), HookedOn :: this.GetById(id) == null");
            }

            var sErrors = instrumentProfile.IsSavable();

            if (sErrors.Any())
            {
                return sErrors;
            }

            if (instrumentProfile.isNew)
            {
                sErrors.Add(new ClasicSavableError("InstrumentProfile", nameof(InstrumentProfiles), instrumentProfile.Id, -1, SavableErrorEnum.GeneralError,"Can not save new profile that way!"));
                return sErrors;
            }

            var (save, xVal) = CreateXElement(instrumentProfile);

            if (!save)
            {
                return sErrors;
            }

            SaveProfile(instrumentProfile, xVal);
            return sErrors;
        }

        /// <summary>
        /// Change detection works by hashing the serialized variant with MD5 and comparing the hash
        /// with LoadedMd5CheckSum. When they are equal it returns (false, null). Otherwise it
        /// returns the variant wrapped under the InstrumentVariantObject root with fresh header
        /// data.
        /// </summary>
        private (bool save, XElement element) CreateXElement(InstrumentProfile profile)
        {
            var xVal = profile.ToXml(baseElementString);
            var calculationHash = Md5Calculations.CalculateHash(xVal);

            if (calculationHash == profile.LoadedMd5CheckSum)
            {
                IonLogger.Information($"Profile Id: {profile.Id} without change...!");
                return (false, null);
            }

            var profileXml = InstrumentVariantWithHeaderToXml(xVal);
            return (true, profileXml);
        }

        private void SaveProfile(InstrumentProfile profile, XElement xVal)
        {
            // D4 pads the id to at least four digits: id 7 becomes IV_0007.xml, while id 12345
            // stays IV_12345.xml.
            var fileName = $"IV_{profile.Id.ToString("D4")}.xml";
            // The folder path and the file name are joined by plain concatenation, so the
            // configured folder path needs a trailing separator.
            var fullPath = InterLayer.AppConfigInstance.XmlAppConfig.Instruments.XMLInstrumentVariantsFolderPath + fileName;

            xVal.Save(fullPath);
            IonLogger.Information($"Profile Id: {profile.Id} saved!");
        }

        private XElement InstrumentVariantWithHeaderToXml(XElement variant)
        {
            var rootNode = new XElement(variantRoot);

            var objectBaseHeaderData = new ObjectBaseHeaderData { };
            rootNode.Add(objectBaseHeaderData.ToXml());
            rootNode.Add(variant);
            return rootNode;
        }

        /// <summary>
        /// The match ignores case. SingleOrDefault returns null when no profile matches and throws
        /// when two profiles share a code that differs only in case.
        /// </summary>
        public InstrumentProfile GetByCode(string code)
        {
            return this.SingleOrDefault(x => string.Compare(x.ProfileCode, code, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public void LoadGenericFromXml()
        {
            var directory = new DirectoryInfo(InterLayer.AppConfigInstance.XmlAppConfig.Instruments.XMLInstrumentVariantsFolderPath);
            var instVarFiles = directory.EnumerateFiles("*.xml");

            // A ConcurrentBag collects results from the parallel workers, so the order in which
            // profiles are added does not follow the file order.
            var instVars = new ConcurrentBag<InstrumentProfile>();
            // Only files whose names start with IV_ are read, matching the names SaveProfile
            // writes. Each file must hold InstrumentVariant and HeaderData elements under its
            // root.
            Parallel.ForEach(instVarFiles.Where(x => x.Name.StartsWith("IV_")).ToList(), singleFile =>
            {
                using (var fs = new FileStream(singleFile.FullName, FileMode.Open))
                {
                    var doc = XElement.Load(fs);
                    var instrumentProfile = new InstrumentProfile(doc.Element("InstrumentVariant"), doc.Element("HeaderData"));
                    fs.Close();
                    instVars.Add(instrumentProfile);
                }
            });

            // The profiles are added to the collection on the calling thread, after the parallel
            // parse has finished.
            foreach (var instrumentVariant in instVars)
            {
                if (instrumentVariant == null)
                {
                    throw new Exception(@"instrumentProfile NULL while Loading!");
                }
                this.Add(instrumentVariant);
            }
        }
    }

}
