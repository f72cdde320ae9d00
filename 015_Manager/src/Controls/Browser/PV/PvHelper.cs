/*
 * Reads and checks PV module data on browser tree nodes. Nodes are either structure objects or
 * measurements, and each kind has its own XML element names and its own "Module" parameter id from
 * PvModuleParameterIds, so most methods branch on the node type first. GetPvModuleXmlFromNode
 * finds a node's module parameter element, and PvModuleFactory turns it into a PvModule.
 * ContainsPvModuleParameter and SupportsPvModuleParameter classify a node from its XML and from
 * its object in InterLayer.IntLayer. CheckIfNodeSupportsPv collects the conditions for adding a
 * module to a node as a list of Results.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Xml.Linq;
using CommonControls.Communication;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Ion.PvDb.Core.Models;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.Interfaces;
using Manager.Util;
using static Manager.Util.MStructure;
using ResourceDealer.Properties;
using Result = Ion.Tools.Results.Result;

namespace Manager.Controls.Browser.PV
{
    /// <summary>
    /// Unavailable means the node kind or its object cannot carry the module parameter; None means
    /// it is supported but absent from the XML; Empty means it is present without values; Present
    /// means it has at least one value.
    /// </summary>
    public enum PvModuleStatus
    {
        Unavailable,
        None,
        Empty,
        Present
    };

    public static class PvHelper
    {
        /// <summary>
        /// Modules match only when both are non-null, both have a non-empty short name, and both
        /// the short names and the GuIds are equal; so two null modules are not equal.
        /// </summary>
        public static bool IsEqual(this PvModule first, PvModule second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(first.ModuleShortName) || string.IsNullOrEmpty(second.ModuleShortName))
            {
                return false;
            }

            return first.ModuleShortName == second.ModuleShortName && first.GuId == second.GuId;
        }
        
        /// <summary>
        /// Searches all descendant parameter elements, not only direct children, for the one whose
        /// id attribute equals the Module id. Returns null for other node kinds or when no element
        /// matches. An element without the id attribute makes the lookup throw.
        /// </summary>
        public static XElement GetPvModuleXmlFromNode(ITreeViewData node)
        {
            string id;
            var systemsId = new PvModuleParameterIds();

            string rootName;
            if (node is TVDStructureObject)
            {
                rootName = Parameter.StringValue;
                // The id is turned into text because XML attribute values are compared as strings.
                id = systemsId.ParametersForStructureObjects["Module"].ToString();
            }
            else if (node is TVDMeasurement)
            {
                rootName = MeasurementParameter.StringValue;
                id = systemsId.ParametersForMeasurement["Module"].ToString();
            }
            else
            {
                return null;
            }

            var allParameters = node.Element.Descendants(rootName);
            return allParameters.FirstOrDefault(d => d.Attribute(Util.MStructure.Id.StringValue).Value == id);
        }

        public static PvModule GetPvModuleFromTvd(ITreeViewData tvd)
        {
            var moduleXml = GetPvModuleXmlFromNode(tvd);
            return PvModuleFactory.ToPvModule(moduleXml);
        }

        /// <summary>
        /// Returns the direct child that holds the parameters. Measurements use their own container
        /// name, and every other node kind falls back to the structure container name.
        /// </summary>
        private static XElement GetParameters(TreeViewData data)
        {
            string rootName;
            if (data is TVDMeasurement)
            {
                rootName = MeasurementParameters.StringValue;
            }
            else
            {
                rootName = Parameters.StringValue;
            }

            return data.Element.Element(rootName);
        }

        /// <summary>
        /// Any node that is not a structure object is treated as a measurement, including node
        /// kinds other than these two.
        /// </summary>
        public static PvModuleParameterType GetParameterTypeFromTvd(ITreeViewData data)
        {
            if (data is TVDStructureObject)
            {
                return PvModuleParameterType.StructureObject;
            }

            return PvModuleParameterType.Measurement;
        }

        /// <summary>
        /// Serializes the module to XML with the parameter layout of the node's kind.
        /// </summary>
        public static XElement GetModuleParameters(ITreeViewData tvd, PvModule pvModule) => PvModuleFactory.ToXML(pvModule, GetParameterTypeFromTvd(tvd));

        /// <summary>
        /// Adds every check to the list instead of stopping at the first failure. The focused
        /// node's level must be below the region's maximum level count minus one; for example, a
        /// maximum of 5 allows levels 0 to 3. With no focused node the level is null, the
        /// comparison is false, and the check fails.
        /// </summary>
        public static List<Result> CheckIfNodeSupportsPv(ITreeViewData selectedtvd, TreeList treeList)
        {
            var results = new List<Result>();

            results.Add(Result.OkIf
            (
                CommonData.MaxTreeListLevels(RegionHelper.GetRegionValue(Constants.CurrentRegion)) - 1 > treeList.FocusedNode?.Level,
                string.Format(ResourceDealer.Properties.ErrorMessages.MaximumTreeListLevels, CommonData.MaxTreeListLevels(RegionHelper.GetRegionValue(Constants.CurrentRegion)))
            ));

            // Only structure objects can take a module here; measurements and every other kind
            // always get the error result.
            if (selectedtvd is TVDStructureObject)
            {
                results.Add(Result.OkIf(SupportsPvModuleParameter(selectedtvd), Messages.PvModuleNodeError));
            }
            else
            {
                results.Add(Result.Fail(Messages.PvModuleNodeError));
            }

            return results;
        }

        /// <summary>
        /// True when the first GenericValue descendant has at least one Value descendant; later
        /// GenericValue elements are not looked at.
        /// </summary>
        public static bool ModuleParameterHasValues(XElement parameter)
        {
            var genericValue = parameter.Descendants(GenericValue.StringValue).FirstOrDefault();
            return genericValue != null && genericValue.Descendants(Value.StringValue).Any();
        }

        public static PvModuleStatus ContainsPvModuleParameter(ITreeViewData tvd)
        {
            var systemsId = new PvModuleParameterIds();
            var id = -1;
            var rootName = string.Empty;

            if (tvd is TVDStructureObject)
            {
                id = systemsId.ParametersForStructureObjects["Module"];
                rootName = Parameter.StringValue;
            }
            else if (tvd is TVDMeasurement)
            {
                id = systemsId.ParametersForMeasurement["Module"];
                rootName = MeasurementParameter.StringValue;
            }
            else
            {
                return PvModuleStatus.Unavailable;
            }

            // The node's object must define the parameter before its XML is searched; otherwise
            // the result is Unavailable.
            if (SupportsPvModuleParameter(tvd))
            {
                // Searches only under the parameters container, unlike GetPvModuleXmlFromNode,
                // which searches the whole node element.
                var systemParameter = GetParameters(tvd as TreeViewData).Descendants(rootName).FirstOrDefault(x => x.Attribute(Id.StringValue).Value == id.ToString());

                if (systemParameter != null)
                {
                    return ModuleParameterHasValues(systemParameter) ? PvModuleStatus.Present : PvModuleStatus.Empty;
                }

                return PvModuleStatus.None;
            }

            return PvModuleStatus.Unavailable;
        }

        /// <summary>
        /// Finds the node's object in the in-memory layer by ObjectID and checks whether its
        /// parameters include the Module id. Measurements compare the parameter Id directly, while
        /// structure objects compare the nested Parameter.Id. If no object has that id,
        /// FirstOrDefault gives null and reading Parameters throws.
        /// </summary>
        public static bool SupportsPvModuleParameter(ITreeViewData tvd)
        {
            var systemsId = new PvModuleParameterIds();

            if (tvd is TVDMeasurement)
            {
                var id = systemsId.ParametersForMeasurement["Module"];
                
                return InterLayer.InterLayer.IntLayer.Measurements
                    .FirstOrDefault(m => m.Id == tvd.ObjectID)
                    .Parameters.Any(par => par.Id == id);
            }
            if (tvd is TVDStructureObject)
            {
                var id = systemsId.ParametersForStructureObjects["Module"];
                return InterLayer.InterLayer.IntLayer.StructureObjects
                    .FirstOrDefault(m => m.Id == tvd.ObjectID)
                    .Parameters.Any(par => par.Parameter.Id == id);
            }

            return false;
        }


    }
}
