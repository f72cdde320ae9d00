/*
 * Adds tree links, group membership, formula references and XML round-tripping on top of
 * BaseCoreEntity for a self-typed entity T. The XML and DataRow constructors read the optional
 * fields that UpdateXmlBase and UpdateXmlCommon write: ToXmlBase emits name, key string, caption,
 * description, position and obsolescence, and ToXmlCommon adds custom-value flags, regions, group
 * id and formula ids. Every constructor except the parameterless one creates an empty Childs list.
 * The remaining members give identity comparison, savable-error text, tree-node building and a
 * fallback rule for choosing a language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Formulas;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Helpers;
using InterLayer.LanguageSupport;
using Serilog;
using SmartHelpers;

namespace InterLayer.Core
{
    [Serializable]
    public abstract class CoreEntity<T> : BaseCoreEntity, IGeneralObject, IObjectSavable where T : CoreEntity<T>
    {
        #region Group

        private GenericNamedGroup<T> _genericNamedGroup;

        #endregion

        #region CoreEntityProperties

        public T Parrent { get; set; }

        public List<T> Childs { get; set; }

        public GenericNamedGroup<T> GenericGroup
        {
            get { return _genericNamedGroup; }
            // Keeps groupGuIdCode in step with the group; assigning null clears groupGuIdCode too.
            set
            {
                _genericNamedGroup = value;
                groupGuIdCode = value?.GroupGuId;
            }
        }

        #endregion

        #region ExtensionProperties

        public BaseObjectFormulas Formulas { get; set; } = new BaseObjectFormulas();

        #endregion

        #region Constructors

        /// <summary>
        /// Does not call GeneralInit, so Childs stays null for instances built this way.
        /// </summary>
        protected CoreEntity()
        {
        }

        protected CoreEntity(int id, string name)
            : base(id, name)
        {
            GeneralInit();
        }

        protected CoreEntity(int id, string name, T parrent)
            : base(id, name)
        {
            Parrent = parrent;
            GeneralInit();
        }

        protected CoreEntity(XElement xElement)
            : base(xElement)
        {
            GeneralInit();
            if (!xElement.Element("Caption").IsObjNullOrEmpty())
            {
                Caption = xElement.Element("Caption").Value;
            }
            if (!xElement.Element("Description").IsObjNullOrEmpty())
            {
                // Decoded here because UpdateXmlBase writes the description through
                // XmlTextEncoder.XmlEncode.
                Description = XmlTextEncoder.XmlDecode(xElement.Element("Description").Value);
            }

            if (!xElement.Element("AllowCustomValues").IsObjNullOrEmpty())
            {
                // bool.Parse accepts "true" or "false" in any letter case and throws on anything
                // else.
                AllowCustomValues = bool.Parse(xElement.Element("AllowCustomValues").Value);
            }

            if (!xElement.Element("AllowCustomDropDownValues").IsObjNullOrEmpty())
            {
                AllowCustomDropDownValues = bool.Parse(xElement.Element("AllowCustomDropDownValues").Value);
            }

            if (!xElement.Element("GroupGuId").IsObjNullOrEmpty())
            {
                // Only the element text is read; the pIndex attribute that UpdateXmlCommon puts on
                // GroupGuId is not used here.
                groupGuIdCode = xElement.Element("GroupGuId").Value;
            }

            if (!xElement.Element("ObsoleteFromVersion").IsObjNullOrEmpty())
            {
                SetObsolete(xElement.Element("ObsoleteFromVersion").Value);
            }

            if (!xElement.Element("InRegions").IsObjNullOrEmpty())
            {
                InRegions = new SimpleRegions(xElement.Element("InRegions"));
            }

            if (!xElement.Element("FormulaIds").IsObjNullOrEmpty())
            {
                // Ids are split on '|', the separator UpdateXmlCommon joins with. Example: "3|7"
                // looks up formulas 3 and 7 and adds each one GetById returns; an empty segment
                // makes Convert.ToInt32 throw.
                foreach(var formulaId in xElement.Element("FormulaIds").Value.Split('|'))
                {
                    var dataDisplayFormula = IntLayer.Formulas.GetById(Convert.ToInt32(formulaId));
                    if(dataDisplayFormula != null)
                        Formulas.Add(dataDisplayFormula);
                }
            }
        }

        protected XElement ToXmlBase(string tagName, int possitionIndex = -1, int groupPossitionIndex = -1, bool useKeystring = false)
        {
            // Opens the element with an Id attribute; UpdateXmlBase then appends the rest.
            var retElement = new XElement(tagName, new XAttribute("Id", Id));

            UpdateXmlBase(retElement, possitionIndex, groupPossitionIndex, useKeystring);

            return retElement;
        }

        protected XElement ToXmlCommon(string tagName, int possitionIndex = -1, int groupPossitionIndex = -1, bool useKeystring = false)
        {
            var retElement = ToXmlBase(tagName, possitionIndex, groupPossitionIndex, useKeystring);

            UpdateXmlCommon(retElement, possitionIndex, groupPossitionIndex, useKeystring);

            return retElement;
        }

        protected bool UpdateXmlBase(XElement xElement, int possitionIndex, int groupPossitionIndex, bool useKeystring = false)
        {
            // Normalizes and writes back Name as a side effect of serializing, which can mark the
            // entity dirty. Example: " Max Load ," becomes "Max Load ," after Trim, "Max_Load_,"
            // after Replace and "Max_Load_" after TrimEnd.
            Name = Name.Trim().Replace(' ', '_').TrimEnd(' ', ',', '.', '\t', '\r', '\n');
            xElement.Add(new XElement("Name", Name));
            
            if (!IsKeyStringValid())
            {
                // A blank KeyString is filled from the normalized name even when useKeystring is
                // false, and being write-once it stays fixed from here on.
                KeyString = Name;
            }

            if (useKeystring)
            {
                xElement.Add(new XElement("KeyString", KeyString));
            }
                
            // Uses the Caption getter, so with a translatable non-base locked language the
            // translated caption is what gets written.
            XElement caption = new XElement("Caption", Caption.TrimEnd(' ', '\t', '\r', '\n'));
            xElement.Add(caption);
            xElement.Add(new XElement("Description", XmlTextEncoder.XmlEncode(Description)));
            
            // Optional parts
            if (possitionIndex > -1)
            {
                // Position is written only when it is 0 or greater; -1 means none.
                xElement.Add(new XAttribute("pIndex", possitionIndex));
            }

            if (!string.IsNullOrEmpty(ObsoleteFromVersion))
            {
                xElement.Add(new XElement("ObsoleteFromVersion", ObsoleteFromVersion));
            }

            return true;
        }

        protected bool UpdateXmlCommon(XElement xElement, int possitionIndex, int groupPossitionIndex, bool useKeystring = false)
        {

            // Flags are written only when true; the XML constructor leaves them false when the
            // element is absent, so both cases read back the same.
            if (AllowCustomValues)
            {
                xElement.Add(new XElement("AllowCustomValues", AllowCustomValues));
            }

            if (AllowCustomDropDownValues)
            {
                xElement.Add(new XElement("AllowCustomDropDownValues", AllowCustomDropDownValues));
            }

            if (InRegions.Any())
            {
                xElement.Add(InRegions.ToRegionXml("InRegions"));
            }

            if (GenericGroup != null)
            {
                var groupEle = new XElement("GroupGuId", GenericGroup.GroupGuId);
                // pIndex is written on the group element even when it is the default -1.
                groupEle.Add(new XAttribute("pIndex", groupPossitionIndex));
                xElement.Add(groupEle);
            }

            if (Formulas != null && Formulas.Any())
            {
                var formulaIds = string.Join("|", Formulas.Select(x=> x.Id.ToString()).ToArray());
                xElement.Add(new XElement("FormulaIds", formulaIds));
            }

            return true;
        }


        /// <summary>
        /// Reads the same optional fields as the XML constructor from columns when present; the
        /// group column read is "groupGuId", and an empty ObsoleteFromVersion leaves the entity not
        /// obsolete.
        /// </summary>
        protected CoreEntity(DataRow row)
            : base(row)
        {
            GeneralInit();

                if (row.Table.Columns.Contains("Caption"))
                {
                    Caption = row["Caption"].ToString();
                }
                if (row.Table.Columns.Contains("Description"))
                {
                    Description = row["Description"].ToString();
                }

                if (row.Table.Columns.Contains("AllowCustomValues"))
                {
                    AllowCustomValues = Convert.ToBoolean(row["AllowCustomValues"].ToString());
                }
                if (row.Table.Columns.Contains("AllowCustomDropDownValues"))
                {
                    AllowCustomDropDownValues = Convert.ToBoolean(row["AllowCustomDropDownValues"].ToString());
                }

                if (row.Table.Columns.Contains("groupGuId"))
                {
                    groupGuIdCode = row["groupGuId"].ToString();
                }

                if (row.Table.Columns.Contains("ObsoleteFromVersion"))
                {
                    if (!string.IsNullOrEmpty(row["ObsoleteFromVersion"].ToString()))
                        SetObsolete(row["ObsoleteFromVersion"].ToString());
                }

                if (row.Table.Columns.Contains("InRegionMask"))
                {
                    // The region mask text is parsed by SimpleRegions.GetRegionsFromStringLine,
                    // whereas the XML form goes through the SimpleRegions element constructor.
                    InRegions = SimpleRegions.GetRegionsFromStringLine(row["InRegionMask"].ToString());
                }
        }

        private void GeneralInit()
        {
            Childs = new List<T>();
        }

        #endregion

        #region Methods

        public bool Compare(object obj)
        {
            // Equal when obj is a CoreEntity<T> with the same Id and Name; any other object,
            // including null, gives false.
            var temp = obj as CoreEntity<T>;
            if (temp == null)
                return false;
            if (temp.Id == this.Id && temp.Name == this.Name)
                return true;

            return false;
        }

        public new void Loading(bool loading = true)
        {
            base.Loading(loading);
        }

        public bool IsEqual(CoreEntity<T> objIn)
        {
            // Compares Id only, so two entities with different names but the same Id count as
            // equal here.
            if (objIn.Id != this.Id)
                return false;

            return true;
        }

        internal new void ResetId(int id)
        {
            base.ResetId(id);
        }

        #endregion

        #region RIHOH

        public virtual SavableErrors IsSavable()
        {
            return new SavableErrors();
        }

        /// <summary>
        /// Only ClasicSavableError entries are printed and others are skipped. Example: NodeId
        /// "Sensor", Note "no unit", ParrentId 5 gives "Id:[5] Type: Sensor, Note:no unit".
        /// </summary>
        public StringBuilder PrintOutSavableErrors(SavableErrors errors)
        {
            if (errors == null)
            {
                return new StringBuilder();
            }
            if (errors.Count < 1) return new StringBuilder();

            var str = new StringBuilder();
            foreach (var error in errors)
            {
                if (error is ClasicSavableError)
                {
                    ClasicSavableError cls = (ClasicSavableError)error;
                    str.AppendLine(string.Format("Id:[{2}] Type: {0}, Note:{1}", cls.NodeId, cls.Note, cls.ParrentId));
                }
            }
            return str;
        }

        /// <summary>
        /// Builds the tree node of this entity; the lists add their own children.
        /// </summary>
        public virtual CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            // Display text comes from ToTreeViewName while the node key is the GUID-based
            // TreeViewName, so two instances with the same name and id still get distinct keys.
            var treeNode = new CTreeNode(ToTreeViewName(possitionIndex)) { Name = TreeViewName, Tag = this };
            if (treeNodeSettings.OverridedColor != null)
            {
                treeNode.ForeColor = treeNodeSettings.OverridedColor.Value;
            }
            return treeNode;
        }

        public string ToTreeViewName(int? possitionIndex = null)
        {
            // Example: Name "Pump", Id 12, index 3 gives "Pump [Id = 12,ix =3]"; without an index
            // it gives "Pump [Id = 12]".
            string retVal = string.Format("{0} [Id = {1}", this.Name, this.Id);

            if (possitionIndex != null)
            {
                retVal += string.Format(",ix ={0}", possitionIndex.Value);
            }
            retVal += "]";

            return retVal;
        }
        #endregion
    }

    public class LanguageSelectorHelper
    {
        public static Language SelectLanguage(Language langIn)
        {
            // Fallback order: the given language, then IntLayer.LockedLanguage, then whatever
            // IntLayer.Languages returns for id 0.
            return (langIn != null ? langIn :
                IntLayer.LockedLanguage != null ? IntLayer.LockedLanguage :
                IntLayer.Languages.GetById(0));
        }
    }
}
