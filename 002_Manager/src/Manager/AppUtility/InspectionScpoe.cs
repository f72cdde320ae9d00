/*
 * Lists the inspection scopes, each labelled with a HumanReadable text used for display.
 */
using Manager.Util;

namespace Manager.AppUtility
{
    public enum InspectionScpoe
    {
        [HumanReadable("Visual")]
        Visual,
        [HumanReadable("Functional")]
        Functional,
        [HumanReadable("Selected raster")]
        SelecedRaster
    }
}
