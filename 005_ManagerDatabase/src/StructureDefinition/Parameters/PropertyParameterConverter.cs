/*
 * Expands parameter objects in a property grid. When the property shown is described by a
 * PropertyParameterCollectionDescriptor, it displays that descriptor's ToString text as the value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Manager.Database.StructureDefinition.Parameters
{
    public class PropertyParameterConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {

            // This branch ignores destinationType and value; other descriptors fall through to the
            // base conversion.
            if ((context.PropertyDescriptor as PropertyParameterCollectionDescriptor) != null)
                return ((PropertyParameterCollectionDescriptor)context.PropertyDescriptor).ToString();

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context,
                                  System.Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }
    }
}
