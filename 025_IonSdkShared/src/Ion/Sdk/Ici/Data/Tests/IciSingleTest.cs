/*
 * Wraps one measurement as a single test.
 */
using Ion.Sdk.Ici.Data.Measurements;

namespace Ion.Sdk.Ici.Data.Tests
{
    public class IciSingleTest : IciTest
    {
        public IciSingleTest(IciMeasurement measurement)
        {
            Measurement = measurement;
            // Copied once, so later changes to Measurement.Status don't reach the test; a null
            // measurement throws here.
            Status = measurement.Status;
        }

        public IciMeasurement Measurement { get; }
    }
}
