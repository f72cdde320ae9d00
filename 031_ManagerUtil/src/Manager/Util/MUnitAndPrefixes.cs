using InterLayer.Common.UnitsAndPrefixes;

namespace Manager.Util
{
    public static class MUnitAndPrefixes
    {
        /// <summary>
        /// The unit with its default prefix as shown to the user, e.g. "mA" or "kΩ"; empty when
        /// there is no unit.
        /// </summary>
        public static string GetDispalyUnitAndPrefixes(UnitAndPrefix unitAndPrefix)
        {
            if (unitAndPrefix?.Unit == null)
            {
                return string.Empty;
            }

            UnitsAndPrefixesHashHelpers.UnitAndPrefix hashed = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(
                (unitAndPrefix.DefaultPrefix?.CodedValue ?? string.Empty) + unitAndPrefix.Unit.CodedValue);
            return hashed?.CodedUnitPrefixStr ?? unitAndPrefix.Unit.DisplayValue;
        }
    }
}
