using System.Linq;
using Xunit;

namespace Manager.Tests.InterLayer
{
    public class CatalogueTests
    {
        [Fact]
        public void RegionsLoadWithTheirChildRegions()
        {
            var regions = Catalogues.IntLayer.DbRegions;

            var europe = regions.GetById(1);
            Assert.Equal("Europe", europe.Name);
            Assert.Equal(new[] { "Germany", "United_Kingdom" }, europe.ChildRegions.Select(x => x.Name));
            Assert.Equal("United_Kingdom", regions.GetFromChildsById(1, 2).Name);
        }
    }
}
