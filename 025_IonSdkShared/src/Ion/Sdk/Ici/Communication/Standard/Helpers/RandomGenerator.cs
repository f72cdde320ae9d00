using Ion.Sdk.Shared;

namespace Ion.Sdk.Ici.Communication.Standard.Helpers
{
    /// <summary>
    /// Random identifiers for new structure objects: letters only, or letters and digits.
    /// </summary>
    public static class RandomGenerator
    {
        public static string Generate(int size, bool includeNumbers = false)
        {
            return SdkGuid.Create(size, includeNumbers);
        }
    }
}
