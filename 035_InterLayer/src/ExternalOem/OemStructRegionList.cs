/*
 * Typed list of SimpleRegion entries holding an OemProfile's structure regions.
 */
using System.Collections.Generic;

namespace InterLayer.ExternalOem
{
    public class OemStructRegionList : List<global::InterLayer.BaseClasses.Regions.SimpleRegion>
    {
    }
}
