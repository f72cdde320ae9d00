/*
 * Formatting support with two parts. A dictionary of named format providers can register a key
 * with no provider. A provider's custom formatter passes strings through StoredValue.Format and
 * lets other values format themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Manager.Util;

namespace Manager.Main.CustomFormatters
{
  public class FormatterDictionary: Dictionary<string, IFormatProvider>
  {
    public void Add(string key)
    {
      this.Add(key, null);
    }

  }

  public class StoredValueInfo : IFormatProvider, ICustomFormatter
  {
    public static StoredValueInfo Create()
    {
      return new StoredValueInfo();
    }

    public object GetFormat(Type formatType)
    {
      // Only ICustomFormatter requests are served; any other type gets null, so the caller falls
      // back to default formatting.
      if (typeof(ICustomFormatter).Equals(formatType))
      {
        return this;
      }
      return null;
    }

    public string Format(string format, object arg, IFormatProvider formatProvider)
    {
      if (arg is string)
      {
        // For strings the format string and the given provider are ignored, and the current
        // culture is used.
        return StoredValue.Format(arg.ToString(), CultureInfo.CurrentCulture);
      }

      if (arg is IFormattable)
      {
        return ((IFormattable)arg).ToString(format, formatProvider);
      }
      // A null argument produces an empty string.
      return arg == null ? string.Empty : arg.ToString();
    }
  }
}
