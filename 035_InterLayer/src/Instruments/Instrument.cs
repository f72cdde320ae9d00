/*
 * Models an instrument with its profiles, called variants in the XML, and its KOPA data. In the
 * main XML form, profiles are written as bare Ids and FromXml resolves them back from the shared
 * InstrumentProfiles list. A separate export writes the full XML of each profile to one file per
 * instrument, in the configured variants folder. IsSavable requires a name and a caption, and
 * ToTreeViewNodes builds a node with one child per profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using SmartHelpers;
// ReSharper disable InconsistentNaming

namespace InterLayer.Instruments
{
    /// <inheritdoc />
    /// <summary>
    /// Instrument class object
    /// </summary>
    [Serializable]
    public class Instrument : CoreEntity<Instrument>
    {
        /// <summary>
        /// TAG for humans ;)
        /// </summary>
        public new const string TAG = "Instrument : CoreEntity<Instrument>";

        /// <summary>
        /// Instrument variants
        /// </summary>
        public List<InstrumentProfile> Profiles { get; set; }

        /// <summary>
        /// Instrument KOPA Data
        /// </summary>
        public KopaData KopaInfoData { get; private set; }
        
        /// <inheritdoc />
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Instrument Id</param>
        /// <param name="name">Instrument Name</param>
        public Instrument(int id, string name) : base(id, name)
        {
            // Each constructor sets up an empty profile list and KopaData, so ToXml, ToXmlVariants
            // and the tree view can use them right away.
            Profiles = new List<InstrumentProfile>();

            if (KopaInfoData == null)
            {
                KopaInfoData = new KopaData();
            }
        }
        
        /// <inheritdoc />
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Instrument Id</param>
        /// <param name="name">Instrument Name</param>
        /// <param name="parrent">Container/Parent Instrument</param>
        public Instrument(int id, string name, Instrument parrent) : base(id, name, parrent)
        {
            Profiles = new List<InstrumentProfile>();

            if (KopaInfoData == null)
            {
                KopaInfoData = new KopaData();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Constructor
        /// </summary>
        public Instrument(XElement xElement) : base(xElement)
        {
            Profiles = new List<InstrumentProfile>();

            if (KopaInfoData == null)
            {
                KopaInfoData = new KopaData();
            }

            // FromXml runs after the list exists because it appends to Profiles and may replace
            // KopaInfoData.
            FromXml(xElement);
        }

        /// <inheritdoc />
        /// <summary>
        /// Constructor
        /// </summary>
        public Instrument(System.Data.DataRow row) : base(row)
        {
            Profiles = new List<InstrumentProfile>();
            
            if (KopaInfoData == null)
            {
                KopaInfoData = new KopaData();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Push into XML
        /// </summary>
        /// <returns></returns>
        public XElement ToXml(string baseElement, int listIndex, int groupIndex = -1)
        {
            var xElBase = new XElement(baseElement, new XAttribute("Id", Id));
            // pIndex is written only for a list index of 0 or more. The group pIndex below is
            // written even when it is -1.
            if (listIndex > -1) xElBase.Add(new XAttribute("pIndex", listIndex));

            xElBase.Add(new XElement("Name", Name));
            xElBase.Add(new XElement("Caption", Caption));
            xElBase.Add(new XElement("Description", Description));

            if (!string.IsNullOrEmpty(this.ObsoleteFromVersion))
            {
                xElBase.Add(new XElement(nameof(this.ObsoleteFromVersion), this.ObsoleteFromVersion));
            }

            if (GenericGroup != null)
            {
                var groupElBase = new XElement("GroupGuId", GenericGroup.GroupGuId);
                groupElBase.Add(new XAttribute("pIndex", groupIndex));
                xElBase.Add(groupElBase);
            }
            
            if(InRegions?.Any() == true)
                xElBase.Add(this.InRegions.ToRegionXml(nameof(this.InRegions)));

            var LocalProfileHolder = new InstrumentProfiles();
            LocalProfileHolder.CopyHeaderData(IntLayer.InstrumentProfiles.ObjectHeaderDataValues);
            // Profiles are written only as Ids in Variant elements, and FromXml resolves those Ids
            // back.
            if (Profiles.Any())
            {
                var xELgr = new XElement("Variants");
                xElBase.Add(xELgr);
                foreach (var profile in Profiles)
                {
                    var xEu = new XElement("Variant", profile.Id.ToString());
                    xELgr.Add(xEu);
                    LocalProfileHolder.Add(profile);
                }
            }

            // KOPA data is written every time. FromXml reads it back only when the KopaData
            // element is present and non-empty.
            xElBase.Add(this.KopaInfoData.ToXml());

            return xElBase;
        }

        /// <inheritdoc />
        /// <summary>
        /// Initialize from XML
        /// </summary>
        public void FromXml(XElement xElement)
        {
            // Regions are replaced only when the element is present. Otherwise the instrument
            // keeps the regions it already has.
            if (!xElement.Element("InRegions").IsObjNullOrEmpty())
            {
                InRegions = new SimpleRegions(xElement.Element("InRegions"));
            }

            if (!xElement.Element("Variants").IsObjNullOrEmpty())
            {
                foreach (var xElement_ins in xElement.Element("Variants").Elements("Variant"))
                {
                    // Each resolved profile is appended, so calling FromXml on an instrument that
                    // already has profiles adds to the list instead of replacing it.
                    var fId = System.Convert.ToInt32(xElement_ins.Value);
                    var f = IntLayer.InstrumentProfiles.GetById(fId);
                    this.Profiles.Add(f);
                }
            }

            if (!xElement.Element("KopaData").IsObjNullOrEmpty())
            {
                this.KopaInfoData = KopaData.FromXml(xElement.Element("KopaData"));
            }
        }

        /// <inheritdoc />
        public override SavableErrors IsSavable()
        {
            // An empty collection means the instrument can be saved. Both errors can be reported
            // together.
            var errorRet = new SavableErrors();

            if (string.IsNullOrEmpty(Name))
            {
                errorRet.Add(new ClasicSavableError(TAG, null, Id, -1, SavableErrorEnum.MissingOrNull, "Name is not allowed null or missing!"));
            }

            if (string.IsNullOrEmpty(Caption))
            {
                errorRet.Add(new ClasicSavableError(TAG, null, Id, -1, SavableErrorEnum.MissingOrNull, "Caption is not allowed null or missing!"));
            }

            return errorRet;
        }

        /// <inheritdoc />
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            var treeNode = new CTreeNode(Name)
            {
                Text = Name,
                Name = TreeViewName,
                Tag = this,
                
            };

            if (treeNodeSettings.Coloring)
            {
                treeNode.ForeColor = System.Drawing.Color.DarkOliveGreen;
            }


            // Child nodes always use coloring and each profile's own regions, whatever settings
            // the caller passed in.
            foreach (var instrumentProfile in Profiles)
            {
                treeNode.Nodes.Add(instrumentProfile.ToTreeViewNodes(new TreeViewNodesSettings()
                {
                    Regions = instrumentProfile.InRegions,
                    Coloring = true,
                }));
            }
            return treeNode;
        }

        /// <summary>
        /// Exports InstrumentVariants to *.Xml file in InstrumentVariantsFolderPath
        /// </summary>
        public SavableErrors SaveVariantList()
        {
            var savableErrors = AreVariantsSavable();

            // The file is written only when no errors are reported. The errors are returned either
            // way.
            if (savableErrors.Count == 0)
            {
                XElement xElement = ToXmlVariants("SingleInstrumentVariantHolder");
                // For example, Id 7 gives Instrument_7.xml in the configured folder. The folder is
                // created if it is missing, and XElement.Save overwrites an existing file.
                string lFileName = $"Instrument_{this.Id}.xml";
                string lXmlPath = System.IO.Path.Combine(AppConfigInstance.XmlAppConfig.Instruments.XMLInstrumentVariantsFolderPath, lFileName);

                if (!System.IO.Directory.Exists(AppConfigInstance.XmlAppConfig.Instruments.XMLInstrumentVariantsFolderPath))
                {
                    System.IO.Directory.CreateDirectory(AppConfigInstance.XmlAppConfig.Instruments.XMLInstrumentVariantsFolderPath);
                }

                xElement.Save(lXmlPath);
            }

            return savableErrors;
        }

        /// <summary>
        /// Push into XML
        /// </summary>
        /// <returns></returns>
        public XElement ToXmlVariants(string baseElement)
        {
            // Unlike ToXml, this form embeds each profile's full XML from profile.ToXml("Variant")
            // instead of only its Id.
            var xElBase = new XElement(baseElement, new XAttribute("Id", Id), new XAttribute("Name", Name));

            if (Profiles.Any())
            {
                var xELgr = new XElement("Variants");
                xElBase.Add(xELgr);
                foreach (InstrumentProfile profile in Profiles)
                {
                    xELgr.Add(profile.ToXml("Variant"));
                }
            }

            return xElBase;
        }

        private SavableErrors AreVariantsSavable()
        {
            SavableErrors errorReturn = new SavableErrors();

            return errorReturn;
        }

        public override string ToString()
        {
            // Returns KeyStringName, so any display that calls ToString shows the key name rather
            // than Name.
            return this.KeyStringName;
        }
    }
}
