/*
 * Holds eleven boolean traits of a parameter data type, each false unless set. The XML constructor
 * sets a trait only when a child element with the exact property name exists, so a trait with no
 * element stays false, and an element that IsObjNullOrEmpty reports leaves all of them false.
 */
using System;
using System.Xml.Linq;
using SmartHelpers;

namespace InterLayer.Common
{
    [Serializable]
    public class GlobalParameterDataTypeBoolProperties
    {
        public bool IsGeneralDataType { get; internal set; }

        public bool IsLanguageTranslatable { get; internal set; }

        public bool IsSelfLanguageTranslatable { get; internal set; }

        public bool IsWizardDataType { get; internal set; }

        public bool IsInspectionTestDataType { get; internal set; }

        public bool IsConvertableToValueWithUnit { get; internal set; }

        public bool IsAxesDataType { get; internal set; }

        public bool IsStreamDataType { get; internal set; }

        public bool HasKeyString { get; internal set; }

        public bool IsOptionalDataType { get; internal set; }

        public bool IsKeyValuesArray { get; internal set; }


        public GlobalParameterDataTypeBoolProperties()
        {

        }

        public GlobalParameterDataTypeBoolProperties(XElement xElement)
        {
            if (xElement.IsObjNullOrEmpty())
                return;

            // Adding a property here makes this loop look for an element of that name, and
            // FromDataRow in GlobalParameterDataType then requires a column with that name too.
            foreach (var prop in GetType().GetProperties())
            {
                if (xElement.Element(prop.Name) != null)
                    prop.SetValue(this, Convert.ToBoolean(xElement.Element(prop.Name).Value), null);
            }

        }
    }
}
