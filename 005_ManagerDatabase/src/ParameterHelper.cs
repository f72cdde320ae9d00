/*
 * Builds a parameter collection for a selected object by pairing its region-filtered, non-obsolete
 * parameter definitions with values read from the object's stored XML, then adds any parameters
 * found only in that XML as hidden entries. Values are turned into objects by data type id: type 7
 * is formatted from a stored value and unit prefix, and type 10 becomes a generic value parameter.
 * Parameters of data type 9 then get a selection-from-file object, which can change their
 * visibility when it is auto-calculated. The collection is both returned and assigned to the
 * selected object, and saveValueToXML later writes edited values back into the XML element kept on
 * each parameter.
 */
using Manager.Database.StructureDefinition;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database
{
    public static class ParameterHelper
    {
        /// <summary>
        /// An empty filteredParameterIds array means no filtering; otherwise only parameters whose
        /// id is in the array are taken, e.g. filter {5} keeps parameter 5 and skips all others.
        /// </summary>
        public static PropertyParameterCollection getParameterCollection(SelectedObject parameterGroup,
                                                                         Int32[] filteredParameterIds,
                                                                         Boolean addVirtualParams = false)
        {
            var psc = new PropertyParameterCollection();
            PropertyParameter par = null;

            // Ids already added in the first pass, so the pass over extra XML parameters skips
            // them and a repeated id in the XML is added only once.
            List<int> addeded = new List<int>();
            // Any exception stops the build and is only logged; whatever was added so far is still
            // assigned and returned.
            try
            {
                // For other definition types both passes are skipped, so the collection stays
                // empty and the type 9 loop below finds nothing.
                if (parameterGroup.ShownObjectDefinition is InterLayer.DBParameters.DataSets.StructureObjects.StructureObject)
                {
                    foreach (InterLayer.DBParameters.DataSets.StructureObjects.DataBaseBaseObjectParameter p1 in
                        ((InterLayer.DBParameters.DataSets.StructureObjects.StructureObject)parameterGroup.ShownObjectDefinition).Parameters.GetByRegion(Manager.AppUtility.Constants.CurrentRegion, !AppUtility.Constants.Nadstandard)
                                                                                                                 .Where(x => !x.Parameter.IsObsolete))
                    {
                        if (!filteredParameterIds.Any()
                            || filteredParameterIds.Contains(p1.Parameter.Id))
                        {
                            #region normal Parameter

                            par = new PropertyParameter();
                            par.ParameterDefinition = p1.Parameter;

                            // When the definition has no parameter group, Category is left unset.
                            if (((InterLayer.DBParameters.DataSets.StructureObjects.StructureObject)parameterGroup.ShownObjectDefinition).Parameters.getParameterGroup(p1) != null)
                            {
                                par.Category = ((InterLayer.DBParameters.DataSets.StructureObjects.StructureObject)parameterGroup.ShownObjectDefinition).Parameters.getParameterGroup(p1).GroupCaption;
                            }

                            // Without a Parameters element, the value is never parsed and
                            // XMLElement stays null, so saveValueToXML has nothing to write into
                            // for this parameter.
                            if (parameterGroup.TvData.Element.Element(MStructure.Parameters.StringValue) != null)
                            {
                                // If no stored element carries this id, null is passed on and the
                                // parameter gets a null value for most types; a Parameter element
                                // with no Id attribute makes Equals throw here, which ends the
                                // build.
                                var xElementParameter = parameterGroup.TvData
                                                                      .Element.Element(MStructure.Parameters.StringValue)
                                                                      .Descendants(MStructure.Parameter.StringValue)
                                                                      .FirstOrDefault(p => ((string)p.Attribute(MStructure.Id.StringValue)).Equals(p1.Parameter.Id.ToString()));

                                ParseValueObject(par, xElementParameter);
                            }

                            addeded.Add(par.ParameterDefinition.Id);

                            psc.Add(par);

                            #endregion normal Parameter
                        }
                    }
                    #region Zusätzliche Parameter

                    // Second pass: parameters stored in the XML but not in the regional
                    // definition, or filtered out as obsolete there.
                    if (parameterGroup.TvData.Element.Element(MStructure.Parameters.StringValue) != null)
                    {
                        foreach (XElement xparameter in parameterGroup.TvData
                                                                      .Element.Element(MStructure.Parameters.StringValue)
                                                                      .Descendants(MStructure.Parameter.StringValue))
                        {
                            // Int32.Parse throws on a missing or non-numeric Id, which the outer
                            // catch logs and which ends the build.
                            int id = Int32.Parse((string)xparameter.Attribute(MStructure.Id.StringValue));

                            if (!filteredParameterIds.Any() || filteredParameterIds.Contains(id))
                            {
                                if (!addeded.Contains(id))
                                {
                                    par = new PropertyParameter();
                                    // The definition is looked up among all structure parameters;
                                    // an id with no definition there is skipped entirely.
                                    par.ParameterDefinition = InterLayer.InterLayer.IntLayer.StructureParameters
                                        .FirstOrDefault(p => p.Id == Int32.Parse((string)xparameter.Attribute(MStructure.Id.StringValue)));

                                    if (par.ParameterDefinition != null)
                                    {
                                        // Looks the element up again by id, which yields the first
                                        // stored element with that id, the same one as xparameter
                                        // when the id appears only once.
                                        var xElementParameter = parameterGroup.TvData
                                                                          .Element.Element(MStructure.Parameters.StringValue)
                                                                          .Descendants(MStructure.Parameter.StringValue)
                                                                          .FirstOrDefault(p => ((string)p.Attribute(MStructure.Id.StringValue)).Equals(par.ParameterDefinition.Id.ToString()));

                                        ParseValueObject(par, xElementParameter);
                                        addeded.Add(par.ParameterDefinition.Id);

                                        // additional parameters exist only in the stored
                                        // XML, not in the object's regional definition, and stay
                                        // hidden by default.
                                        par.Visible = false; // zusätzliche Parameter standardmäßig nicht anzeigen.
                                        psc.Add(par);
                                    }
                                }
                            }
                        }
                    }

                    #endregion Zusätzliche Parameter
                }

                //Delegation SelectionFromFile-Parameter mit Autoberechnung:
                foreach (PropertyParameter par1 in psc.Where(x => x.ParameterDefinition.ValueDataType.Id == 9))
                {
                    // Runs over parameters from both passes, including the hidden additional ones,
                    // and a fresh selection object is made for each.
                    SelectionFromFileAttributesObject sel = new SelectionFromFileAttributesObject(Manager.AppUtility.Constants.CurrentRegion);
                    // The whole collection is passed along with the definition's Values.
                    sel.parseSelectionFromFileObjectSimpleNode(par1.ParameterDefinition.Values, psc);
                    par1.SelectionFromFileObject = sel;
                    // Visibility is changed only when the selection is auto-calculated and its
                    // table's parent is a structure parameter; otherwise the value set earlier is
                    // kept.
                    if (par1.SelectionFromFileObject.AutoCalculated)
                    {
                        if (par1.SelectionFromFileObject?.Table?.GenericParent is InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter)
                        {
                            // Example: value "A" with ConditionalTableIds {12} and parent id 12
                            // makes the parameter visible, even an additional one hidden above; an
                            // empty or null value hides it.
                            if (par1.Value != null && !par1.Value.ToString().Equals(""))
                            {
                                if (par1.SelectionFromFileObject.ConditionalTableIds.Any(y => y == ((InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter)par1.SelectionFromFileObject.Table.GenericParent).Id))
                                {
                                    par1.Visible = true;
                                }
                                else
                                {
                                    par1.Visible = false;
                                }
                            }
                            else
                            {
                                par1.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError("error on creating Parameter Collection", e);
            }
            // Assigned even after a logged error, so the selected object holds the same partial
            // collection that is returned.
            parameterGroup.PropertyParameterCollection = psc;
            return psc;
        }

        public static PropertyParameterCollection getParameterCollection(SelectedObject parameterGroup,
                                                                         Boolean addVirtualParams = false)
        {
            // Passes an empty filter, so every parameter is taken.
            return getParameterCollection(parameterGroup, new int[] { }, addVirtualParams);
        }

        public static void ParseValueObject(PropertyParameter parameter, XElement xElement)
        {
            try
            {
                // The element is stored before parsing, so it stays set on the parameter even when
                // parsing throws; the exception is passed on to the caller.
                parameter.XMLElement = xElement;
                parameter.Value = ParseValueObject(parameter.ParameterDefinition, xElement);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static Object ParseValueObject(InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter p1, XElement xElementParameter)
        {
            // Picks the parse by the definition's data type id; types other than 7 and 10 keep the
            // element's text.
            switch (p1.ValueDataType.Id)
            {
                case 7://Zeitwert-Parameter
                    // Casting an XElement to string yields its concatenated text content, or null
                    // when the element is null.
                    StoredValue sv = new StoredValue((string)xElementParameter);
                    if (sv.UnitPrefix == null)
                    {
                        return (string)xElementParameter;
                    }
                    else
                    {
                        // Example: a stored float of 2.5 with unit prefix "k" gives "2.5 k", with
                        // the number formatted in the current culture.
                        return String.Format("{0} {1}", sv.FloatValue, sv.UnitPrefix);
                    }

                case 10://Generikparameter
                    // Returns null when there is no element or it has no GenericValue child.
                    if (xElementParameter != null && xElementParameter.Element(MStructure.GenericValue.StringValue) != null)
                    {
                        GenericValueParameter ret = new GenericValueParameter(p1);
                        // The type attribute must hold an enum member name; Enum.Parse throws
                        // otherwise, and the exception reaches the caller.
                        ret.GVType = (GenericValueParameterType)Enum.Parse(typeof(GenericValueParameterType),
                        (string)xElementParameter.Element(MStructure.GenericValue.StringValue).Attribute(MStructure.GenericValueType.StringValue));

                        foreach (XElement ap in xElementParameter.Element(MStructure.GenericValue.StringValue).Elements())
                        {
                            // Each child element of GenericValue becomes one GenericValue passed
                            // to Values.Update.
                            ret.Values.Update(new GenericValue(ap));
                        }

                        return ret;
                    }
                    else return null;

                default:
                    // Plain parameters keep the raw text content, or null when no element was
                    // found.
                    return (String)xElementParameter;
            }
        }

        public static Object ParseKeyValueArray(XElement element)
        {
            return null;
        }

        /// <summary>
        /// Writes the parameter's current value back into the XML element remembered by
        /// ParseValueObject; with no remembered element nothing is written. RemoveNodes clears
        /// child nodes but keeps attributes, so the element's Id survives. Errors are only logged
        /// with their stack trace.
        /// </summary>
        internal static void saveValueToXML(PropertyParameter parameter)
        {
            try
            {
                if (parameter.Value is GenericValueParameter
                    && parameter.XMLElement != null)
                {
                    parameter.XMLElement.RemoveNodes();
                    // A generic value replaces the element's children with its own XML from
                    // ToXML(false).
                    parameter.XMLElement.Add((parameter.Value as GenericValueParameter).ToXML(false));
                }
                else
                {
                    if (parameter.XMLElement != null)
                    {
                        parameter.XMLElement.RemoveNodes();
                        if (parameter.Value != null)
                        {
                            // Other values go into a single Value child element; a null value
                            // leaves the element empty.
                            XElement value = new XElement(MStructure.Value.StringValue, parameter.Value);
                            parameter.XMLElement.Add(value);
                        }
                        else
                        {
                            parameter.XMLElement.RemoveNodes();
                        }
                    }
                }
            }
            catch (Exception e)
            { MLogger.WriteError(e.StackTrace); }
        }
    }
}
