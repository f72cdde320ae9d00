using System.Collections.Generic;

namespace Ion.Sdk.Delta.Models
{
    /// <summary>
    /// One named autotest: its measurements in the order they run.
    /// </summary>
    public class DeltaAutoTests : List<AutoTestMeasurement>
    {
        public string Name { get; set; }

        public DeltaAutoTests() { }

        public DeltaAutoTests(string name)
        {
            Name = name;
        }
    }
}
