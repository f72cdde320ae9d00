/*
 * A limit entry of a measurement, built only through the internal CreateNew factory because the
 * constructor is protected. All state lives in DeltaAtParamBase, and DeltaAtMeasurement keeps
 * limits in a list apart from its parameters.
 */
using System.Collections.Generic;

using IxvoTro.StructureTranslator.Models.Connection.Ethernet;

namespace IxvoTro.StructureTranslator.Models.DeltaAutoTests
{
    public class DeltaAtLimit : DeltaAtParamBase
    {
        protected DeltaAtLimit(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<DeltaAtValue> values)
            : base(index, name, dataDisplayId, useIndexValue, values)
        {
        }
        internal static DeltaAtLimit CreateNew(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<DeltaAtValue> values)
        {
            return new DeltaAtLimit(index, name, dataDisplayId, useIndexValue, values);
        }
    }
}
