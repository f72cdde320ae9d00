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
        /// The prefix of the unit: the data display's prefix whose code is the first letter of a
        /// unit longer than one letter ("mA", "kW"), otherwise no prefix (Id -1, factor 1), as for
        /// "V", "Ohm" or "%/°C".
        /// </summary>
        public IUnitPrefixInfo GetUnitPrefixInfo()
        {
            var match = NumberAndUnit.Match(Text ?? string.Empty);
            var unit = match.Success ? match.Groups[2].Value.Trim() : string.Empty;
            if (unit.Length > 1)
            {
                var prefix = DataProvider.Default.GetList<UnitPrefixInfo>()
                    .FirstOrDefault(x => !string.IsNullOrEmpty(x.CodedValue) && x.CodedValue == unit.Substring(0, 1));
                if (prefix != null)
                {
                    return prefix;
                }
            }

            return new UnitPrefixInfo { Id = -1, Factor = 1 };
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
