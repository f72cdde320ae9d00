/*
 * Writes a fuse or a fuse type as a single line of bracketed fields, with ids zero-padded to three
 * digits; no line break is added.
 */
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Fuses;
using InterLayer.Measurements.DataSets.Parameter;

namespace InterLayer.Overloaders
{
    public static class FuseExporter
    {
        public static string ToTextStructure(this Fuse fuse, string leadStr = null)
        {
            // Example: lead "L" and Id 4 give "L.Fuse[Id=004].FT=[...]", followed by disconnection
            // time, rated current and value.
            return leadStr + ".Fuse[Id=" + fuse.Id.ToString("D3") + "]"
                                   + string.Format(".FT=[{0}]", fuse.FuseType)
                                   + string.Format(".DT=[{0}]", fuse.DisconnectionTime)
                                   + string.Format(".RC=[{0}]", fuse.RatedCurrent)
                                   + string.Format(".V=[{0}]", fuse.Value);
        }

        public static string ToTextStructure(this FuseType fuseType, string leadStr = null)
        {
            return "FuseType"+ "[Id=" + fuseType.Id.ToString("D3") + "]"
                   + string.Format(".FT=[{0}]", fuseType.FuseValueType)
                   + ".FU=[" + fuseType.Unit + "]"
                   + ".FN=[" + fuseType.Name + "]";
        }


    }
}
