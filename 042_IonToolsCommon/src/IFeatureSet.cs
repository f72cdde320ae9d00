/*
 * Describes named features and an enumerable set that reports whether a given feature is
 * available.
 */
using System.Collections;
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public interface IFeature
    {
        string Name { get; }
    }

    public interface IFeatureSet : IEnumerable<IFeature>
    {
        bool IsAvailable(IFeature feature);
    }
}
