/*
 * Holds a process-wide dictionary of InstrumentSupportInfo keyed by int, which is loaded once on
 * the first GetDictionary call.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr;

namespace InterLayer.DdrLoader.Repositories.InstrumentSupportInfoHandlers
{
    public static class MeasurementInfoHandler
    {
        private static Dictionary<int, InstrumentSupportInfo> result = new Dictionary<int, InstrumentSupportInfo>();

        private static bool isLoaded = false;

        public static Dictionary<int, InstrumentSupportInfo> GetDictionary()
        {
            // isLoaded is set only after LoadDictionary returns, and every call gets the same
            // shared dictionary instance.
            if (!isLoaded)
            {
                LoadDictionary();
                isLoaded = true;
            }


            return result;
        }

        private static void LoadDictionary()
        {

        }
    }
}
