/*
 * Turns a graph stream axis into a chart axis title. For a measurement result, parameter or result
 * limit, the title is its caption, followed by the coded unit and prefix in brackets when that
 * pair is found in the unit table. Any other object falls back to its ToString.
 * AddAxisTitleAndType also reads the object's value data type and, for one type id, fixes the axis
 * grid to steps of one unit.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using Manager.Database.Graphs;
using Manager.Util;
using ResourceDealer;

namespace CommonControls.Forms.GraphForm
{
public static class GraphCreatorHelper
{
    public static string GetAxisTitle(MeasurementGraphStreamAxis axis)
    {
        if (axis.AssociatedObject is MeasurementResult)
        {
            MeasurementResult mr = (MeasurementResult)axis.AssociatedObject;
            // The lookup key is the default prefix's coded value followed by the unit's coded
            // value; when the lookup returns null, the caption stands alone. For example, caption
            // "Voltage" with a found entry whose CodedUnitPrefixStr is "mV" gives "Voltage [mV]".
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(mr.UnitAndPrefix.DefaultPrefix.CodedValue + mr.UnitAndPrefix.Unit.CodedValue);
            if (unitAndPrefix != null)
            {
                return mr.Caption + " [" + unitAndPrefix.CodedUnitPrefixStr + "]";
            }
            else
            {
                return mr.Caption;
            }
        }
        else if (axis.AssociatedObject is MeasurementParameter)
        {
            MeasurementParameter mr = (MeasurementParameter)axis.AssociatedObject;
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(mr.UnitAndPrefix.DefaultPrefix.CodedValue + mr.UnitAndPrefix.Unit.CodedValue);
            if (unitAndPrefix != null)
            {
                return mr.Caption + " [" + unitAndPrefix.CodedUnitPrefixStr + "]";
            }
            else
            {
                return mr.Caption;
            }
        }
        else if (axis.AssociatedObject is MeasurementResultLimit)
        {
            MeasurementResultLimit mr = (MeasurementResultLimit)axis.AssociatedObject;
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(mr.UnitAndPrefix.DefaultPrefix.CodedValue + mr.UnitAndPrefix.Unit.CodedValue);
            if (unitAndPrefix != null)
            {
                return mr.Caption + " [" + unitAndPrefix.CodedUnitPrefixStr + "]";
            }
            else
            {
                return mr.Caption;
            }
        }
        else
        {
            // Types other than the three above get no unit part.
            return axis.AssociatedObject.ToString();
        }
    }

    /// <summary>
    /// The title argument is a prefix that the caption is appended to, so "Y: " gives "Y: Voltage
    /// [mV]". The three branches build the same text as GetAxisTitle.
    /// </summary>
    public static void AddAxisTitleAndType(Axis axis, MeasurementGraphStreamAxis interlayerAxis, string title = "")
    {
        // Stays -1 for any other object type, so the grid settings below are left unchanged.
        int dataTypeId = -1;
        if (interlayerAxis.AssociatedObject is MeasurementResult)
        {
            MeasurementResult mr = (MeasurementResult)interlayerAxis.AssociatedObject;
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(mr.UnitAndPrefix.DefaultPrefix.CodedValue + mr.UnitAndPrefix.Unit.CodedValue);
            title += unitAndPrefix == null
                ? mr.Caption
                : mr.Caption + " [" + unitAndPrefix.CodedUnitPrefixStr + "]";

            dataTypeId = mr.ValueDataType.Id;
        }
        else if (interlayerAxis.AssociatedObject is MeasurementParameter)
        {
            MeasurementParameter mr = (MeasurementParameter)interlayerAxis.AssociatedObject;
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(mr.UnitAndPrefix.DefaultPrefix.CodedValue + mr.UnitAndPrefix.Unit.CodedValue);
            if (unitAndPrefix != null)
            {
                title += mr.Caption + " [" + unitAndPrefix.CodedUnitPrefixStr + "]";
            }
            else
            {
                title += mr.Caption;
            }

            dataTypeId = mr.ValueDataType.Id;
        }
        else if (interlayerAxis.AssociatedObject is MeasurementResultLimit)
        {
            MeasurementResultLimit mr = (MeasurementResultLimit)interlayerAxis.AssociatedObject;
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(mr.UnitAndPrefix.DefaultPrefix.CodedValue + mr.UnitAndPrefix.Unit.CodedValue);
            if (unitAndPrefix != null)
            {
                title += mr.Caption + " [" + unitAndPrefix.CodedUnitPrefixStr + "]";
            }
            else
            {
                title += mr.Caption;
            }

            dataTypeId = mr.ValueDataType.Id;
        }

        // This applies only when no branch matched and no title was passed; an unknown type with a
        // non-empty title keeps that title alone.
        if (string.IsNullOrEmpty(title))
        {
            title = interlayerAxis.AssociatedObject.ToString();
        }

        axis.Title.Text = title;

        // For this type id, automatic grid is turned off and a grid line is drawn every 1 unit.
        if (dataTypeId == 5)
        {
            axis.NumericScaleOptions.AutoGrid = false;
            axis.NumericScaleOptions.GridSpacing = 1;
        }
    }

}
}
