/*
 * Holds the parameters of one object as a binding list and serves as its own type descriptor, so a
 * property grid shows each visible parameter as a separate property. Each item-changed
 * notification, such as the one raised through a parameter's Value setter, is passed to
 * ParameterHelper.saveValueToXML for that item after the base handling. GetProperties with
 * attributes picks a descriptor kind per parameter. The remaining interface members delegate to
 * TypeDescriptor, bypassing the custom descriptor. Dispose disposes every contained parameter and
 * then empties the list.
 */
using Manager.Database.StructureDefinition.Parameters;
using InterLayer.DBParameters.DataSets.StructureParameters;
using Manager.Database.StructureDefinition;
using Manager.Util;
using System;
using System.ComponentModel;
using System.Linq;
using InterLayer.Common.CommonSimpleNodes;

namespace Manager.Database
{
    public class PropertyParameterCollection : BindingList<PropertyParameter>, ICustomTypeDescriptor, IDisposable
    {
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // Base handling runs first, so listeners are notified before the value is written out.
            base.OnListChanged(e);
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // e.NewIndex is the position of the changed item; only ItemChanged leads to a
                // save, so adds, removals and resets write nothing.
                ParameterHelper.saveValueToXML(this[e.NewIndex]);
            }
        }

        public PropertyParameter GetPropertyParameter(int id)
        {
            // Returns the first parameter whose definition Id matches, or null when none does;
            // parameters without a definition never match.
            return this.FirstOrDefault(p => p.ParameterDefinition?.Id == id);
        }

        #region Interface
        
        public String GetClassName()
        {
            // The true argument makes TypeDescriptor skip this custom descriptor and read the
            // class's own metadata, which avoids calling back into these methods.
            return TypeDescriptor.GetClassName(this, true);
        }
        
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
        
        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
        
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
        
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }
        
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Starts empty; only parameters that pass the filter below become properties, in list
            // order.
            PropertyDescriptorCollection co = new PropertyDescriptorCollection(null);

            try
            {
                for (Int32 i = 0; i < this.Count; i++)
                {
                    // A parameter is shown only if it is non-null, its Visible flag is set and its
                    // definition is locally visible.
                    if (this[i] != null  && this[i].Visible && this[i].ParameterDefinition.PcVisibleLocal)
                    {
                        // If any region-filtered value carries a child-parameter id, the parameter
                        // is shown through a collection descriptor built from the list and the
                        // index.
                        if (checkReference(this[i].ParameterDefinition.Values.GetByRegion(Manager.AppUtility.Constants.CurrentRegion, !Manager.AppUtility.Constants.Nadstandard)))
                        { 
                            PropertyParameterCollectionDescriptor desciptor = new PropertyParameterCollectionDescriptor(this, i);
                            co.Add(desciptor);
                        }
                        else if (this[i].ParameterDefinition.ValueDataType.Id == 10)
                        {
                            // Data type id 10 is routed to the generic-value descriptor; every
                            // other id uses the plain PropertyParameterDescriptor.
                            GenericValueParameterDescriptor pd = new GenericValueParameterDescriptor(this[i], attributes);
                            co.Add(pd);
                        }
                        else
                        {
                            PropertyParameterDescriptor pd = new PropertyParameterDescriptor(this[i], attributes);
                            co.Add(pd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return co;
        }

        private Boolean checkReference(SimpleNodes simpleNodesList)
        {
            // Returns at the first node with a child-parameter id; an empty list gives false.
            foreach (var simpleNode in simpleNodesList)
            {
                if (simpleNode.DataParameterChildsId != null)
                    return true;
            }
            return false;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Unlike the overload that takes attributes, this returns the collection type's own
            // properties, not the parameters.
            return TypeDescriptor.GetProperties(this, true);
        }
        
        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor is owned by this collection, so the grid passes the collection as
            // the component.
            return this;
        }

        internal void AddRange(System.Collections.Generic.IEnumerable<PropertyParameter> propertyParameterCollection)
        {
            foreach (PropertyParameter item in propertyParameterCollection)
            {
                // Items are added one at a time, so each Add raises its own list-changed
                // notification.
                this.Add(item);
            }
        }

        public void Dispose()
        {
            // Each parameter is disposed before Clear, so parameters still referenced elsewhere
            // are left without a definition or element.
            foreach (PropertyParameter PPs in this)
            {
                PPs.Dispose();
            }
            this.Clear();
        }

        #endregion

    }
}
