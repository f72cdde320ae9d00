using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoTro.StructureTranslator.Models.DeltaAutoTests
{
    /// <summary>
    /// Common part of a measurement's parameter and limit: its position, name, data-display id and
    /// the values to choose from.
    /// </summary>
    public abstract class DeltaAtParamBase
    {
        public int Index { get; }
        public string Name { get; }
        public int DataDisplayId { get; }
        public bool UseIndexValue { get; }
        public List<DeltaAtValue> Values { get; } = new List<DeltaAtValue>();

        /// <summary>
        /// The value a new step starts with: the first of the values.
        /// </summary>
        public DeltaAtValue DefaultValue => Values.First();

        private DeltaAtValue _selectedValue;

        /// <summary>
        /// Only a value of Values (matched by GuId) may be selected.
        /// </summary>
        public DeltaAtValue SelectedValue
        {
            get => _selectedValue;
            set
            {
                if (value == null)
                    throw new Exception("Null not allowed!");
                if (Values.All(i => i.GuId != value.GuId))
                    throw new Exception("Value not in Values!");
                _selectedValue = value;
            }
        }

        protected DeltaAtParamBase(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<DeltaAtValue> values)
        {
            Index = index;
            Name = name;
            DataDisplayId = dataDisplayId;
            UseIndexValue = useIndexValue;
            Values.AddRange(values);
        }
    }
}
