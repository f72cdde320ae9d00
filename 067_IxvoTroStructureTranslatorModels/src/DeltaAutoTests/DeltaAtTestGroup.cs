/*
 * A group has a name, a version and an instrument that only this assembly can see. It holds a list
 * of DeltaAtTests, and each DeltaAtTests is a named list of measurements.
 */
using System;
using System.Collections.Generic;
using IxvoTro.BaseStructures;

namespace IxvoTro.StructureTranslator.Models.DeltaAutoTests
{
    public class DeltaAtTestGroup
    {
        internal StructureInstrument Instrument { get; set; }
        public string Name { get; internal set; } = "DeltaAutoTests";
        public int Version { get; internal set; } = 1;
        public List<DeltaAtTests> AutoTests { get; } = new List<DeltaAtTests>();
    }

    public class DeltaAtTests : List<DeltaAtMeasurement>
    {
        public string Name { get; set; }

        public DeltaAtTests() { }

        public DeltaAtTests(string name)
        {
            Name = name;
        }
    }
}
