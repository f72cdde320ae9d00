/*
 * Describes one parameter data type with an Id, a Name, an optional base type, boolean traits,
 * default value members and attached predefined values. Instances come from either an XML element
 * or a database row; both factories set BoolProperties, but only the XML path sets a caption and a
 * base type. A caption resolves through IntLayer to a translation of the reserved data type with
 * the same Name when the locked language is translatable, and otherwise to the stored caption or
 * the Name. Equality, hashing and the == and != operators compare Id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.LanguageSupport;
using SmartHelpers;

namespace InterLayer.Common
{
    [Serializable]
    public class GlobalParameterDataType
    {
        public int Id { get; }

        public string Name { get; }

        public int? BaseDataTypeId { get; private set; }

        private string _caption;

        public string Caption
        {
            // Every failing step falls back to GetRawCaption: no locked language, a
            // non-translatable one, no reserved row for Name, or an empty translation.
            get
            {
                if (IntLayer.LockedLanguage != null && IntLayer.LockedLanguage.IsTranslatable)
                {
                    var rowForCapt = IntLayer.ReservedParameterDataTypes.GetByName(Name, true);
                    if (rowForCapt == null)
                        return GetRawCaption();
                    else
                    {
                        var strVal = rowForCapt.GetCaption(IntLayer.LockedLanguage, false);
                        if (!string.IsNullOrEmpty(strVal))
                        {
                            return strVal;
                        }

                        return GetRawCaption();
                    }
                }
                return GetRawCaption();
            }
        }

        /// <summary>
        /// With nullableWhenMissing false the result is Caption, which reads
        /// IntLayer.LockedLanguage; only the nullable path uses the language argument, and it
        /// returns null rather than the raw caption or Name when no translation exists.
        /// </summary>
        public string GetCaption(Language language, bool nullableWhenMissing = false)
        {
            if (!nullableWhenMissing)
            {
                return Caption;
            }

            var rowForCapt = IntLayer.ReservedParameterDataTypes.GetByName(Name, true);
            var strVal = rowForCapt?.GetCaption(language, false);
            if (!string.IsNullOrEmpty(strVal))
            {
                return strVal;
            }

            return null;
        }

        public GlobalParameterDataTypeBoolProperties BoolProperties { get; private set; }

        private readonly List<string> _defaultValMember = new List<string>();

        public List<string> DefaultValMembers => _defaultValMember;

        private readonly List<GlobalParameterDataTypePredefinedValue> _predefinedValues = new List<GlobalParameterDataTypePredefinedValue>();
        public List<GlobalParameterDataTypePredefinedValue> PredefinedValues => _predefinedValues;

        public GlobalParameterDataType(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Needs an Id attribute and a Name element, while DefaultValueMembers and PredefinedValues
        /// are optional. Predefined values are not built here but taken by Id from the
        /// predefinedValues list, so that list must already be filled.
        /// </summary>
        public static GlobalParameterDataType LoadFromXml(System.Xml.Linq.XElement xElement, List<GlobalParameterDataTypePredefinedValue> predefinedValues)
        {
            var id = Convert.ToInt32(xElement.Attribute("Id").Value);
            var name = xElement.Element("Name").Value;
            var newType = new GlobalParameterDataType(id, name)
            {
                BoolProperties = new GlobalParameterDataTypeBoolProperties(xElement.Element("BoolProperties"))
            };




            if (xElement.Element("Caption") != null)
            {
                newType.SetCaption(xElement.Element("Caption").Value);
            }

            if (xElement.Element("BaseDataTypeId") != null)
            {
                newType.BaseDataTypeId = Convert.ToInt32(xElement.Element("BaseDataTypeId").Value);
            }


            if (!xElement.Element("DefaultValueMembers").IsObjNullOrEmpty())
            {
                foreach (var valMen in xElement.Element("DefaultValueMembers").Elements("DefaultValueMember"))
                {
                    newType.DefaultValMembers.Add(valMen.Value);
                }
            }

            if (!xElement.Element("PredefinedValues").IsObjNullOrEmpty())
            {
                foreach (var predefVal in xElement.Element("PredefinedValues").Elements("PredefinedValue"))
                {
                    // SingleOrDefault throws if the list holds two entries with this Id, and an Id
                    // with no entry is skipped without error.
                    var preDefVal = predefinedValues.SingleOrDefault(x => x.Id == Convert.ToInt32(predefVal.Attribute("Id").Value));
                    if (preDefVal != null)
                    {
                        //Duplicates testing
                        if (newType.PredefinedValues.Any(x => x.Id == preDefVal.Id))
                        {
                            // Example: two PredefinedValue entries with Id 5 inside one data type
                            // stop the whole load here.
                            throw new Exception($"PredefinedValue allready in DataType - double entry DataTypleId: {newType.Id}!");
                        }

                        newType.PredefinedValues.Add(preDefVal);
                    }
                }
            }


            return newType;
        }


        /// <summary>
        /// Builds a type from a row with Id and DataType columns; the caption stays unset, so
        /// GetRawCaption returns the DataType text, and BaseDataTypeId stays null.
        /// </summary>
        public static GlobalParameterDataType FromDataRow(System.Data.DataRow sqlDataRow)
        {
            var newType = new GlobalParameterDataType(SmartConverter.ToInt32(sqlDataRow["Id"].ToString()), sqlDataRow["DataType"].ToString())
            {
                BoolProperties = new GlobalParameterDataTypeBoolProperties()
            };
            //bool Property fill:

            foreach (var prop in newType.BoolProperties.GetType().GetProperties())
            {
                // Every public property of BoolProperties needs a column of the same name, and
                // Convert.ToBoolean accepts only text such as "True" or "False"; other text throws
                // FormatException.
                var val = Convert.ToBoolean(sqlDataRow[prop.Name].ToString());
                prop.SetValue(newType.BoolProperties, val, null);
            }

            return newType;
        }

        private void SetCaption(string capt)
        {
            _caption = capt;
        }

        /// <summary>
        /// Returns Name whenever the stored caption is null, empty or only whitespace.
        /// </summary>
        public string GetRawCaption()
        {
            if (!string.IsNullOrEmpty(_caption) && !string.IsNullOrWhiteSpace(_caption))
                return _caption;

            return Name;
        }



        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var itemL = obj as GlobalParameterDataType;

            return (object)itemL != null && itemL.Id == Id;
        }

        public bool Equals(GlobalParameterDataType p)
        {
            if ((object)p == null)
            {
                return false;
            }

            return p.Id == Id;
        }

        /// <summary>
        /// Hashing by Id keeps GetHashCode in step with Equals, so two instances with the same Id
        /// but different names act as one key in sets and dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// The (object) casts compare references directly, so the null checks do not call this
        /// operator again.
        /// </summary>
        public static bool operator ==(GlobalParameterDataType a, GlobalParameterDataType b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Id == b.Id;
        }

        public static bool operator !=(GlobalParameterDataType a, GlobalParameterDataType b)
        {
            return !(a == b);
        }
    }
}
