/*
 * Bit flags for equipment kinds, so values combine: Appliance | Machine is 1 + 8 = 9, and None (0)
 * means no kind set.
 */
using System;

namespace InterLayer.DBParameters.DataSets.StructureObjects
{
    [Flags]
    public enum EquipmentType
    {
        None                = 0,
        Appliance           = 1 << 0,
        ApplianceMedical    = 1 << 1,
        ApplianceWelding    = 1 << 2,
        Machine             = 1 << 3,
        Switchgear          = 1 << 4,
        Evse                = 1 << 5,
    }
}
