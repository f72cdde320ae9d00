/*
 * A parameter entry of a measurement. Its constructor is protected, so instances come only from
 * the internal CreateNew factory. All state is kept in DeltaAtParamBase.
 */
using System.Collections.Generic;

using IxvoTro.StructureTranslator.Models.Connection.Ethernet;

namespace IxvoTro.StructureTranslator.Models.DeltaAutoTests
{
    public class DeltaAtParameter : DeltaAtParamBase
    {
        protected DeltaAtParameter(int index, string name, int dataDisplayId, bool useIndexValue, IEnumerable<DeltaAtValue> values)
            : base(index, name, dataDisplayId, useIndexValue, values)
        {
        }

        internal static DeltaAtParameter CreateNew(int index, string name, int dataDisplayId, bool useIndexValue,
            IEnumerable<DeltaAtValue> values)
        {
            return new DeltaAtParameter(index, name, dataDisplayId, useIndexValue, values);
        }
    }
}
