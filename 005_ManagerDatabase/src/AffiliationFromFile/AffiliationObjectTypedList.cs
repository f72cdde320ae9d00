/*
 * Exposes the stored generic-value entries as a bindable list whose grid columns are built at run
 * time rather than taken from the entry class's own properties. Binding asks GetItemProperties for
 * columns. CalculatePropertyDescriptors then supplies a hidden ParameterId column, a hidden Id
 * column and one text column for each structure-parameter node of FilterParameterId in the current
 * region. Each column is a PropertyDescriptor that reads the matching value inside a
 * GenericValueParameter; node columns can also write it. Any change to the list marks it dirty
 * through OnListChanged.
 */
using InterLayer;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureParameters;
using Manager.AppUtility;
using Manager.Database.StructureDefinition.Parameters;
using static Manager.Util.MStructure;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using static Manager.Util.MLogger;

namespace Manager.Database.AffiliationFromFile
{
    /// <summary>
    /// Implements ITypedList, so data binding takes its columns from GetItemProperties instead of
    /// reflecting over GenericValueParameter.
    /// </summary>
    public class AffiliationObjectTypedList : BindingList<GenericValueParameter>, ITypedList
    {

        /// <summary>
        /// Parameter Id to filter 
        /// </summary>
        public int FilterParameterId { get; set; }

        /// <summary>
        /// Overloaded empty constructor 
        /// </summary>
        public AffiliationObjectTypedList()
        { }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public AffiliationObjectTypedList(BindingList<GenericValueParameter> bindingList)
        {
            // Each copied item goes through Add, so a list built this way starts with IsDirty set.
            AddRange(bindingList);
        }

        /// <summary>
        /// Adds items one by one in source order; a null source throws when it is enumerated.
        /// </summary>
        public void AddRange(BindingList<GenericValueParameter> list)
        {
            foreach (GenericValueParameter aaa in list)
            {
                Add(aaa);
            }
        }

        /// <summary>
        /// Set by every change of the list or of an entry; AffiliationObjectCollection clears it
        /// when it loads or saves the list.
        /// </summary>
        public bool IsDirty { get; set; }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // Set before the base call, so ListChanged handlers already see the list as dirty;
            // every kind of ListChanged event counts, resets included.
            IsDirty = true;
            base.OnListChanged(e);
        }

        /// <summary>
        /// Forgets the column descriptors, so the next grid binding builds them again for the
        /// current FilterParameterId.
        /// </summary>
        public void ClearCache()
        {
            propertyDescriptors = null;
        }

        private PropertyDescriptorCollection propertyDescriptors;

