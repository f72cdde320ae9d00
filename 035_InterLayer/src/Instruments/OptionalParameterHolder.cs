/*
 * Binds the generic BaseHolderBlock to ExtendedParameter, passing the held parameter straight to
 * the base constructor.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using System;
using InterLayer.OptionalItems.Parameters;

namespace InterLayer.Instruments
{
    [Serializable]
    public class OptionalParameterHolder : BaseHolderBlock<ExtendedParameter>
    {
        public OptionalParameterHolder(ExtendedParameter baseObject) : base(baseObject) { }
    }
}
