/*
 * A limit of an autotest measurement. Its constructor is protected, so outside subclasses only
 * this assembly creates limits, through CreateNew, which both the JSON and XML readers call.
 */
using System.Collections.Generic;

namespace Ion.Sdk.Delta.Models
{
    public class AutoTestMeasLimit : ParamBase
    {
        protected AutoTestMeasLimit(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<AutoTestValue> values)
            : base(index, name, dataDisplayId, useIndexValue, values)
        {
        }

        internal static AutoTestMeasLimit CreateNew(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<AutoTestValue> values)
        {
            return new AutoTestMeasLimit(index, name, dataDisplayId, useIndexValue, values);
        }
    }
}
