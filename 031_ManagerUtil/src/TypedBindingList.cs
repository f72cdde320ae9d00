using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Manager.Util
{
    /// <summary>
    /// BindingList that inherits the properties of an object T.
    /// </summary>
    /// <typeparam name="T">Object type to search for properties.</typeparam>
    public class TypedBindingList<T> :
        BindingList<T>, ITypedList
    {
        /// <summary>
        /// When null, every public property of T is exposed; otherwise only the named ones, in the
        /// given order.
        /// </summary>
        private IList<string> _properties;
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypedBindingList&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="list">List that holds the items.</param>
        /// <param name="name">Name of the BindingList.</param>
        public TypedBindingList(IList<T> list, string name) : base(list)
        {
            _name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypedBindingList&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="list">List that holds the items.</param>
        /// <param name="properties">List of properties of object            
        /// T that should be read as properties, not
        /// child lists.</param>
        /// <param name="name">Name of the BindingList.</param>
        public TypedBindingList(IList<T> list, IList<string> properties, string name)
            : base(list)
        {
            _name = name;
            _properties = properties;
        }

        #region ITypedList Members

        /// <summary>
        /// Returns the PropertyDescriptorCollection for the object in the list.
        /// </summary>
        /// <param name="listAccessors">Namimg container that holds a list of propertydescriptors.</param>
        /// <returns>The type of properties.</returns>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            PropertyDescriptorCollection orig = TypeDescriptor.GetProperties(typeof(T));
            if (_properties == null)
                return orig;
            // A name that T does not have yields a null entry in the collection.
            PropertyDescriptor[] properties = new PropertyDescriptor[_properties.Count];
            int index = 0;
            foreach (string prop in _properties)
                properties[index++] = orig[prop];
            // Here you could alter the properties of each property with
            // orig[prop].Attributes if necessary.
            return new PropertyDescriptorCollection(properties);
        }


        /// <summary>
        /// Gets the name of the list. The name is the name of the BindingList.
        /// </summary>
        /// <param name="listAccessors"></param>
        /// <returns>The name of the BindingList.</returns>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return _name;
        }

        #endregion
    }
}
