/*
 * Represents one structure object: a database StructureObject as its base, a wrapper for each of
 * that object's parameters, and the measurements, inspections, autotests, children and parent
 * linked to it. It is built either from an instrument and a GuId, then given its base object
 * through SetBaseObjectId, or from an XML element, which loads the base object at once. The name
 * is the last value of the base object's naming parameter; a name set before the base object is
 * known is kept and pushed into that parameter once SetBaseObjectId runs. ToXml and GetObjectData
 * write the object out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.PadfXml;
using System.Xml.Linq;
using InterLayer.DBParameters.DataSets.StructureParameters;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using InterLayer.BaseClasses;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using static InterLayer.InterLayer;
using InterLayer.DBParameters.DataSets.StructureObjects;
using IxvoTro.BaseStructures;
using System.Runtime.Serialization;
using System.Reflection;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    [Serializable]
    public class TrStructureObject : BaseParameterStructureObject<StructureObject>, ISerializable
    {
        [Serializable]
        public class TextDataRepresentation
        {   
            #region Members
            public string OriginalStringLine
            {
                get;
                set;
            }

            public string OriginalStringChunk
            {
                get;
                set;
            }
            #endregion
        }
        
        [Serializable]
        public class GuIdHolder
        {
            #region Members
            /// <summary>
            /// Set only by the constructor or a derived class; the XML constructor sets
            /// OriginalGuId equal to it.
            /// </summary>
            public string GuId
            {
                get;
                protected set;
            }

            public string OriginalGuId
            {
                get;
                set;
            }

            public string PossitionGuId
            {
                get;
                set;
            }

            public int InternalId
            {
                get;
                set;
            }
            #endregion

            #region Constructor
            public GuIdHolder(string guid)
            {
                GuId = guid;
            }
            #endregion
        }

        #region Members
        public List<TrInspectionStructureObject> InspectionObjects { get; } = new List<TrInspectionStructureObject>();
        public List<TrMeasurementStructureObject> MeasurementObjects { get;  } = new List<TrMeasurementStructureObject>();
        public List<string> ErrorLines { get; } = new List<string>();

        public int TemporaryInternalId { get; set; }
        public int Possition { get; set; }

        /// <summary>
        /// Keeps the last name given to the setter, even when no naming parameter exists yet, so
        /// SetBaseObjectId can apply it later.
        /// </summary>
        private string _internalName;
        public TrStructureObject.GuIdHolder GuIds { get; private set; }

        public string Name
        {
            get
            {
                if (BaseObject?.ObjectNamingParameter == null)
                    return string.Empty;
                // SingleOrDefault throws if two wrappers share the naming parameter's Id; with
                // none, the name is empty. The newest value wins: a wrapper holding values "A"
                // then "B" gives "B".
                TrParameterStructureObject dbObject = this.ParameterStructureObjects.SingleOrDefault(x => x.BaseObject.Id == this.BaseObject.ObjectNamingParameter.Id);
                if(dbObject != null && dbObject.DataValues.Any())
                    return dbObject.DataValues.Last().Value;
                return string.Empty;
            } 
            set
            {
                if (BaseObject?.ObjectNamingParameter != null)
                {
                    TrParameterStructureObject dbObject = this.ParameterStructureObjects.SingleOrDefault(x => x.BaseObject.Id == this.BaseObject.ObjectNamingParameter.Id);
                    string newValue = value ?? string.Empty;
                    // When no wrapper matches, the value is dropped here and only kept in
                    // _internalName; a null name is stored as an empty string.
                    dbObject?.AddValue(new TrDataValue(newValue, false));
                }
                this._internalName = value;
            }
        }
        
        
        public TextDataRepresentation TxtDataRepresentation { get; set; }
        public string Comment { get; set; }

        public int IndexOfLevel { get; private set; }
        public int Level { get; private set; }

        public List<LevelIndexAndType> IndexLevelsAndTypes { get; set; }
        public List<LevelIndexAndType> UploadIndexLevelsAndTypes { get; set; }

        public TrParameterStructureObjects ParameterStructureObjects { get; private set; }
        public List<AutoTestStructureObjects> Autotests { get; private set; }

        public TrStructureObject Parrent { get; set; }
        public List<TrStructureObject> ChildList { get; set; }


        public StructureInstrument StructureInstrument { get; private set; }
        #endregion
        #region Constructor
        /// <summary>
        /// StructureInstrument set here is what GetNumberingIndex checks; BaseObject stays unset
        /// until SetBaseObjectId is called.
        /// </summary>
        public TrStructureObject(StructureInstrument instrument, string guid):base()
        {
            this.GuIds = new GuIdHolder(guid);
            this.StructureInstrument = instrument;
            Init();
        }

        public TrStructureObject(XElement xElement)
        {
            // Init must run first, since SetBaseObjectId adds to ParameterStructureObjects. A
            // missing Id attribute or OID element throws a NullReferenceException, and a
            // non-numeric OID throws from Convert.ToInt32. Naming is skipped and no instrument is
            // set.
            Init();
            string id = xElement.Attribute(PadfXmlElemts.GENERAL_ID).Value;
            this.GuIds = new GuIdHolder(id) { OriginalGuId = id };
            string objid = xElement.Element(PadfXmlElemts.BASE_OBJ_ID).Value;
            this.SetBaseObjectId(Convert.ToInt32(objid), true);
        }

        /// <summary>
        /// Creates the collections and holders; both constructors call it.
        /// </summary>
        private void Init()
        {
            this.TxtDataRepresentation = new TextDataRepresentation();
            this.ChildList = new List<TrStructureObject>();
            this.ParameterStructureObjects = new TrParameterStructureObjects();
            this.IndexLevelsAndTypes = new List<LevelIndexAndType>();
            this.UploadIndexLevelsAndTypes = new List<LevelIndexAndType>();
            this.Autotests = new List<AutoTestStructureObjects>();
        }
        #endregion
        #region Methods
        public void SetBaseObjectId(int baseObjectId, bool skipNaming = false)
        {
            // A base object can be set only once; a second call throws.
            if (BaseObject != null)
            {
                throw new Exception("StructureObject - Structure object allready null!");
            }

            StructureObject stObject = IntLayer.StructureObjects.GetById(baseObjectId);
            if (stObject == null)
            {
                throw new Exception("DataDisplay Exception: DbBaseObjectsNotFound");
            }

            // A wrapper is built for each parameter of the base object, and a null parameter makes
            // the wrapper constructor throw. BaseObject is assigned only after all wrappers exist,
            // so a failure here leaves it unset.
            foreach (DataBaseBaseObjectParameter objectParameter in stObject.Parameters)
            {
                ParameterStructureObjects.Add(new TrParameterStructureObject(objectParameter.Parameter));
            }

            BaseObject = stObject;
            if (!skipNaming)
            {
                // BaseId comes from the base class; when it is nonzero, a base object without a
                // naming parameter is rejected.
                if (BaseObject.ObjectNamingParameter == null && this.BaseId != 0)
                {
                    throw new Exception(string.Format("DataDisplay Exception: BaseObject with Id: {0} has no naming parameter set!", baseObjectId));
                }
                // Replays a name given before the base object was known, now that the naming
                // parameter's wrapper exists.
                if (!string.IsNullOrEmpty(this._internalName))
                {
                    this.Name = this._internalName;
                }
            }
        }

        public XElement ToXml()
        {
            // The same list instance is passed to every measurement and inspection ToXml call
            // below.
            List<StructureInstrument> iList = new List<StructureInstrument>();

            XElement resultElement = new XElement(PadfXmlElemts.BASE_ELEMENT);
            resultElement.Add(new XAttribute(PadfXmlElemts.GENERAL_ID, GuIds.GuId));
            resultElement.Add(new XElement(PadfXmlElemts.BASE_OBJ_ID, BaseObject.Id));
            resultElement.Add(new XElement(PadfXmlElemts.GENERAL_NAME, Name));
            // "-1" marks an object without a parent; a parent is referenced by its GuId.
            resultElement.Add(new XElement(PadfXmlElemts.BASE_PARENT_ID, Parrent == null ? "-1" : Parrent.GuIds.GuId));

            //PARAMETERS
            XElement parElements = new XElement(PadfXmlElemts.BASE_ELEMENT_PARAMETERS);
            resultElement.Add(parElements);
            foreach (TrParameterStructureObject parStructureObject in ParameterStructureObjects)
            {
                // Parameters whose IsSet is false are left out of the output.
                if(parStructureObject.IsSet)
                    parElements.Add(parStructureObject.ToXml());
            }

            XElement xmEls = new XElement(PadfXmlElemts.BASE_ELEMENT_MEASUREMENT_MEASUREMENTS);
            resultElement.Add(xmEls);

            // Measurements and inspections share the one measurements element, measurements first.
            foreach (TrMeasurementStructureObject msItem in MeasurementObjects)
            {
                XElement msItemXml = msItem.ToXml(iList);
                xmEls.Add(msItemXml);
            }
            foreach (TrInspectionStructureObject insItem in InspectionObjects)
            {
                XElement insItemXml = insItem.ToXml(iList);
                xmEls.Add(insItemXml);
            }

            // A null Comment yields an empty comment element, since XElement ignores null content.
            XElement commEl = new XElement(PadfXmlElemts.GENERAL_COMMENT, this.Comment);
            resultElement.Add(commEl);


            return resultElement;
        }

        public int CountChildItems()
        {
            return 0;
        }


        public string GetNumberingIndex()
        {
            // "D3" pads to three digits, so position 7 gives "007"; a position of 1000 or more
            // gets four or more digits.
            return GetNumberingIndex("D3");
        }

        /// <summary>
        /// On an old-generation Konductometer instrument whose child mask has bit 1 set, level-2
        /// positions 1 to 8 get no number and later positions count from 1, e.g. 9 becomes "001"
        /// and 12 becomes "004" with "D3". An object read from XML has no instrument and is
        /// numbered by its position.
        /// </summary>
        public string GetNumberingIndex(string strFormat)
        {
            // 1 << 1 is 2, so only the second-lowest bit of the child mask counts: a mask of 3 or
            // 6 qualifies, a mask of 4 does not.
            if (StructureInstrument != null
                && StructureInstrument.IsOldGenerationInstrument
                && StructureInstrument.InstrumentRegion.Id == (int)MasterRegion.Konductometer
                && (StructureInstrument.InstrumentRegion.ChildMaskValue & (1 << 1)) > 0)
            {
                if (Level != 2)
                {
                    // On such an instrument, levels other than 2 keep plain position numbering.
                    return Possition.ToString(strFormat);
                }

                if(Possition < 9)
                {
                    return string.Empty;
                }
                else
                {
                    return (Possition - 8).ToString(strFormat);
                }
            }

            return Possition.ToString(strFormat);
        }
        #endregion
        #region Serialization
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // GetProperties returns public properties, including those with private setters, so
            // Name, GuIds, ParameterStructureObjects, InspectionObjects and ErrorLines are
            // written. Parrent and ChildList are written too, so serializing one object carries
            // its linked objects along.
            var properties = new List<PropertyInfo>(this.GetType().GetProperties());

            foreach (PropertyInfo pi in properties)
            {
                // Skips properties typed like the base object's runtime type, the measurement list
                // or the autotest list. BaseObject must be set, since its type and Id are read
                // here.
                if (pi.PropertyType != BaseObject.GetType() && pi.PropertyType != MeasurementObjects.GetType() && pi.PropertyType != Autotests.GetType())
                {
                    object val = pi.GetValue(this, null);
                    info.AddValue(pi.Name, val);
                }
            }
            // The base object is kept only as its Id.
            info.AddValue("BaseObject.Id", BaseObject.Id);
        }
        #endregion

        /// <summary>
        /// IndexOfLevel and Level have private setters, so these methods are how outside code sets
        /// them; Level feeds GetNumberingIndex.
        /// </summary>
        public void SetIndexOfLevel(int indexOfLevel)
        {
            IndexOfLevel = indexOfLevel;
        }

        public void SetLevel(int level)
        {
            Level = level;
        }
        
    }
}
