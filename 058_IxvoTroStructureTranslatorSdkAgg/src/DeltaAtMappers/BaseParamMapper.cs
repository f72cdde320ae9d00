/*
 * Converts auto-test limits and parameters between the translator and SDK Delta models, in both
 * directions. Each method first maps the value list through DeltaAtValuesMapper and builds the
 * target with CreateNew. It then re-links the selection by choosing, from the new entity's Values,
 * the entry whose GuId equals the source selection's GuId.
 */
using System.Linq;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using SdkDelta = Ion.Sdk.Delta.Models;

namespace IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers
{
    internal class BaseParamMapper
    {
        internal static DeltaAtLimit FromSdkModel(SdkDelta.AutoTestMeasLimit limit)
        {
            var values = limit.Values.Select(DeltaAtValuesMapper.FromSdkModel).ToList();
            var outputEntity = DeltaAtLimit.CreateNew(limit.Index, limit.Name, limit.DataDisplayId, limit.UseIndexValue,
                values);
            // Single throws InvalidOperationException if no mapped value, or more than one,
            // carries the selected GuId. The selected GuId must therefore appear exactly once
            // after mapping. A null selection leaves SelectedValue unset.
            if (limit.SelectedValue != null)
                outputEntity.SelectedValue = outputEntity.Values.Single(p => p.GuId == limit.SelectedValue.GuId);

            return outputEntity;
        }

        internal static DeltaAtParameter FromSdkModel(SdkDelta.AutoTestMeasParameter parameter)
        {
            var values = parameter.Values.Select(DeltaAtValuesMapper.FromSdkModel).ToList();
            var outputEntity = DeltaAtParameter.CreateNew(parameter.Index, parameter.Name, parameter.DataDisplayId, parameter.UseIndexValue,
                values);
            if (parameter.SelectedValue != null)
                outputEntity.SelectedValue = outputEntity.Values.Single(p => p.GuId == parameter.SelectedValue.GuId);

            return outputEntity;
        }

        internal static SdkDelta.AutoTestMeasLimit ToSdkModel(DeltaAtLimit limit)
        {
            var values = limit.Values.Select(DeltaAtValuesMapper.ToSdkModel).ToList();
            // The null-forgiving operator on Index only silences nullable analysis. It does
            // nothing at run time if Index is null.
            var outputEntity =
                SdkDelta.AutoTestMeasLimit.CreateNew(limit.Index!, limit.Name, limit.DataDisplayId, limit.UseIndexValue, values);
            if (limit.SelectedValue != null)
                outputEntity.SelectedValue = outputEntity.Values.Single(p => p.GuId == limit.SelectedValue.GuId);

            return outputEntity;
        }

        internal static SdkDelta.AutoTestMeasParameter ToSdkModel(DeltaAtParameter parameter)
        {
            var values = parameter.Values.Select(DeltaAtValuesMapper.ToSdkModel).ToList();
            var outputEntity =
                SdkDelta.AutoTestMeasParameter.CreateNew(parameter.Index!, parameter.Name, parameter.DataDisplayId, parameter.UseIndexValue, values);
            if (parameter.SelectedValue != null)
                outputEntity.SelectedValue = outputEntity.Values.Single(p => p.GuId == parameter.SelectedValue.GuId);

            return outputEntity;
        }
    }
}
