/*
 * Wraps two-state enums in classes that behave like bool but carry a display caption.
 * BaseSpecialBool holds the enum Value and turns its name into a caption through the reserved-word
 * translations for the locked language, falling back to the name itself. YesNoBool, PassFailBool
 * and TrueFalseBool each convert implicitly to and from bool and write their value as a fixed
 * English word. The string extension methods in BooleanDataTypeParsers read back exactly those
 * words, so ToString and TryParse round-trip.
 */
using InterLayer.LanguageSupport;
using System;
using System.Linq;

namespace InterLayer
{
    //Special datatype instruction
    //*************************
    // Type defined here with T
    //*************************
    //value is setter/getter -> Caption is from value -> reserved from language

    public class BaseSpecialBool<T> where T : struct, IConvertible
    {
        public T Value { get; set; }
        /// <summary>
        /// Caption looks up the enum name, for example "Pass", among the reserved words, passing
        /// true as the second GetByName argument, and asks for its caption in the locked language.
        /// A null or empty translation, or no locked language at all, gives the name "Pass" itself.
        /// </summary>
        public string Caption
        {
            get
            {
                if (IntLayer.LockedLanguage != null)
                {
                    //resolve Reserved wortds
                    var caption = IntLayer
                        .ReservedWordsInTranslation
                        .GetByName(Value.ToString(), true)
                        .GetCaptionTranslation(IntLayer.LockedLanguage);

                    //test for null
                    if (!string.IsNullOrEmpty(caption))
                        return caption;
                    else
                        return Value.ToString();


                }
                else
                    return Value.ToString();
            }
        }

        /// <summary>
        /// The language argument is used only when nullableWhenMissing is true; otherwise the
        /// result is Caption, which uses IntLayer.LockedLanguage instead. With the flag set, a
        /// missing or empty translation yields null rather than the enum name, so callers can tell
        /// untranslated values apart.
        /// </summary>
        public string GetCaption(Language language, bool nullableWhenMissing = false)
        {
            if (!nullableWhenMissing)
                return Caption;
            else
            {
                var caption = IntLayer
                        .ReservedWordsInTranslation
                        .GetByName(Value.ToString(), true)
                        .GetCaptionTranslation(language);

                //test for null
                if (!string.IsNullOrEmpty(caption))
                    return caption;
                else
                    return null;
            }
        }        
    }

    /// <summary>
    /// Each enum lists its false-like member first, so that member is value 0 and is also what
    /// default(T) gives for an unset Value.
    /// </summary>
    public class DedicatedBoolVariants
    {
        public enum YesNoBoolEnum { No, Yes };
        public enum PassFailEnum { Fail, Pass };
        public enum TrueFalseEnum { False, True };
    }

    public class YesNoBool : BaseSpecialBool<DedicatedBoolVariants.YesNoBoolEnum>
    {
        public YesNoBool() { Value = DedicatedBoolVariants.YesNoBoolEnum.No; }
        public YesNoBool(DedicatedBoolVariants.YesNoBoolEnum x) { Value = x; }


        //cast operators to base
        public static implicit operator bool(YesNoBool x)
        {
            // Only No maps to false; any other Value, including an out-of-range integer cast to
            // the enum, maps to true.
            if (x.Value == DedicatedBoolVariants.YesNoBoolEnum.No)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Converting from bool builds a new instance each time, so two conversions of true give
        /// distinct objects.
        /// </summary>
        public static implicit operator YesNoBool(bool x)
        {
            if (x == true)
                return new YesNoBool(DedicatedBoolVariants.YesNoBoolEnum.Yes);
            else
                return new YesNoBool(DedicatedBoolVariants.YesNoBoolEnum.No);
        }

        //to string override (default is enum ToStgring() 

        public override string ToString()
        {
            // These fixed words do not depend on language, unlike Caption, and are the exact
            // strings BooleanDataTypeParsers accepts, so ToString output parses back to the same
            // value.
            if (Value == DedicatedBoolVariants.YesNoBoolEnum.No)
                return "No";
            else
                return "Yes";
        }

        //others Parsers and TrySet functions - extension 
        public static bool TryParse(object obj, out YesNoBool result)
        {
            // Only an object whose runtime type is string is tried; a boxed bool or a YesNoBool
            // instance gives false with a null result. The string then goes to the extension
            // overload whose out parameter is YesNoBool.
            if (obj == null || obj.GetType() != typeof(string))
            {
                result = null;
                return false;
            }
            return obj.ToString().TryParse(out result);
        }
    }

