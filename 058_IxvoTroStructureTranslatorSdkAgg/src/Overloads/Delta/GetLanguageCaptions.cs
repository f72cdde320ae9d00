/*
 * Extension methods that find the caption of a measurement, parameter or limit in a chosen
 * language by resolving its DataDisplayId in the matching collection of the static InterLayer
 * instance.
 */
using InterLayer;
using InterLayer.LanguageSupport;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;

namespace IxvoTro.StructureTranslator.SdkAggregator.Overloads.Delta
{
    public static class GetLanguageCaptions
    {
        /// <summary>
        /// Each overload forwards lang and nullableWhenMissing unchanged to GetCaption on whatever
        /// object GetById returns for the DataDisplayId.
        /// </summary>
        public static string GetCaption(this DeltaAtMeasurement measurement, Language lang, bool nullableWhenMissing = false)
        {
            return InterLayer.InterLayer.IntLayer.Measurements.GetById(measurement.DataDisplayId).GetCaption(lang, nullableWhenMissing);
        }
        
        public static string GetCaption(this DeltaAtParameter parameter, Language lang, bool nullableWhenMissing = false)
        {
            return InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(parameter.DataDisplayId).GetCaption(lang, nullableWhenMissing);
        }
        
        public static string GetCaption(this DeltaAtLimit limit, Language lang, bool nullableWhenMissing = false)
        {
            return InterLayer.InterLayer.IntLayer.MeasurementResultLimits.GetById(limit.DataDisplayId).GetCaption(lang, nullableWhenMissing);
        }
    }
}
