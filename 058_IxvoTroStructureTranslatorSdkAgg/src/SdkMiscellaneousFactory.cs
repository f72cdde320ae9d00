/*
 * Turns stored structure data into risk-analysis results and sets the SDK's default language. Both
 * XML overloads resolve one SDK region from the SDK's region info list. They then convert each
 * XElement into a StructureObject and pass the objects on to the StructureObject overloads. Those
 * overloads run RiskAnalysis.Generate inside Task.Run, block on it, and wrap the outcome with
 * RiskAnalysisData.From. SetSdkLanguage is static and shares no state with the analysis methods.
 */
#region

using Ion.Sdk.Idi;
using Phy.Interlayer.Model.Projects;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Extensions;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Ion.Sdk.Ici;
using Ion.Sdk.Ddr;

    #endregion
    

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    public class SdkMiscellaneousFactory : BaseNoChannelAggregator, IDisposable
    {
        public SdkMiscellaneousFactory() : base(true)
        {

        }


        public RiskAnalysisData GetRiskAnalysisData(IEnumerable<XElement> xElements, InterLayer.BaseClasses.Regions.DataBaseRegion region, RiskAnalysisFilter? filter = null)
        {
            var sos = new List<StructureObject>();
            // Single throws InvalidOperationException when no entry, or more than one entry, has
            // both this master id (the parent region's) and this id, so the region must appear
            // exactly once under its parent.
            var idiRegion = Ion.Sdk.Idi.RegionExtensions.ToRegion(Ion.Sdk.Ddr.DataDisplayInfos.RegionInfoList.Where(p => p.MasterRegionInfoId == region.Parrent.Id).ToList().Single(p => p.Id == region.Id));


            foreach (var item in xElements)
            {
                sos.Add(ConvertTo(item, idiRegion));
            }


            return GetRiskAnalysisData(sos, filter);
        }


        public RiskAnalysisData GetRiskAnalysisData(XElement xElement, InterLayer.BaseClasses.Regions.DataBaseRegion region, RiskAnalysisFilter? filter = null)
        {
            var idiRegion = Ion.Sdk.Idi.RegionExtensions.ToRegion(Ion.Sdk.Ddr.DataDisplayInfos.RegionInfoList.Where(p => p.MasterRegionInfoId == region.Parrent.Id).ToList().Single(p => p.Id == region.Id));

            var sos = ConvertTo(xElement, idiRegion);

            return GetRiskAnalysisData(sos, filter);
        }



        private StructureObject ConvertTo(XElement xElement, Region region) => xElement.AsStructureObject(region);


        public RiskAnalysisData GetRiskAnalysisData(StructureObject structureObject, RiskAnalysisFilter? filter = null)
        {
            RiskAnalysis ra = null;

            // With no filter, or a filter whose Disabled is null, Disabled is true; the dates pass
            // through as given. The lambda assigns ra, which is only read after the wait returns.
            Task.Run(async () => ra = await RiskAnalysis.Generate(structureObject, new RiskAnalysis.Filter(filter?.FromDate, filter?.ToDate) { Disabled = filter?.Disabled ?? true})).WaitAndUnwrapException();

            return RiskAnalysisData.From(ra);
        }


        public RiskAnalysisData GetRiskAnalysisData(IEnumerable<StructureObject> structureObjects, RiskAnalysisFilter? filter = null)
        {
            RiskAnalysis ra = null;

            Task.Run(async () => ra = await RiskAnalysis.Generate(structureObjects, new RiskAnalysis.Filter(filter?.FromDate, filter?.ToDate) { Disabled = filter?.Disabled ?? true })).WaitAndUnwrapException();

            return RiskAnalysisData.From(ra);
        }

        public static void SetSdkLanguage()
        {
            // If no language has the locked language's id, or no language is locked,
            // DefaultLanguage receives FirstOrDefault's default.
            Ion.Sdk.Idi.Configuration.DefaultLanguage = Ion.Sdk.Ddr.DataDisplayInfos.LanguageInfoList.FirstOrDefault(lang => lang.Id == InterLayer.InterLayer.IntLayer.LockedLanguage?.Id);
        }
    }






}
