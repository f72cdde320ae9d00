/*
 * Holds one language entry (its codes, its pack folder and its base and translatable flags) and
 * converts it between objects, XML elements and database rows. FromXml reads back the elements
 * ToXml writes and fills optional elements only when they are present. FromDataRow starts from the
 * base row constructor, then sets the codes and flags from named columns. IsSavable collects
 * errors instead of throwing, and its uniqueness check reads the shared IntLayer.Languages
 * collection, so its result depends on what that collection holds when it is called.
 */
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.Errors;
using InterLayer.Core;
using SmartHelpers;
using System;
using System.Data;

namespace InterLayer.LanguageSupport
{
    [DebuggerDisplay("Language: {LanguageCode}")]
    public class Language : CoreEntity<Language>
    {
        /// <summary>
        /// Hides the inherited TAG and is passed as the source tag of every error that IsSavable
        /// reports.
        /// </summary>
        public new const string TAG = "Language";
        public string LanguageCode { get;  set; }

        public string ZanataCode { get; set; }

        public string LanguagePackFolder { get; set; }

        public bool IsBaseLanguage { get; private set; }

        /// <summary>
        /// Starts as true, so languages made by the two-argument, parent or XElement constructors
        /// stay translatable until a setter or a loader changes the flag.
        /// </summary>
        private bool _isTranslatable = true;

        /// <summary>
        /// Example: "EN-BA" becomes "EN_BA", which the collection classes use as the prefix of
        /// translation file names. It throws if LanguageCode is null, because Replace is called on
        /// it.
        /// </summary>
        public string LanguageCodeForFiles => LanguageCode.Replace("-","_");
        public bool IsTranslatable { get
            {
                return _isTranslatable;
            }
            private set
            {
                _isTranslatable = value;
                }
            }

        public Language(int id, string name)
            : base(id, name)
        {
        }

        /// <summary>
        /// This is the only constructor that can set IsBaseLanguage, and Languages uses it for its
        /// built-in base entry.
        /// </summary>
        public Language(int id, string name, bool isBase=false, bool isTraslatable = true)
            : base(id, name)
        {
            IsBaseLanguage = isBase;
            _isTranslatable = isTraslatable;
        }


        public Language(int id, string name, Language parrent)
            : base(id, name, parrent)
        {
        }

        public Language(XElement xElement)
            : base(xElement)
        {
        }

        /// <summary>
        /// The column text is parsed by Convert.ToBoolean, which accepts only "True" or "False" in
        /// any letter case; a value such as "1" throws FormatException.
        /// </summary>
        public Language(DataRow sqlDataRow)
            :base(sqlDataRow)
        {
            IsTranslatable = Convert.ToBoolean(sqlDataRow["IsTranslatable"].ToString());
        }

        /// <summary>
        /// ZanataCode and IsBaseLanguage are written only when set, and IsTranslatable is always
        /// written; FromXml treats a missing element as the default, so non-translatable languages
        /// round-trip as false because _isTranslatable is overwritten on load.
        /// </summary>
        public XElement ToXml(string baseElement)
        {
            var toRet= new XElement(baseElement,
                new XAttribute("Id", Id),
                new XElement("Name", Name),
                new XElement("LanguageCode", LanguageCode),
                new XElement("LanguagePackFolder", LanguagePackFolder),
                new XElement("Caption", Caption),
                new XElement("Description", Description));
            // ZanataCode is left out when it is null or empty, which FromXml accepts.
            if (!string.IsNullOrEmpty(ZanataCode))
                toRet.Add(new XElement("ZanataCode", ZanataCode));
            if (IsBaseLanguage)
                toRet.Add(new XElement("IsBaseLanguage", true));
            if (IsTranslatable)
                toRet.Add(new XElement("IsTranslatable", true));
            else
                toRet.Add(new XElement("IsTranslatable", false));
            return toRet;
        }

