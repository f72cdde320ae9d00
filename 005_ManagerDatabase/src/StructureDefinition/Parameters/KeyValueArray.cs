/*
 * Keeps string-keyed values and, for a measurement parameter, moves them to and from XML. Fill
 * reads the Id attribute and the first GenericValue descendant typed KeyValuesArray, keying each
 * Value element by its attribute id. ToXML writes the same shape back under a MeasurementParameter
 * element. The base ToXML returns null.
 */
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.StructureDefinition.Parameters
{
    public class KeyValueArray
    {
        public KeyValueArray()
        {
            Values = new Dictionary<string, object>();
        }
        public Dictionary<string, object> Values { get; set; }
        public virtual XElement ToXML()
        {
            return null;
        }

    }
    public class KeyValueArrayMeasurementParameter : KeyValueArray
    {
        public string Id { get; set; }
        public KeyValueArrayMeasurementParameter()
        {
        }

        public KeyValueArrayMeasurementParameter Fill(XElement element)
        {
            Id = element.Attribute("Id").Value;
            // A GenericValue descendant lacking the type attribute throws NullReferenceException
            // here, as does a missing Id attribute above.
            var keyValuesArray = element.Descendants(MStructure.GenericValue.StringValue).FirstOrDefault(gv => gv.Attribute(MStructure.GenericValueType.StringValue).Value == "KeyValuesArray");
            if (keyValuesArray == null)
                throw new ArgumentException("Napacni vhodni podatki");

            foreach (var val in keyValuesArray.Descendants(MStructure.Value.StringValue))
            {
                // Dictionary.Add throws ArgumentException on a repeated attribute id, including
                // keys already present when Fill runs twice on one instance.
                Values.Add
                    (
                        val.Attribute(MStructure.AttributeID.StringValue).Value,
                        val.Value
                    );
            }

            // Returns this so that construction and filling chain in one expression.
            return this;

        }

        public override XElement ToXML()
        {
            var vals = new List<XElement>();
            foreach (var val in Values)
            {
                // Values[val.Key] is the same object as val.Value, and it becomes the element's
                // text.
                var tmpEl = new XElement(MStructure.Value.StringValue, Values[val.Key]);
                tmpEl.SetAttributeValue(MStructure.AttributeID.StringValue, val.Key);
                vals.Add(tmpEl);
            }

            var resEl = new XElement(MStructure.GenericValue.StringValue, vals);
            resEl.SetAttributeValue(MStructure.GenericValueType.StringValue, "KeyValuesArray");
            var compEL = new XElement(MStructure.MeasurementParameter.StringValue, resEl);
            compEL.SetAttributeValue(MStructure.Id.StringValue, Id);

            return compEL;
        }
    }
}
