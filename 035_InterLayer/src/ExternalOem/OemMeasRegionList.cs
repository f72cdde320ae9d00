/*
 * Typed list of SimpleRegion entries holding an OemProfile's measurement regions.
 */
using System.Collections.Generic;

namespace InterLayer.ExternalOem
{
    public class OemMeasRegionList : List<global::InterLayer.BaseClasses.Regions.SimpleRegion>
    {
    }
}
