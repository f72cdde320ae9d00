using InterLayer.DBParameters.DataSets.StructureParameters;
using Manager.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;


namespace Manager.Database.StructureDefinition.Parameters
{
    /// <summary>
    /// Represents the Generic Value parameter.
    /// ExpandableObjectConverter indicates that the class has to be converted to the ExpandableObject.
    /// </summary>
    [TypeConverter(typeof(ExpandableGenericValueConverter))]
    public class GenericValueParameter
    {
        XElement clientEntryXML;
        string id;
        int parameterId;        

        /// <summary>
        /// Parameter  definitnion.
        /// </summary>
        public StructureParameter ParameterDefinition { get; set; }
        
        public GenericValueParameterType GVType { get; set; }

        /// <summary>
        /// The collection of the values for points and references fields
        /// </summary>
        public GenericValueCollection Values { get; set; }

        /// <summary>
        /// Builds the parameter from the Value elements under the property's XML, one GenericValue
        /// per element in document order. ParameterId is left at 0 here.
        /// </summary>
        public static GenericValueParameter CreateGenereicValueParameter(PropertyParameter PropertyParameter)
        {
            GenericValueParameter genericValueParameter = new GenericValueParameter();
            genericValueParameter.GVType = GenericValueParameterType.AffiliationFromFile;
            genericValueParameter.ParameterDefinition = PropertyParameter.ParameterDefinition;
            // Descendants also finds nested Value elements; each needs an integer AttributeID
            // attribute or the GenericValue constructor throws.
            foreach (var item in PropertyParameter.XMLElement.Descendants(MStructure.Value.StringValue))
            {
                genericValueParameter.Values.Add(new GenericValue(item));
            }
            return genericValueParameter;
        }

        /// <summary>
        /// Every constructor chains here, so Values is never null after construction.
        /// </summary>
        public GenericValueParameter()
        {
            Values = new GenericValueCollection();
        }

