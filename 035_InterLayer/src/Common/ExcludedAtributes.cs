/*
 * Lazily builds a list of the string constants declared in ExcludedAttributesStrings, using
 * reflection, and lets any string be tested against them as prefixes. The first read of
 * ExceptionAttributeList runs FillUpValues, and later reads return the cached list.
 * StartsWithExceptionParameter walks that list and returns true at the first constant the name
 * begins with.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SmartHelpers;

namespace InterLayer.Common
{
    public static class ExcludedAtributes
    {
        private static List<string> _exceptionList;
        private static Dictionary<string, string> _hashtable;

        public static List<string> ExceptionAttributeList
        {
            get
            {
                if (_exceptionList == null)
                {
                    FillUpValues();
                }

                return _exceptionList;
            }
        }
        public static bool StartsWithExceptionParameter(this string nameIn)
        {
            var boolValToRet = false;
            foreach (var s in ExceptionAttributeList)
            {
                // Example: "@S@lineCnt" starts with "@S@" and yields true; each longer constant
                // begins with one of the short markers, so those markers alone decide the result.
                if (nameIn.StartsWith(s))
                {
                    boolValToRet = true;
                    break;
                }

            }
            return boolValToRet;
        }

        private static void FillUpValues()
        {
            _hashtable = new Dictionary<string, string>();
            _exceptionList = new List<string>();
            var clt = typeof(ExcludedAttributesStrings);

            // GetFields returns the public const fields, and GetValue(null) reads them as static
            // values; null or empty values are skipped, and _hashtable.Add throws on a repeated
            // value, so each constant must be distinct.
            foreach (FieldInfo prop in clt.GetFields())
            {
                var val = prop.GetValue(null) as string;
                if (!string.IsNullOrEmpty(val))
                {
                    _hashtable.Add(val, val);
                    _exceptionList.Add(val);
                }
            }
        }

        public class ExcludedAttributesStrings
        {
            public const string Table = "@T@";
            public const string Setting = "@S@";
            public const string TableContinuityPref = "@cT@";
            public const string ArgumentIn = "<@Ain@>";
            public const string ArgumentOut = "<@Aout@>";
            public const string Formula = "<@Formula@>";

            public const string TableLinesLineCount = "@S@lineCnt";
            public const string TableLinesDy = "@S@dy";
            public const string TableObject = "@T@TableObject";
            public const string TableContinue = "@cT@ContinuesTable";
        }
    }
}
