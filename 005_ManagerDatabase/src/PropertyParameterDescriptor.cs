/*
 * Exposes one PropertyParameter to a property grid as a string-typed property named after its
 * definition Id. Caption, description, editability and visibility come from the parameter
 * definition. The category falls back to the General resource text when the parameter sets none.
 * Reads and writes go straight to the wrapped parameter's Value and ignore the component argument,
 * so each write raises the parameter's change notification.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.DataAnnotations;
using Manager.Database.StructureDefinition.Parameters;
using ResourceDealer.Properties;
using Manager.Util;

namespace Manager.Database
{
    public class PropertyParameterDescriptor : PropertyDescriptor
    {
        public PropertyParameter m_Property;

        /// <summary>
        /// The property name is the definition Id as text, so the parameter must have a definition
        /// when the descriptor is built.
        /// </summary>
        public PropertyParameterDescriptor(PropertyParameter myProperty, Attribute[] attributes) : base(myProperty.ParameterDefinition.Id.ToString(), attributes)
        {
            m_Property = myProperty;
        }

        public override Boolean CanResetValue(Object component) {
                return false; 
        }

        public override Type ComponentType { 
                get { 
                      return typeof(PropertyParameter);
                } 
        }

        public override Object GetValue(Object component)
        {
            try
            {
                if (m_Property.Value != null)
                {
                    // Only data type ids 1, 2 and 3 are tried as a date; a value that parses is
                    // returned as a DateTime instead of the stored object.
                    if (/*Zahlenwert*/m_Property.ParameterDefinition.ValueDataType.Id == 1 || /*Text*/m_Property.ParameterDefinition.ValueDataType.Id == 2 || /*Datum*/m_Property.ParameterDefinition.ValueDataType.Id == 3)
                    {
                        if (MDateTime.TryParseSOLRERELDateTime(m_Property.Value.ToString(), out DateTime pdfxTime))
                        {
                            return pdfxTime;
                        }
                    }
                }
                
            }
            catch
            {
            }
            // If the check throws or nothing parses, the stored Value is returned as is.
            return m_Property.Value;
        }

        public override string Description
        {
            get
            {
                return m_Property.ParameterDefinition.Description;
            }
        }

        public override string Category
        {
            get
            {
                if (!string.IsNullOrEmpty(m_Property.Category))
                    return m_Property.Category;
                return Resources.General;
            }
        }

        public override string DisplayName
        {
            get
            {
                return m_Property.ParameterDefinition.Caption;
            }
        }

        public override Boolean IsReadOnly
        {
            // Read-only exactly when the definition is not locally editable.
            get { return !m_Property.ParameterDefinition.PcEditableLocal; }
        }

        public override Boolean IsBrowsable
        {
            get {
                // Hidden when either the parameter's Visible flag is off or the definition is not
                // locally visible.
                if (m_Property.Visible==false)
                    return false;

                return m_Property.ParameterDefinition.PcVisibleLocal;
            }
        }

        public override void ResetValue(Object component)
        {
            // Clearing to null goes through the Value setter and therefore also raises a change
            // notification.
            m_Property.Value = null;
        }

        public override Boolean ShouldSerializeValue(Object component) { return false; }        

        public override void SetValue(Object component, Object value)
        {
            m_Property.Value = value;
        }

        public override Type PropertyType
        {
            get
            {
                // The grid is told the type is string whatever the definition's data type is.
                return typeof(string);
            }
        }


    }
}
