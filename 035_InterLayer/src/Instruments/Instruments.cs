/*
 * Holds the instrument collection and loads it from a single XML file or from SQLite. In both
 * cases each instrument is attached to its generic named group when it has a group GUID. The
 * SQLite path also attaches KopaData and links instrument profiles by id, looking them up in the
 * IntLayer.InstrumentProfiles collection. Saving writes the whole collection to one XML file,
 * ordered by id. Each element records the instrument's position in the collection and, when its
 * group exists, its position inside that group.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using static InterLayer.InterLayer;
using SqlLiteIxvoTro;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Instruments
{
    public class Instruments : CoreEntities<Instrument, Instruments>
    {
        private readonly string root = "Instruments";
        private readonly string baseElementString = "Instrument";

        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);

            // The Instruments child element is required here; if it is missing, Elements is called
            // on null and an exception is thrown.
            var rootNode = element.Element(root);
            foreach (var varElement in rootNode.Elements(baseElementString))
            {
                var newInstrument = new Instrument(varElement);

                if (!string.IsNullOrEmpty(newInstrument.groupGuIdCode))
                {
                    // An unknown group GUID yields a null group, which is still passed to Add.
                    var group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == newInstrument.groupGuIdCode);
                    Add(newInstrument, group);
                }
                else
                {
                    Add(newInstrument);
                }
            }
        }

        public override void LoadFromSqLite(string path)
        {
            var hasEncryptionKey = false;
            if (InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated)
            {
                hasEncryptionKey = true;
            }
            var baseCommand = ToSqlInterface.ConnectToTheDataBase(path, false, hasEncryptionKey);

            // Group rows are filtered by the Instrument entity type, so groups of other families
            // are not loaded into this collection.
            var genGroups = baseCommand.GetDataTable($"SELECT * FROM GeneralNamedGroups WHERE GroupTypeId = {(int)EntityType.Instrument}");
            LoadHeaderAndGroupDataFromSqLite(genGroups);

            var instruments = baseCommand.GetDataTable($"SELECT * FROM {nameof(Instruments)}");
            var connectionProfiles = baseCommand.GetDataTable($"SELECT * FROM ConnectionsProfilesInstruments");
            // A null ProfileId marks KopaData rows that belong to instruments rather than to
            // profiles; they are matched on InstrumentId.
            var connectionKopaRecords = baseCommand.GetDataTable("SELECT * FROM InstrumentAndProfilesKopaData WHERE ProfileId IS NULL");

            foreach (DataRow instrumentRow in instruments.Rows)
            {
                var newVariant = new Instrument(instrumentRow);
                var tableKData = from selectedRow in connectionKopaRecords.AsEnumerable()
                                 where selectedRow.Field<long>("InstrumentId") == newVariant.Id
                                 select selectedRow;

                if (tableKData.Count() == 1)
                {
                    KopaData.WriteFromSqlite(newVariant.KopaInfoData, tableKData.First());
                }

                if (!string.IsNullOrEmpty(newVariant.groupGuIdCode))
                {
                    // The ordinal comparison matches the GUID strings exactly, including case.
                    newVariant.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, newVariant.groupGuIdCode) == 0);
                    Add(newVariant, newVariant.GenericGroup);
                }
                else
                {
                    Add(newVariant);
                }



                // Profile links are resolved through IntLayer.InstrumentProfiles.GetById, so
                // profiles need to be loaded before instruments for these links to find their
                // targets.
                var tablep = from selectedRow in connectionProfiles.AsEnumerable()
                             where selectedRow.Field<long>("instrumentId") == newVariant.Id
                             select selectedRow;

                foreach (var instVarProf in tablep)
                {
                    var instrPrId = System.Convert.ToInt32(instVarProf["ProfileId"].ToString());

                    newVariant.Profiles.Add(IntLayer.InstrumentProfiles.GetById(instrPrId));
                }
            }
        }

        public override XElement ToXml()
        {
            var rootnode = CreateBaseXmlNode(ObjectHeaderDataValues, "InstrumentObjects");

            var setOfInstruments = new XElement(root);

            // Elements are written in Id order, but the index stored is the instrument's position
            // in the collection. For example, if the collection holds ids [5, 2], id 2 is written
            // first with index 1.
            foreach (var chilObject in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(chilObject.groupGuIdCode))
                {
                    var indexOfObjekt = IndexOf(chilObject);
                    setOfInstruments.Add(chilObject.ToXml(this.baseElementString, indexOfObjekt));
                }
                else
                {
                    // When the group GUID is not found in GenericNamedGroups, the instrument is
                    // written without a position inside a group.
                    var group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == chilObject.groupGuIdCode);
                    var indexOfObjekt = IndexOf(chilObject);
                    if (group == null)
                    {
                        setOfInstruments.Add(chilObject.ToXml(this.baseElementString, indexOfObjekt));
                    }
                    else
                    {
                        // The third argument is the instrument's position inside its group, kept
                        // apart from its position in the whole collection.
                        setOfInstruments.Add(chilObject.ToXml(this.baseElementString, indexOfObjekt, group.IndexOf(chilObject)));
                    }
                }
            }

            rootnode.Add(setOfInstruments);

            return rootnode;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // A placeholder instrument with id -1 serves as the tree root; its NodeKey is "-1",
            // and the group nodes are hung beneath it.
            var rootObject = new Instrument(-1, "InstrumentObjects");
            var root = new CTreeNode(rootObject.Name)
            {
                Tag = rootObject,
                NodeKey = (-1).ToString(),
                ForeColor = Color.DarkGreen
            };

            CreateGroupParameterTreeView(root, "InstrumentObjectsGroups");

            return root;
        }

        public override SavableErrors SaveList()
        {
            var savableErrors = IsSavable(true);
            // The file is written only when validation returns no errors; the errors are returned
            // either way.
            if (savableErrors.Count == 0)
            {
                ToXml().Save(InterLayer.AppConfigInstance.XmlAppConfig.Instruments.XMLBaseInstrumentsFilePath);
            }

            return savableErrors;
        }
    }
}