        #region ITypedList Members

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Rebuilds the columns on every call from the current FilterParameterId. If the
            // rebuild throws, the previous descriptors are returned, or null on the first call.
            CalculatePropertyDescriptors();
            return propertyDescriptors;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return string.Empty;
        }

        #endregion
        #region CalculatePropertyDescriptors
        /// <summary>
        /// Example: a parameter whose region nodes have Ids 4, 4 and 9 yields the columns
        /// ParameterId, Id, node 4 and node 9. An unknown FilterParameterId yields only the first
        /// two. Any exception is swallowed and leaves propertyDescriptors unchanged.
        /// </summary>
        public void CalculatePropertyDescriptors()
        {
            StructureParameter parameter = null;
            ArrayList list = new ArrayList();
            ArrayList captions = new ArrayList();
            try
            {
                parameter = InterLayer.InterLayer.IntLayer.StructureParameters.GetById(FilterParameterId);
                // The two fixed columns always come first, before any node columns.
                list.Add(new AffiliationObjectParameterIdPropertyDescriptor("ParameterId"));
                list.Add(new AffiliationObjectIdPropertyDescriptor(Id.StringValue));
                if (parameter != null)
                {
                    // Nodes are taken in the order GetByRegion returns them, and that order
                    // becomes the column order.
                    foreach (SimpleNode attribute in parameter.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard))
                    {
                        // Ids are compared as strings; only the first node with a given Id gets a
                        // column.
                        if (!captions.Contains(attribute.Id.ToString())) 
                        {
                            list.Add(new AffiliationObjectPropertyPropertyDescriptor(attribute));
                            captions.Add(attribute.Id.ToString());
                        }
                    }
                }
                // Every list entry is a PropertyDescriptor subclass, so the typed ToArray and the
                // cast succeed.
                propertyDescriptors = new PropertyDescriptorCollection((PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor)));
            }
            catch (Exception)
            {
            }
        }

        #endregion


    }

    #region Support for ITypedList

    /// <summary>
    /// Column for the entry's ParameterId, rendered as text; because SetValue ignores writes, it
    /// cannot be changed through binding.
    /// </summary>
    internal class AffiliationObjectParameterIdPropertyDescriptor : PropertyDescriptor
    {
        string name;
        public AffiliationObjectParameterIdPropertyDescriptor(string name)
            : base(name, null)
        {
            this.name = name;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(string); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return typeof(string); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Marked not browsable, so grids that honour IsBrowsable leave this column out of the
        /// visible ones.
        /// </summary>
        public override bool IsBrowsable
        {
            get
            {
                return false;
            }
        }
        public override void SetValue(object component, object value)
        {
        }

        public override object GetValue(object component)
        {
            // A null component gives an empty string; a component of another type throws
            // InvalidCastException.
            GenericValueParameter affObj = (GenericValueParameter)component;
            if (affObj != null)
            {
                return affObj.ParameterId.ToString();
            }
            return "";
        }
    }

    /// <summary>
    /// Column for the entry's Id string, built the same way as the ParameterId column: hidden from
    /// browsing and ignoring writes.
    /// </summary>
    internal class AffiliationObjectIdPropertyDescriptor : PropertyDescriptor
    {
        string name;
        #region providedMethods
        public AffiliationObjectIdPropertyDescriptor(string name)
            : base(name, null)
        {
            this.name = name;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(string); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return typeof(string); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override bool IsBrowsable
        {
            get
            {
                return false;
            }
        }
        public override void SetValue(object component, object value)
        {

        }

        public override object GetValue(object component)
        {
            GenericValueParameter affObj = (GenericValueParameter)component;
            if (affObj != null)
            {
                return affObj.Id;
            }
            return "";
        }
        #endregion
    }

    /// <summary>
    /// Column for one structure-parameter node. It is named by the node's KeyStringName, captioned
    /// with its Caption, and matched to entry values by the node's Id.
    /// </summary>
    internal class AffiliationObjectPropertyPropertyDescriptor : PropertyDescriptor
    {
        SimpleNode attribute;

        public AffiliationObjectPropertyPropertyDescriptor(SimpleNode attribute)
            : base(attribute.KeyStringName, null)
        {
            this.attribute = attribute;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(string); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return typeof(string); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override string Name
        {
            get { return base.Name; }
        }

        public override string DisplayName
        {
            get { return attribute.Caption; }
        }


        public override void SetValue(object component, object value)
        {
            // Updates the first value whose Id matches the node, or appends a new GenericValue
            // when there is none; the stored text is value.ToString(), so a null value throws.
            GenericValueParameter affObj = (GenericValueParameter)component;

            if (affObj.Values.FirstOrDefault(prop => prop.Id == attribute.Id) != null)
            {
                affObj.Values.FirstOrDefault(prop => prop.Id == attribute.Id).Value = value.ToString();
            }
            else
            {
                affObj.Values.Add(new StructureDefinition.Parameters.GenericValue(attribute.Id, value.ToString()));
            }
        }

        public override object GetValue(object component)
        {
            GenericValueParameter affObj = (GenericValueParameter)component;
            try
            {
                // Returns the first matching value's text; a missing value, or any exception such
                // as one from a null component, gives an empty string.
                if (affObj.Values.FirstOrDefault(prop => prop.Id == attribute.Id) != null)
                {
                    return affObj.Values.FirstOrDefault(prop => prop.Id == attribute.Id).Value;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
#endregion
