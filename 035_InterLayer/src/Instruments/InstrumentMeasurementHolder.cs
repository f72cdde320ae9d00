/*
 * Records how an edited measurement differs from its base measurement as XML, and rebuilds the
 * edited copy from that XML. In the unlocked format, ToXmlNotLocked writes only removals and
 * default-flag changes, and FromXmlNotLocked applies them to ModifiedHolderObject. In the locked
 * format, ToXmlLocked writes a snapshot of the items to keep, and the FromXmlLocked parsers clear
 * each modified collection and rebuild it from copies of the matching BaseHolderObject items.
 * FromXml picks the reader by the IsLockedForUpdate element. Only the locked writer emits that
 * element, so XML written by the unlocked writer is always read back through FromXmlNotLocked.
 */
using ExceptionHandler;
using Ion.Tools.IonLogger.Config;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using Serilog;
using SmartHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Instruments
{
    /// <summary>
    /// Holds a Measurement and turns the gap between BaseHolderObject and ModifiedHolderObject into
    /// XML. Every reader here looks items up in BaseHolderObject by Id, so the base measurement
    /// must be loaded before any XML is applied.
    /// </summary>
    [Serializable]
    public class InstrumentMeasurementHolder : BaseHolderBlock<Measurement>
    {
        public new const string TAG = "InstrumentMeasurementHolder : BaseHolderBlock<Measurement>";

        /// <summary>
        /// Pairs a parent element with the tag name of the child that holds its keyN values. For
        /// example, (a LockedParameter element, "LockedParameterValues") matches the xmlTagName +
        /// "Values" child that MeasurementParameterToLockedXml writes.
        /// </summary>
        private class XmlNodeName
        {
            public String NodeName { get; set; }
            public XElement XElement { get; set; }

            public XmlNodeName() { }

            public XmlNodeName(XElement element, String nodeName)
            {
                XElement = element;
                NodeName = nodeName;
            }


        }

        /// <summary>
        /// Hands XmlBaseString, the position index and the region filter to ToXmlInternal. The
        /// regions only affect the locked output, where they decide which parameters, results and
        /// limits are written.
        /// </summary>
        public override XElement ToXml(int pIndex, SimpleRegions inRegions)
        {
            return ToXmlInternal(XmlBaseString, pIndex, inRegions);
        }

        public const string XmlBaseString = "ActiveMeasurement";

        public InstrumentMeasurementHolder(Measurement measurement) : base(measurement)
        {
        }

        /// <summary>
        /// Writes only what the modified measurement lost or changed compared with the base:
        /// removed parameters, results, sub results, limits and area groups, plus default-flag
        /// changes and removed limit values. Items that exist only in the modified measurement are
        /// not written. inRegions is not used on this path.
        /// </summary>
        protected override void ToXmlNotLocked(XElement xElBase, SimpleRegions inRegions)
        {

            // Always added, even when empty, because FromXmlNotLocked calls Elements on this node
            // without a null check. RemoveMeasurementParametersBase fills it first.
            XElement removedParameters = new XElement("RemovedParameters");
            RemoveMeasurementParametersBase(removedParameters);
            xElBase.Add(removedParameters);

            // Always written, even when empty, for the same reason. The reader requires
            // RemovedResults, RemovedSubResults, RemovedResultsLimits and RemovedSubResultsLimits
            // to be present.
            XElement removedResults = new XElement("RemovedResults");
            xElBase.Add(removedResults);

            // A base result counts as removed when no modified result has the same Id. For
            // example, base Ids {1,2,3} and modified Ids {1,3} write one MeasurementResult with Id
            // 2.
            foreach (var results in BaseHolderObject.Results)
            {
                if (ModifiedHolderObject.Results.All(x => x.Id != results.Id))
                {
                    XElement resultElement = new XElement("MeasurementResult");
                    resultElement.Add(new XAttribute("Id", results.Id));
                    removedResults.Add(resultElement);
                }
            }
            XElement removedSubResults = new XElement("RemovedSubResults");
            xElBase.Add(removedSubResults);

            // Sub results use the same MeasurementResult tag as results. Only the container
            // decides which collection the reader removes them from.
            foreach (var results in BaseHolderObject.SubResults)
            {
                if (ModifiedHolderObject.SubResults.All(x => x.Id != results.Id))
                {
                    XElement resultElement = new XElement("MeasurementResult");
                    resultElement.Add(new XAttribute("Id", results.Id));
                    removedSubResults.Add(resultElement);
                }
            }
            // Limits are keyed by the pair (Result.Id, ResultLimitId). If limit 7 is kept but
            // moves from result 1 to result 2, the base pair (1,7) has no match, so it is written
            // as removed.
            XElement removedResultLimits = new XElement("RemovedResultsLimits");
            xElBase.Add(removedResultLimits);

            // These two containers are shared by results and sub results. Each entry carries a
            // Type of "R" or "SR" so the reader can route it to ResultLimits or SubResultLimits.
            XElement removedLimitAttributes = new XElement("RemovedMeasurementResultLimitAttributes");
            XElement defaultAttributes = new XElement("DefaultMeasurementResultLimitAttributes");
            xElBase.Add(removedLimitAttributes);
            xElBase.Add(defaultAttributes);


            // A matched limit pair is passed on to compare its values and default flags. A limit
            // with no matching pair is written only as a removal, without per-value detail.
            foreach (var results in BaseHolderObject.ResultLimits)
            {
                if (!ModifiedHolderObject.ResultLimits.Any(x => x.Result.Id == results.Result.Id && x.ResultLimitId == results.ResultLimitId))
                {
                    XElement resLimitXml = new XElement("MeasurementResultLimit");
                    resLimitXml.Add(new XAttribute("resultId", results.Result.Id));
                    resLimitXml.Add(new XAttribute("limitId", results.ResultLimitId));
                    removedResultLimits.Add(resLimitXml);

                }
                else
                {
                    // This compares only the current base limit against the modified list. The
                    // current limit's pair has already been confirmed to exist in the modified list.
                    RemovingLimitAttributeBase(new[] { results }, ModifiedHolderObject.ResultLimits, removedLimitAttributes, defaultAttributes, "R");
                }
            }
            // Mirrors the result-limit pass above for SubResultLimits. Entries are written into
            // the same shared attribute containers, tagged "SR".
            XElement removedSubResultLimits = new XElement("RemovedSubResultsLimits");
            xElBase.Add(removedSubResultLimits);

            foreach (var results in BaseHolderObject.SubResultLimits)
            {
                if (!ModifiedHolderObject.SubResultLimits.Any(x => x.Result.Id == results.Result.Id && x.ResultLimitId == results.ResultLimitId))
                {
                    XElement resLimitXml = new XElement("MeasurementResultLimit");
                    resLimitXml.Add(new XAttribute("resultId", results.Result.Id));
                    resLimitXml.Add(new XAttribute("limitId", results.ResultLimitId));
                    removedSubResultLimits.Add(resLimitXml);

                }
                else
                {
                    // Same per-value comparison as for result limits, with the "SR" type so the
                    // reader applies it to SubResultLimits.
                    RemovingLimitAttributeBase(new[] { results }, ModifiedHolderObject.SubResultLimits, removedLimitAttributes, defaultAttributes, "SR");
                }
            }
            // Area groups are matched by Id only. A group that exists in both but has different
            // contents is not recorded.
            XElement removedAreaGroups = new XElement("RemovedAreaGroups");
            foreach (var areaGroup in BaseHolderObject.AreaGroups)
            {
                if (ModifiedHolderObject.AreaGroups.All(x => x.Id != areaGroup.Id))
                {
                    XElement areaGroupNode = new XElement("AreaGroup");
                    areaGroupNode.Add(new XAttribute("Id", areaGroup.Id));
                    removedAreaGroups.Add(areaGroupNode);
                }
            }
            // Added only when it has entries. The reader checks for this node before using it, so
            // leaving it out is the same as writing it empty.
            if (removedAreaGroups.Elements().Any())
            {
                xElBase.Add(removedAreaGroups);
            }
        }

        /// <summary>
        /// Writes a snapshot of what the modified measurement keeps, not a diff. The reader clears
        /// each modified collection and rebuilds it from base items named here, so anything left
        /// out is dropped on load. Parameters, results, sub results and limits are filtered by
        /// inRegions; graphs and area groups are written in full.
        /// </summary>
        protected override void ToXmlLocked(XElement xElBase, SimpleRegions inRegions)
        {
            // This element is what makes FromXml choose the locked reader. bool.ToString gives
            // "True" or "False", which Convert.ToBoolean parses back.
            xElBase.Add(new XElement("IsLockedForUpdate", IsLockedForUpdate.ToString()));

            XElement lockedParameters = new XElement("LockedParameters");
            foreach (var modLimit in ModifiedHolderObject.Parameters)
            {
                // Only items whose InRegions contains the requested regions are written, so a
                // region-filtered snapshot reloads without the items that were filtered out.
                if (modLimit.InRegions.ContainsRegions(inRegions))
                {
                    // pIndex is the item's position in the full modified list, not in the filtered
                    // output. If the second of three parameters is filtered out, the third still
                    // gets pIndex 2.
                    XElement lockedParentNode = MeasurementParameterToLockedXml(modLimit, ModifiedHolderObject.Parameters.IndexOf(modLimit), "LockedParameter");
                    lockedParameters.Add(lockedParentNode);
                }
            }
            xElBase.Add(lockedParameters);

            XElement lockedResults = new XElement("LockedResults");
            foreach (var modLimit in ModifiedHolderObject.Results)
            {
                if (modLimit.InRegions.ContainsRegions(inRegions))
                {
                    XElement lockedParentNode = MeasurementParameterToLockedXml(modLimit, ModifiedHolderObject.Results.IndexOf(modLimit), "LockedResult");
                    lockedResults.Add(lockedParentNode);
                }
            }
            xElBase.Add(lockedResults);

            XElement lockedSubResults = new XElement("LockedSubResults");
            foreach (var modLimit in ModifiedHolderObject.SubResults)
            {
                if (modLimit.InRegions.ContainsRegions(inRegions))
                {
                    XElement lockedParentNode = MeasurementParameterToLockedXml(modLimit, ModifiedHolderObject.SubResults.IndexOf(modLimit), "LockedSubResult");
                    lockedSubResults.Add(lockedParentNode);
                }
            }
            xElBase.Add(lockedSubResults);

            XElement lockedLimits = new XElement("LockedLimits");
            foreach (var modLimit in ModifiedHolderObject.ResultLimits)
            {
                if (modLimit.ResultLimit.InRegions.ContainsRegions(inRegions))
                {
                    // The limit's own Id becomes the Id attribute.
                    // ParseLockedLimitsFromLockedMeasurement reads that attribute back as
                    // ResultLimitId when it looks for the base limit.
                    XElement lockedParentNode = MeasurementParameterToLockedXml(modLimit.ResultLimit, ModifiedHolderObject.ResultLimits.IndexOf(modLimit), "LockedLimit");

                    // The result Id is the element text, and the comparer settings are attributes
                    // on it. The reader needs all three attributes to restore Editable, Visible
                    // and Comparer on the copied limit.
                    XElement resultXElement = new XElement("Result", modLimit.Result.Id);
                    resultXElement.Add(new XAttribute("Editable", modLimit.Editable));
                    resultXElement.Add(new XAttribute("Visible", modLimit.Visible));
                    resultXElement.Add(new XAttribute("Comparer", modLimit.Comparer));

                    lockedParentNode.Add(resultXElement);
                    lockedLimits.Add(lockedParentNode);
                }
            }
            xElBase.Add(lockedLimits);

            XElement locked_subLimits = new XElement("LockedSubLimits");
            foreach (var modLimit in ModifiedHolderObject.SubResultLimits)
            {
                if (modLimit.ResultLimit.InRegions.ContainsRegions(inRegions))
                {
                    XElement lockedParentNode = MeasurementParameterToLockedXml(modLimit.ResultLimit, ModifiedHolderObject.SubResultLimits.IndexOf(modLimit), "LockedSubLimit");

                    XElement resultXElement = new XElement("SubResult", modLimit.Result.Id);
                    resultXElement.Add(new XAttribute("Editable", modLimit.Editable));
                    resultXElement.Add(new XAttribute("Visible", modLimit.Visible));
                    resultXElement.Add(new XAttribute("Comparer", modLimit.Comparer));

                    lockedParentNode.Add(resultXElement);
                    locked_subLimits.Add(lockedParentNode);
                }
            }
            xElBase.Add(locked_subLimits);

            XElement lockedGraphs = new XElement("LockedGraphs");
            // Graphs are not filtered by region. Each graph lists the Ids of the streams it keeps,
            // and the reader uses that list to rebuild GraphStreams from the base graph.
            foreach (var modGraph in ModifiedHolderObject.MeasurementGraphs)
            {
                XElement graphElement = new XElement("Graph");
                graphElement.Add(new XAttribute("Id", modGraph.Id));
                lockedGraphs.Add(graphElement);

                XElement streams = new XElement("Streams");
                graphElement.Add(streams);
                foreach (MeasurementGraphStream graphStream in modGraph.GraphStreams)
                {
                    XElement streamElement = new XElement("Stream");
                    streamElement.Add(new XAttribute("Id", graphStream.Id));

                    streams.Add(streamElement);
                }
            }
            xElBase.Add(lockedGraphs);

            // Writes every modified area group. The node is added only when non-empty, and
            // ParseLockedAreaGroupsFromLockedMeasurement treats a missing node as an empty list.
            XElement lockedAreaGroups = new XElement("LockedAreaGroups");
            foreach (var modLimit in ModifiedHolderObject.AreaGroups)
            {
                lockedAreaGroups.Add(MeasurementAreaGroupToLockedXml(modLimit));
            }
            if (lockedAreaGroups.Elements().Any())
            {
                xElBase.Add(lockedAreaGroups);
            }
        }

        /// <summary>
        /// Writes the Id and KeyStringName of a group. On load,
        /// ParseLockedAreaGroupsFromLockedMeasurement uses only the Id attribute to find the group
        /// in the base measurement.
        /// </summary>
        private XElement MeasurementAreaGroupToLockedXml(AreaGroup areaGroup)
        {
            XElement returnValue = new XElement("AreaGroup");
            returnValue.Add(new XAttribute("Id", areaGroup.Id));
            returnValue.Add(new XAttribute("Name", areaGroup.KeyStringName));

            if (areaGroup.Childs.Any())
            {
                XElement childrensXelement = new XElement("Childs");
                foreach (var child in areaGroup.Childs)
                {
                    childrensXelement.Add(MeasurementAreaGroupToLockedXml(child));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Serializes one entity as Id, Name, an optional pIndex and a child named xmlTagName +
        /// "Values" with one keyN per value. GetEntityFromXml reads this layout back and matches
        /// values by KeyStringName, so key names must be unique within the base values.
        /// </summary>
        private XElement MeasurementParameterToLockedXml<TMySelf, TNode, TListT>(BaseBuildingBlock<TMySelf, TNode, TListT> entity, int pIndex, String xmlTagName)
                where TMySelf : BaseBuildingBlock<TMySelf, TNode, TListT>
                where TNode : SimpleNode, new()
                where TListT : IArangeable<TNode>, IEnumerable<TNode>, IGetOperations<TNode>, IManipulateChilds<TNode>, IList<TNode>, new()
        {
            XElement returnValue = new XElement(xmlTagName);
            returnValue.Add(new XAttribute("Id", entity.Id));
            returnValue.Add(new XAttribute("Name", entity.Name));
            // A negative index means the position is not recorded. IndexOf returns -1 when the
            // item is not in the list, and in that case no pIndex attribute is written.
            if (pIndex >= 0)
            {
                returnValue.Add(new XAttribute("pIndex", pIndex));
            }
            XElement valuesxElement = new XElement(xmlTagName + "Values");
            returnValue.Add(valuesxElement);
            foreach (var value in entity.Values)
            {
                // The value is stored by its KeyStringName, not its Id. The reader looks up the
                // base value with that key.
                XElement valxelement = new XElement("keyN", value.KeyStringName);
                // Default membership is matched by KeyStringName, and def="1" is the only marker
                // the reader checks to add the value back to DefaultValues.
                if (entity.DefaultValues.Any(a => a.KeyStringName == value.KeyStringName))
                {
                    valxelement.Add(new XAttribute("def", 1));
                }
                valuesxElement.Add(valxelement);
            }
            return returnValue;
        }

        /// <summary>
        /// Compares each base parameter with the modified parameter that has the same Id. A
        /// parameter missing from the modified measurement is written as a bare
        /// MeasurementParameter node. For a non-global parameter that exists in both, value-level
        /// differences are collected under one MeasurementParameter node, which is created only
        /// when the first difference is found. Global parameters that exist in both are not
        /// compared.
        /// </summary>
        private void RemoveMeasurementParametersBase(XElement parametersToRemoveBase)
        {
            foreach (MeasurementParameter baseParameter in BaseHolderObject.Parameters)
            {
                XElement removedParameterXML = null;
                // A node with no MeasurementParameterValues child tells the reader to remove the
                // whole parameter.
                if (ModifiedHolderObject.Parameters.All(x => x.Id != baseParameter.Id))
                {
                    removedParameterXML = new XElement("MeasurementParameter");
                    removedParameterXML.Add(new XAttribute("Id", baseParameter.Id));
                    parametersToRemoveBase.Add(removedParameterXML);
                }
                else if (!baseParameter.IsGlobal)
                {
                    // Single requires exactly one modified parameter with this Id. The All check
                    // above has already ruled out zero matches.
                    MeasurementParameter modifiedParameter = ModifiedHolderObject.Parameters.Single(x => x.Id == baseParameter.Id);

                    // This container is attached to the parameter node before any children are
                    // added to it. Because LINQ to XML adds a parentless element itself rather
                    // than a copy, values added afterwards still show up in the output.
                    XElement parameterValues = new XElement("MeasurementParameterValues");

                    foreach (SimpleNode value in baseParameter.Values)
                    {
                        if (modifiedParameter.Values.All(x => x.Id != value.Id))
                        {
                            // Every difference below repeats this lazy creation, so a parameter
                            // gets at most one node, and a parameter with no differences writes
                            // nothing.
                            if (removedParameterXML == null)
                            {
                                removedParameterXML = CreateMissingParameterNode(baseParameter, parameterValues);
                                parametersToRemoveBase.Add(removedParameterXML);
                            }
                            XElement missingParameterValue = new XElement("MeasurementParameterValue");
                            missingParameterValue.Add(new XAttribute("Id", value.Id));
                            parameterValues.Add(missingParameterValue);
                        }
                        else
                        {
                            SimpleNode somodifiedParameter = modifiedParameter.Values.GetById(value.Id);
                            // Default-flag changes are written as a signed Operation. If value 5
                            // is a default in the base but not in the modified parameter,
                            // Operation "-1" is written. If the reverse is true, Operation "1" is
                            // written. The reader removes or adds the default to match.
                            if (baseParameter.DefaultValues.Any(x => x.Id == value.Id) && modifiedParameter.DefaultValues.All(x => x.Id != value.Id))
                            {
                                if (removedParameterXML == null)
                                {
                                    removedParameterXML = CreateMissingParameterNode(baseParameter, parameterValues);
                                    parametersToRemoveBase.Add(removedParameterXML);
                                }
                                XElement missingParameterDefaultValue = new XElement("MeasurementParameterValueDefault");
                                missingParameterDefaultValue.Add(new XAttribute("Id", value.Id));
                                missingParameterDefaultValue.Add(new XAttribute("Operation", "-1"));
                                parameterValues.Add(missingParameterDefaultValue);
                            }
                            else if (modifiedParameter.DefaultValues.Any(x => x.Id == value.Id) && baseParameter.DefaultValues.All(x => x.Id != value.Id))
                            {
                                if (removedParameterXML == null)
                                {
                                    removedParameterXML = CreateMissingParameterNode(baseParameter, parameterValues);
                                    parametersToRemoveBase.Add(removedParameterXML);
                                }
                                XElement missingParameterDefaultValue = new XElement("MeasurementParameterValueDefault");
                                missingParameterDefaultValue.Add(new XAttribute("Id", value.Id));
                                missingParameterDefaultValue.Add(new XAttribute("Operation", "1"));
                                parameterValues.Add(missingParameterDefaultValue);
                            }

                            // The base value had a child parameter reference and the modified
                            // value does not. The reader answers this entry by replacing the value
                            // with a DeepCopy(false) of itself.
                            if (value.DataParameterChild != null && somodifiedParameter.DataParameterChild == null)
                            {
                                if (removedParameterXML == null)
                                {
                                    removedParameterXML = CreateMissingParameterNode(baseParameter, parameterValues);
                                    parametersToRemoveBase.Add(removedParameterXML);
                                }
                                XElement missingParameterReference = new XElement("MeasurementParameterValueReference");
                                missingParameterReference.Add(new XAttribute("Id", value.Id));
                                parameterValues.Add(missingParameterReference);
                            }

                            // Both values point to a MeasurementParameter child, so the child's
                            // values are compared by Id. Each child value missing on the modified
                            // side is written as a separate MeasurementParameterReference entry.
                            if (value.DataParameterChild != null && somodifiedParameter.DataParameterChild != null &&
                                value.DataParameterChild is MeasurementParameter && somodifiedParameter.DataParameterChild is MeasurementParameter)
                            {
                                MeasurementParameter currentValueMeasurementParameter = value.DataParameterChild as MeasurementParameter;
                                MeasurementParameter currentModifiedValue = somodifiedParameter.DataParameterChild as MeasurementParameter;

                                foreach (SimpleNode valueInt in currentValueMeasurementParameter.Values)
                                {
                                    if (currentModifiedValue.Values.All(x => x.Id != valueInt.Id))
                                    {
                                        if (removedParameterXML == null)
                                        {
                                            removedParameterXML = CreateMissingParameterNode(baseParameter, parameterValues);
                                            parametersToRemoveBase.Add(removedParameterXML);
                                        }
                                        // Id is the owning value. refParamId is the modified child
                                        // parameter's Id, which the reader checks before removing.
                                        // remValueId is the child value to remove.
                                        XElement missingDependentvalue = new XElement("MeasurementParameterReference");
                                        missingDependentvalue.Add(new XAttribute("Id", value.Id));
                                        missingDependentvalue.Add(new XAttribute("refParamId", currentModifiedValue.Id));
                                        missingDependentvalue.Add(new XAttribute("remValueId", valueInt.Id));
                                        parameterValues.Add(missingDependentvalue);
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Builds the shared MeasurementParameter node for a parameter that has value-level
        /// differences. The values container is passed in so the caller can keep adding to it after
        /// the node is attached.
        /// </summary>
        private XElement CreateMissingParameterNode(MeasurementParameter measurementParameter, XElement missingValues)
        {
            XElement returnValue = new XElement("MeasurementParameter");
            returnValue.Add(new XAttribute("Id", measurementParameter.Id));
            returnValue.Add(missingValues);
            return returnValue;
        }

        /// <summary>
        /// For each base limit whose (ResultLimitId, Result.Id) pair also exists in the modified
        /// list, compares values by Id. A missing value becomes a RemovedLimitAttribute in the
        /// modifiedParameterValues container. A changed default flag becomes a DefaultAttribute
        /// with Operation "-1" or "1". type tags each entry "R" or "SR".
        /// </summary>
        private void RemovingLimitAttributeBase(IEnumerable<ResultLimitWithComparer> baseResultLimits, ResultsLimitWithComparers modifiedResultLimits, XElement modifiedParameterValues, XElement defaultAttributes, string type)
        {
            foreach (ResultLimitWithComparer measurementResultLimit in baseResultLimits)
            {
                // Limits with no matching pair are skipped here. The callers record those as
                // whole-limit removals instead.
                if (modifiedResultLimits.Any(x => x.ResultLimitId == measurementResultLimit.ResultLimitId && x.Result.Id == measurementResultLimit.Result.Id))
                {
                    foreach (SimpleNode value in measurementResultLimit.ResultLimit.Values)
                    {
                        // Single throws if the modified list holds the same pair twice, so each
                        // (ResultLimitId, Result.Id) pair must be unique there.
                        if (modifiedResultLimits.Single(x => x.ResultLimitId == measurementResultLimit.ResultLimitId && x.Result.Id == measurementResultLimit.Result.Id).ResultLimit.Values.GetById(value.Id) == null)
                        {
                            XElement removingParent = RemovingLimitAttribute(measurementResultLimit, value, type);
                            modifiedParameterValues.Add(removingParent);
                        }
                        else
                        {
                            // baseDefaultLims holds the defaults of the matched modified limit,
                            // not the base limit.
                            SimpleNodes baseDefaultLims = modifiedResultLimits.Single(x => x.ResultLimitId == measurementResultLimit.ResultLimitId && x.Result.Id == measurementResultLimit.Result.Id).ResultLimit.DefaultValues;
                            if (measurementResultLimit.ResultLimit.DefaultValues.Any(x => x.Id == value.Id) && baseDefaultLims.All(x => x.Id != value.Id))
                            {
                                defaultAttributes.Add(ManagingLimitAttributeDefault(measurementResultLimit, value, "-1", type));
                            }
                            else if (baseDefaultLims.Any(x => x.Id == value.Id) && measurementResultLimit.ResultLimit.DefaultValues.All(x => x.Id != value.Id))
                            {
                                defaultAttributes.Add(ManagingLimitAttributeDefault(measurementResultLimit, value, "1", type));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the entry for a limit value that the modified limit no longer has. The entry
        /// carries the limit Id, the result Id, the R/SR type and the value.
        /// </summary>
        private XElement RemovingLimitAttribute(ResultLimitWithComparer resultsLimitWithComparer, SimpleNode value, string limType)
        {
            XElement removingParent = new XElement("RemovedLimitAttribute");
            removingParent.Add(new XAttribute("LimitId", resultsLimitWithComparer.ResultLimitId));
            removingParent.Add(new XAttribute("ResultId", resultsLimitWithComparer.Result.Id));
            removingParent.Add(new XAttribute("Type", limType));
            // Removed limit values are recorded by Name, unlike default changes, which use Id. The
            // reader removes every value and default whose Name matches.
            removingParent.Add(new XElement("Value", value.Name));
            return removingParent;
        }

        /// <summary>
        /// Builds a default-flag change for a limit value. A sign of "-1" tells the reader to
        /// remove the value from DefaultValues, and "1" tells it to add the value back from Values.
        /// </summary>
        private XElement ManagingLimitAttributeDefault(ResultLimitWithComparer resultsLimitWithComparer, SimpleNode value, string sign, string limType)
        {
            XElement removingParent = new XElement("DefaultAttribute");
            removingParent.Add(new XAttribute("LimitId", resultsLimitWithComparer.ResultLimitId));
            removingParent.Add(new XAttribute("ResultId", resultsLimitWithComparer.Result.Id));
            removingParent.Add(new XAttribute("Operation", sign));
            removingParent.Add(new XAttribute("Type", limType));
            // The value Id is written as element text. The reader parses it with Convert.ToInt32.
            removingParent.Add(new XElement("Value", value.Id));
            return removingParent;
        }


        /// <summary>
        /// Loads a holder for the measurement named by the Id attribute and applies either the
        /// locked snapshot or the unlocked diff to it. indexOf returns the pIndex attribute, or -1
        /// when that attribute is missing. The method returns null when the measurement Id is not
        /// found, so callers must check for null.
        /// </summary>
        public static InstrumentMeasurementHolder FromXml(XElement xElement, out int indexOf, string codeForTreeView = null)
        {
            indexOf = -1;
            // The Id attribute is required. The Id is parsed here only for the log message, and
            // parsed again for the lookup below.
            int holderMeasId = Convert.ToInt32(xElement.Attribute("Id").Value);

            if (xElement.Attribute("pIndex").IsObjNullOrEmpty() == false)
            {
                indexOf = Convert.ToInt32(xElement.Attribute("pIndex").Value);
            }

            // The base measurement comes from the global IntLayer.Measurements collection, so that
            // collection must already be loaded before XML is applied.
            Measurement measurement = IntLayer.Measurements.GetById(Convert.ToInt32(xElement.Attribute("Id").Value));

            // A missing measurement is logged at Information level and gives null instead of an
            // exception. indexOf keeps whatever the pIndex attribute gave it.
            if (measurement == null)
            {
                ((ILogger)ExceptionHandler.Logger.IonLogger).Information("MeasurementHolder can not load NULL measurement (measId:{0})!", holderMeasId);
                return null;
            }

            InstrumentMeasurementHolder measurementHolder = new InstrumentMeasurementHolder(measurement);

            bool isLockedModified = false;
            // The element is absent from unlocked output, so its absence selects FromXmlNotLocked.
            // Both "True" and "true" parse as locked.
            if (xElement.Element("IsLockedForUpdate").IsObjNullOrEmpty() == false && Convert.ToBoolean(xElement.Element("IsLockedForUpdate").Value))
            {
                isLockedModified = true;
            }

            // IsLockedForUpdate is set before parsing, so the holder is marked locked while
            // FromXmlLocked rebuilds its collections.
            if (isLockedModified)
            {
                measurementHolder.IsLockedForUpdate = true;
                measurementHolder.FromXmlLocked(xElement);
            }
            else
            {
                measurementHolder.FromXmlNotLocked(xElement);
            }
            return measurementHolder;
        }

        /// <summary>
        /// Applies the unlocked diff to ModifiedHolderObject. It handles parameter removals and
        /// per-value changes, then removed results, sub results and limits, then removed limit
        /// values and default changes, then removed area groups. The first five containers must
        /// exist. The last three are optional.
        /// </summary>
        protected override void FromXmlNotLocked(XElement xElement)
        {
            // Each MeasurementParameter entry either removes the whole parameter or lists
            // value-level changes. Within a parameter, the changes are applied in order: value
            // removals, default changes, reference replacements, child-value removals, then a
            // sort.
            foreach (var removedParameter in xElement.Element("RemovedParameters").Elements("MeasurementParameter"))
            {
                int paramId = Convert.ToInt32(removedParameter.Attribute("Id").Value);
                // This matches the bare node written for a parameter that is missing from the
                // modified measurement.
                if (removedParameter.Element("MeasurementParameterValues").IsObjNullOrEmpty())
                {
                    ModifiedHolderObject.Parameters.RemoveAll(x => x.Id == paramId);
                    continue;
                }


                foreach (var removedValue in removedParameter.Element("MeasurementParameterValues").Elements("MeasurementParameterValue"))
                {
                    int valueId = Convert.ToInt32(removedValue.Attribute("Id").Value);

                    // Value removals are skipped when the parameter no longer exists. The default,
                    // reference and child-value steps below call GetById without that check, so
                    // they need the parameter to be present.
                    if (ModifiedHolderObject.Parameters.GetById(paramId) != null)
                    {
                        ModifiedHolderObject.Parameters.GetById(paramId).Values.RemoveAll(x => x.Id == valueId);
                        if (ModifiedHolderObject.Parameters.GetById(paramId).DefaultValues.Any(x => x.Id == valueId))
                        {
                            ModifiedHolderObject.Parameters.GetById(paramId).DefaultValues.RemoveAll(x => x.Id == valueId);
                        }
                    }
                }
                // Operation 0 or any other non-signed value does nothing. Only the sign is used.
                foreach (var removedValue in removedParameter.Element("MeasurementParameterValues").Elements("MeasurementParameterValueDefault"))
                {
                    int valueId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                    int operation = Convert.ToInt32(removedValue.Attribute("Operation").Value);
                    if (operation < 0)
                    {
                        ModifiedHolderObject.Parameters.GetById(paramId).DefaultValues.RemoveAll(x => x.Id == valueId);
                    }
                    else if (operation > 0)
                    {
                        // The value being added must still be present in Values. GetById supplies
                        // the instance that becomes the default.
                        ModifiedHolderObject.Parameters.GetById(paramId).DefaultValues.Add(ModifiedHolderObject.Parameters.GetById(paramId).Values.GetById(valueId));
                    }
                }
                //change reference to get new reference
                foreach (var removedValue in removedParameter.Element("MeasurementParameterValues").Elements("MeasurementParameterValueReference"))
                {
                    int valueId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                    // Single throws unless exactly one value has this Id. The copy is appended at
                    // the end, which is why the sort below is needed.
                    SimpleNode changedValueBase = ModifiedHolderObject.Parameters.GetById(paramId).Values.Single(x => x.Id == valueId).DeepCopy(false);
                    ModifiedHolderObject.Parameters.GetById(paramId).Values.RemoveAll(x => x.Id == valueId);
                    ModifiedHolderObject.Parameters.GetById(paramId).Values.Add(changedValueBase);
                }

                // Removes one value from a child parameter referenced by a value of this
                // parameter.
                foreach (var removedValue in removedParameter.Element("MeasurementParameterValues").Elements("MeasurementParameterReference"))
                {
                    int valueId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                    int referencedParamValueId = Convert.ToInt32(removedValue.Attribute("remValueId").Value);
                    int referenceParameterId = Convert.ToInt32(removedValue.Attribute("refParamId").Value);
                    // The "as" cast gives null when the child is not a MeasurementParameter, and
                    // the check below turns that into an exception.
                    MeasurementParameter targetReferencedParameter = ModifiedHolderObject.Parameters.GetById(paramId).Values.GetById(valueId).DataParameterChild as MeasurementParameter;

                    // The refParamId check makes sure the removal is applied only to the child
                    // parameter the writer compared against.
                    if (targetReferencedParameter == null || targetReferencedParameter.Id != referenceParameterId)
                    {
                        throw new Exception("Error in InstrumentMeasurementHolder==>FromXmlNotLocked :: targetReferencedParameter == null || targetReferencedParameter.Id != referenceParameterId");
                    }
                    targetReferencedParameter.Values.RemoveAll(x => x.Id == referencedParamValueId);
                }
                //always sort parameterValues
                if (ModifiedHolderObject.Parameters.GetById(paramId) != null)
                {
                    // Ids are compared as integers, not as text, so 2 sorts before 10. For
                    // example, if value 2 of values 1,2,3 is replaced with its copy, the list
                    // becomes 1,3,2, and the sort restores 1,2,3.
                    ModifiedHolderObject.Parameters.GetById(paramId).Values.Sort((x, y) => { return Convert.ToInt32(x.Id).CompareTo(Convert.ToInt32(y.Id)); });
                }
            }


            // Result and sub result removals match by Id. An Id that is not present removes
            // nothing.
            foreach (var removedValue in xElement.Element("RemovedResults").Elements("MeasurementResult"))
            {
                int resId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                ModifiedHolderObject.Results.RemoveAll(x => x.Id == resId);
            }

            foreach (var removedValue in xElement.Element("RemovedSubResults").Elements("MeasurementResult"))
            {
                int resId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                ModifiedHolderObject.SubResults.RemoveAll(x => x.Id == resId);
            }

            // Limits are removed by the (resultId, limitId) pair, matching the key used by the
            // writer.
            foreach (var removedValue in xElement.Element("RemovedResultsLimits").Elements("MeasurementResultLimit"))
            {
                int resId = Convert.ToInt32(removedValue.Attribute("resultId").Value);
                int limitId = Convert.ToInt32(removedValue.Attribute("limitId").Value);
                ModifiedHolderObject.ResultLimits.RemoveAll(x => x.Result.Id == resId && x.ResultLimitId == limitId);
            }
            foreach (var removedValue in xElement.Element("RemovedSubResultsLimits").Elements("MeasurementResultLimit"))
            {
                int resId = Convert.ToInt32(removedValue.Attribute("resultId").Value);
                int limitId = Convert.ToInt32(removedValue.Attribute("limitId").Value);
                ModifiedHolderObject.SubResultLimits.RemoveAll(x => x.Result.Id == resId && x.ResultLimitId == limitId);
            }

            // Types other than "R" and "SR" are ignored. A limit pair that is no longer present is
            // skipped through SingleOrDefault.
            if (!xElement.Element("RemovedMeasurementResultLimitAttributes").IsObjNullOrEmpty())
            {
                foreach (var removedValue in xElement.Element("RemovedMeasurementResultLimitAttributes").Elements("RemovedLimitAttribute"))
                {

                    string type = removedValue.Attribute("Type").Value;
                    if (type.Equals("R"))
                    {
                        int resLimitId = Convert.ToInt32(removedValue.Attribute("LimitId").Value);
                        int resId = Convert.ToInt32(removedValue.Attribute("ResultId").Value);
                        ResultLimitWithComparer currentResultLimit = ModifiedHolderObject.ResultLimits.SingleOrDefault(x => x.ResultLimitId == resLimitId && x.Result.Id == resId);
                        if (currentResultLimit != null)
                        {
                            if (!removedValue.Element("Value").IsObjNullOrEmpty())
                            {
                                String dataName = removedValue.Element("Value").Value;
                                // Removal matches by Name, and it also clears the same value from
                                // DefaultValues so that no default points to a removed value.
                                currentResultLimit.ResultLimit.Values.RemoveAll(x => x.Name.Equals(dataName));
                                currentResultLimit.ResultLimit.DefaultValues.RemoveAll(x => x.Name.Equals(dataName));
                            }
                        }
                    }
                    else if (type.Equals("SR"))
                    {
                        int resLimitId = Convert.ToInt32(removedValue.Attribute("LimitId").Value);
                        int resId = Convert.ToInt32(removedValue.Attribute("ResultId").Value);
                        ResultLimitWithComparer currentSubLimit = ModifiedHolderObject.SubResultLimits.SingleOrDefault(x => x.ResultLimitId == resLimitId && x.Result.Id == resId);
                        if (currentSubLimit != null)
                        {
                            if (!removedValue.Element("Value").IsObjNullOrEmpty())
                            {
                                String dataName = removedValue.Element("Value").Value;
                                currentSubLimit.ResultLimit.Values.RemoveAll(x => x.Name.Equals(dataName));
                                currentSubLimit.ResultLimit.DefaultValues.RemoveAll(x => x.Name.Equals(dataName));
                            }
                        }
                    }
                }
            }

            // Default changes carry the value Id as text, while removals use the Name. Operation
            // -1 removes the default, 1 adds it, and any other number is ignored.
            if (!xElement.Element("DefaultMeasurementResultLimitAttributes").IsObjNullOrEmpty())
            {
                foreach (var defaultValue in xElement.Element("DefaultMeasurementResultLimitAttributes").Elements("DefaultAttribute"))
                {
                    string type = defaultValue.Attribute("Type").Value;
                    if (type.Equals("R"))
                    {

                        int resLimitId = Convert.ToInt32(defaultValue.Attribute("LimitId").Value);
                        int resId = Convert.ToInt32(defaultValue.Attribute("ResultId").Value);
                        int value = Convert.ToInt32(defaultValue.Attribute("Operation").Value);
                        ResultLimitWithComparer currentResultLimit = ModifiedHolderObject.ResultLimits.SingleOrDefault(x => x.ResultLimitId == resLimitId && x.Result.Id == resId);
                        if (currentResultLimit != null)
                        {
                            if (!defaultValue.Element("Value").IsObjNullOrEmpty())
                            {
                                int dataId = Convert.ToInt32(defaultValue.Element("Value").Value);

                                if (value == -1)
                                {
                                    currentResultLimit.ResultLimit.DefaultValues.RemoveAll(x => x.Id == dataId);
                                }
                                else if (value == 1)
                                {
                                    // Single throws unless the limit still holds exactly one value
                                    // with this Id.
                                    currentResultLimit.ResultLimit.DefaultValues.Add(currentResultLimit.ResultLimit.Values.Single(x => x.Id == dataId));
                                }
                            }
                        }
                    }
                    else if (type.Equals("SR"))
                    {
                        int resLimitId = Convert.ToInt32(defaultValue.Attribute("LimitId").Value);
                        int resId = Convert.ToInt32(defaultValue.Attribute("ResultId").Value);
                        int value = Convert.ToInt32(defaultValue.Attribute("Operation").Value);
                        ResultLimitWithComparer currentSubLimit = ModifiedHolderObject.SubResultLimits.SingleOrDefault(x => x.ResultLimitId == resLimitId && x.Result.Id == resId);
                        if (currentSubLimit != null)
                        {
                            if (!defaultValue.Element("Value").IsObjNullOrEmpty())
                            {
                                int dataId = Convert.ToInt32(defaultValue.Element("Value").Value);

                                if (value == -1)
                                {
                                    currentSubLimit.ResultLimit.DefaultValues.RemoveAll(x => x.Id == dataId);
                                }
                                else if (value == 1)
                                {
                                    currentSubLimit.ResultLimit.DefaultValues.Add(currentSubLimit.ResultLimit.Values.Single(x => x.Id == dataId));
                                }
                            }
                        }
                    }

                }
            }

            // Area group removal is optional input. Entries without an Id attribute are skipped.
            if (!xElement.Element("RemovedAreaGroups").IsObjNullOrEmpty())
            {
                foreach (XElement subArea in xElement.Element("RemovedAreaGroups").Elements("AreaGroup"))
                {
                    if (!subArea.Attribute("Id").IsObjNullOrEmpty())
                    {
                        int id = Convert.ToInt32(subArea.Attribute("Id").Value);
                        ModifiedHolderObject.AreaGroups.RemoveAll(x => x.Id == id);
                    }
                }
            }
        }

        /// <summary>
        /// Each parser clears one ModifiedHolderObject collection and refills it from base items
        /// listed in the snapshot. LockedParameters, LockedResults, LockedSubResults, LockedLimits
        /// and LockedSubLimits must be present. Graphs and area groups may be missing.
        /// </summary>
        protected override void FromXmlLocked(XElement xElement)
        {
            ParseLockedParametersFromLockedMeasurement(xElement.Element("LockedParameters"));
            ParseLockedResultsFromLockedMeasurement(xElement.Element("LockedResults"));
            ParseLockedSubResultsFromLockedMeasurement(xElement.Element("LockedSubResults"));
            ParseLockedLimitsFromLockedMeasurement(xElement.Element("LockedLimits"));
            ParseLockedSubLimitsFromLockedMeasurement(xElement.Element("LockedSubLimits"));
            ParseLockedGraphsFromLockedMeasurement(xElement.Element("LockedGraphs"));
            ParseLockedAreaGroupsFromLockedMeasurement(xElement.Element("LockedAreaGroups"));
        }

        private void ParseLockedParametersFromLockedMeasurement(XElement elementIn)
        {
            // The list is cleared first, so the snapshot fully replaces what the collection held
            // before. A parameter not listed in the snapshot is dropped.
            ModifiedHolderObject.Parameters.Clear();
            foreach (var removedValue in elementIn.Elements("LockedParameter"))
            {
                // The Id must exist in the base parameters. Otherwise current is null and the copy
                // on the next line fails.
                MeasurementParameter current = BaseHolderObject.Parameters.GetById(Convert.ToInt32(removedValue.Attribute("Id").Value));
                MeasurementParameter newCurrent = current.SpecialShalowCopy();

                // The values are taken from the base parameter, not the copy. Only values listed
                // in the snapshot are kept, and they are matched by KeyStringName.
                GetEntityFromXml(newCurrent, current.Values, new XmlNodeName(removedValue, "LockedParameterValues"));
                ModifiedHolderObject.Parameters.Add(newCurrent);
            }
        }

        private void ParseLockedResultsFromLockedMeasurement(XElement elementIn)
        {
            ModifiedHolderObject.Results.Clear();
            foreach (var removedValue in elementIn.Elements("LockedResult"))
            {
                MeasurementResult current = BaseHolderObject.Results.GetById(Convert.ToInt32(removedValue.Attribute("Id").Value));
                MeasurementResult newCurrent = current.SpecialShalowCopy();

                GetEntityFromXml(newCurrent, current.Values, new XmlNodeName(removedValue, "LockedResultValues"));
                ModifiedHolderObject.Results.Add(newCurrent);
            }
        }
        private void ParseLockedSubResultsFromLockedMeasurement(XElement elementIn)
        {
            ModifiedHolderObject.SubResults.Clear();
            foreach (var removedValue in elementIn.Elements("LockedSubResult"))
            {
                MeasurementResult current = BaseHolderObject.SubResults.GetById(Convert.ToInt32(removedValue.Attribute("Id").Value));
                MeasurementResult newCurrent = current.SpecialShalowCopy();

                GetEntityFromXml(newCurrent, current.Values, new XmlNodeName(removedValue, "LockedSubResultValues"));
                ModifiedHolderObject.SubResults.Add(newCurrent);
            }
        }

        private void ParseLockedLimitsFromLockedMeasurement(XElement elementIn)
        {
            ModifiedHolderObject.ResultLimits.Clear();
            foreach (var removedValue in elementIn.Elements("LockedLimit"))
            {
                // The result Id is read from the Result element's text and the limit Id from the
                // Id attribute. Single requires exactly one base limit with that pair.
                int resId = Convert.ToInt32(removedValue.Element("Result").Value);
                int limitId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                ResultLimitWithComparer current = BaseHolderObject.ResultLimits.Single(a => a.ResultLimitId == limitId && a.Result.Id == resId);
                ResultLimitWithComparer newCurrent = current.SpecialShalowCopy();
                // Editable, Visible and Comparer are restored from the snapshot rather than taken
                // from the base copy.
                newCurrent.Editable = Convert.ToBoolean(removedValue.Element("Result").Attribute("Editable").Value);
                newCurrent.Visible = Convert.ToBoolean(removedValue.Element("Result").Attribute("Visible").Value);
                newCurrent.Comparer = removedValue.Element("Result").Attribute("Comparer").Value;

                GetEntityFromXml(newCurrent.ResultLimit, current.ResultLimit.Values, new XmlNodeName(removedValue, "LockedLimitValues"));
                ModifiedHolderObject.ResultLimits.Add(newCurrent);
            }
        }
        private void ParseLockedSubLimitsFromLockedMeasurement(XElement elementIn)
        {
            ModifiedHolderObject.SubResultLimits.Clear();
            foreach (var removedValue in elementIn.Elements("LockedSubLimit"))
            {
                int resId = Convert.ToInt32(removedValue.Element("SubResult").Value);
                int limitId = Convert.ToInt32(removedValue.Attribute("Id").Value);
                ResultLimitWithComparer current = BaseHolderObject.SubResultLimits.Single(a => a.ResultLimitId == limitId && a.Result.Id == resId);
                ResultLimitWithComparer newCurrent = current.SpecialShalowCopy();
                newCurrent.Editable = Convert.ToBoolean(removedValue.Element("SubResult").Attribute("Editable").Value);
                newCurrent.Visible = Convert.ToBoolean(removedValue.Element("SubResult").Attribute("Visible").Value);
                newCurrent.Comparer = removedValue.Element("SubResult").Attribute("Comparer").Value;

                GetEntityFromXml(newCurrent.ResultLimit, current.ResultLimit.Values, new XmlNodeName(removedValue, "LockedSubLimitValues"));
                ModifiedHolderObject.SubResultLimits.Add(newCurrent);
            }
        }

        /// <summary>
        /// Graphs listed in the snapshot are copied from the base. The Single lookup requires each
        /// Id to exist exactly once in the base graphs.
        /// </summary>
        private void ParseLockedGraphsFromLockedMeasurement(XElement elementIn)
        {
            ModifiedHolderObject.MeasurementGraphs.Clear();
            // A missing or empty LockedGraphs node leaves the graph list empty.
            if (elementIn == null || elementIn.Elements("Graph").IsObjNullOrEmpty())
            {
                return;
            }
            foreach (var graph in elementIn.Elements("Graph"))
            {
                MeasurementGraph current = BaseHolderObject.MeasurementGraphs.Single(a => a.Id == Convert.ToInt32(graph.Attribute("Id").Value));
                MeasurementGraph newCurrent = current.SpecialShalowCopy();
                ModifiedHolderObject.MeasurementGraphs.Add(newCurrent);

                // The stream list is replaced so that the copy keeps only the streams named in the
                // snapshot. Each stream Id must exist exactly once in the base graph.
                newCurrent.GraphStreams = new List<MeasurementGraphStream>();
                foreach (var stream in graph.Element("Streams").Elements("Stream"))
                {
                    int strmId = Convert.ToInt32(stream.Attribute("Id").Value);
                    MeasurementGraphStream currentStream = current.GraphStreams.Single(a => a.Id == strmId);
                    newCurrent.GraphStreams.Add(currentStream.SpecialShalowCopy());
                }
            }
        }

        /// <summary>
        /// Rebuilds the area groups from the base by Id. Ids that are not found are logged and
        /// skipped rather than thrown.
        /// </summary>
        private void ParseLockedAreaGroupsFromLockedMeasurement(XElement elementIn)
        {
            ModifiedHolderObject.AreaGroups.Clear();
            if (elementIn == null || elementIn.Elements("AreaGroup").IsObjNullOrEmpty())
            {
                return;
            }
            foreach (var areaGroupXelement in elementIn.Elements("AreaGroup"))
            {
                int areaGroupId = Convert.ToInt32(areaGroupXelement.Attribute("Id").Value);
                // SingleOrDefault returns null for an unknown Id and still throws if two base
                // groups share an Id.
                AreaGroup currentAreaGroup = BaseHolderObject.AreaGroups.SingleOrDefault(a => a.Id == areaGroupId);
                if (currentAreaGroup == null)
                {
                    ExceptionHelper.LogFormated(EventLevel.Error,
                        $"AreaGroupId:: {areaGroupId} not found in base measurement:: {BaseHolderObject.Id}");
                    continue;
                }
                // The base group instance itself is added, not a copy, so the base and modified
                // lists share the same object.
                ModifiedHolderObject.AreaGroups.Add(currentAreaGroup);
            }
        }

        /// <summary>
        /// Resets targetEntity's Values and DefaultValues, then fills them with shallow copies of
        /// the base values named by the keyN children of values.NodeName. A missing node leaves
        /// both lists empty. Unknown key names are skipped. Duplicate key names in baseValues make
        /// SingleOrDefault throw.
        /// </summary>
        private void GetEntityFromXml<TMySelf, TNode, TListT>(BaseBuildingBlock<TMySelf, TNode, TListT> targetEntity,
            TListT baseValues, XmlNodeName values)
                where TMySelf : BaseBuildingBlock<TMySelf, TNode, TListT>
                where TNode : SimpleNode, new()
                where TListT : IArangeable<TNode>, IEnumerable<TNode>, IGetOperations<TNode>, IManipulateChilds<TNode>, IList<TNode>, new()
        {
            // New lists are assigned so the shallow-copied entity does not keep the value lists it
            // shared with its base.
            targetEntity.Values = new TListT();
            targetEntity.DefaultValues = new TListT();

            if (values.XElement.Element(values.NodeName).IsObjNullOrEmpty() == false)
            {
                foreach (var valXelement in values.XElement.Element(values.NodeName).Elements("keyN"))
                {
                    TNode baseVal = baseValues.SingleOrDefault(a => a.KeyStringName == valXelement.Value);
                    if (baseVal != null)
                    {
                        // The same copied instance goes into Values and, when marked, into
                        // DefaultValues, so defaults keep pointing at entries in Values.
                        TNode val = baseVal.ShallowCopy() as TNode;
                        targetEntity.Values.Add(val);
                        // Only def="1" marks a default. Any other value of def, or no def
                        // attribute, leaves the value as non-default.
                        if (valXelement.Attribute("def").IsObjNullOrEmpty() == false && valXelement.Attribute("def").Value == "1")
                        {
                            targetEntity.DefaultValues.Add(val);
                        }
                    }
                }
            }
        }
    }
}
