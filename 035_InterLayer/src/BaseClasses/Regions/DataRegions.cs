/*
 * Holds a two-level set of master regions, each with child regions, where every region carries a
 * long bitmask, so that set questions become bitwise tests on the OR of those masks. Data comes in
 * from XML or SQLite: masters are loaded first, and children are attached to their parent through
 * Parrent and ChildRegions. The overridden Add overloads track the largest mask and Id seen, and
 * the "next mask" and "next id" helpers build on those. Saving writes XML only after IsSavable
 * reports no errors. Translations go to and come from a per-language XML file or a SQLite
 * translation database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InterLayer.AppConfiguration;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.LanguageSupport;
using SqlLiteIxvoTro;

namespace InterLayer.BaseClasses.Regions
{
    [Serializable]
    public class DataRegions : Core.CoreEntities<DataBaseRegion, DataRegions>, Core.IMaskInterface
    {
        /// <summary>
        /// XML names: LoadFromXml expects a c_root_dataHolder element holding c_MasterElement
        /// nodes, each with a c_elements list of c_element children. The c_root_dataHolder name is
        /// also used as the SQLite table name.
        /// </summary>
        public const string c_root = "DataBaseRegionObjects";
        public const string c_root_dataHolder = "DataBaseRegions";
    
        public const string c_MasterElement = "DataBaseMasterRegion";

        public const string c_element = "DataBaseRegion";
        public const string c_elements = "ChildRegions";
        public const string IN_REGIONS = "InRegions";

        /// <summary>
        /// Passed as the source of every error that IsSavable creates.
        /// </summary>
        private string TAG = typeof(DataRegions).ToString();

        public DataRegions() : base(){}


        /// <summary>
        /// Raised by every Add overload to the largest MaskValue passed in;
        /// GetNextMaskForChildRegions doubles it.
        /// </summary>
        public long MaximumChildRegion { get; internal set; }

        /// <summary>
        /// Raised by every Add overload to the largest Id passed in; GetNexIdForChildRegion adds
        /// one to it.
        /// </summary>
        public int MaximumChildId { get; internal set; }


        #region public methods

        /// <summary>
        /// Writes to the configured file only when IsSavable finds nothing, and returns the errors
        /// either way, so an empty result means the file was written.
        /// </summary>
        public override SavableErrors SaveList()
        {
            var errors = IsSavable();
            if (errors.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseRegionsFilePath);
            }

            return errors;
        }

        /// <summary>
        /// A missing master gives null through the null-conditional; otherwise the child lookup is
        /// scoped to that master's ChildRegions.
        /// </summary>
        public DataBaseRegion GetFromChildsById(int baseId, int childId)
        {
            var masterRegion = GetById(baseId);
            return masterRegion?.ChildRegions.GetById(childId);
        }
        

        #region helper methods

        /// <summary>
        /// Collects masters that have at least one child whose OldMaskValue shares a bit with mask.
        /// Each such master is added once as a Clone(true), and the matching children are cloned
        /// onto that copy. Example: with mask 6, a child with OldMaskValue 4 matches and one with 1
        /// does not.
        /// </summary>
        internal DataRegions GetByOldMask(long mask)
        {
            var ret = new DataRegions();
            foreach (var region in this)
            {
                foreach (var child in region.ChildRegions)
                {
                    if ((child.OldMaskValue & mask) > 0)
                    {
                        if (!ret.Contains(region))
                        {
                            ret.Add(region.Clone(true));
                        }

                        // The copy in ret is a different object from region, so it is found again
                        // by Id.
                        ret.Single(x => x.Id == region.Id).ChildRegions.Add(child.Clone(true));
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Keeps clones of regions whose MaskValue shares any bit with mask. Example: mask 5 keeps
        /// regions with masks 1 and 4 but not 2.
        /// </summary>
        public DataRegions GetByMask(long mask)
        {
            var ret = new DataRegions();
            foreach (var region in this)
            {
                if ((region.MaskValue & mask) > 0 && !ret.Contains(region))
                {
                    ret.Add(region.Clone(true));
                }
            }
            return ret;
        }

        

        #region LoadSave

        /// <summary>
        /// Reads the header first and then each master. The master's children are attached and
        /// parented before the master is passed to Add. Items are appended to whatever the
        /// collection already holds.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);

            var objectHeaderData = ObjectHeaderDataValues;

            foreach (var masterElement in element.Element(c_root_dataHolder).Elements(c_MasterElement))
            {
                var masterRegion = DataBaseRegion.FromXml(masterElement);

                foreach (var childelement in masterElement.Element(c_elements).Elements(c_element))
                {
                    var childRegion = DataBaseRegion.FromXml(childelement);
                    childRegion.Parrent = masterRegion;
                    masterRegion.ChildRegions.Add(childRegion);
                }

                Add(masterRegion);
            }
        }
        /// <summary>
        /// Wraps each region's own XML under the data-holder element; writing the children is left
        /// to DataBaseRegion.ToXml.
        /// </summary>
        public override XElement ToXml()
        {
            var elem = CreateBaseXmlNode(ObjectHeaderDataValues, c_root);
            var masterElement = new XElement(c_root_dataHolder);

            foreach (DataBaseRegion region in this)
            {
                masterElement.Add(region.ToXml());
            }
            elem.Add(masterElement);

            return elem;
        }
        /// <summary>
        /// Builds a root node with a placeholder region of Id -1, one node per master, one per
        /// child, and, under each child, one node for every certificate whose InRegions contains
        /// that child's SimpleRegion form.
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            var node = new DataBaseRegion(-1, "DataRegions");
            CTreeNode treeNode = new CTreeNode(node.Name);
            treeNode.Tag = node;
            treeNode.NodeKey = "-1";
            foreach (DataBaseRegion region in this)
            {
                // Label layout is caption, then Id and mask, e.g. "North [Id = 3, maskValue = 4]".
                CTreeNode regT = new CTreeNode(string.Format("{1} [Id = {0}, maskValue = {2}]", region.Id, region.Caption, region.MaskValue));
                regT.Tag = region;
                regT.NodeKey = region.Id.ToString();
                treeNode.Nodes.Add(regT);
                foreach (DataBaseRegion child in region.ChildRegions)
                {
                    CTreeNode chnT = new CTreeNode(string.Format("{1} [Id = {0}, maskValue = {2}]", child.Id, child.Caption, child.MaskValue));
                    chnT.Tag = child;
                    // Child nodes take their master's Id as NodeKey.
                    chnT.NodeKey = region.Id.ToString();
                    regT.Nodes.Add(chnT);
                    foreach (Certificates.Certificate cert in InterLayer.IntLayer.Certificates.Where(x => x.InRegions.ContainsRegion(child.GetSimpleRegion())))
                    {

                        CTreeNode certT = new CTreeNode(cert.ToString());
                        certT.Tag = cert;
                        certT.NodeKey = cert.Id.ToString();

                        chnT.Nodes.Add(certT);
                    }
                }
            }
            return treeNode;
        }
        /// <summary>
        /// Loads in two passes: first the rows with a NULL ParentRegion become masters, then each
        /// master runs its own query for the rows that name it as ParentRegion.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {

            var integrated = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            // The integrated flag depends on the configured password managing mode.
            var sqlLiteLogic = ToSqlInterface.ConnectToTheDataBase(path, false, integrated, SqliteDataBaseType.GeneralDataBase);

            var dt = sqlLiteLogic.GetDataTable("SELECT * FROM DataBaseRegions WHERE ParentRegion IS NULL");
            // ToList materialises the rows before Add runs, so the max-mask and max-id tracking
            // sees every master.
            foreach (var loadedMaster in dt.Rows.Cast<DataRow>().Select(row => DataBaseRegion.FromSqLite(row)).ToList())
            {
                Add(loadedMaster);
            }
            foreach (var master in this)
            {

                // The master Id is interpolated straight into the SQL text; one query runs per
                // master.
                foreach (DataRow row in sqlLiteLogic.GetDataTable($"SELECT * FROM {c_root_dataHolder} WHERE ParentRegion = {master.Id}").Rows)
                {
                    var child = DataBaseRegion.FromSqLite(row);
                    child.Parrent = master;
                    master.ChildRegions.Add(child);
                }

            }
        }
        #endregion


        #endregion

        #region Mask Values Implemented from Interface



        /// <summary>
        /// Recomputed on every read, so it always reflects the current contents.
        /// </summary>
        public long MaskValue => CalculateRegionMask();




        /// <summary>
        /// ORs every region's mask. Example: masks 1, 4 and 4 give 5; an empty collection gives 0.
        /// </summary>
        public long CalculateRegionMask()
        {
            long mask = 0;

            foreach (var region in this)
            {
                mask |= region.MaskValue;
            }

            return mask;
        }

        #endregion



        #region Stuff for saving data to CertificateSignature

        /// <summary>
        /// Reads childRegionMask elements shaped like SimpleRegions.ToRegionXml output. For each
        /// one it clones the master with that masterRegionId from this collection and appends the
        /// children that GetByMask selects. Single throws if the Id is absent. Example: a child
        /// mask of 6 keeps the children with masks 2 and 4.
        /// </summary>
        internal DataRegions GetRegionsFromXml(XElement xElement)
        {
            var dataRegions = new DataRegions();
            foreach (XElement masterElement in xElement.Elements("childRegionMask"))
            {
                var masterCode = Convert.ToInt32(masterElement.Attribute("masterRegionId").Value);
                // The child mask is read as a long, matching the mask type.
                var masterChildMaskValue = Convert.ToInt64(masterElement.Value);

                var currentActiveMaster = this.Single(x => x.Id == masterCode).Clone(true);
                foreach (DataBaseRegion childRegion in this.Single(x => x.Id == masterCode).ChildRegions.GetByMask(masterChildMaskValue))
                {
                    currentActiveMaster.ChildRegions.Add(childRegion);
                }
                dataRegions.Add(currentActiveMaster);

            }
            return dataRegions;
        }
        /// <summary>
        /// Equal when both have the same number of masters, every master Id here appears there, and
        /// the OR of each master's child masks matches. Example: children 1 and 2 on one side equal
        /// a single child with mask 3 on the other.
        /// </summary>
        public bool IsSameRegions(DataRegions regions)
        {
            if (regions == null)
            {
                return false;
            }

            if (this.Count != regions.Count)
            {
                return false;
            }

            foreach (var masterRegion in this)
            {
                var certMasterRegion = regions.SingleOrDefault(x => x.Id == masterRegion.Id);
                if (certMasterRegion == null)
                {
                    return false;
                }

                if (masterRegion.ChildRegions.MaskValue != certMasterRegion.ChildRegions.MaskValue)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// A master needs only its Id to be present. A child needs its Parrent set, its master
        /// present here, and at least one bit shared with that master's combined child mask.
        /// </summary>
        public bool ContainsRegion(DataBaseRegion region)
        {
            if (region.IsMasterRegion)
            {
                return GetById(region.Id) != null;
            }
            else
            {
                var master = this.GetById(region.Parrent.Id);
                if (master == null)
                {
                    return false;
                }

                if ((master.ChildRegions.MaskValue & region.MaskValue) == 0)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// First checks that every master bit in regions is also set here, then that each master's
        /// child bits are a subset of the local ones. Example: local children 0b111 accept 0b101
        /// but reject 0b1000.
        /// </summary>
        public bool ContainsRegions(DataRegions regions)
        {
            if (regions == null)
            {
                return false;
            }
            if ((this.MaskValue & regions.MaskValue) != regions.MaskValue)
                return false;

            foreach (var region in regions)
            {
                if ((this.GetById(region.Id).ChildRegions.MaskValue & region.ChildRegions.MaskValue) != region.ChildRegions.MaskValue)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Two collections with zero masks count as overlapping. Otherwise the result is true as
        /// soon as one master Id present in both has overlapping child masks.
        /// </summary>
        public bool ContainsAnyOfRegions(DataRegions regions)
        {
            if (MaskValue == 0 && regions.MaskValue == 0)
            {
                return true;
            }
            if ((this.MaskValue | regions.MaskValue) > 0)
            {

                foreach (var region in regions)
                {
                    var localReg = this.GetById(region.Id);
                    if (localReg != null)
                    {
                        if ((region.ChildRegions.CalculateRegionMask() & localReg.ChildRegions.CalculateRegionMask()) <= 0) continue;
                        return true;
                    }


                }
            }

            return false;
        }

        public bool ContainsMasterRegion(int masterRegionId)
        {
            if (this.Any(x => x.Id == masterRegionId))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Overriden methods
        /// <summary>
        /// Every Add overload first raises the tracked maxima, then delegates to the base
        /// collection.
        /// </summary>
        public new void Add(DataBaseRegion region)
        {
            if (region.MaskValue > MaximumChildRegion)
            {
                MaximumChildRegion = region.MaskValue;
            }
            if (region.Id > MaximumChildId)
            {
                MaximumChildId = region.Id;
            }
            base.Add(region);
        }

        public new void Add(DataBaseRegion region, string groupName)
        {
            if (region.MaskValue > MaximumChildRegion)
            {
                MaximumChildRegion = region.MaskValue;
            }
            if (region.Id > MaximumChildId)
            {
                MaximumChildId = region.Id;
            }
            base.Add(region, groupName);
        }

        public new void Add(DataBaseRegion region, GenericGroups.GenericNamedGroup<DataBaseRegion> genericNamedGroup)
        {
            if (region.MaskValue > MaximumChildRegion)
            {
                MaximumChildRegion = region.MaskValue;
            }
            if (region.Id > MaximumChildId)
            {
                MaximumChildId = region.Id;
            }
            base.Add(region, genericNamedGroup);
        }
        #endregion

        /// <summary>
        /// Returns 1 when nothing is tracked, otherwise doubles the largest mask, e.g. 4 becomes 8.
        /// A largest mask of 2^62 doubles to long.MinValue in an unchecked context.
        /// </summary>
        public long GetNextMaskForChildRegions()
        {
            if (MaximumChildRegion == 0)
            {
                return 1;
            }
            return MaximumChildRegion * 2;
        }
        /// <summary>
        /// An empty collection gives 0. Otherwise the result is the largest tracked Id plus one,
        /// e.g. Ids 0 and 3 give 4.
        /// </summary>
        public int GetNexIdForChildRegion()
        {
            if (!this.Any())
            {
                return 0;
            }
            return MaximumChildId + 1;
        }

        /// <summary>
        /// Each region is cloned with the same clearChilds flag, and the copies are put into a new
        /// collection through AddRange.
        /// </summary>
        public DataRegions Clone(bool clearChilds = true)
        {
            var cloned = from a in this
                         select a.Clone(clearChilds);

            var ret = new DataRegions();
            ret.AddRange(cloned);
            return ret;
        }

        /// <summary>
        /// Collects a version-mismatch error, an error when a language with Id above -1 is locked,
        /// and each region's own errors.
        /// </summary>
        public SavableErrors IsSavable()
        {
            var errors = new SavableErrors();

            if (!ObjectHeaderDataValues.IsComptabileVersion())
            {
                errors.Add(new ClasicSavableError(TAG, "Null", -2, -2, SavableErrorEnum.InterLayerVersionMissmatch, "InterLayer saved with newer version than yours!"));
            }

            if (IntLayer.LockedLanguage != null && IntLayer.LockedLanguage.Id > -1)
            {
                errors.Add(new ClasicSavableError(TAG, "Null", -2, -2, SavableErrorEnum.GeneralError, "Can only save when locked base language!"));
            }

            foreach (var region in this)
            {
                errors.AddRange(region.IsSavable());
            }



            return errors;
        }

        /// <summary>
        /// Creates the language folder if needed, then writes the version, any translated groups
        /// and each region's translations. When no region yields a translation it returns true
        /// without writing a file. A failure during the write returns false.
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            var dir = $@"{AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\LanguageSupport\{language.LanguagePackFolder}\";

            var directoryInfo = new DirectoryInfo(dir);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            XElement ele = new XElement("RegionsTranslatedObjects");
            ele.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            ele.Add(new XElement("TranslateVersion", "1"));
            
            var genericGroups = TranslateGroups(language);
            if (genericGroups.Elements().Any())
            {
                ele.Add(genericGroups);
            }

            XElement regions = new XElement("RegionsTranslated");
            foreach (var region in this)
            {
                var regionTranslations = region.TranslateElements(language, "RegionTranslated");

                if (regionTranslations != null)
                {
                    regions.Add(regionTranslations);
                }
                
            }
            if (!regions.Elements().Any())
            {
                return true;
            }
            ele.Add(regions);

            try
            {
                var path = $@"{dir}\{language.LanguageCodeForFiles + "_WorkingRegions"}.xml";
                ele.Save(path);

            }
            catch (Exception)
            {
                return false;
            }


            return true;
        }
        /// <summary>
        /// Returns false when the folder or file is missing. Otherwise it applies the group
        /// translations, then each RegionTranslated entry to the top-level region with that Id,
        /// skipping unknown Ids.
        /// </summary>
        public override bool LoadTranslatedLanguage(Language language)
        {

            var languagesFolder = $@"{AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\LanguageSupport\{language.LanguagePackFolder}\";

            if (!new DirectoryInfo(languagesFolder).Exists)
            {
                return false;
            }

            var fileStorage = new FileInfo($@"{languagesFolder}\{language.LanguageCodeForFiles + "_WorkingRegions"}.xml");
            if (!fileStorage.Exists)
            {
                return false;
            }

            var fileContent = LoadGenericXml(fileStorage);
            LoadTranlatedGroups(language, fileContent.Element("GenericGroups"));
            var translatedRegions = fileContent.Element("RegionsTranslated").Elements("RegionTranslated");

            foreach (var translatedRegion in translatedRegions)
            {
                var id = Convert.ToInt32(translatedRegion.Attribute("Id").Value);
                var currentRegion = this.GetById(id);
                if (currentRegion != null)
                {
                    currentRegion.TranslateBaseElement(language, translatedRegion);
                }
            }
            return true;
        }

        /// <summary>
        /// BaseId '-1' rows translate masters; the other rows translate children and name their
        /// master in BaseId. Rows whose master or child is not found are skipped. The method
        /// returns true once the loop ends.
        /// </summary>
        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            var integrated = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var sqlLiteLogic = ToSqlInterface.ConnectToTheDataBase(path, false, integrated, SqliteDataBaseType.LanguageTranslationDataBase);

            var regionTranslations = sqlLiteLogic.GetDataTable($"SELECT * FROM {c_root_dataHolder} WHERE LangId = {language.Id} AND BaseId = '-1'");
            var regionChildTranslations = sqlLiteLogic.GetDataTable($"SELECT * FROM {c_root_dataHolder} WHERE LangId = {language.Id} AND BaseId <> '-1'");

            foreach (DataRow regionTranslation in regionTranslations.Rows)
            {
                var id = Convert.ToInt32(regionTranslation["Id"]);
                var region = GetById(id);
                // This is a deferred query, so it filters the child rows only when the inner loop
                // enumerates it.
                var selectedChildTranslations = regionChildTranslations.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("BaseId") == id);

                if (region != null)
                {
                    region.SetTranslatedCaption(language, regionTranslation["Caption"].ToString());
                    region.SetTranslatedDescription(language, regionTranslation["Description"].ToString());

                    foreach (DataRow regionChildTranslation in selectedChildTranslations)
                    {
                        var childId = Convert.ToInt32(regionChildTranslation["Id"]);
                        var child = region.ChildRegions.GetById(childId);

                        if (child != null)
                        {
                            child.SetTranslatedCaption(language, regionChildTranslation["Caption"].ToString());
                            child.SetTranslatedDescription(language, regionChildTranslation["Description"].ToString());

                        }


                    }

                }


            }

            return true;
        }

        #endregion

    }
}
