/*
 * Keeps holder blocks in typed lists that stamp each added or inserted block with a back-reference
 * to the list that holds it. DedicatedList hides the List<T> Add, AddRange, Insert and indexer
 * setter so that each sets ParrentList before storing the item, while IndexOf, Remove and RemoveAt
 * only forward to the base list. The four concrete lists fix the entity type. The measurement list
 * closes the usual mutators and offers *Spec methods instead. The remaining classes are plain
 * id/text pairs for drop-down lists.
 */
using System;
using System.Collections.Generic;
using InterLayer.BaseClasses;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;

namespace InterLayer.Common
{
    /// <summary>
    /// These members are declared with new rather than override, so the ParrentList stamping only
    /// happens when the call is made through a DedicatedList or subclass reference; a call through
    /// a List&lt;BaseHolderBlock&lt;TBase&gt;&gt; reference reaches the base List directly.
    /// </summary>
    [Serializable]
    public class DedicatedList<TBase> : List<BaseHolderBlock<TBase>> where TBase : CoreEntity<TBase>, ISpecialShalowCopies<TBase>
    {
        #region List Type Special Functions

        public new void Add(BaseHolderBlock<TBase> item)
        {
            // Set before storing, so the block already points at this list when it becomes visible
            // in it.
            item.ParrentList = this;
            base.Add(item);
        }

        public new void AddRange(IEnumerable<BaseHolderBlock<TBase>> collection)
        {
            foreach (var item in collection)
            {
                // Routed through this class's Add rather than base.AddRange, so every item in the
                // sequence gets its ParrentList set.
                Add(item);
            }
        }

        public new int IndexOf(BaseHolderBlock<TBase> item)
        {
            return base.IndexOf(item);
        }

        public new void Insert(int index, BaseHolderBlock<TBase> item)
        {
            item.ParrentList = this;
            base.Insert(index, item);
        }

        public new bool Remove(BaseHolderBlock<TBase> item)
        {
            // The removed block keeps whatever ParrentList it had; nothing here changes it.
            return base.Remove(item);
        }

        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }
        public new BaseHolderBlock<TBase> this[int index]
        {
            get { return base[index]; }
            set
            {
                // The block being replaced at index is dropped without any change to its
                // ParrentList.
                if (value.ParrentList != this)
                {
                    value.ParrentList = this;
                }
                base[index] = value;
            }
        }
        #endregion
    }

    [Serializable]
    public class ProfileParameterList : DedicatedList<ProfileParameter>
    {
    }

    [Serializable]
    public class InspectionHolderList : DedicatedList<Inspection>
    {
    }

    /// <summary>
    /// Every hidden mutator reached through this type throws, so content changes go only through
    /// the *Spec methods, which call the List&lt;T&gt; base directly.
    /// </summary>
    [Serializable]
    public class MeasurementHolderList : DedicatedList<Measurement>
    {
        public new void Add(BaseHolderBlock<Measurement> item)
        {
            throw new Exception("Not Allowed!");
        }

        public new void AddRange(IEnumerable<BaseHolderBlock<Measurement>> collection)
        {
            throw new Exception("Not Allowed!");
        }

        public new void Insert(int index, BaseHolderBlock<Measurement> item)
        {
            throw new Exception("Not Allowed!");
        }

        public new bool Remove(BaseHolderBlock<Measurement> item)
        {
            throw new Exception("Not Allowed!");
        }

        public new void RemoveAt(int index)
        {
            throw new Exception("Not Allowed!");
        }

        public new BaseHolderBlock<Measurement> this[int index]
        {
            get { return base[index]; }
            set
            {
                throw new Exception("Not Allowed!");
            }
        }

        /// <summary>
        /// Calls List.Add directly, so unlike DedicatedList.Add it leaves ParrentList on the item
        /// as it is.
        /// </summary>
        public void AddSpec(BaseHolderBlock<Measurement> item)
        {
            base.Add(item);
        }

        public void AddRangeSpec(IEnumerable<BaseHolderBlock<Measurement>> collection)
        {
            base.AddRange(collection);
        }

        public void InsertSpec(int index, BaseHolderBlock<Measurement> item)
        {
            base.Insert(index, item);
        }

        public void RemoveAtSpec(int index)
        {
            base.RemoveAt(index);
        }

        public bool RemoveSpec(BaseHolderBlock<Measurement> item)
        {
            return base.Remove(item);
        }
    }

    [Serializable]
    public class GlobalParameterList : DedicatedList<MeasurementParameter>
    {
    }

    public class DropDownLists
    {
        public DropDownLists() { }
        public DropDownLists(int id, string val)
        {
            ID = id;
            Value = val;
        }
        public int ID { get; set; }
        public string Value { get; set; }
    }

    public class DropDownListsGenericValue<T>
    {
        public int Id { get; set; }
        /// <summary>
        /// The visible text in an Dropdown list. (e.g.: Pressure Input Type, .. it would be EN | D/A | Pressure.. )
        /// </summary>
        public string Text { get; set; }
        public T Value { get; set; }

        public DropDownListsGenericValue() { }
        public DropDownListsGenericValue(int id, string text, T val)
        {
            Id = id;
            Value = val;
            Text = text;
        }
    }

    public class DropDownIdValString
    {
        public DropDownIdValString() { }
        public DropDownIdValString(string id, string val)
        {
            ID = id;
            Value = val;
        }
        public string ID { get; set; }
        public string Value { get; set; }
    }
}
