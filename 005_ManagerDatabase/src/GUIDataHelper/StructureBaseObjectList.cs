/*
 * Binding list of structure objects that, through ITypedList, tells a bound grid which columns
 * exist: fixed object columns, one column per structure parameter id in StructureObjectIds, and
 * computed test standard and status columns. GetItemProperties rebuilds the descriptors from
 * StructureObjectIds on every call, so the ids must be set before the list is bound. DisposeItems
 * and Dispose dispose every item and then empty the list.
 */
namespace Manager.Database.GUIDataHelper
{
    using Interfaces;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using PropertyDescriptors;
    using Util;
    using static InterLayer.InterLayer;
    using InterLayer.DBParameters.DataSets.StructureParameters;
    using InterLayer.Common.Statuses;

    public class StructureBaseObjectList : BindingList<IStructureBaseObject>, ITypedList, IDisposable
    {
        #region Fields
        private List<int> _StructureObjectIds = new List<int>();
        #endregion

        #region Properties

        /// <summary>
        /// Parameter ids that become grid columns; an empty list makes CalculatePropertyDescriptors
        /// return null.
        /// </summary>
        public List<int> StructureObjectIds
        {
            get { return this._StructureObjectIds; }
            set
            {
                this._StructureObjectIds = value;
            }
        }
        #endregion

        #region Methods

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            // The same name is returned for every accessor path, because the list exposes only one
            // item shape.
            return typeof(IStructureBaseObject).Name;
        }

        /// <summary>
        /// Returns the item properties.
        /// </summary>
        /// <param name="listAccessors">The list accessors.</param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // No caching: each call builds a new collection from the current ids.
            return this.CalculatePropertyDescriptors();
        }

        /// <summary>
        /// Calculates the property descriptors of the StructureBaseObject.
        /// </summary>
        /// <returns>
        /// A PropertyDescriptorCollection derived from <see cref="StructureBaseObject"/>, including parameters.
        /// </returns>
        public PropertyDescriptorCollection CalculatePropertyDescriptors()
        {
            // Parameter descriptors are added first and the three fixed ones are inserted in
            // front, so ids [195, 257] give ObjectName, StructurePath, Comment, 195, 257,
            // TestStandard, Status, SingleTestCollection.
            var arrListProp = new ArrayList();

            try
            {
                if (this.StructureObjectIds.Count > 0)
                {
                    foreach (var id in this._StructureObjectIds)
                    {
                        // Each id is looked up in the structure parameter store; an exception
                        // during the lookup falls into the catch below.
                        arrListProp.Add(new DBParameterPropertyDescriptor(IntLayer.StructureParameters.GetById(id)));
                    }

                    arrListProp.Insert(0, TypeDescriptor.GetProperties(typeof(StructureBaseObject))[nameof(StructureBaseObject.ObjectName)]);
                    arrListProp.Insert(1, TypeDescriptor.GetProperties(typeof(StructureBaseObject))[nameof(StructureBaseObject.StructurePath)]);
                    arrListProp.Insert(2, TypeDescriptor.GetProperties(typeof(StructureBaseObject))[nameof(StructureBaseObject.Comment)]);
                    // The test standard column is computed from the item's parameters rather than
                    // read from the TestStandard property: it shows the caption of the first
                    // parameter whose definition id is in StructureHelper.TestStandardIds, or null
                    // when there is none. The cast requires every item to be a
                    // StructureBaseObject.
                    arrListProp.Add(new DynamicPropertyDescriptor(typeof(StructureBaseObject),
                                                                    nameof(StructureBaseObject.TestStandard),
                                                                    typeof(string),
                                                                    p => ((StructureBaseObject)p).Properties.FirstOrDefault(prop => prop.ParameterDefinition != null && StructureHelper.TestStandardIds.Contains(prop.ParameterDefinition.Id))?.ValueCaption,
                                                                    null));

                    // Shows the status as its caption string rather than the wrapper object.
                    arrListProp.Add(new DynamicPropertyDescriptor(typeof(StructureBaseObject),
                                                                    nameof(StructureBaseObject.Status),
                                                                    typeof(string),
                                                                    p => ((StructureBaseObject)p).Status.Caption,
                                                                    null));

                    PropertyDescriptorCollection result = new PropertyDescriptorCollection((PropertyDescriptor[])arrListProp.ToArray(typeof(PropertyDescriptor)));

                    // Taken from the interface type with a Browsable(true) filter, rather than
                    // from StructureBaseObject, whose own property is marked Browsable(false).
                    result.Add(TypeDescriptor.GetProperties(typeof(IStructureBaseObject), new Attribute[] { new BrowsableAttribute(true) })[nameof(IStructureBaseObject.SingleTestCollection)]);

                    return result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged with the class and method name, and null is returned
                // instead of a partial descriptor set.
                MLogger.WriteError(nameof(StructureBaseObjectList) + "::" + nameof(this.CalculatePropertyDescriptors), e);
                return null;
            }
        }

        public void DisposeItems()
        {
            foreach (var item in this)
            {
                // Each item detaches its event handlers and disposes its parameters before the
                // list is emptied.
                item.Dispose();
            }
            this.Clear();
        }

        public void Dispose()
        {
            DisposeItems();
            this.Clear();
        }

        #endregion
    }
}
