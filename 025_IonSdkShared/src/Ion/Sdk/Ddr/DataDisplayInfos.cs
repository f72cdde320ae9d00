/*
 * Five static lists of data display models, each fetched from DataProvider.Default on every read,
 * since no result is kept here. Default must be set before any property is read, because each
 * getter calls GetList on it. Each list comes from whatever that provider returns.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.InstrumentModels;
using Ion.Sdk.Ddr.Models.MeasurementModels;

namespace Ion.Sdk.Ddr
{
    /// <summary>
    /// The data display lists, read through DataProvider.Default.
    /// </summary>
    public static class DataDisplayInfos
    {
        public static List<RegionInfo> RegionInfoList => DataProvider.Default.GetList<RegionInfo>();

        public static List<LanguageInfo> LanguageInfoList => DataProvider.Default.GetList<LanguageInfo>();

        public static List<InstrumentVariantInfo> InstrumentVariantInfoList => DataProvider.Default.GetList<InstrumentVariantInfo>();

        public static List<GeneralStatusInfo> GeneralStatusesInfoList => DataProvider.Default.GetList<GeneralStatusInfo>();

        public static List<MeasurementInfo> MeasurementInfoList => DataProvider.Default.GetList<MeasurementInfo>();
    }
}
