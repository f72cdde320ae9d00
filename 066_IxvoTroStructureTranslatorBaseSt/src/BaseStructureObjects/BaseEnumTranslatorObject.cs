/*
 * Carries a type tag, an integer object id and a string-to-string dictionary, with no logic beyond
 * creating the dictionary.
 */
using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    public class BaseEnumTranslatorObject
    {
        #region Members
        public BaseEnumTranslatorObjectType EnumType
        {
            get;
            set;
        }

        public int ObjectId
        {
            get;
            set;
        }

        public Dictionary<string, string> EnumDictionary
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        public BaseEnumTranslatorObject()
        {
            // The dictionary starts empty so keys can be added at once; its setter is public, so a
            // caller can still replace it, including with null.
            this.EnumDictionary = new Dictionary<string, string>();
        }
        #endregion
    }
}
