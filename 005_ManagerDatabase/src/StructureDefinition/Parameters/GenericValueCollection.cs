using System.ComponentModel;
using System.Linq;

namespace Manager.Database.StructureDefinition.Parameters
{
    /// <summary>
    /// Binding list of values that also describes itself to the property grid. Each TypeDescriptor
    /// call below passes true for noCustomTypeDesc, so the default reflection-based description is
    /// returned instead of calling back into this class, which would recurse.
    /// </summary>
    public class GenericValueCollection :BindingList<GenericValue>, ICustomTypeDescriptor
    {
        /// <summary>
        /// GetClassNameProvides the main Class Method (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// GetAttributes provides Attributes Collection (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// GetComponentName provides the Component Name (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// GetConverter provides converter of the Type Converte (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// GetDefaultEvent provides the default Event Method (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// GetDefaultProperty provides the properites Default Method (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// GetEditor provides the editor (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public object GetEditor(System.Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// GetEvents provides the Events method (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// GetEvents provides the events (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// GetProperties provides the Properties for a given object (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            // Returns an empty set, so callers that ask with an attribute filter see no properties
            // on the collection itself; the parameterless overload below still returns the normal
            // ones.
            return new PropertyDescriptorCollection(null);
        }
        /// <summary>
        /// GetProperties provides the Properties (Required: by the ICustomTypeDescriptor Interface)
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Matches on Id, and only the first item with that Id is changed, in place, which raises
        /// its PropertyChanged. An unmatched value is appended as the same instance that was passed
        /// in.
        /// </summary>
        internal void Update(GenericValue genericValue)
        {
            var val = this.FirstOrDefault(x => x.Id == genericValue.Id);
            if (val != null)
            {
                val.Value = genericValue.Value;
            }
            else
            {
                Add(genericValue);
            }
        }

        /// <summary>
        /// The values by key; of several values with the same key only the first is kept.
        /// </summary>
        public System.Collections.Generic.Dictionary<TKey, GenericValue> ToIndex<TKey>(System.Func<GenericValue, TKey> keySelector)
        {
            var index = new System.Collections.Generic.Dictionary<TKey, GenericValue>();
            foreach (var item in this)
            {
                var key = keySelector(item);
                if (!index.ContainsKey(key))
                {
                    index.Add(key, item);
                }
            }
            return index;
        }

        /// <summary>
        /// Values become empty strings, not null; GenericValueParameter.ToXML writes none of them.
        /// </summary>
        public void ResetAll()
        {
            foreach (var item  in this)
            {
                item.Value = string.Empty;
            }
        }
    }
}
