using InterLayer.Core;
using InterLayer.LanguageSupport;
using System;
using System.Drawing;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using InterLayer.Common.Errors;
using static SmartHelpers.Randomizer;

namespace InterLayer.BaseClasses.GenericGroups
{
    #region GenericGroup

    /// <summary>
    /// Generic Named group class.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class GenericNamedGroup<T> : List<T>
    {
        #region Consstructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gui"></param>
        public GenericNamedGroup(string gui)
        {
            // The identifier is fixed at construction; GroupGuId has a private setter, so only the
            // constructors set it.
            GroupGuId = gui;
        }

        /// <summary>
        /// Constructor from other instance
        /// </summary>
        /// <param name="genericGroup"></param>
        /// <param name="copyMembers"></param>
        public GenericNamedGroup(GenericNamedGroup<T> genericGroup,bool copyMembers=false)
        {
            // The copy keeps the same GroupGuId, so adding both the source and the copy to one
            // GenericNamedGroups is refused as a duplicate.
            GroupGuId = genericGroup.GroupGuId;
            GroupName = genericGroup.GroupName;
            GroupDescription = genericGroup.GroupDescription;
            // Copies the base-language caption field directly, because going through GroupCaption
            // would return a translation or the name fallback instead. The per-language
            // dictionaries are not copied, so the copy has no translations.
            _groupCaption = genericGroup._groupCaption;
            // Members are shared references rather than clones, and they are copied only when
            // copyMembers is true.
            if (copyMembers)
            { AddRange(genericGroup); }
        }

        #endregion

        #region PrivateFields

        /// <summary>The caption language dictionary</summary>
        private readonly Dictionary<string, string> _captionLanguageDictionary = new Dictionary<string, string>();

        /// <summary>The group caption</summary>
        private String _groupCaption;

        /// <summary>The group description</summary>
        private String _groupDescription;

        /// <summary>The description language dictionary</summary>
        private readonly Dictionary<string, string> _descriptionLanguageDictionary = new Dictionary<string, string>();

        #endregion

        #region Public Properties

        /// <summary>Gets the group gu identifier.</summary>
        /// <value>The group gu identifier.</value>
        public String GroupGuId { get; private set; }

        /// <summary>Gets or sets the name of the group.</summary>
        /// <value>The name of the group.</value>
        public String GroupName { get; set; }

        /// <summary>Gets or sets the group caption.</summary>
        /// <value>The group caption.</value>
        public String GroupCaption
        {
            // Returns the base caption when no language is locked, the locked language is the base
            // language or not translatable, or it has no caption entry. An empty base caption then
            // falls back to GroupName.
            get
            {

                //If not proper language
                if (IntLayer.LockedLanguage == null ||
                    IntLayer.LockedLanguage.IsBaseLanguage ||
                   !IntLayer.LockedLanguage.IsTranslatable || !_captionLanguageDictionary.ContainsKey(IntLayer.LockedLanguage.LanguageCode))
                {
                    if (!string.IsNullOrEmpty(_groupCaption)) { return _groupCaption; }
                    else { return GroupName; };
                }

                // The guard above ensures that this key exists.
                return _captionLanguageDictionary[IntLayer.LockedLanguage.LanguageCode];



            }
            // The setter writes to the same place the getter reads from, the base caption field or
            // the locked language's entry, so a value set under one language is not seen under
            // another.
            set
            {
                if (IntLayer.LockedLanguage == null ||
                    IntLayer.LockedLanguage.IsBaseLanguage ||
                    !IntLayer.LockedLanguage.IsTranslatable)
                {
                    _groupCaption = value;
                } else
                {
                    _captionLanguageDictionary[IntLayer.LockedLanguage.LanguageCode] = value;
                }

            }
        }

        /// <summary>
        /// Gets the group caption.
        /// </summary>
        /// <param name="languageIn"></param>
        /// <returns></returns>
        public String GetGroupCaption(Language languageIn)
        {

            // The selected language may differ from languageIn, and its rules decide which store
            // is read.
            Language langOut = LanguageSelectorHelper.SelectLanguage(languageIn);
            //If not proper language
            if (!langOut.IsTranslatable)
            {
                if (string.IsNullOrEmpty(_groupCaption)) { return GroupName; }
                return _groupCaption;
            }
            // Unlike the GroupCaption getter, a translatable language with no entry gives an empty
            // string rather than the base caption.
            if (_captionLanguageDictionary.ContainsKey(langOut.LanguageCode))
            {
                return _captionLanguageDictionary[langOut.LanguageCode];
            }
            return string.Empty;
        }

        /// <summary>Gets or sets the group description.</summary>
        /// <value>The group description.</value>
        public string GroupDescription
        {
            get
            {
                // The guard tests the description dictionary, so a language without a description
                // entry returns the base description.
                if (IntLayer.LockedLanguage == null ||
                    IntLayer.LockedLanguage.IsBaseLanguage ||
                   !IntLayer.LockedLanguage.IsTranslatable ||
                   !_descriptionLanguageDictionary.ContainsKey(IntLayer.LockedLanguage.LanguageCode))
                {
                    return _groupDescription;
                }

                if (_descriptionLanguageDictionary.ContainsKey(IntLayer.LockedLanguage.LanguageCode))
                {
                    return _descriptionLanguageDictionary[IntLayer.LockedLanguage.LanguageCode];
                }

                // The locked language has no description entry, so the base description is used.
                return _groupDescription;
            }
            set
            {

                if (IntLayer.LockedLanguage == null ||
                    IntLayer.LockedLanguage.IsBaseLanguage ||
                    !IntLayer.LockedLanguage.IsTranslatable)
                {
                    _groupDescription = value;
                }
                else
                {
                    _descriptionLanguageDictionary[IntLayer.LockedLanguage.LanguageCode] = value;
                }


            }
        }

        /// <summary>
        /// Gets the group description.
        /// </summary>
        /// <param name="languageIn"></param>
        /// <returns></returns>
        public string GetGroupDescription(Language languageIn)
        {
            Language langOut = LanguageSelectorHelper.SelectLanguage(languageIn);

            //If not proper language
            if (!langOut.IsTranslatable)
            {
                return _groupDescription;
            }

            // A missing translation gives an empty string, not the base description.
            if (!_descriptionLanguageDictionary.ContainsKey(langOut.LanguageCode)) { return string.Empty; }

            return _descriptionLanguageDictionary[langOut.LanguageCode];
        }

        #endregion

        #region Serialization

        /// <summary>Converts to xml.</summary>
        /// <param name="possitionIndex">Index of the possition.</param>
        /// <returns></returns>
        internal XElement ToXML(int possitionIndex)
        {
            // Only base-language text is written here, read from the base fields (an empty caption
            // as GroupName, as the getter gives it), so the written values do not depend on
            // IntLayer.LockedLanguage. The translation dictionaries are not written.
            XElement groupElement = new XElement("GenericGroup");
            groupElement.Add(new XAttribute("pIndex", possitionIndex));
            groupElement.Add(new XElement("GroupGuId", GroupGuId));
            groupElement.Add(new XElement("GroupName", GroupName));
            groupElement.Add(new XElement("GroupCaption", string.IsNullOrEmpty(_groupCaption) ? GroupName : _groupCaption));
            groupElement.Add(new XElement("GroupDescription", _groupDescription));
            return groupElement;
        }

        /// <summary>Froms the XML.</summary>
        /// <param name="xElement">The x element.</param>
        /// <returns></returns>
        internal static GenericNamedGroup<T> FromXML(XElement xElement)
        {
            // A missing GroupGuId gets a random 32-character identifier, so a group reloaded from
            // the same XML can get a different identifier each time.
            string gui = string.Empty;
            if (xElement.Element("GroupGuId") != null) { gui = xElement.Element("GroupGuId").Value; }
            else { gui = StringRandomizer.RandomStringUpperLower(32, true); }

            // GroupName is required; a missing element throws a NullReferenceException.
            GenericNamedGroup<T> genericGroup = new GenericNamedGroup<T>(gui)
            {
                GroupName = xElement.Element("GroupName").Value
            };

            if (xElement.Element("GroupCaption") != null)
            {
                // Assignment goes through the language-aware setter, so under a translatable
                // locked language the value lands in that language's dictionary instead of the
                // base field.
                genericGroup.GroupCaption = xElement.Element("GroupCaption").Value;
            }
            else
            {
                genericGroup.GroupCaption = genericGroup.GroupName;
            }
            if (xElement.Element("GroupDescription") != null)
            {
                genericGroup.GroupDescription = xElement.Element("GroupDescription").Value;
            }
            else
            {
                // A missing description defaults to the group name, not to empty.
                genericGroup.GroupDescription = genericGroup.GroupName;
            }

            return genericGroup;

        }

        /// <summary>Froms the sq lite.</summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        internal static GenericNamedGroup<T> FromSqLite(DataRow row)
        {
            string gui = string.Empty;

            // A column that exists with a null value gives an empty identifier, not a random one,
            // because DBNull.ToString() is empty.
            if (row.Table.Columns.Contains("GroupGuId")) { gui = row["GroupGuId"].ToString(); }
            else { gui = StringRandomizer.RandomStringUpperLower(32, true); }

            GenericNamedGroup<T> genericGroup = new GenericNamedGroup<T>(gui)
            {
                GroupName = row["Name"].ToString()
            };

            // Both a missing column and an empty value fall back to the group name.
            if (row.Table.Columns.Contains("Caption") && !String.IsNullOrEmpty(row["Caption"].ToString()))
            {
                genericGroup.GroupCaption = row["Caption"].ToString();
            }
            else
            {
                genericGroup.GroupCaption = genericGroup.GroupName;
            }

            if (row.Table.Columns.Contains("Description") && !String.IsNullOrEmpty(row["Description"].ToString()))
            {
                genericGroup.GroupDescription = row["Description"].ToString();
            }
            else
            {
                genericGroup.GroupDescription = genericGroup.GroupName;
            }
            return genericGroup;

        }

        #endregion

        #region Public methods

        /// <summary>Converts to treeviewstructure.</summary>
        /// <param name="arg">The argument.</param>
        /// <returns></returns>
        public CTreeNode ToTreeViewStructure(string arg)
        {
            // The node key combines arg and GroupGuId, so it stays unique even when group names
            // repeat. The constructor text is replaced by Text = ToDisplayText().
            String fullName = "GeneralGroup." + arg + "." + GroupGuId;
            CTreeNode groupNode = new CTreeNode("GeneralGroup.DataBaseParametersGroups." + GroupName)
            {
                Name = fullName,
                ForeColor = Color.SlateGray,
                Tag = this,
                Text = ToDisplayText()
            };
            return groupNode;
        }

        /// <summary>Converts to displaytext.</summary>
        /// <returns></returns>
        public string ToDisplayText()
        {
            string returnText = "Grp: ";

            // The caption is shown in brackets only when a locked language with a non-negative Id
            // exists, for example "Grp: Pumps [Pompy]".
            if (IntLayer.LockedLanguage != null && IntLayer.LockedLanguage.Id > -1)
            {
                returnText += GroupName + " [" + GroupCaption + "]";
            }
            else
            {
                returnText += GroupName;
            }

            return returnText;

        }

        /// <summary>Creates the new empty generic named group.</summary>
        /// <param name="gui">The gu.</param>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        public static GenericNamedGroup<T> CreateNewEmptyGenericNamedGroup(string gui, GenericNamedGroup<T> group)
        {
            // The name adds the current second (0 to 59) before the source name, for example
            // "NewGroup42Pumps". Two calls within the same second give the same name.
            GenericNamedGroup<T> genericGroup = new GenericNamedGroup<T>(gui)
            {
                GroupName = "NewGroup" + DateTime.Now.Second + group.GroupName,
                GroupCaption = group.GroupCaption,
                GroupDescription = group.GroupDescription,
            };
            return genericGroup;

        }

        /// <summary>Tos the string.</summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("Group Name: {0}", GroupName);
        }

        #endregion

        /// <summary>Sets the translated caption.</summary>
        /// <param name="language">The language.</param>
        /// <param name="value">The value.</param>
        public void SetTranslatedCaption(Language language, string value)
        {
            //Not translatable
            if (!language.IsTranslatable && language.Id < 0)
            { return; }

            //Language not present so create
            if (!_captionLanguageDictionary.ContainsKey(language.LanguageCode))
            {
                _captionLanguageDictionary.Add(language.LanguageCode, value);
            }
            else
            {
                _captionLanguageDictionary[language.LanguageCode] = value;

            }
        }

        /// <summary>Sets the translated description.</summary>
        /// <param name="language">The language.</param>
        /// <param name="value">The value.</param>
        public void SetTranslatedDescription(Language language, string value)
        {
            //Not translatable
            if (!language.IsTranslatable && language.Id < 0)
            { return; }

            //Language not present so create
            if (!_descriptionLanguageDictionary.ContainsKey(language.LanguageCode))
            {
                _descriptionLanguageDictionary.Add(language.LanguageCode, value);
            }
            else
            {
                _descriptionLanguageDictionary[language.LanguageCode] = value;

            }
        }
    }

    #endregion

}
