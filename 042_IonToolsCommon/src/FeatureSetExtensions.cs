/*
 * Checks availability by name by wrapping it in a Feature; null names throw.
 */
namespace Ion.Tools.Common
{
    public static class FeatureSetExtensions
    {
        public static bool IsAvailable(this IFeatureSet featureSet, string featureName)
        {
            return featureSet.IsAvailable(new Feature(featureName));
        }
    }
}
