/*
 * Exposes a measurement parameter definition as a table row and can build a chain of child rows
 * from XML. SetChildViewValue matches the definition's value nodes against XML elements by id,
 * creates a row for the referenced child parameter, parses its text with parseValueObject and
 * recurses while the child itself has a reference. parseValueObject turns raw text into a
 * caption/object pair, formatting date and time types and mapping keys to value nodes.
 */
using InterLayer.Common.CommonSimpleNodes;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Parameter;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.GUIDataHelper
{
    public class ParameterTableRowData : TableRowData<MeasurementParameter>
    {
        public override int ValueType
        {
            get
            {
                if (Definition != null)
                {
                    return Definition.ValueDataType.Id;
                }
                return 0;
            }
        }

        public override bool Visible
        {
            get
            {
                return Definition != null && Definition.PcVisibleLocal;
            }
        }

        public override void SetChildViewValue(IEnumerable<XElement> enumerable)
        {
            try
            {
                if (Definition != null)
                {
                    foreach (SimpleNode node in Definition.Values)
                    {
                        // Compares the element's Id attribute text with the child id's string
                        // form, so an element with Id="7" matches a node whose
                        // DataParameterChildsId is 7; the first matching node in order wins.
                        XElement str = enumerable.FirstOrDefault((x) => x.Attribute(MStructure.Id.StringValue).Value.Equals(node.DataParameterChildsId.ToString()));
                        if (str != null)
                        {
                            IntLayer.MeasurementParameters.GetById(node.DataParameterChildsId.Value);
                            ParameterTableRowData parametersTableRowData = new ParameterTableRowData
                            {
                                Definition = IntLayer.MeasurementParameters.GetById(node.DataParameterChildsId.Value),
                                CategoryIndex = DataHelper.CategoryIndex.Parameters
                            };
                            ChildViewValue = parametersTableRowData;
                            // The text is parsed against the child row itself, so the child's own
                            // value type and value list decide the formatting.
                            ChildViewValue.Value = parseValueObject(str.Value, ChildViewValue);
                            if (ChildViewValue.HasReference)
                            {
                                ((ParameterTableRowData)ChildViewValue).SetChildViewValue(enumerable);
                            }
                            return;
                        }
                    }
                    // Reached only when no node matched, clearing any child left from an earlier
                    // call; without a definition the child is left untouched.
                    ChildViewValue = null;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed, leaving ChildViewValue as it was when the
                // failure happened.
                MLogger.WriteError("Error on SetChildViewValue", e, true);
            }
        }

        private CaptionObjectPair parseValueObject(string val, ITableRowData tableRowData)
        {
            switch (tableRowData.ValueType)
            {
                // Types 1, 2 and 3 format a parsed date with the short date, short time and
                // general short patterns; unparsable text is kept as both caption and value.
                case 1:
                    {
                        DateTime dt;
                        if (MDateTime.TryParseSOLRERELDateTime(val, out dt))
                        {
                            return new CaptionObjectPair(dt.ToString("d"), dt);
                        }
                        return new CaptionObjectPair(val, val);
                    }
                case 2:
                    {
                        DateTime dt;
                        if (MDateTime.TryParseSOLRERELDateTime(val, out dt))
                        {
                            return new CaptionObjectPair(dt.ToString("t"), dt);
                        }
                        return new CaptionObjectPair(val, val);
                    }
                case 3:
                    {
                        DateTime dt;
                        if (MDateTime.TryParseSOLRERELDateTime(val, out dt))
                        {
                            return new CaptionObjectPair(dt.ToString("g"), dt);
                        }
                        return new CaptionObjectPair(val, val);
                    }
            }
            // Checks this row's definition, not the passed row's; without it the result is null.
            if (Definition == null)
            {
                return null;
            }
            if (tableRowData.Values.Count != 0)
            {
                // Looks up the node whose KeyStringName equals the text, so "A" against a node
                // keyed "A" yields that node's caption paired with the node.
                SimpleNode simpleNode = tableRowData.Values.FirstOrDefault((x) => x.KeyStringName.Equals(val));
                if (simpleNode != null)
                {
                    return new CaptionObjectPair(simpleNode.Caption, simpleNode);
                }
            }
            return new CaptionObjectPair(val, val);
        }

        public override SimpleNodes Values
        {
            get
            {
                return Definition?.Values;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
