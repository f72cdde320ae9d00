/*
 * Wraps an enum value so it can be shown as a translated caption, and specialises this for
 * GeneralStatus with value equality. Caption translates into the globally locked language and
 * GetCaption into a chosen one. Both look up the enum name in the reserved-word translations and
 * fall back to the name itself. GeneralStatusWraper adds construction from an enum or an int,
 * string parsing, and operators that compare the wrapped values, so two wrappers of the same
 * status are equal.
 */
using SmartHelpers;
using System;
using System.Globalization;
using InterLayer.Core;
using InterLayer.LanguageSupport;

namespace InterLayer.Common.Statuses
{
    #region <enums with translation>
    /// <summary>
    /// combines statuses with tranlations
    /// </summary>
    public class BaseSpecialEnums<T> : IDdTranslatable where T : struct, IConvertible
    {
        public T Value { get; set; }

        public string Caption
        {
            get
            {
                // The plain enum name is returned when no language is locked, when the locked
                // language is the base one, or when it is not translatable; an empty translation
                // also falls back to the name.
                if (IntLayer.LockedLanguage == null || IntLayer.LockedLanguage.IsBaseLanguage || (!IntLayer.LockedLanguage.IsTranslatable)) return Value.ToString(CultureInfo.InvariantCulture);
                var translation = IntLayer.ReservedWordsInTranslation.GetByName(Value.ToString(), true).GetCaptionTranslation(IntLayer.LockedLanguage);
                if (!string.IsNullOrEmpty(translation)) return translation;
                return Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// nullableWhenMissing picks the fallback when no translation exists: false returns the
        /// enum name, true returns null so callers can detect the gap. The base language returns
        /// the name whichever flag is passed.
        /// </summary>
        public string GetCaption(Language languageIn, bool nullableWhenMissing = false)
        {
            var lang = LanguageSelectorHelper.SelectLanguage(languageIn);

            if (lang.IsBaseLanguage) return Value.ToString(CultureInfo.InvariantCulture);
            // This translates into the selected lang and falls back to the enum name.
            if (!nullableWhenMissing)
            {
                var translation = IntLayer.ReservedWordsInTranslation.GetByName(Value.ToString(), true).GetCaptionTranslation(lang);
                if (!string.IsNullOrEmpty(translation)) return translation;
                return Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                var resTranslation = IntLayer.ReservedWordsInTranslation.GetByName(Value.ToString(), true).GetCaptionTranslation(lang);
                if (!string.IsNullOrEmpty(resTranslation)) return resTranslation;
                return null;
            }
        }
    }

    public class GeneralStatusWraper : BaseSpecialEnums<GeneralStatus>
    {
        /// <summary>
        /// The hash is the enum's numeric value, consistent with Equals comparing Value.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Value;
        }

        public GeneralStatusWraper()
        {
            Value = GeneralStatus.Nothing;
        }

        public GeneralStatusWraper(GeneralStatus x)
        {
            Value = x;
        }

        /// <summary>
        /// There is no range check, so an int with no matching member still becomes a GeneralStatus
        /// holding that number.
        /// </summary>
        public GeneralStatusWraper(int x)
        {
            Value = (GeneralStatus)x;
        }

        public override string ToString()
        {
            return (Value.ToString());
        }

        /// <summary>
        /// Only a string argument is accepted; any other type, even a GeneralStatus, returns false.
        /// Enum.Parse here is case-sensitive and also accepts numeric text, so "2" gives Fail and
        /// "Passed" gives Pass.
        /// </summary>
        public static bool TryParse(object obj, out GeneralStatusWraper result)
        {
            if (obj == null || obj.GetType() != typeof(string))
            {
                result = null;
                return false;
            }
            try
            {
                GeneralStatus tstatus = (GeneralStatus)Enum.Parse(typeof(GeneralStatus), obj.ToString());
                result = new GeneralStatusWraper(tstatus);
                return true;
            }
            catch (Exception)
            {
                result = null;
                return false;
            }
        }


        #region <operators>
        public override bool Equals(object obj)
        {
            GeneralStatusWraper gsw = obj as GeneralStatusWraper;
            if (obj == null || gsw == null) return false;
            return this.Equals(gsw);
        }

        /// <summary>
        /// A null argument gives false, since comparing a value with a null nullable is false.
        /// </summary>
        public bool Equals(GeneralStatusWraper obj)
        {
            return (this.Value == obj?.Value);
        }

        public static bool operator ==(GeneralStatusWraper a, GeneralStatusWraper b)
        {
            // Two null references compare as equal; a null on only one side gives false.
            if ((object)a == null) return (object)b == null;
            if ((object)b == null) return false;
            return (a.Value == b.Value);
        }

        public static bool operator !=(GeneralStatusWraper a, GeneralStatusWraper b)
        {
            return !(a == b);
        }

        public static bool operator ==(GeneralStatusWraper a, GeneralStatus b)
        {
            // A null wrapper equals no GeneralStatus, because a?.Value is null.
            return (a?.Value == b);
        }

        public static bool operator !=(GeneralStatusWraper a, GeneralStatus b)
        {
            return !(a == b);
        }
        #endregion
    }

    #endregion
}
