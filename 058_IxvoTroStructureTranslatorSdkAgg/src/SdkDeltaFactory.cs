/*
 * Wraps auto-test transfer over a serial channel aggregator. Each transfer builds a fresh
 * AutoTestManipulator on the active channel, forwards its progress to this factory's
 * ProgressUpdateEvent, and maps between the DeltaAtTestGroup model and the Sdk model. Download and
 * upload raise ActionStateEvent with Started, then Success or Failed, but a null download or a
 * false upload returns a failed Result with no end state. Exceptions are logged through the logger
 * resolved from CompositionRoot and returned as failed Results. The synchronous download blocks on
 * the async one, and Dispose releases the channel.
 */
using System;
using System.Threading.Tasks;
using Ion.Sdk.Delta;
using Ion.Sdk.Delta.Models;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications;


namespace IxvoTro.StructureTranslator.SdkAggregator
{
    /// <summary>
    ///  Responsible for general Sdk.Delta operations
    /// </summary>
    public class SdkDeltaFactory : IDeltaFactory, IActionStateAndProgressEvent, IDisposable
    {
        /// <summary>
        /// Built in the constructor and owned here. Every operation takes the current active
        /// channel from it, and Dispose(true) disposes it.
        /// </summary>
        private IAggregatorChannel _channel;
        private bool disposedValue;

        ///<inheritdoc/>
        public event ActionStateHandler ActionStateEvent;
        ///<inheritdoc/>
        public event ProgressChangedHandler ProgressUpdateEvent;

        #region ctor && Dispose

        public SdkDeltaFactory(SerialPhyConnection serialPortProperties, bool loadInterLayer = true)
        {
           // loadInterLayer is passed straight through to the aggregator and defaults to true.
           _channel = new SerialChannelAggregator(serialPortProperties, ConnectionProperties.GetStandardProperties(), loadInterLayer);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _channel.DisposeChannel();
                }

                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Call Dispose(true)
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion

        #region Auto Tests

        ///<inheritdoc/>
        public async Task<Result<DeltaAtTestGroup>> DownloadAutoTestGroupAsync()
        {
            try
            {
                // A new manipulator is created for each call and disposed when the method exits,
                // so the handlers below are attached to this call's manipulator only.
                using var deltaRepository = new AutoTestManipulator(_channel.GetActiveChannel());
                ActionStateEvent?.Invoke(FactoryEnumActions.DeltaAutoTestsDownload, ActionStateEnum.Started);
                // Subscribe for progress events
                deltaRepository.ActionStateEvent += (_, __) => { };
                deltaRepository.ProgressUpdateEvent += (long value, long finalValue) => { ProgressUpdateEvent?.Invoke(value, finalValue); };


                DeltaAutoTestGroup getResult = await deltaRepository.DownloadAutoTestGroupAsync();
                // A null group is reported as DownloadFailed without raising Failed, so listeners
                // see Started with no end state on this path.
                if (getResult is null)
                    return Result.Fail(new Error.DownloadFailed().WithMetadata("operation", "DownloadAutoTestGroupAsync"));

                ActionStateEvent?.Invoke(FactoryEnumActions.DeltaAutoTestsDownload, ActionStateEnum.Success);
                return Result.Ok(DeltaAtTestGroupMapper.MapFromSdkModel(getResult));
            }
            catch (Exception ex)
            {
                // The returned error is FileSaveLocalFailed with its fixed message, carrying the
                // caught exception as its cause.
                Factory.CompositionRoot.Resolve<IIonLogger>().Error(ex, "Exception on:: DownloadAutoTestGroupAsync");
                ActionStateEvent?.Invoke(FactoryEnumActions.DeltaAutoTestsDownload, ActionStateEnum.Failed);
                return Result.Fail(new Error.FileSaveLocalFailed().WithMessage("Saving project to file failed!").WithMetadata("operation", "DownloadAutoTestGroupAsync").CausedBy(new Error(ex)));
            }
        }

        /// <summary>
        ///     Downloads the auto test group and waits for it: the result, and the group or null when
        ///     the download failed.
        /// </summary>
        public (Result, DeltaAtTestGroup) DownloadAutoTestGroup()
        {
            var result = DownloadAutoTestGroupAsync().WaitAndUnwrapException();
            return (result, result.IsSuccess ? result.Value : null);
        }

        ///<inheritdoc/>
        public Result UploadAutoTestGroup(DeltaAtTestGroup atGroup)
        {
            try
            {
                // Unlike the download, Started is raised before the manipulator is created, so an
                // exception from its constructor still ends in a Failed event.
                ActionStateEvent?.Invoke(FactoryEnumActions.DeltaAutoTestsUpload, ActionStateEnum.Started);

                using var deltaRepository = new AutoTestManipulator(_channel.GetActiveChannel());
                // Subscribe for progress events
                deltaRepository.ActionStateEvent += (_, __) => { };
                deltaRepository.ProgressUpdateEvent += (long value, long finalValue) => { ProgressUpdateEvent?.Invoke(value, finalValue); };


                // Mapping happens inside the try, so a mapping exception is logged and returned as
                // a failed Result.
                var atTestGroup = DeltaAtTestGroupMapper.MapToSdkModel(atGroup);


                var uploadResult = deltaRepository.UploadAutoTestGroup(atTestGroup);
                // A false upload result returns UploadFailed without raising a Failed state event.
                if(uploadResult is false)
                    return Result.Fail(new Error.UploadFailed().WithMetadata("operation", "UploadAutoTestGroup"));

                ActionStateEvent?.Invoke(FactoryEnumActions.DeltaAutoTestsUpload, ActionStateEnum.Success);
                return Result.Ok();
            }
            catch (Exception ex)
            {
                Factory.CompositionRoot.Resolve<IIonLogger>().Error(ex, "Exception on:: UploadAutoTestGroup");
                ActionStateEvent?.Invoke(FactoryEnumActions.DeltaAutoTestsUpload, ActionStateEnum.Failed);
                return Result.Fail(new Error.FileSaveLocalFailed().WithMessage("Saving project to file failed!").WithMetadata("operation", "UploadAutoTestGroup").CausedBy(new Error(ex)));
            }
        }

  
        #endregion


    }
}
