/*
 * Wraps one database structure parameter for translation, resolving it through
 * IntLayer.StructureParameters from an id or taking a given parameter, and throws when it is
 * missing. Binary serialization writes every public property except those of type
 * StructureParameter, plus the parameter's Id under "BaseObject.Id". The serialization constructor
 * reads that Id back, fetches the parameter again and restores the other properties by name. ToXml
 * writes the parameter under the parameter element name, using the parameter's value data type.
 */
using System;
using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.PadfXml;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using System.Xml.Linq;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.BaseClasses;
using static InterLayer.InterLayer;
using System.Runtime.Serialization;
using System.Reflection;


namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    [Serializable]
    public class TrParameterStructureObject : BaseParameterStructureObject<StructureParameter>, ISerializable
    {
        #region Constructors
        public TrParameterStructureObject(int baseObjectId)
        {
            StructureParameter dbParameter = IntLayer.StructureParameters.GetById(baseObjectId);
            if(dbParameter == null)
            {
                // A missing id fails here, so an instance built by either regular constructor
                // never starts with a null BaseObject.
                throw new Exception("Implementation Exception: dbParameterNotFound");
            }

            this.BaseObject = dbParameter;
        }

        public TrParameterStructureObject(StructureParameter dbParameter)
        {
            if (dbParameter == null)
            {
                throw new Exception("Implementation Exception: dbParameterNotFound");
            }

            this.BaseObject = dbParameter;
        }
        #endregion


        #region Serialization
        public TrParameterStructureObject(SerializationInfo info, StreamingContext context)
        {
            // The parameter is fetched again by Id; if it no longer exists, BaseObject is null.
            int biId = (Int32)info.GetValue("BaseObject.Id", typeof(Int32));
            BaseObject = IntLayer.StructureParameters.GetById(biId);
            var properties = new List<PropertyInfo>(this.GetType().GetProperties());
            foreach (PropertyInfo pi in properties)
            {
                if (pi.PropertyType != typeof(StructureParameter))
                {
                    // Each value is looked up under the property's own name, matching the names
                    // GetObjectData writes; BaseObject is fetched first, so it is already in place
                    // while these setters run.
                    pi.SetValue(this, info.GetValue(pi.Name, typeof(object)), null);
                }
            }
        }
        #endregion

        #region Methods
        public XElement ToXml()
        {
            return ToXml(PadfXmlElemts.BASE_ELEMENT_PARAMETER, BaseObject.ValueDataType);
        }
        #endregion

        #region Serialization
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // GetProperties returns the public properties, including those declared in the base
            // class.
            var properties = new List<PropertyInfo>(this.GetType().GetProperties());

            foreach (PropertyInfo pi in properties)
            {
                if (pi.PropertyType != typeof(StructureParameter))
                {
                    object val = pi.GetValue(this, null);
                    info.AddValue(pi.Name, val);
                }
            }
            // The parameter itself is not stored, only its Id, which the serialization constructor
            // uses to fetch it again; BaseObject must therefore be set when this runs.
            info.AddValue("BaseObject.Id", BaseObject.Id);
        }
        #endregion
    }

    [Serializable]
    public class TrParameterStructureObjects : List<TrParameterStructureObject>
    {
        #region Constructor
        /// <summary>
        /// A plain list type, kept as its own serializable class so TrStructureObject can hold its
        /// parameter wrappers under one named type.
        /// </summary>
        public TrParameterStructureObjects():base()
        {
        }
        #endregion
    }
}
