/*
 * Plain data holders: a parsed name entry with its original id, type, source line and list of
 * level entries; the serializable level entry itself; and a pairing of a structure object with a
 * string.
 */
using System;
using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    public class StructureObjectName
    {
        public string Name
        {
            get;
            set;
        }
        public string OriginalId
        {
            get;
            set;
        }
        public int Type
        {
            get;
            set;
        }
        public string OriginalStringLine
        {
            get;
            set;
        }

        public List<LevelIndexAndType> IndexLevelsAndTypes
        {
            get;
            set;
        }

        public StructureObjectName()
        {
            // The level list starts empty so entries can be appended without a null check; the
            // other properties start null or zero.
            IndexLevelsAndTypes = new List<LevelIndexAndType>();
        }
    }

    [Serializable]
    public class LevelIndexAndType
    {
        public int Level
        {
            get;
            set;
        }

        public int LevelIndex
        {
            get;
            set;
        }

        public int LevelType
        {
            get;
            set;
        }
    }

    public class TrStructureObjectWithUploadString
    {
        public TrStructureObject StructureObject
        {
            get;
            set;
        }
        public string UploadString
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves both properties null; the second constructor stores the given object and string
        /// as they are, without checking either.
        /// </summary>
        public TrStructureObjectWithUploadString(){}

        public TrStructureObjectWithUploadString(TrStructureObject structureObject, string uploadString)
        {
            this.StructureObject = structureObject;
            this.UploadString = uploadString;
        }
    }
}
