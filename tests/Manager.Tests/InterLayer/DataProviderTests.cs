/*
 * Checks that InterLayerDataProvider and the cached provider read the copied catalogues into
 * Ion.Sdk.Ddr models. Each test first reads Catalogues.Folder, so that the shared IntLayer points
 * at the temporary copy before any provider is used.
 */
using System.Linq;
using InterLayer.DdrLoader;
using Ion.Sdk.Ddr;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using Xunit;

namespace Manager.Tests.InterLayer
{
    public class DataProviderTests
    {
        [Fact]
        public void CataloguesAreHandedOutAsModels()
        {
            _ = Catalogues.Folder;
            var provider = InterLayerDataProvider.Instance;

            var measurement = provider.GetModel<MeasurementInfo>(12);
            Assert.Equal("R_low", measurement.Name);
            // The id lists link catalogue entries by id: result 1, sub-result 2, and parameters 1
            // and 2.
            Assert.Equal(new[] { 1 }, measurement.ResultInfoIds);
            Assert.Equal(new[] { 2 }, measurement.SubResultInfoIds);
            Assert.Equal(new[] { 1, 2 }, measurement.ParameterInfoIds);
            Assert.Equal(2, provider.GetList<MeasurementParameterValueInfo>(2).Count);
        }

        [Fact]
        public void RegionsAreKeyedByMasterAndChildMask()
        {
            _ = Catalogues.Folder;
            var provider = InterLayerDataProvider.Instance;

            Assert.Equal("Europe", provider.GetMasterRegionsDict()[1].Name);
            // A region key joins the master id and the child mask with an underscore, so "1_2" is
            // master 1 with mask 2.
            Assert.Equal("United_Kingdom", provider.GetRegionsDict()["1_2"].Name);
            Assert.Equal("Australia_General", provider.GetRegionsDict()["2_1"].Name);
            Assert.Equal(16, provider.GetList<RegionInfo>().Count);
        }

        [Fact]
        public void CachedListsAnswerTheDataDisplayInfos()
        {
            _ = Catalogues.Folder;
            // DataProvider.Default is static, so this assignment also holds for every later test
            // in the process.
            DataProvider.Default = InterLayerDataCacheProvider.Instance;

            var profile = DataDisplayInfos.InstrumentVariantInfoList.Single(x => x.Code == "AQAA");
            Assert.Equal(1, profile.SimpleRegionInfoList[0].Id);
            Assert.Equal(3u, profile.SimpleRegionInfoList[0].ChildMask);
            // Assert.Same shows that the list is cached: two reads return one instance.
            Assert.Same(DataDisplayInfos.MeasurementInfoList, DataDisplayInfos.MeasurementInfoList);
            Assert.Equal(new[] { "R_low" }, DataDisplayInfos.MeasurementInfoList.Select(x => x.Name));
        }
    }
}
