/*
 * Represents a named predefined value with an Id and an integer EnumValue, whose caption comes
 * from the reserved-words translation table when the locked language is translatable.
 */
using System;
using InterLayer.Core;
using InterLayer.LanguageSupport;

namespace InterLayer.Common
{
    [Serializable]
    public class GlobalParameterDataTypePredefinedValue : IDdTranslatable
    {
        public string Name { get; }

        public int Id { get; private set; }

        public int EnumValue { get; private set; }

        public GlobalParameterDataTypePredefinedValue(string name, int id, int enumVal)
        {
            Name = name;
            Id = id;
            EnumValue = enumVal;
        }

        public string Caption
        {
            get
            {
                // Otherwise, or when the translation is empty, the caption is Name itself.
                if (IntLayer.LockedLanguage != null && IntLayer.LockedLanguage.IsTranslatable)
                {
                    //Reserved words caption.
                    var rowForCapt = IntLayer.ReservedWordsInTranslation.GetByName(Name, true);
                    var strVal = rowForCapt.GetCaptionTranslation(IntLayer.LockedLanguage);
                    if (!string.IsNullOrEmpty(strVal))
                    {
                        return strVal;
                    }
                    else
                    {
                        return Name;
                    }
                }
                return Name;
            }
        }

        /// <summary>
        /// Without nullableWhenMissing this returns Caption, so it follows IntLayer.LockedLanguage
        /// and not the language argument; with it, the argument is used and a missing translation
        /// yields null instead of Name.
        /// </summary>
        public string GetCaption(Language language, bool nullableWhenMissing = false)
        {
            if (!nullableWhenMissing)
            {
                return Caption;
            }

            var rowForCapt = IntLayer.ReservedWordsInTranslation.GetByName(Name, true);
            var strVal = rowForCapt.GetCaptionTranslation(language);
            if (!string.IsNullOrEmpty(strVal))
            {
                return strVal;
            }

            return null;
        }
    }
}
