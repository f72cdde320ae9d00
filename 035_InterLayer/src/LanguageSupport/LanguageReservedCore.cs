/*
 * Generic base for reserved entities that keep caption and description translations for each
 * language, keyed by LanguageCode. The Add methods insert or overwrite a value, and the getters
 * read it back; caption lookup first passes the language through LanguageSelectorHelper.
 * TranslateReservedWordsElements writes one element for a language and falls back to the base
 * GetCaption and GetDescription when no translation is stored. The Load methods parse such an
 * element after checking its Id. The static FromXml and FromDataRow always build
 * LanguageReservedWord, whatever T is.
 */
using System;
using InterLayer.Common.Errors;
using InterLayer.Core;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace InterLayer.LanguageSupport
{

    public class LanguageReservedCore<T>: CoreEntity<T> where T : CoreEntity<T>
    {
        /// <summary>
        /// The key is the LanguageCode string, so two Language objects with the same code share one
        /// entry.
        /// </summary>
        protected Dictionary<string,string> CaptionDictionary=new Dictionary<string, string>();
        protected Dictionary<string, string> DescriptionDictionary = new Dictionary<string, string>();
        public LanguageReservedCore(int id, string name) : base(id, name)
        {
        }

        public LanguageReservedCore(int id, string name, T parrent) : base(id, name, parrent)
        {
        }

        public LanguageReservedCore(XElement xElement) : base(xElement)
        {
        }

        public LanguageReservedCore(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Name is read from an attribute here, unlike Language.FromXml, and only Id and Name are
        /// read.
        /// </summary>
        public static new LanguageReservedWord FromXml(XElement xElement)
        {
            var id = Convert.ToInt32(xElement.Attribute("Id").Value);
            var name = xElement.Attribute("Name").Value;
            return new LanguageReservedWord(id, name);
        }

        /// <summary>
        /// Adding an empty value and then assigning makes this insert-or-overwrite, so repeated
        /// calls keep the last value.
        /// </summary>
        public void AddCaptionTranslation(Language lang,string value)
        {
            if (!CaptionDictionary.ContainsKey(lang.LanguageCode))
                CaptionDictionary.Add(lang.LanguageCode,string.Empty);
            CaptionDictionary[lang.LanguageCode] = value;
        }

        /// <summary>
        /// The lookup uses the language returned by LanguageSelectorHelper.SelectLanguage, not
        /// langIn directly, and returns null when that code has no caption.
        /// </summary>
        public string GetCaptionTranslation(Language langIn)
        {
            Language lang= LanguageSelectorHelper.SelectLanguage(langIn);
            if (!CaptionDictionary.ContainsKey(lang.LanguageCode))
                return null;
            return CaptionDictionary[lang.LanguageCode];
        }

        public void AddDescriptionTranslation(Language lang, string value)
        {
            if (!DescriptionDictionary.ContainsKey(lang.LanguageCode))
                DescriptionDictionary.Add(lang.LanguageCode, string.Empty);
            DescriptionDictionary[lang.LanguageCode] = value;
        }

        public bool HasDescriptionTranslation(Language lang)
        {
            if (!DescriptionDictionary.ContainsKey(lang.LanguageCode))
                return false;
            return true;
        }

        /// <summary>
        /// There is no key check, so an absent code throws KeyNotFoundException;
        /// TranslateReservedWordsElements calls HasDescriptionTranslation first for this reason.
        /// </summary>
        public string GetDescriptionTranslation(Language lang)
        {
            return DescriptionDictionary[lang.LanguageCode];
        }

        internal XElement TranslateReservedWordsElements(Language language,string elementName)
        {
            var element = new XElement(elementName);
            element.Add(new XAttribute("Id", Id));
            // Uses the stored caption for this exact code when there is one, otherwise the base
            // GetCaption(language, false).
            element.Add(new XElement("Caption", CaptionDictionary.ContainsKey(language.LanguageCode) ? CaptionDictionary[language.LanguageCode] : GetCaption(language, false)));
            element.Add(new XElement("Description", HasDescriptionTranslation(language) ? GetDescriptionTranslation(language) : GetDescription(language, false)));
            return element;
        }

        internal void LoadReservedWordsTranslatedElement(Language language, XElement xElement)
        {
            // The element's Id must equal this entity's Id or an exception is thrown, and the
            // Caption and Description children must exist.
            if (Convert.ToInt32(xElement.Attribute("Id").Value) != Id)
                throw new Exception("Id Missmatch while loading RawDataSetsBaseObject Language node!");
            AddCaptionTranslation(language, xElement.Element("Caption").Value);
            AddDescriptionTranslation(language, xElement.Element("Description").Value);
        }

        internal void LoadReservedWordsTranslatedFromSql(Language language, XElement xElement)
        {
            if (Convert.ToInt32(xElement.Attribute("Id").Value) != Id)
                throw new Exception("Id Missmatch while loading RawDataSetsBaseObject Language node!");
            AddCaptionTranslation(language, xElement.Element("Caption").Value);
            AddDescriptionTranslation(language, xElement.Element("Description").Value);
        }

        public new static LanguageReservedWord FromDataRow(DataRow sqlDataRow)
        {
           return new LanguageReservedWord(sqlDataRow);
        }
    }
}
