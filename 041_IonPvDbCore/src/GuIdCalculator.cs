/*
 * Derives a module's id from its values, so two modules with equal data get the same id whatever
 * their ShortName. CalculatePvModuleGuId walks PvModule's public properties by reflection and
 * turns each set value into invariant text. It joins these texts and hashes the result with MD5,
 * giving 'P' plus 32 uppercase hex digits, 33 characters in all. PvModule.GuId calls it lazily and
 * caches the answer until a wired property changes.
 */
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Ion.PvDb.Core.Models;

namespace Ion.PvDb.Core;

public static class GuIdCalculator
{
    internal static string CalculatePvModuleGuId(PvModule module)
    {
        var sb = new StringBuilder();
        var props = typeof(PvModule).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (var prop in props)
        {
            // GuId is skipped because its getter calls this method. The three plain string
            // shortcuts would otherwise reach the final else and throw. ShortName is left out so
            // that renaming a module keeps its id.
            if (prop.Name == nameof(module.GuId) || prop.Name == nameof(module.SupplierName) ||
                prop.Name == nameof(module.ModuleTypeName) || prop.Name == nameof(module.ModuleShortName) ||
                prop.Name == nameof(module.ShortName)) continue;
            // Only PvModuleProp of string, double, double?, long and long? are handled. Any other
            // public property type throws, so a new property of another type needs its own branch
            // or a skip above.
            if (prop.PropertyType == typeof(PvModuleProp<string>))
            {
                if (prop.GetValue(module) is PvModuleProp<string> pvModuleProp)
                    if (!string.IsNullOrEmpty(pvModuleProp.Value))
                    {
                        // Null or empty strings add nothing, and texts are joined with no
                        // separator, so adjacent values "AB" and "C" give the same text as "A" and
                        // "BC".
                        sb.Append(pvModuleProp.Value);
                    }
            }
            else if (prop.PropertyType == typeof(PvModuleProp<double>))
            {
                if (prop.GetValue(module) is PvModuleProp<double> pvModuleProp)
                {
                    // Rounding to 12 places keeps tiny floating-point noise from changing the
                    // hash; ToString uses the invariant culture, so the decimal separator is the
                    // same on every machine.
                    var value = Math.Round(pvModuleProp.Value, 12);
                    var str = string.Empty;
                    if (value < 0)
                    {
                        // A negative value is written as 'N' plus its magnitude in place of the
                        // minus sign, e.g. -0.0029 becomes "N0.0029".
                        str = 'N' + Math.Abs(value).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        str = Math.Abs(value).ToString(CultureInfo.InvariantCulture);
                    }

                    sb.Append(str);
                }
            }
            else if (prop.PropertyType == typeof(PvModuleProp<double?>))
            {
                if (prop.GetValue(module) is PvModuleProp<double?> pvModuleProp)
                    if (pvModuleProp.Value is not null)
                    {
                        // Same rounding and sign handling as the double branch; a null value adds
                        // nothing to the text.
                        var value = Math.Round((double)pvModuleProp.Value, 12);
                        var str = string.Empty;
                        if (value < 0)
                        {
                            str = 'N' + Math.Abs(value).ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            str = Math.Abs(value).ToString(CultureInfo.InvariantCulture);
                        }

                        sb.Append(str);
                    }
            }
            else if (prop.PropertyType == typeof(PvModuleProp<long>))
            {
                if (prop.GetValue(module) is PvModuleProp<long> pvModuleProp)
                {
                    var str = string.Empty;
                    if (pvModuleProp.Value < 0)
                    {
                        // Math.Abs throws OverflowException for long.MinValue, so that one value
                        // cannot be hashed.
                        str = 'N' + Math.Abs(pvModuleProp.Value).ToString();
                    }
                    else
                    {
                        str = Math.Abs(pvModuleProp.Value).ToString();
                    }

                    sb.Append(str);
                }
            }
            else if (prop.PropertyType == typeof(PvModuleProp<long?>))
            {
                if (prop.GetValue(module) is PvModuleProp<long?> pvModuleProp)
                    if (pvModuleProp.Value is not null)
                    {
                        var str = string.Empty;
                        if (pvModuleProp.Value < 0)
                        {
                            str = 'N' + Math.Abs((long)pvModuleProp.Value).ToString();
                        }
                        else
                        {
                            str = Math.Abs((long)pvModuleProp.Value).ToString();
                        }

                        sb.Append(str);
                    }
            }
            else
            {
                throw new Exception(string.Format("Unknown type:: {0} ==> {1} ==> {2}",
                    prop.PropertyType, prop.Name, "CalculatePvModuleGuId"));
            }
        }

        var hash = CalculateMd5(sb.ToString());
        return 'P' + hash;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of the text. Each of the 16 hash bytes becomes two uppercase hex
    /// digits through "X2", e.g. byte 10 gives "0A".
    /// </summary>
    private static string CalculateMd5(string input)
    {
        using (var md5 = MD5.Create())
        {
            var inputBytes = Encoding.UTF8.GetBytes(input);
            var hashBytes = md5.ComputeHash(inputBytes);
            var sb = new StringBuilder();
            for (var i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("X2"));
            }

            return sb.ToString();
        }
    }
}
