/*
 * Carries the outcome of an SDK command as an error flag, an error number, a cancel flag and a
 * typed value, with a tagged-value form filled from an IppCommandResult.
 */
using System.Collections.Generic;
using Ion.Sdk.Ici.Communication;
using Ion.Sdk.Ici.Communication.Ipp;

namespace IxvoTro.StructureTranslator.SdkAggregator.InternalModels
{
    internal class SdkResultModel<T>
    {
        #region Public Properties
        
        public bool WasError { get; set; }
        public int ErrorNumber { get; set; }
        public bool WasCanceled { get; set; }
        public T Value { get; set; }
        

        #endregion

    }

    internal class SdkTaggedValueModel : SdkResultModel<IEnumerable<TaggedValue>>
    {
        #region Construction
        
        public SdkTaggedValueModel() { }
        
        /// <summary>
        /// Copies all four fields one to one from the command result; a null result throws on the
        /// first property read.
        /// </summary>
        public SdkTaggedValueModel(IppCommandResult<IEnumerable<TaggedValue>> result)
        {
            WasCanceled = result.WasCanceled;
            WasError = result.WasError;
            ErrorNumber = result.ErrorNumber;
            Value = result.Value;
        }
        
        #endregion    
    }
}
