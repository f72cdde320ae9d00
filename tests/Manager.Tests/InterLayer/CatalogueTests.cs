/*
 * Checks that the catalogues reached through Catalogues.IntLayer come back with their links
 * resolved: child regions under their parent, parents and parameters on structure objects, units
 * on measurement results, inspection children, and instrument profiles. Each test reads the same
 * shared IntLayer by known ids and names. The mask test is the exception: it resets two static
 * fields of SimpleRegionRepository by reflection, so that every round makes two threads race to
 * rebuild the repository from empty.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using InterLayer.BaseClasses.Regions;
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
            // GetFromChildsById takes the parent id and then the child id, so (1, 2) must give the
            // second child named in the line above.
            Assert.Equal("United_Kingdom", regions.GetFromChildsById(1, 2).Name);
        }

        [Fact]
        public void RegionMasksAreReadWhileAnotherThreadBuildsThem()
        {
            // The last catalogue region's MaskValue is the value both threads must reproduce in
            // every round.
            var last = Catalogues.IntLayer.DbRegions.Last();
            for (var i = 0; i < 1000; i++)
            {
                // Clearing the cached repository and its filled flag makes the next SimpleRegion
                // mask lookup build the repository again, so each of the 1000 rounds starts from
                // empty.
                typeof(SimpleRegionRepository).GetField("_regionRepository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                typeof(SimpleRegionRepository).GetField("_isRepositoryFilled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                // The two-party barrier releases both tasks together, so both constructors reach
                // the empty repository at once; each task writes only its own slot of masks.
                var start = new Barrier(2);
                var masks = new long[2];
                Task.WaitAll(Enumerable.Range(0, 2).Select(n => Task.Run(() =>
                {
                    start.SignalAndWait();
                    masks[n] = new SimpleRegion(last.Id, 1).MaskValue;
                })).ToArray());

                // A thread that read a half-built repository shows up here as a mask differing
                // from the reference.
                Assert.Equal(new[] { last.MaskValue, last.MaskValue }, masks);
            }
        }

        [Fact]
        public void StructureObjectsKeepParentsAndParameters()
        {
            var objects = Catalogues.IntLayer.StructureObjects;

            var appliance = objects.GetById(40);
            Assert.Equal("Room", appliance.Parents.Single().BaseObject.Name);
            Assert.Equal(new[] { "Location", "Protective_class", "Name", "Description" }, appliance.Parameters.Select(x => x.Parameter.Name));
            Assert.Equal("Name", appliance.ObjectNamingParameter.Name);
            // An id the catalogue lacks yields null rather than an exception.
            Assert.Null(objects.GetById(99));
        }

        /// <summary>
        /// With master region 1, mask 1 keeps objects 0 and 37 and mask 2 adds 40, while master 2
        /// keeps only object 0; the ids are compared in the order listed.
        /// </summary>
        [Theory]
        [InlineData(1, 1, new[] { 0, 37 })]
        [InlineData(1, 2, new[] { 0, 37, 40 })]
        [InlineData(2, 1, new[] { 0 })]
        public void StructureObjectsAreFilteredByRegion(int masterRegion, long childMask, int[] expectedIds)
        {
            var inRegion = Catalogues.IntLayer.StructureObjects.GetByRegion(new SimpleRegion(masterRegion, childMask));

            Assert.Equal(expectedIds, inRegion.Select(x => x.Id));
        }

        [Fact]
        public void MeasurementResolvesItsParametersResultsAndUnits()
        {
            var measurement = Catalogues.IntLayer.Measurements.GetById(12);

            Assert.Equal(new[] { "DateTime", "Test_current" }, measurement.Parameters.Select(x => x.Name));
            var result = measurement.Results.Single();
            Assert.Equal("R_PE", result.Name);
            Assert.Equal("Ohm", result.UnitAndPrefix.Unit.Name);
            Assert.Equal("V", measurement.SubResults.Single().UnitAndPrefix.Unit.CodedValue);
        }

        [Fact]
        public void InspectionChildTakesItsPlaceUnderTheParent()
        {
            var inspections = Catalogues.IntLayer.Inspections;

            var visual = inspections.GetById(4);
            // Assert.Same requires the very instance the catalogue holds for id 5, not an equal
            // copy, and the next line checks the link back to its parent the same way.
            Assert.Same(inspections.GetById(5), visual.Childs.Single());
            Assert.Same(visual, inspections.GetById(5).Parrent);
        }

        [Fact]
        public void DataBaseVersionIsReadFromTheVersionFile()
        {
            Assert.Equal("1-1", Catalogues.IntLayer.DatabaseVersion);
        }

        [Fact]
        public void InstrumentComesWithItsProfileAndMeasurements()
        {
            var instrument = Catalogues.IntLayer.Instruments.GetByName("MI_3325");

            var profile = instrument.Profiles.Single();
            // The profile on the instrument must be the same object that InstrumentProfiles
            // returns for id 1.
            Assert.Same(Catalogues.IntLayer.InstrumentProfiles.GetById(1), profile);
            Assert.Equal("AQAA", profile.ProfileCode);
            Assert.Equal("R_low", profile.ActiveMeasurements.Single().ModifiedHolderObject.Name);
        }
    }
}
