/*
 * A plain list of Feature entries, held by each FeatureSet.
 */
using System.Collections.Generic;

namespace AppUtility.Licenses
{
    public class Features : List<Feature>
    {
        public Features() { }
    }
}
