/*
 * Saves and loads delta auto-test groups as JSON through the SDK's AutoTestJsonManipulator,
 * mapping between the application's DeltaAtTestGroup and the SDK's DeltaAutoTestGroup in both
 * directions. Each method creates its own manipulator and disposes it when the method returns, so
 * no state carries over between calls. Failures come back as Result errors rather than exceptions.
 * On load, the SDK's parsing and CRC exceptions map to separate error types.
 */
using System;
using Ion.Sdk.Delta.Models;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    public class SdkDeltaJsonFactory : IDeltaJsonFactory, IDisposable
    {

        public Result SaveToJson(DeltaAtTestGroup atGroup, string fileToBeSaved)
        {
            // This is declared before the try, so it is disposed on every return path, including
            // the failure returns from the catch.
            using var aut = new global::Ion.Sdk.Delta.AutoTestJsonManipulator();
            try
            {
                DeltaAutoTestGroup atGroupConverted = DeltaAtTestGroupMapper.MapToSdkModel(atGroup);
                var res = aut.SaveToJson(atGroupConverted, fileToBeSaved);
                // A false return means the SDK reported failure without throwing, so this failed
                // Result carries no cause.
                if (!res)
                {
                    return Result
                        .Fail(new Error.FileSaveFailed()
                                                   .WithMetadata("operation", "SaveToJson"));
                }
                return Result.Ok();
            }
            catch (Exception ex)
            {
                return Result.Fail(
           new Error.FileSaveFailed()
               .WithMetadata("operation", "SaveToJson")
               .CausedBy(new Error(ex)));
            }
        }

        public Result<DeltaAtTestGroup> LoadFromJson(string fileToBeLoaded, bool skipCrc = false)
        {
            IIonLogger logger = CompositionRoot.Resolve<IIonLogger>();
            using var aut = new global::Ion.Sdk.Delta.AutoTestJsonManipulator();
            try
            {

                // The SDK reports both the CRC read from the file and the one it computed, and
                // skipCrc is passed through unchanged.
                var atGroupConverted = DeltaAtTestGroupMapper.MapFromSdkModel( aut.LoadFromJson(fileToBeLoaded,out string parsedCrc, out string calculatedCrc,skipCrc));
                logger.Information("CRC Values at LoadFromJson::  ParsedCRC:" + parsedCrc + " ==> CalculatedCRC:" + calculatedCrc);
                return Result.Ok(atGroupConverted);
            }
            catch (System.Exception ex)
            {
                // A parsing exception becomes ParsingError. A CRC exception and any other
                // exception both become DataIntegrityCheckFailed and differ only in the log
                // message.
                if (ex is global::Ion.Sdk.Delta.Exceptions.DeltaAutoTestJsonParsingException)
                {
                    logger.Error(ex, "Parsing Error in LoadFromJson");
                    return Result
                        .Fail(new Error.ParsingError().WithMetadata("operation", "LoadFromJson").CausedBy(new Error(ex)));
                }
                else
                       if (ex is global::Ion.Sdk.Delta.Exceptions.DeltaAutoTestCrcException)
                {
                    logger.Error(ex, "CRC Error in LoadFromJson");
                    return Result
                        .Fail(new Error.DataIntegrityCheckFailed().WithMetadata("operation", "LoadFromJson").CausedBy(new Error(ex)));
                }
                else
                {
                    logger.Error(ex, "Unknown Error in LoadFromJson");
                    return Result
                        .Fail(new Error.DataIntegrityCheckFailed().WithMetadata("operation", "LoadFromJson").CausedBy(new Error(ex)));
                }
            }
        }

        #region Dispose Pattern

        private bool disposed;

        /// <summary>
        /// This only records that disposal happened, so a repeated call leaves the flag set and
        /// does nothing more.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
