/*
 * Lets component-model consumers, such as a property grid or data binding, see a value that is not
 * a real property. Reads go to getHandler and writes go to setHandler. ComponentType and
 * PropertyType are whatever the constructor was given, and change notification goes through the
 * base class's ValueChanged handlers.
 */
using System;
using System.ComponentModel;

namespace Manager.Database.PropertyDescriptors
{
    /// <summary>
    /// Exposes a value that the given delegates read and write as a property of the component
    /// type, named by name. Without a set delegate the property is read-only.
    /// </summary>
    public class DynamicPropertyDescriptor : PropertyDescriptor
    {
        private Type componentType;
        private Type propertyType;
        private DynamicGetValue getHandler;
        private DynamicSetValue setHandler;

        /// <summary>
        /// No attributes are passed to the base, so the property carries no category, description
        /// or browsable settings of its own.
        /// </summary>
        public DynamicPropertyDescriptor(Type componentType, string name, Type propertyType, DynamicGetValue getHandler, DynamicSetValue setHandler)
            : base(name, null)
        {
            this.componentType = componentType;
            this.propertyType = propertyType;
            this.getHandler = getHandler;
            this.setHandler = setHandler;
        }

        public override bool CanResetValue(object component)
        {
            // Reset is never offered, so a designer shows no reset option for this property.
            return false;
        }

        public override Type ComponentType
        {
            get
            {
                return componentType;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return setHandler == null;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return propertyType;
            }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Returning false tells designers and serializers that the value never needs to be
            // persisted.
            return false;
        }

        public override void SetValue(object component, object value)
        {
            // With no set delegate, a write is silently ignored and no ValueChanged is raised.
            if (setHandler != null)
            {
                setHandler(component, value);
                // This is raised after the delegate has run, so handlers added through
                // AddValueChanged read the new value.
                OnValueChanged(component, EventArgs.Empty);
            }
        }

        public override object GetValue(object component)
        {
            // The delegate's result is returned as is, with no conversion to PropertyType.
            return getHandler(component);
        }
    }
}
