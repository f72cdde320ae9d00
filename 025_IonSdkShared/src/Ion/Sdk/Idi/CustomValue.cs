namespace Ion.Sdk.Idi
{
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Ion.Sdk.Ddr;
    using Ion.Sdk.Ddr.Models.CommonModels;

    /// <summary>
    /// A parameter value given as text, such as "250.000 W" or "5 mA": a number, then an optional
    /// unit whose first letter may be a prefix of the data display's unit prefixes.
    /// </summary>
    public class CustomValue
    {
        private static readonly Regex NumberAndUnit = new Regex(@"^\s*([-+]?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?)\s*(.*)$");

        public CustomValue(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public string GetText()
        {
            return Text;
        }

        /// <summary>
        /// The number at the start of the text; empty when the text starts with none.
        /// </summary>
        public string GetNumericPart()
        {
            var match = NumberAndUnit.Match(Text ?? string.Empty);
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// The prefix of the unit: Id -1 (factor 1) for a unit of one letter or none, the data
        /// display's prefix for the first letter of a longer unit, null for a letter it does not
        /// know.
        /// </summary>
        public IUnitPrefixInfo GetUnitPrefixInfo()
        {
            var match = NumberAndUnit.Match(Text ?? string.Empty);
            var unit = match.Success ? match.Groups[2].Value.Trim() : string.Empty;
            if (unit.Length <= 1)
            {
                return new UnitPrefixInfo { Id = -1, Factor = 1 };
            }

            var prefix = unit.Substring(0, 1);
            return DataProvider.Default.GetList<UnitPrefixInfo>().FirstOrDefault(x => x.CodedValue == prefix);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
