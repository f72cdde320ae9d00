/*
 * Turns lookups and number parsing that report failure through a bool and an out value into Maybe
 * results: Some with the value on success, None otherwise. Each numeric type has two overloads.
 * One takes explicit styles and culture; the other uses NumberStyles.Any with the invariant
 * culture. All of them funnel through one private Parse helper.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ion.Tools.Common
{
    public static class FunctionalExtensions
    {
        public static Maybe<TValue> TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key)
        {
            // Calls the dictionary's own two-argument TryGetValue, so a missing key gives None
            // instead of an exception.
            return self.TryGetValue(key, out TValue value)
                ? Maybe<TValue>.Some(value)
                : Maybe<TValue>.None;
        }

        private static Maybe<TValue> Parse<TValue>(TryParse<TValue> tryParse, string value, NumberStyles numberStyles, CultureInfo cultureInfo)
        {
            // The TryParse delegate lets int.TryParse, decimal.TryParse and the others share this
            // body. Their IFormatProvider parameter accepts the CultureInfo passed here.
            return tryParse(value, numberStyles, cultureInfo, out var x)
                ? Maybe<TValue>.Some(x)
                : Maybe<TValue>.None;
        }

        public static Maybe<int> ParseInt(this string value, NumberStyles numberStyles, CultureInfo cultureInfo)
        {
            return Parse<int>(int.TryParse, value, numberStyles, cultureInfo);
        }

        public static Maybe<decimal> ParseDecimal(this string value, NumberStyles numberStyles, CultureInfo cultureInfo)
        {
            return Parse<decimal>(decimal.TryParse, value, numberStyles, cultureInfo);
        }

        public static Maybe<float> ParseFloat(this string value, NumberStyles numberStyles, CultureInfo cultureInfo)
        {
            return Parse<float>(float.TryParse, value, numberStyles, cultureInfo);
        }

        public static Maybe<double> ParseDouble(this string value, NumberStyles numberStyles, CultureInfo cultureInfo)
        {
            return Parse<double>(double.TryParse, value, numberStyles, cultureInfo);
        }

        public static Maybe<long> ParseLong(this string value, NumberStyles numberStyles, CultureInfo cultureInfo)
        {
            return Parse<long>(long.TryParse, value, numberStyles, cultureInfo);
        }

        public static Maybe<int> ParseInt(this string value)
        {
            // NumberStyles.Any allows signs, thousands separators, parentheses and surrounding
            // white space. So "(1,250)" parses to -1250, and "abc" gives None.
            return value.ParseInt(NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public static Maybe<decimal> ParseDecimal(this string value)
        {
            return value.ParseDecimal(NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public static Maybe<float> ParseFloat(this string value)
        {
            return value.ParseFloat(NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public static Maybe<double> ParseDouble(this string value)
        {
            return value.ParseDouble(NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public static Maybe<long> ParseLong(this string value)
        {
            return value.ParseLong(NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        private delegate bool TryParse<T>(string value, NumberStyles numberStyles, CultureInfo cultureInfo, out T result);
    }
}
