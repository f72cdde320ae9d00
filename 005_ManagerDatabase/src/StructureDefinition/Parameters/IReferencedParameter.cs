/*
 * Contract for a parameter that reports whether it has a reference and exposes its allowed values
 * and a settable value.
 */
using System;
using InterLayer.Common.CommonSimpleNodes;

namespace Manager.Database.StructureDefinition.Parameters
{
    public interface IReferencedParameter
    {
        bool HasReference { get; }

        SimpleNodes Values { get; }

        Object Value { get; set; }
    }
}
