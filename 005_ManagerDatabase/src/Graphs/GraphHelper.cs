/*
 * Extension methods that turn a stream axis's associated object into its unit, a presenter key or
 * its Id. Only results and parameters are recognized. A separate helper checks whether a graph
 * element holds any points.
 */
using System;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.BaseClasses;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Graphs;

namespace Manager.Database.Graphs
{
    public static class  GraphHelper
    {
        /// <param name="axis"></param>
        /// <returns></returns>
        public static UnitAndPrefix GetAsociatedDefaultUnitAndPrefix(this MeasurementGraphStreamAxis axis)
        {
            // Any other associated object type, including null, throws rather than returning a
            // default unit.
            if (axis.AssociatedObject is MeasurementResult)
            {
                var result = (axis.AssociatedObject as MeasurementResult);
                return result.UnitAndPrefix;
            }
            else if (axis.AssociatedObject is MeasurementParameter)
            { 
                var param = (axis.AssociatedObject as MeasurementParameter);
                return param.UnitAndPrefix;
            }
            else
                throw new Exception("Not supported associatedObject type");
        }
        /// <summary>
        /// The key prefixes the Id by kind: result 12 gives "R12" and parameter 7 gives "MP7". Any
        /// other type returns null with dataTypeId 0.
        /// </summary>
        public static string GetAsociatedPresenter(this MeasurementGraphStreamAxis axis,out int dataTypeId)
        {
            string asosId = null;
            dataTypeId = 0;
            if (axis.AssociatedObject is MeasurementResult)
            {
                var result = (axis.AssociatedObject as MeasurementResult);
                asosId = "R" + result.Id;
                dataTypeId = result.ValueDataType.Id;
            }
            else if (axis.AssociatedObject is MeasurementParameter)
            {
                var param = (axis.AssociatedObject as MeasurementParameter);
                asosId = "MP" + param.Id;
                dataTypeId = param.ValueDataType.Id;
            }
            return asosId;
        }

        /// <summary>
        /// Returns 0 for an associated object that is neither a result nor a parameter.
        /// </summary>
        public static int GetAsociatedId(this MeasurementGraphStreamAxis axis)
        {
            var id = 0;
            if (axis.AssociatedObject is MeasurementResult)
            {
                var result = (axis.AssociatedObject as MeasurementResult);
                id = result.Id;
            }
            else if (axis.AssociatedObject is MeasurementParameter)
            {
                var param = (axis.AssociatedObject as MeasurementParameter);
                id = param.Id;
            }
            return id;
        }

        /// <summary>
        /// Whether any stream of the graph element holds a point. Fails when the element has no
        /// streams part to look in.
        /// </summary>
        public static Ion.Tools.Results.Result<bool> GraphHasValues(this System.Xml.Linq.XElement graphXml)
        {
            // A null graph element also fails here. A stream that lacks a Points element, or whose
            // Points element is empty, counts as having no values.
            var streams = graphXml?.Element(Manager.Util.MStructure.Streams.StringValue);
            if (streams == null)
                return Ion.Tools.Results.Result.Fail<bool>("The graph has no streams");
            return Ion.Tools.Results.Result.Ok(System.Linq.Enumerable.Any(streams.Elements(), s => s.Element(Manager.Util.MStructure.Points.StringValue)?.HasElements == true));
        }
    }
}
