/*
 * A parameter of an autotest measurement. Its constructor is protected, so outside subclasses only
 * this assembly creates parameters, through CreateNew, which both the JSON and XML readers call.
 */
using System.Collections.Generic;

namespace Ion.Sdk.Delta.Models
{
    public class AutoTestMeasParameter : ParamBase
    {
        protected AutoTestMeasParameter(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<AutoTestValue> values)
            : base(index, name, dataDisplayId, useIndexValue, values)
        {
        }

        internal static AutoTestMeasParameter CreateNew(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<AutoTestValue> values)
        {
            return new AutoTestMeasParameter(index, name, dataDisplayId, useIndexValue, values);
        }
    }
}
