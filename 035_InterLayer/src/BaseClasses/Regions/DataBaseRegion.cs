/*
 * Models a region as a named mask value in a two-level tree: a region without a parent is a master
 * region holding child regions, and a child's mask pairs with its parent's Id to form a
 * SimpleRegion. Regions are loaded from XML or a data row, written back to XML recursively through
 * ChildRegions, copied with Clone or CloneWithNewId, checked with IsSavable, and exported and
 * reloaded per language through TranslateElements and TranslateBaseElement. ToXml and FromXml
 * agree on element names and on defaults such as IsVisible.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Core;
using InterLayer.LanguageSupport;
using InterLayer.Common.Errors;
using SmartHelpers;

namespace InterLayer.BaseClasses.Regions
{
    [Serializable]
    public class DataBaseRegion : CoreEntity<DataBaseRegion>
    {
        /// <summary>
        /// Holds the type's full name, passed as the source of every error IsSavable reports.
        /// </summary>
        private string TAG = typeof(DataBaseRegion).ToString();
        
        public string RegionCode { get; set; }
        /// <summary>
        /// Defaults to true; ToXml writes IsVisible only when it is false, and FromXml keeps this
        /// default when the element is absent, so visible regions carry no IsVisible element.
        /// </summary>
        public bool IsVisible { get; set; } = true;
        public long MaskValue { get; set; }
        public long OldMaskValue { get; set; }

        /// <summary>
        /// A region counts as a master region exactly when it has no parent.
        /// </summary>
        public bool IsMasterRegion => Parrent == null ? true : false;

        public DataBaseRegion(int id, string name) : base(id, name)
        {
            ChildRegions = new DataRegions();
        }

        public DataBaseRegion(int id, string name, DataBaseRegion parrent) : base(id, name, parrent)
        {
            ChildRegions = new DataRegions();
        }

        /// <summary>
        /// Both constructors start it empty, so Any() and foreach on it work without a null check.
        /// </summary>
        public DataRegions ChildRegions { get; set; }

        public override string ToString()
        {
            return Name + ": " + this.Id;
        }

        public static DataBaseRegion FromXml(XElement xElement)
        {
            // The Id attribute and the Name and MaskValue elements are required: if any is
            // missing, Attribute or Element returns null and reading Value throws
            // NullReferenceException.
            var id = Convert.ToInt32(xElement.Attribute("Id").Value);
            var name = xElement.Element("Name").Value;

            DataBaseRegion elPr = new DataBaseRegion(id, name);
            // Caption falls back to the name only when the element is absent; an empty Caption
            // element gives an empty caption, unlike Description below.
            if(xElement.Element("Caption") != null)
            {
                elPr.Caption = xElement.Element("Caption").Value;
            }
            else
            {
                elPr.Caption = elPr.Name;
            }
               
            // Description falls back to the name when the XML has no Description or it is empty.
            if (xElement.Element("Description") != null && !string.IsNullOrEmpty(xElement.Element("Description").Value))
            {
                elPr.Description = xElement.Element("Description").Value;
            }
            else
            {
                elPr.Description = elPr.Name;
            }
            elPr.MaskValue = Convert.ToInt64(xElement.Element("MaskValue").Value);
            if (xElement.Element("IsVisible") != null)
            {
                elPr.IsVisible = Convert.ToBoolean(xElement.Element("IsVisible").Value);
            }

            if (xElement.Element("OldMaskValue") != null)
            {
                elPr.OldMaskValue = Convert.ToInt64(xElement.Element("OldMaskValue").Value);
            }

            // The child counters are read into ChildRegions only when IsObjNullOrEmpty is false
            // for the element; ToXml writes them only for regions that have children.
            if (!xElement.Element("MaximumChildRegion").IsObjNullOrEmpty())
                elPr.ChildRegions.MaximumChildRegion = Convert.ToInt64(xElement.Element("MaximumChildRegion").Value);

            if (!xElement.Element("MaximumChildId").IsObjNullOrEmpty())
                elPr.ChildRegions.MaximumChildId = Convert.ToInt32(xElement.Element("MaximumChildId").Value);

            if (!xElement.Element("RegionExternalCode").IsObjNullOrEmpty())
            {
                elPr.RegionCode = xElement.Element("RegionExternalCode").Value;
            }

            return elPr;
        }


        public static DataBaseRegion FromSqLite(DataRow row)
        {
            // The Id comes from the MaskId column. A DBNull cell turns into an empty string
            // through ToString, so Caption and Description fall back to the name on empty text.
            var id = Convert.ToInt32(row["MaskId"].ToString());
            var name = row["Name"].ToString();

            DataBaseRegion elPr = new DataBaseRegion(id, name);

            if (!string.IsNullOrEmpty(row["Caption"].ToString()))
            {
                elPr.Caption = row["Caption"].ToString();
            }
            else
            {
                elPr.Caption = elPr.Name;
            }

            if (!string.IsNullOrEmpty(row["Description"].ToString()))
            {
                elPr.Description = row["Description"].ToString();
            }
            else
            {
                elPr.Description = elPr.Name;
            }

            elPr.MaskValue = Convert.ToInt64(row["MaskValue"].ToString());
            // IsVisible must be text that Convert.ToBoolean accepts, such as True or False; other
            // text throws FormatException.
            elPr.IsVisible = Convert.ToBoolean(row["IsVisible"].ToString());

            return elPr;
        }


        public XElement ToXml()
        {
            // A parentless region is written as DataBaseMasterRegion, a child as DataBaseRegion.
            string xElement = "DataBaseRegion";
            if (Parrent == null && IsMasterRegion)
            {
                xElement = "DataBaseMasterRegion";
            }

            var region = new XElement(xElement);
            region.Add(new XAttribute("Id", Id));


            region.Add(new XElement("Name", Name));
            region.Add(new XElement("Caption", Caption));
            region.Add(new XElement("Description", Description));
            // OldMaskValue and RegionExternalCode are written even when zero or null, but FromXml
            // reads them back only when they are present.
            region.Add(new XElement("MaskValue", MaskValue));
            region.Add(new XElement("OldMaskValue", OldMaskValue));
            region.Add(new XElement("RegionExternalCode", RegionCode));
            if (!IsVisible)
            {
                region.Add(new XElement("IsVisible", IsVisible));
            }


            // Children are written only when there are any, together with the two counters, each
            // child through its own ToXml.
            if (ChildRegions.Any())
            {
                region.Add(new XElement("MaximumChildId", ChildRegions.MaximumChildId));
                region.Add(new XElement("MaximumChildRegion", ChildRegions.MaximumChildRegion));
                var child = new XElement("ChildRegions");
                region.Add(child);

                foreach (var cRegion in ChildRegions)
                {
                    child.Add(cRegion.ToXml());
                }
            }

            return region;
        }

        public DataBaseRegion Clone(bool clearChilds = true)
        {
            // The constructor gives the copy an empty ChildRegions, so by default the clone has no
            // children; translations and the obsolete marker are copied below.
            var cElement = new DataBaseRegion(Id, Name)
            {
                Caption = this.Caption,
                MaskValue = this.MaskValue,
                OldMaskValue = this.OldMaskValue,
                RegionCode = this.RegionCode,
                Description = this.Description,
                AllowCustomDropDownValues = this.AllowCustomDropDownValues,
                AllowCustomValues = this.AllowCustomValues,
                GenericGroup = this.GenericGroup,
                Parrent = this.Parrent,
                IsVisible = this.IsVisible,
                groupGuIdCode = groupGuIdCode,
            };

            foreach (var v in GetCaptionTranslationDictionary())
            {
                cElement.SetCaptionTranslationDictionary(v.Key, v.Value);
            }

            foreach (var v in GetDescriptionTranslationDictionary())
            {
                cElement.SetDescriptionTranslationDictionary(v.Key, v.Value);
            }

            cElement.SetObsolete(GetObsoleteVersion());
            if (!clearChilds)
            {
                cElement.ChildRegions = ChildRegions.Clone(false);
            }
            return cElement;
        }

        public SavableErrors IsSavable()
        {
            // Every check runs and each failure is added, so one call can report several errors;
            // an empty result means no check failed.
            var savableErrors = new SavableErrors();

            if (!IsMasterRegion && ChildRegions.Any())
            {
                // če region ni projektni in ima otroke potem je čudno.
                savableErrors.Add(new ClasicSavableError(TAG, Name, Id, -1, SavableErrorEnum.WrongCombo, "Napacna kombinacia IsMasterRegion in Childs"));
            }

            if (SmartHelpers.StringExtension.IsObjNullOrEmpty(Name))
            {
                savableErrors.Add(new ClasicSavableError(TAG, Name, Id, -1, SavableErrorEnum.MissingOrNull, "Manjka"));
            }

            if (SmartHelpers.StringExtension.IsObjNullOrEmpty(Caption))
            {
                savableErrors.Add(new ClasicSavableError(TAG, Caption, Id, -1, SavableErrorEnum.MissingOrNull, "Manjka"));
            }

            if (ChildRegions.Any())
            {
                // Max is called only inside Any(), since Max on an empty sequence throws
                // InvalidOperationException. Example: child Ids 3 and 7 with MaximumChildId 5 give
                // 7 > 5 and add a WrongCombo error.
                if (ChildRegions.Max(x => x.Id) > ChildRegions.MaximumChildId)
                {
                    savableErrors.Add(new ClasicSavableError(TAG, "ChildRegions", Id, -1, SavableErrorEnum.WrongCombo, "ChildRegions.Max(x=>x.Id) > ChildRegions.MaximumChildId"));
                }

                if (ChildRegions.Max(x => x.MaskValue) > ChildRegions.MaximumChildRegion)
                {
                    savableErrors.Add(new ClasicSavableError(TAG, "ChildRegions", Id, -1, SavableErrorEnum.WrongCombo, "ChildRegions.Max(x=>x.MaskValue) > ChildRegions.MaximumChildRegion"));
                }
            }

            return savableErrors;
        }

        public DataBaseRegion CloneWithNewId(int Id, long mask)
        {
            // Copies the whole region through ObjectCopier.Clone, then gives it the passed Id,
            // which shadows the Id property, and the passed mask. Text fields get _New appended,
            // so a Name of North becomes North_New, and OldMaskValue is reset to 0.
            var element = SmartHelpers.ObjectCopier.Clone(this);
            element.ResetId(Id);
            element.Name = element.Name + "_New";
            element.Caption = element.Caption + "_New";
            element.Description = element.Description + "_New";
            element.MaskValue = mask;
            element.OldMaskValue = 0;

            return element;

        }

        internal XElement TranslateElements(Language language, string elementName)
        {
            // Writes this region's Caption and Description for the language under the given
            // element name, with each child's TranslateElement output named ChildRegion nested
            // under ChildRegions; TranslateBaseElement reads this shape back.
            var regions = new XElement(elementName);
            regions.Add(new XAttribute("Id", this.Id));
            regions.Add(new XElement("Caption", this.GetCaption(language, false)));
            regions.Add(new XElement("Description", this.GetDescription(language, false)));

            if (ChildRegions.Any())
            {
                var child = new XElement("ChildRegions");
                regions.Add(child);

                foreach (var cRegion in ChildRegions)
                {
                    child.Add(cRegion.TranslateElement(language, "ChildRegion"));
                }
            }

            return regions;
        }


        internal void TranslateBaseElement(Language language, XElement elementIn)
        {
            LoadTranslatedElement(language, elementIn);

            // Without a ChildRegions element only this region's own text is loaded.
            if (elementIn.Element("ChildRegions") == null) return;

            foreach (var element in elementIn.Element("ChildRegions").Elements("ChildRegion"))
            {
                var id = Convert.ToInt32(element.Attribute("Id").Value);
                // Children are matched by the Id attribute; an Id with no matching child region is
                // skipped.
                var region = ChildRegions.GetById(id);
                if(region != null)
                {
                    region.LoadTranslatedElement(language, element);
                }
            }
        }

        public SimpleRegion GetSimpleRegion()
        {
            // A child region yields its parent's Id with its own MaskValue; a master region yields
            // its own Id with ChildRegions.MaskValue.
            if(Parrent != null)
            {
                return new SimpleRegion(Parrent.Id, MaskValue);
            }
            else if(Id <= 1000 || Id >= 1000)
            {
                return new SimpleRegion(Id, ChildRegions.MaskValue);
            }

            return null;
        }
    }
}
