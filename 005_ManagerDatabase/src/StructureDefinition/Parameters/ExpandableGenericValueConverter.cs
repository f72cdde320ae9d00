using System;
using System.ComponentModel;

namespace Manager.Database.StructureDefinition.Parameters
{
    /// <summary>
    /// Represents the Expandable Generic Value Converter
    /// </summary>
    public class ExpandableGenericValueConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Gets the descriptors of the generic values.
        /// </summary>
        /// <param name="context">The given context</param>
        /// <param name="value">The value</param>
        /// <param name="attributes">The attributes of the context</param>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var cpCollection = new PropertyDescriptorCollection(null);
            // Only valid when the grid row is a GenericValueParameterDescriptor whose value is a
            // GenericValueParameter; the cast throws otherwise. The value argument is not used,
            // and one child row is built per entry in Values, in list order.
            var parameter = ((GenericValueParameterDescriptor)context.PropertyDescriptor).m_Property;

            foreach (var myProperty in (parameter.Value as GenericValueParameter).Values)
            {
                var descriptor = new GenericValueDescriptor(parameter, myProperty, attributes);
                cpCollection.Add(descriptor);
            }          
             
            return cpCollection;
        }
    }
}