        public static Language FromXml(XElement xElement)
        {
            // The Id attribute and the Name, Caption, Description, LanguageCode and
            // LanguagePackFolder elements are required; if any is missing, .Value is read on null
            // and throws.
            var id = Convert.ToInt32(xElement.Attribute("Id").Value);
            var name = xElement.Element("Name").Value;
            // The two-argument constructor leaves IsBaseLanguage false and the translatable flag
            // true until the optional elements below override them.
            var toRet = new Language(id, name)
            {
                Caption = xElement.Element("Caption").Value,
                Description = xElement.Element("Description").Value,
                LanguageCode = xElement.Element("LanguageCode").Value,
                LanguagePackFolder = xElement.Element("LanguagePackFolder").Value,
                Parrent = null
            };
            // Each optional element is applied only when the SmartHelpers check reports it as
            // present and non-empty.
            if (!xElement.Element("IsBaseLanguage").IsObjNullOrEmpty())
                toRet.IsBaseLanguage = Convert.ToBoolean(xElement.Element("IsBaseLanguage").Value);
            if (!xElement.Element("IsTranslatable").IsObjNullOrEmpty())
                toRet.IsTranslatable = Convert.ToBoolean(xElement.Element("IsTranslatable").Value);
            if (!xElement.Element("ZanataCode").IsObjNullOrEmpty())
                toRet.ZanataCode = xElement.Element("ZanataCode").Value;
            return toRet;
        }

        /// <summary>
        /// The language code comes from the "Code" column, not "LanguageCode". A DBNull ZanataCode
        /// becomes an empty string through ToString, and IsSavable then reports it as missing.
        /// </summary>
        public static Language FromDataRow(DataRow sqlDataRow)
        {
            
            var toRet=new Language(sqlDataRow);
            toRet.LanguageCode = sqlDataRow["Code"].ToString();
            toRet.ZanataCode = sqlDataRow["ZanataCode"].ToString();
            toRet.IsTranslatable = Convert.ToBoolean(sqlDataRow["IsTranslatable"].ToString());
            toRet.IsBaseLanguage = Convert.ToBoolean(sqlDataRow["IsBaseLanguage"].ToString());
            return toRet;
        }

       
        /// <summary>
        /// Every check runs and each failure is added, so a single call can return several errors
        /// for the same entry.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            var toRet = new SavableErrors();
            if (string.IsNullOrEmpty(Name))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id,-1, SavableErrorEnum.MissingOrNull, "Name"));
            if (string.IsNullOrEmpty(Caption))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id,-1, SavableErrorEnum.MissingOrNull, "Caption"));
            if (string.IsNullOrEmpty(ZanataCode))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id,-1, SavableErrorEnum.MissingOrNull, "ZanataCode"));
            if (string.IsNullOrEmpty(LanguageCode))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id,-1, SavableErrorEnum.MissingOrNull, "LanguageCode"));
            // Matching entries with the same Id are excluded, so the entry itself does not count
            // as a duplicate. Example: if Id 3 and Id 5 both have "de-DE", each of them reports
            // this error.
            if (IntLayer.Languages.Any(x => x.LanguageCode == LanguageCode && x.Id != this.Id))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id, -1, SavableErrorEnum.WrongValue, "LanguageCode not eunique!"));
            // Only letters, digits and hyphens are allowed, so "en_US" fails because of the
            // underscore.
            if (!RegexMatch.TextContainsOnlyCharachters(LanguageCode, new[] { "a-z", "A-Z" ,"0-9","-"}))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id, -1, SavableErrorEnum.WrongValue, "Text (LanguageCode) contains illegal chars!"));
            if (!RegexMatch.TextContainsOnlyCharachters(ZanataCode, new[] { "a-z", "A-Z", "0-9", "-" }))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id, -1, SavableErrorEnum.WrongValue, "Text (ZanataCode) contains illegal chars!"));
            if (!RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
                toRet.Add(new ClasicSavableError(Language.TAG, string.Empty, this.Id, -1, SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));
            return toRet;
        }
    }
}
