using System.Collections.Generic;
using InterLayer;
using Manager.Database.Interfaces;

namespace Manager.Util
{
    public static class MeasurementViewValueExtensions
    {
        /// <summary>
        /// Values that hold a plain true or false (a bool, or its text) are shown in the language
        /// of the catalogue: each becomes a pair of the translated caption and the stored name.
        /// </summary>
        public static IEnumerable<IMeasurementViewValue> LocalizeBoolValues(this IEnumerable<IMeasurementViewValue> values)
        {
            foreach (IMeasurementViewValue value in values)
            {
                bool flag;
                if (value.Value is bool || (value.Value is string && bool.TryParse((string)value.Value, out flag)))
                {
                    TrueFalseBool trueFalse = bool.Parse(value.Value.ToString());
                    value.Value = new CaptionNamePair(trueFalse.Caption, trueFalse.ToString());
                }
                yield return value;
            }
        }
    }
}