    public class PassFailBool : BaseSpecialBool<DedicatedBoolVariants.PassFailEnum>
    {
        public PassFailBool() { Value = DedicatedBoolVariants.PassFailEnum.Fail; }
        public PassFailBool(DedicatedBoolVariants.PassFailEnum x) { Value = x; }

        //cast operators to base
        public static implicit operator bool(PassFailBool x)
        {
            if (x.Value == DedicatedBoolVariants.PassFailEnum.Fail)
                return false;
            else
                return true;
        }

        public static implicit operator PassFailBool(bool x)
        {
            if (x == true)
                return new PassFailBool(DedicatedBoolVariants.PassFailEnum.Pass);
            else
                return new PassFailBool(DedicatedBoolVariants.PassFailEnum.Fail);
        }

        //to string override (default is enum ToString() 
        public override string ToString()
        {
            if (Value == DedicatedBoolVariants.PassFailEnum.Fail)
                return "Fail";
            else
                return "Pass";
        }

        //others Parsers and TrySet functions - extension 
        public static bool TryParse(object obj, out PassFailBool result)
        {
            // Same rules as YesNoBool.TryParse: non-string input fails, and a string is matched
            // against "Fail" and "Pass".
            if (obj == null || obj.GetType() != typeof(string))
            {
                result = null;
                return false;
            }
            return obj.ToString().TryParse(out result);
        }
    }

    public class TrueFalseBool : BaseSpecialBool<DedicatedBoolVariants.TrueFalseEnum>
    {
        public TrueFalseBool() { Value = DedicatedBoolVariants.TrueFalseEnum.False; }
        public TrueFalseBool(DedicatedBoolVariants.TrueFalseEnum x) { Value = x; }

        //cast operators to base
        public static implicit operator bool(TrueFalseBool x)
        {
            if (x.Value == DedicatedBoolVariants.TrueFalseEnum.False)
                return false;
            else
                return true;
        }

        public static implicit operator TrueFalseBool(bool x)
        {
            if (x == true)
                return new TrueFalseBool(DedicatedBoolVariants.TrueFalseEnum.True);
            else
                return new TrueFalseBool(DedicatedBoolVariants.TrueFalseEnum.False);
        }

        //to string override (default is enum ToString() 
        public override string ToString()
        {
            if (Value == DedicatedBoolVariants.TrueFalseEnum.False)
                return "False";
            else
                return "True";
        }

        //others Parsers and TrySet functions - extension 
        public static bool TryParse(object obj, out TrueFalseBool result)
        {
            // Same rules again; "True" and "False", as bool.ToString writes them, succeed, while
            // "true" or "1" fail.
            if (obj == null || obj.GetType() != typeof(string))
            {
                result = null;
                return false;
            }
            return obj.ToString().TryParse(out result);
        }
    }

    /// <summary>
    /// Comparisons are exact and case-sensitive: "Yes" parses, but "yes", " Yes" or "Y" return
    /// false. Null or empty input and any unmatched string leave result null.
    /// </summary>
    public static class BooleanDataTypeParsers
    {
        public static bool TryParse(this string value, out YesNoBool result)
        {
            if (string.IsNullOrEmpty(value))
            {
                result = null;
                return false;
            }

            if (value == "No")
            {
                result = new YesNoBool(DedicatedBoolVariants.YesNoBoolEnum.No);
                return true;
            }

            if (value == "Yes")
            {
                result = new YesNoBool(DedicatedBoolVariants.YesNoBoolEnum.Yes);
                return true;
            }

            result = null;
            return false;
        }

        public static bool TryParse(this string value, out PassFailBool result)
        {
            if (string.IsNullOrEmpty(value))
            {
                result = null;
                return false;
            }

            if (value == "Fail")
            {
                result = new PassFailBool(DedicatedBoolVariants.PassFailEnum.Fail);
                return true;
            }

            if (value == "Pass")
            {
                result = new PassFailBool(DedicatedBoolVariants.PassFailEnum.Pass);
                return true;
            }

            result = null;
            return false;
        }

        public static bool TryParse(this string value, out TrueFalseBool result)
        {
            if (string.IsNullOrEmpty(value))
            {
                result = null;
                return false;
            }

            if (value == "False")
            {
                result = new TrueFalseBool(DedicatedBoolVariants.TrueFalseEnum.False);
                return true;
            }

            if (value == "True")
            {
                result = new TrueFalseBool(DedicatedBoolVariants.TrueFalseEnum.True);
                return true;
            }

            result = null;
            return false;
        }
    }
}
