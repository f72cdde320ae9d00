/*
 * Serializable fuse value kinds coded 1 and 2; no member is 0.
 */
using System;

namespace InterLayer.Fuses
{
    [Serializable]
    public enum FuseValueType
    {
        ShortCircuitCurrent = 1,
        LoopImpedance       = 2
    }
}