        /// <summary>
        /// Initialization of the class.
        /// </summary>
        /// <param name="clientEntry"></param>                        
        public GenericValueParameter(XElement clientEntry) : this()
        {   
            // Get the parameter from the layer.
            ParameterId = int.Parse(clientEntry.Element(MStructure.ParameterId.StringValue).Value);
            // The element must contain a ParameterId child. If no definition has that id, the
            // object keeps an empty Values list and a null ParameterDefinition.
            StructureParameter param = InterLayer.InterLayer.IntLayer.StructureParameters.FirstOrDefault(p => p.Id == ParameterId);
            if (param != null)
            {
                // Values are first created empty, one per definition value, so saved elements can
                // only fill ids the definition still has; other ids are skipped.
                CreateGenericValueParameter(param);

                //deserialize the generic value
                try
                {
                    clientEntryXML = clientEntry;
                    foreach (var element in clientEntry.Elements())
                    {
                        if (!element.Name.ToString().Equals(MStructure.ParameterId.StringValue))
                        {
                            // A child without the AttributeID attribute throws here; the catch
                            // logs the entry and stops, keeping the values already filled.
                            if (int.TryParse(element.Attribute(MStructure.AttributeID.StringValue).Value, out int attributeId))
                            {
                                GenericValue value = Values.FirstOrDefault(a => a.Id == attributeId);
                                if (value != null)
                                {
                                    value.Value = element.Value;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    MLogger.WriteError(clientEntry.ToString() + " was removed", true);
                }
            }
        }

        public GenericValueParameter(StructureParameter databaseParameter) : this()
        {
            CreateGenericValueParameter(databaseParameter);
                                    
        } 
        /// <summary>
        /// Only a GenericValueParameter source is copied; for any other object the new instance
        /// stays empty. Values are rebuilt from the source's definition and then filled by Id, so a
        /// value whose Id the definition lacks is dropped.
        /// </summary>
        public GenericValueParameter(object selectedAffiliationFromFileRow) : this()
        {
            GenericValue gv = null;
            if (selectedAffiliationFromFileRow is GenericValueParameter)
            {                 
                if ((selectedAffiliationFromFileRow as GenericValueParameter).ParameterDefinition != null)
                {
                    CreateGenericValueParameter((selectedAffiliationFromFileRow as GenericValueParameter).ParameterDefinition);
                }
                foreach (var updndapGeneric in (selectedAffiliationFromFileRow as GenericValueParameter).Values)
                {
                    gv = Values.FirstOrDefault(x => x.Id == updndapGeneric.Id);
                    if (gv != null)
                    {
                        gv.Value = updndapGeneric.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Sets ParameterId and definition, then appends one empty value per definition value in
        /// definition order; ToString relies on that order. Only the constructors call this, on a
        /// freshly created empty Values list, so no duplicates arise.
        /// </summary>
        private void CreateGenericValueParameter(StructureParameter databaseParameter)
        {
            ParameterId = databaseParameter.Id;
            ParameterDefinition = databaseParameter;
            foreach (var attribute in databaseParameter.Values)
            {
                Values.Add(new GenericValue(attribute.Id, ""));

            }
        }

        /// <summary>
        /// Parameter ID
        /// </summary>
        public int ParameterId
        {
            get { return parameterId; }
            set { parameterId = value; }
        }
        /// <summary>
        /// Represents id field.
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        ///  Serialize the generic value
        /// </summary>
        /// <returns></returns>
        public XElement ToXML(bool isDefaultValue)
        {
            // The type attribute is always AffiliationFromFile, whatever GVType holds. Each call
            // replaces the stored element.
            clientEntryXML = new XElement(MStructure.GenericValue.StringValue,
                                new XAttribute(MStructure.GenericValueType.StringValue, MStructure.AffiliationFromFile.StringValue));
            // Only output written with isDefaultValue true carries the ParameterId element that
            // the XElement constructor needs to read it back.
            if (isDefaultValue)
            {
                clientEntryXML.SetElementValue(MStructure.ParameterId.StringValue, ParameterId);
            }
            foreach (var val in Values)
            {
                // Null or empty values are left out; on reading they come back as the empty
                // strings CreateGenericValueParameter puts in.
                if (!string.IsNullOrEmpty(val.Value))
                {
                    clientEntryXML.Add(new XElement(MStructure.Value.StringValue, new XAttribute(MStructure.AttributeID.StringValue, val.Id), val.Value));
                }
            }

            return clientEntryXML;
        }

        /// <summary>
        /// Property content as string
        /// </summary>
        public override string ToString()
        {
            // Shows only the first two values: "3" and "7" give "3,7", "3" and an empty second
            // give "3", and fewer than two values give an empty string.
            if (Values != null && Values.Count>1)
            {
                if(!string.IsNullOrEmpty(Values[0].Value) && !string.IsNullOrEmpty(Values[1].Value))
                {
                    return (Values[0].Value + "," + Values[1].Value);
                }
                else
                {
                    return (Values[0].Value + Values[1].Value);
                }
                
            }
            else
            {
                return "";
            }          
        }

    }
    /// <summary>
    /// Represents the generic value parameter.
    /// </summary>
    public class GenericValue : INotifyPropertyChanged
    {
        string thisValue;

        /// <summary>
        /// Initialization of the class
        /// </summary>
        /// <param name="row">Represents the row in the xml.</param>
        public GenericValue(XElement row)
        {
            // Id comes from the AttributeID attribute and must parse as int; Value is the
            // element's whole text content.
            Id = int.Parse(row.Attribute(MStructure.AttributeID.StringValue).Value);
            Value = (string)row;
        }

        public GenericValue(int attributeId, String v)
        {
            Id = attributeId;
            Value = v;
        }
        /// <summary>
        /// Represents the id of the generic value parameter.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Represents the value of the generic value parameter.
        /// </summary>
        public string Value
        {
            get
            {
                return thisValue;
            }
            set
            {
                thisValue = value;
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    #region Generic Value Parameter Descriptor
    /// <summary>
    /// Represents the implementation of the property descriptor.
    /// </summary>
    public class GenericValueParameterDescriptor : PropertyDescriptor
    {        
        public PropertyParameter m_Property { get; set; }
        /// <summary>
        /// Inits the class.
        /// </summary>
        /// <param name="myProperty">Represents the property parameter.</param>
        /// <param name="attributes">Represents the attribute collection.</param>
        public GenericValueParameterDescriptor(PropertyParameter myProperty, Attribute[] attributes): base(myProperty.ParameterDefinition.Id.ToString(), attributes)
        {
            // The descriptor is named by the definition's Id. A null value is replaced here with
            // an empty parameter built from the definition, which changes the PropertyParameter
            // itself, so ComponentType and the expandable converter find Values.
            this.m_Property = myProperty;
            if (m_Property.Value == null)
            {
                m_Property.Value = new GenericValueParameter(m_Property.ParameterDefinition);
            }
        }
        /// <summary>
        /// Determines whether the current property value can be resetted.
        /// </summary>
        /// <param name="component">component The component to test for reset capability. </param>
        /// <returns> </returns>
        public override bool CanResetValue(object component)
        {
            return false;
        }
        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        public override Type ComponentType
        {
            // Reports the Values collection type rather than the owner type.
            get { return (this.m_Property.Value as GenericValueParameter).Values.GetType(); }
        }
        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <param name="component">The component with the property for which to retrieve the value.</param>
        /// <returns> </returns>
        public override object GetValue(object component)
        {
            return m_Property.Value;
        }
        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description
        {
            get
            {
                return m_Property.ParameterDefinition.Description;
            }
        }
        /// <summary>
        /// Gets the category.
        /// </summary>
        public override string Category
        {
            get
            {
                return m_Property.Category ?? "";
            }
        }
        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return m_Property.ParameterDefinition.Caption;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// Gets a value indicating whether this property should be browsable by the designer.
        /// </summary>
        public override bool IsBrowsable
        {
            // Reported as not browsable, whatever attributes were passed in.
            get { return false; }
        }
        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {
            // Clears the stored value to null; CanResetValue returns false, so a property grid
            // does not offer reset.
            m_Property.Value = null; 
        }
        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted. 
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns></returns>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(object component, object value)
        {
            // Stores the object as given, with no type check; the "as GenericValueParameter" reads
            // elsewhere give null for any other type.
            m_Property.Value = value;
        }
        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                try
                {
                    // A null value throws here; the error is logged and string is reported
                    // instead.
                    return m_Property.Value.GetType();
                }
                catch(Exception ex)
                {
                    MLogger.WriteError(ex.StackTrace, true);
                    return typeof(string);
                }
            }
        }
        /// <summary>
        /// Gets the generic value parameter.
        /// </summary>
        public GenericValueParameter GetGenericValueParameter()
        {
            return m_Property.Value as GenericValueParameter;
        }
    }
    /// <summary>
    /// Represents the Generic Value Row Descriptor.
    /// </summary>
    public class GenericValueDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Represnets the instance of the generic value parameter class.
        /// </summary>
        public GenericValue Gv;
        /// <summary>
        /// Represents the instance of the PropertyParameter Class.
        /// </summary>
        public PropertyParameter m_Property;
        /// <summary>
        /// Descriptor for one value row, bound to the GenericValue instance itself; the component
        /// argument of the overrides is not used.
        /// </summary>
        public GenericValueDescriptor(PropertyParameter parameter, GenericValue myProperty, Attribute[] attributes)
            : base(myProperty.Id.ToString(), attributes)
        {
            this.m_Property = parameter;
            this.Gv = myProperty;
        }
        /// <summary>
        /// Determines whether the current property value can be resetted.
        /// </summary>
        /// <param name="component">component The component to test for reset capability. </param>
        /// <returns> </returns>
        public override bool CanResetValue(object component)
        {
            return false;
        }
        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        public override Type ComponentType
        {
            get { return typeof(GenericValue); }
        }
        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <param name="component">The component with the property for which to retrieve the value.</param>
        /// <returns> </returns>
        public override object GetValue(object component)
        {
            return Gv.Value;
        }
        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            // Caption comes from the definition value with the same Id. Name uses the same
            // caption, so two definition values with equal captions give rows with the same name.
            get { return m_Property.ParameterDefinition.Values.GetById(Gv.Id).Caption; }
        }
        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get { return m_Property.ParameterDefinition.Values.GetById(Gv.Id).Caption; }
        }
        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// Gets a value indicating whether this property should be browsable by the designer.
        /// </summary>
        public override bool IsBrowsable
        {
            get { return true; }
        }
        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {
            
            // Null here, where ResetAll uses an empty string; ToXML omits both.
            Gv.Value=null;
        }
        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted. 
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns></returns>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(object component, object value)
        {            
            // Any value is stored as its ToString text; a null value throws.
            Gv.Value = value.ToString();
        }
        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        public override Type PropertyType
        {
            get { return typeof(string); }
        }
    }
    #endregion

}
