/*
 * Base for a parameter that holds a fixed list of candidate values and one selected value; the
 * constructor hooks each value back to this parameter, so a value can select itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ion.Sdk.Delta.Models
{
    public abstract class ParamBase
    {
        [JsonProperty]
        internal int Index { get; set; }
        public string Name { get; internal set; }

        [JsonIgnore]
        public AutoTestValue DefaultValue => Values.First();
        
        public int DataDisplayId { get; internal set; }

        internal bool UseIndexValue { get; private set; }

        [JsonIgnore] 
        public List<AutoTestValue> Values { get; } = new List<AutoTestValue>();

        private AutoTestValue selectedValue;

        public AutoTestValue SelectedValue
        {
            get => selectedValue;
            set
            {
                if(value == null)
                    throw new System.Exception("Null not allowed!");

                // Membership is tested by GuId, so a copy with equal contents passes, while a
                // value not in the list is rejected.
                if(Values.All(i => i.GuId != value.GuId))
                    throw new System.Exception("Value not in Values!");
                
                selectedValue = value;
            }
        }

        protected ParamBase(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<AutoTestValue> values)
        {
            Index = index;
            Name = name;
            UseIndexValue = useIndexValue;
            DataDisplayId = dataDisplayId;
            Values.AddRange(values);

            // This overwrites any earlier callback, so a value shared between parameters selects
            // itself on the last one constructed.
            foreach (var x in Values)
                x.SetSetCallBack(new SetValueCallBack(SetSelectedValue));
        }

        public void SetSelectedValue(AutoTestValue value)
        {
            SelectedValue = value;
        }
    }
}
