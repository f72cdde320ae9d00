/*
 * Collects text values for one parameter of a base object and writes them as XML under a
 * caller-chosen element name that carries the base object's Id. AddValue and AddValues fill the
 * list and mark the parameter as set. ToXml writes one V per value, or for data type Id 10 a GV
 * group of V elements with AtId attributes. DataValuesToString joins the raw values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using InterLayer.Common;
using InterLayer.Common.Statuses;
using InterLayer.Core;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.Common;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon
{
    /// <summary>
    /// IsSet becomes true once a value has been added
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BaseParameterStructureObject<T> : StructureBaseCommon<T>
        where T : CoreEntity<T>
    {
      

        /// <summary>
        /// Stays false until a non-null value is added; no method here clears it.
        /// </summary>
        public bool IsSet { get; protected set; }


        public List<TrDataValue> DataValues { get; protected set; } 

        public string RawInstrumentString { get; set; }

        public BaseParameterStructureObject()
        {
            // Starts empty, never null.
            DataValues = new List<TrDataValue>();
        }

        public void AddValue(TrDataValue value)
        {
            // Null values are dropped and leave IsSet unchanged.
            if (value == null)
            {
                return;
            }
            IsSet = true;
            DataValues.Add(value);
        }

        public void AddValues(IEnumerable<TrDataValue> values)
        {
            foreach (var dataValue in values)
            {
                AddValue(dataValue);
            }
        }

        /*<MP Id = "1">
                        <V>PE1000</V>
                    </MP>*/
        public XElement ToXml(string baseObjectString, GlobalParameterDataType dataTypeIn)
        {
            XElement result = new XElement(baseObjectString);
            result.Add(new XAttribute("Id", BaseObject.Id));
            // AffiliationFromFile needs special case, only for profile type
            if (dataTypeIn.Id == 10)
            {
                // <MP Id="1">
                // <GV GVTy="AffiliationFromFile">
                // <V>1<@@>There is no text here</V>
                // <V>2<@@>There is text here</V>
                // </GV>
                // </MP>
                XElement profileTypeValuesElements = new XElement("GV");
                profileTypeValuesElements.Add(new XAttribute("GVTy", "AffiliationFromFile"));
                result.Add(profileTypeValuesElements);
                foreach (var dataValue in DataValues)
                {
                    // Each value must read id, "<@@>", text: "2<@@>There is text here" gives AtId
                    // "2" and text "There is text here".
                    string[] valueString = Regex.Split(dataValue.Value, "<@@>");
                    XElement valueElement = new XElement("V", valueString[1].Trim());
                    valueElement.Add(new XAttribute("AtId", valueString[0].Trim()));
                    profileTypeValuesElements.Add(valueElement);
                }
                return result;
            }
            else
            {
                foreach (var dataValue in DataValues)
                {
                    string valueToAdd = "";
                    // Values decoded from non-empty text always carry a DataValueWithUnit, so the
                    // plain Value is used only for undecoded or empty ones; with mA a known unit,
                    // "12.5mA" is written as "12.5 mA".
                    if (dataValue.DataValueWithUnit == null)
                    {
                        valueToAdd = dataValue.Value.Trim();
                    }
                    else
                    {
                        valueToAdd = dataValue.DataValueWithUnit.GetCombinedToString().Trim();
                    }
                    // Whitespace-only text decodes to an empty value and so writes no V element.
                    if (valueToAdd.Length>0)
                    {
                        result.Add(new XElement("V", valueToAdd.Trim()));    
                    }
                }
                return result;
            }
            
        }

        public string DataValuesToString(string separator = "|")
        {
            // Each value is followed by the separator: "a" and "b" give "a|b|", trimmed to "a|b";
            // an empty list gives "".
            string completString = DataValues.Aggregate("", (current, dataValue) => current + dataValue.Value + separator);
            if (completString.EndsWith("|"))
            {
                completString = completString.TrimEnd('|');
            }
            return completString;
        }
    }
}
