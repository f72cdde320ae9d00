/*
 * Holds the identity, naming, translation and change-tracking state shared by core entities. The
 * Name, Caption and Description setters mark the entity dirty only when the value actually
 * changes, and Loading, SetDirty and SetNew drive the isNew/isDirty pair that IsDirty reports.
 * Caption and Description read per-language dictionaries keyed by language code and fall back to
 * base text; the Caption getter and GetCaption first consult IntLayer's reserved-word
 * translations. Instances come from id/name, XML or DataRow constructors, and TranslateElement and
 * LoadTranslatedElement write and read one entity's per-language XML node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Helpers;
using InterLayer.LanguageSupport;
using SmartHelpers;

namespace InterLayer.Core
{
    [Serializable]
    public class BaseCoreEntity : IRegionsInt
    {
        /// <summary>
        /// Keyed by Language.LanguageCode; filled by SetTranslatedCaption or
        /// SetCaptionTranslationDictionary and read by Caption, GetCaption and TranslateElement.
        /// </summary>
        private readonly Dictionary<string, string> _captionLanguageDictionary = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _descriptionLanguageDictionary = new Dictionary<string, string>();
        private string _keyString;
        private string _name;
        private string guidVal;
        private string _caption;
        private string _description;

        #region GeneralModulVars

        // Internal Modul vars
        public bool isNew { get; private set; }
        

        /// <summary>
        /// Combined with isNew in IsDirty; set by the Name, Caption and Description setters on a
        /// real change, and by Loading and SetDirty.
        /// </summary>
        private bool isDirty { get; set; }

        public bool AllowCustomValues { get; set; }
        public bool AllowCustomDropDownValues { get; set; }

        // Important: when clonnig, or creating a copy of an BaseObject, DO NOT forget to update field bellow.
        public string groupGuIdCode { get; set; }

        #endregion

        #region CriticalVersionControllVars
        

        /// <summary>
        ///     This variable says from what version (SVN Repository revision version or revisionNumber) is this Bject or
        ///     Parameter obsolete and no longer in use.
        /// </summary>
        public string ObsoleteFromVersion { get; private set; }

        /// <summary>
        /// Obsolescence is stored only as version text: setting true stamps
        /// IntLayer.LocalSvnRevision, setting false clears it, and the getter reports whether any
        /// non-empty version is present.
        /// </summary>
        public bool IsObsolete
        {
            get
            {
                if  (!string.IsNullOrEmpty(ObsoleteFromVersion)) 
                    return true;
                return false;
            }
            set
            {
                if (value == true) ObsoleteFromVersion = IntLayer.LocalSvnRevision;
                else
                {
                    ObsoleteFromVersion = null;
                }
            }
        }

        #endregion

        #region KeyStringVariables

        public string KeyString
        {
            get { return _keyString; }
            set
            {
                // Write-once: once a non-blank value is held, later assignments are ignored.
                // Example: setting "PUMP_A" then "PUMP_B" leaves "PUMP_A". A null, empty or
                // whitespace-only value can still be replaced.
                if (!string.IsNullOrEmpty(_keyString) && !string.IsNullOrWhiteSpace(_keyString)) return;
                _keyString = value;
            }
        }

        public bool IsKeyStringValid()
        {
            if (string.IsNullOrEmpty(_keyString) || string.IsNullOrWhiteSpace(_keyString))
                return false;

            return true;
        }

        /// <summary>
        /// Falls back to Name while KeyString is blank, so callers get some identifier text either
        /// way.
        /// </summary>
        public string KeyStringName
        {
            get
            {
                if (IsKeyStringValid()) return KeyString;
                return Name;
            }
            
        }

        #endregion

        #region BaseProperties

        public int Id { get; private set; }

        public string Name
        {
            get { return _name; }
            set
            {
                // string.Compare returns 0 for two nulls, so assigning null to a null name does
                // not mark the entity dirty; any real change does.
                if (string.Compare(_name, value) != 0)
                {
                    _name = value;
                    isDirty = true;
                }
            }
        }

        #endregion

        #region TreeViewName

        public string TreeViewNamePrefix { get; set; }
        public string TreeViewNamePostfix { get; set; }

        public string TreeViewName
        {
            get
            {
                // Generated lazily once and cached, so the tree node key stays stable across calls
                // until ClearTreeViewName drops it; prefix and postfix are applied on every read
                // and are not cached.
                if (string.IsNullOrEmpty(guidVal))
                    guidVal = Guid.NewGuid() + "-" + Guid.NewGuid();

                var retVal = guidVal;
                if (!string.IsNullOrEmpty(TreeViewNamePrefix)) retVal = TreeViewNamePrefix + retVal;
                if (!string.IsNullOrEmpty(TreeViewNamePostfix)) retVal = retVal + TreeViewNamePostfix;

                return retVal;
            }
        }

        protected void ClearTreeViewName()
        {
            guidVal = null;
        }

        #endregion

        #region CaptionProperties

        /// <summary>
        /// Own caption when one is set, otherwise Name; every caption lookup ends at this fallback.
        /// </summary>
        public string CaptionBase
        {
            get
            {
                if (!string.IsNullOrEmpty(_caption)) return _caption;
                return Name;
            }
        }

        public string Caption
        {
            get
            {
                // Check for reserved words. If present and translated, return translation...
                if (IntLayer.LockedLanguage != null && !IntLayer.LockedLanguage.IsBaseLanguage &&
                    IsReservedWordPrivate(Name))
                {
                    // Reached only after IsReservedWordPrivate found the name, so GetByName
                    // returns an entry here; an empty translation falls back to CaptionBase.
                    var captionTranslataed = IntLayer.ReservedWordsInTranslation
                        .GetByName(Name, true)
                        .GetCaptionTranslation(IntLayer.LockedLanguage);
                    if (!string.IsNullOrEmpty(captionTranslataed))
                        return captionTranslataed;
                    return CaptionBase;
                }

                // The entity's own translation is used only when a locked language is set, is not
                // the base language, is translatable and has an entry; otherwise CaptionBase is
                // returned.
                var setCaption = (IntLayer.LockedLanguage != null &&
                                  !IntLayer.LockedLanguage.IsBaseLanguage &&
                                  IntLayer.LockedLanguage.IsTranslatable &&
                                  _captionLanguageDictionary.ContainsKey(IntLayer.LockedLanguage.LanguageCode))
                    ? _captionLanguageDictionary[IntLayer.LockedLanguage.LanguageCode]
                    : CaptionBase;
                return setCaption;
            }
            set
            {
                // Stores the base caption only; translations go in through SetTranslatedCaption.
                if (string.Compare(_caption, value) != 0)
                {
                    _caption = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// Resolves the language through LanguageSelectorHelper, so null means the locked language
        /// or the language with id 0. Unlike the Caption getter it does not check IsTranslatable.
        /// With nullableWhenMissing true a missing translation gives null instead of CaptionBase,
        /// which is how TranslateElement recognises untranslated entries; the base language always
        /// gives CaptionBase.
        /// </summary>
        public string GetCaption(Language languageIn, bool nullableWhenMissing = false)
        {
            var lang = LanguageSelectorHelper.SelectLanguage(languageIn);

            // Check for reserved words. If present and translated, return translation...
            if (IsReservedWordPrivate(Name))
            {
                var captionTranslataed = IntLayer.ReservedWordsInTranslation
                    .GetByName(Name, true)
                    .GetCaptionTranslation(lang);
                if (!string.IsNullOrEmpty(captionTranslataed))
                    return captionTranslataed;
                return ((lang.IsBaseLanguage || !nullableWhenMissing) ? CaptionBase : null);
            }

            // Example: with code "de" absent from the dictionary the result is null when
            // nullableWhenMissing is true and CaptionBase when false; with "de" present it is the
            // stored text.
            return lang.IsBaseLanguage ? CaptionBase : !_captionLanguageDictionary.ContainsKey(lang.LanguageCode) ? (nullableWhenMissing ? null : CaptionBase) : _captionLanguageDictionary[lang.LanguageCode];
        }

        /// <summary>
        /// Language translation object.
        /// -1 if this is the base language or not translated
        /// </summary>
        public int LanguageTranslationId { get; private set; } = -1;

        /// <summary>
        /// A word counts as reserved when IntLayer.ReservedWordsInTranslation has an entry under
        /// that name.
        /// </summary>
        private static bool IsReservedWordPrivate(string wordIn)
        {
            return (IntLayer.ReservedWordsInTranslation.GetByName(wordIn, true) != null);
        }

        public static bool IsReservedWord(string word)
        {
            return IsReservedWordPrivate(word);
        }
        #endregion

        #region DescriptionProperties

        /// <summary>
        /// Raw stored description; unlike CaptionBase it has no fallback to Name.
        /// </summary>
        public string DescriptionBase => _description;

        public string Description
        {
            get
            {
                // Same conditions as the Caption getter's dictionary path, but with no
                // reserved-word check, and the fallback is _description, which may be null.
                var desc = (IntLayer.LockedLanguage != null &&
                            !IntLayer.LockedLanguage.IsBaseLanguage &&
                            IntLayer.LockedLanguage.IsTranslatable &&
                            _descriptionLanguageDictionary.ContainsKey(IntLayer.LockedLanguage.LanguageCode))
                    ? _descriptionLanguageDictionary[IntLayer.LockedLanguage.LanguageCode]
                    : _description;
                return desc;
            }
            set
            {
                if (string.Compare(_description, value) != 0)
                {
                    _description = value;
                    isDirty = true;
                }
            }
        }

        /// <param name="language"></param>
        /// <param name="nullableWhenMissing">Defualt setting=false. When True, method returns null when no desired language is available. Otherwise return base language at default.</param>
        public string GetDescription(Language language, bool nullableWhenMissing = false)
        {
            // Takes the language as given, without LanguageSelectorHelper, and does not look at
            // IsTranslatable.
            if (language.IsBaseLanguage)
            {
                return _description;
            }

            if (!_descriptionLanguageDictionary.ContainsKey(language.LanguageCode))
            {
                return nullableWhenMissing ? null : _description;
            }

            return _descriptionLanguageDictionary[language.LanguageCode];
        }

        #endregion

        #region InRegionValues

        public SimpleRegions InRegions { get; set; } = new SimpleRegions();

        #endregion 

        #region Constructors

        public BaseCoreEntity()
        {
        }

        /// <summary>
        /// Creates the entity from its DB identifier and name.
        /// </summary>
        /// <param name="id">Unique DB identifier.</param>
        /// <param name="name">Name string</param>
        public BaseCoreEntity(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        ///  Constructor for creating a base core entity from Xml element. 
        /// </summary>
        /// <param name="xElement">Base core entity serialized into XML</param>
        /// <exception cref="Exception">If the XML string is missing ID or Name tags, exception is thrown!</exception>
        public BaseCoreEntity(XElement xElement)
        {
            // Id and Name may each come from an attribute or a child element; either form is
            // enough, and the attribute wins when both exist. Missing both forms throws before
            // anything is assigned, and Convert.ToInt32 throws on a non-numeric Id.
            if (xElement.Attribute("Id").IsObjNullOrEmpty() && xElement.Element("Id").IsObjNullOrEmpty())
                throw new Exception(string.Format("Id-Name XML error -> parsing type:{0}", GetType()));

            if (xElement.Attribute("Name").IsObjNullOrEmpty() && xElement.Element("Name").IsObjNullOrEmpty())
                throw new Exception(string.Format("Name-Name XML error -> parsing type:{0}", GetType()));

            if (!xElement.Attribute("Id").IsObjNullOrEmpty())
            {
                Id = Convert.ToInt32(xElement.Attribute("Id").Value);
            }
            else if (!xElement.Element("Id").IsObjNullOrEmpty())
            {
                Id = Convert.ToInt32(xElement.Element("Id").Value);
            }

            if (!xElement.Attribute("Name").IsObjNullOrEmpty())
            {
                // Goes through the Name setter, so a freshly built entity is marked dirty until
                // Loading is called.
                Name = xElement.Attribute("Name").Value;
            }
            else if (!xElement.Element("Name").IsObjNullOrEmpty())
            {
                Name = xElement.Element("Name").Value;
            }

            if (!xElement.Attribute("KeyString").IsObjNullOrEmpty())
            {
                KeyString = xElement.Attribute("KeyString").Value;
                // The early return only skips the element form once the attribute supplied a
                // KeyString; it is the last step of the constructor.
                return;
            }

            if (!xElement.Element("KeyString").IsObjNullOrEmpty())
            {
                KeyString = xElement.Element("KeyString").Value;
            }
        }

        /// <summary>
        ///  Constructor for creating a base core entity from Data Table Row (via SQL query). 
        /// </summary>
        /// <param name="row">DataRow including Id and Name, at least!</param>
        /// <exception cref="Exception">If the Data Tow string is missing ID or Name tags, exception is thrown!</exception>
        public BaseCoreEntity(DataRow row)
        {
            // Id and Name columns are required; KeyString is optional.
            if (!row.Table.Columns.Contains("Id"))
                throw new Exception(string.Format("Id-Name DataRow error -> parsing type:{0}", GetType()));

            if (!row.Table.Columns.Contains("Name"))
                throw new Exception(string.Format("Name-Name DataRow error -> parsing type:{0}", GetType()));

            Id = Convert.ToInt32(row["Id"]);
            Name = row["Name"].ToString();

            if (row.Table.Columns.Contains("KeyString"))
            {
                // A DBNull value becomes an empty string here, which KeyString treats as blank, so
                // a later assignment can still set it.
                KeyString = row["KeyString"].ToString();
            }
        }

        #endregion

        #region BasicIntFunctions

        /// <summary>
        /// This method is marked as INTERNAL in order to be accessible from whole assembly only!
        /// </summary>
        /// <param name="versionFrom"></param>
        internal void SetObsolete(string versionFrom)
        {
            ObsoleteFromVersion = versionFrom;
        }

        /// <summary>
        /// This method is marked as INTERNAL in order to be accessible from whole assembly only!
        /// </summary>
        internal string GetObsoleteVersion()
        {
            return ObsoleteFromVersion;
        }

        /// <summary>
        /// Loading(true), the default, clears both isNew and isDirty to mark the entity as loaded
        /// and unchanged; Loading(false) sets both to mark it new and changed.
        /// </summary>
        public void Loading(bool loading = true)
        {
            isNew = !loading;
            isDirty = !loading;
        }

        public bool IsDirty()
        {
            // Stays true while the entity is new, even if nothing has changed since.
            return (isDirty || isNew);
        }

        public void SetDirty(bool dirty)
        {
            isDirty = dirty;
        }

        /// <summary>
        /// This is NOT! a public method!!!
        /// </summary>
        /// <param name="id"></param>
        internal void ResetId(int id)
        {
            Id = id;
        }

        internal void SetNew(bool isNew)
        {
            this.isNew = isNew;
        }

        #endregion

        #region Language Translations

        public void SetTranslatedCaption(Language language, string value)
        {
            // Returns early only when the language is not translatable and also has a negative Id;
            // a non-translatable language with Id 0 or more is still stored. Null or empty values
            // are ignored, so this cannot remove a translation.
            if (!language.IsTranslatable && language.Id < 0) return;
            if (string.IsNullOrEmpty(value)) return;

            if (!_captionLanguageDictionary.ContainsKey(language.LanguageCode))
            {
                _captionLanguageDictionary.Add(language.LanguageCode, value);
            }
            else
            {
                // Add-or-replace: a second call for the same language code overwrites the first.
                _captionLanguageDictionary[language.LanguageCode] = value;
            }
        }

        public void SetTranslatedDescription(Language language, string value)
        {
            if (!language.IsTranslatable && language.Id < 0) return;
            if (string.IsNullOrEmpty(value)) return;

            if (!_descriptionLanguageDictionary.ContainsKey(language.LanguageCode))
            {
                _descriptionLanguageDictionary.Add(language.LanguageCode, value);
            }
            else
            {
                _descriptionLanguageDictionary[language.LanguageCode] = value;
            }
        }

        /// <summary>
        ///     This is NOT! for external use!!! Protected by Internal Layer!
        ///     Exposes caption language dictionary.
        /// </summary>
        protected internal Dictionary<string, string> GetCaptionTranslationDictionary()
        {
            // Returns the live dictionary, so changes the caller makes change this entity's
            // translations.
            return _captionLanguageDictionary;
        }

        /// <summary>
        ///     This is NOT! for external use!!! Protected by Internal Layer!
        ///     Exposes description language dictionary.
        /// </summary>
        protected internal Dictionary<string, string> GetDescriptionTranslationDictionary()
        {
            return _descriptionLanguageDictionary;
        }

        /// <summary>
        ///     This is NOT! for external use!!! Protected by Internal Layer!
        ///     Populates caption language dictionary.
        /// </summary>
        protected internal void SetCaptionTranslationDictionary(string key, string val)
        {
            // Dictionary.Add throws ArgumentException when the key is already present, whereas
            // SetTranslatedCaption overwrites.
            _captionLanguageDictionary.Add(key, val);
        }

        /// <summary>
        ///     This is NOT! for external use!!! Protected by Internal Layer!
        ///     Populates description language dictionary.
        /// </summary>
        protected internal void SetDescriptionTranslationDictionary(string key, string val)
        {
            _descriptionLanguageDictionary.Add(key, val);
        }

        /// <summary>
        /// Builds this entity's node for one language: an element with an Id attribute plus Caption
        /// and/or Description children holding only text that exists for that language. The
        /// reserved-word checks use the Caption and Description getters, which follow the locked
        /// language rather than the language argument.
        /// </summary>
        internal virtual XElement TranslateElement(Language language, string elementName)
        {
            var lang = GetCaption(language, true);
            var desc = GetDescription(language, true);

            // Null is returned only when both hold: caption empty or reserved, and description
            // empty or reserved. Example: caption present but description missing gives an element
            // with only a Caption child.
            if (string.IsNullOrEmpty(lang) || IsReservedWord(Caption))
            {
                if (string.IsNullOrEmpty(desc) || IsReservedWord(Description))
                    return null;
            }

            var deviceParTxt = new XElement(elementName);
            deviceParTxt.Add(new XAttribute("Id", Id));
            if (!string.IsNullOrEmpty(lang))
            {
                deviceParTxt.Add(new XElement("Caption", lang));
            }
            if (!string.IsNullOrEmpty(desc))
            {
                deviceParTxt.Add(new XElement("Description", desc));
            }

            return deviceParTxt;
        }

        /// <summary>
        /// Reads the node that TranslateElement writes; the Id attribute must match this entity or
        /// it throws before setting anything. Both children pass through SetTranslated*, so empty
        /// values are skipped.
        /// </summary>
        internal virtual void LoadTranslatedElement(Language language, XElement xElement)
        {
            if (Convert.ToInt32(xElement.Attribute("Id").Value) != Id)
                throw new Exception("Id Missmatch while loading RawDataSetsBaseObject Language node!");

            if (!xElement.Element("Caption").IsObjNullOrEmpty())
            {
                SetTranslatedCaption(language, xElement.Element("Caption").Value);
            }

            if (!xElement.Element("Description").IsObjNullOrEmpty())
            {
                SetTranslatedDescription(language, xElement.Element("Description").Value);
            }
        }

        #endregion



        /// <summary>
        /// Goes through the Name setter, so a changed name marks the entity dirty.
        /// </summary>
        protected void SetIdAndName(int id, string name)
        {
            Id = id;
            Name = name;
        }

        internal void SetLanguageTranslationId(int langTransId)
        {
            LanguageTranslationId = langTransId;
        }
    }
}
