/*
 * Delegate types for reading and writing a value on an object passed in as the component.
 */
namespace Manager.Database.PropertyDescriptors
{
    public delegate object DynamicGetValue(object component);
    public delegate void DynamicSetValue(object component, object newValue);
}
