/*
 * Lists every delta auto-test measurement the SDK reports, converts each SDK model into the
 * application's DeltaAtMeasurement, and wraps the list in a Result so callers get a failure value
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Delta.Models;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    public class SdkDeltaAutoTestDbFactory : BaseNoChannelAggregator, IDeltaDbFactory
    {
        public SdkDeltaAutoTestDbFactory() : base(true)
        {
        }

        public Result<List<DeltaAtMeasurement>> GetAllAvailableMeasurements()
        {
            try
            {
                // A new DeltaAutoTestGroup is created on every call, and ToList runs the whole
                // mapping here, so an exception thrown while mapping is also caught below.
                var ret = new DeltaAutoTestGroup().GetAllMeasurementsAvailable().Select(DeltaAtMappers.DeltaAtMeasurementMapper.FromSdkModel).ToList();
                return Result.Ok(ret);
            }
            catch (Exception ex)
            {
                // The exception is logged and then turned into a failed Result that keeps the
                // original exception as its cause, with the operation name as metadata.
                CompositionRoot.Resolve<IIonLogger>().Error(ex, "Exception on:: GetAllAvailableMeasurements");
                return Result.Fail(
                    new Error.FileSaveLocalFailed().WithMessage("Saving project to file failed!")
                    .WithMetadata("operation", "GetAllAvailableMeasurements")
                    .CausedBy(new Error(ex)));
            }
        }
    }
}
