/*
 * Supplies company and application name strings. Their defaults come from field initializers, and
 * the static constructor may overwrite them through conditional methods chosen by build symbols.
 * The getters return the current fields, and getLongAppName joins them.
 */
using System;
using System.Diagnostics;

namespace Manager.Util
{
    public static class VersionDependencies
    {
        private static string name = "Elsalix";
        private static string proName = "PRO";
        private static string appName = "PATLink PRO";

        static VersionDependencies()
        {
            // Call order settles conflicts: if both symbols are defined, getMIVATORName runs after
            // getCAName, so its name wins, and getMIVATORAppName likewise overrides getCAAppName.
            getCAName();
            getMIVATORName();
            getCAProName();
            getCAAppName();
            getMIVATORAppName();
        }

        public static string GetCompanyName()
        {
            return name;
        }

        public static string getAppName()
        {
            return appName;
        }

        public static string getProName()
        {
            return proName;
        }

        public static string getLongAppName()
        {
            // The parts are joined with single spaces; when proName is empty the last separator
            // remains, so the result ends in a space.
            return GetCompanyName() + " " + getAppName() + " " + getProName();
        }
       
        
        /// <summary>
        /// Calls to these methods are removed by the compiler unless the CA or MIVATOR symbol is
        /// defined. Each one only changes a field when it is called.
        /// </summary>
        [Conditional("CA")]
        static void getCAName()
        {
            name = "Garlevo Qualevel";
        }

        [Conditional("MIVATOR")]
        static void getMIVATORName()
        {
            name = "Mivator";
        }

        [Conditional("CA")]
        static void getCAProName()
        {
            proName = String.Empty;
        }

        [Conditional("CA")]
        static void getCAAppName()
        {
            appName = "CA Link";
        }

        [Conditional("MIVATOR")]
        static void getMIVATORAppName()
        {
            appName = "MultiLink";
        }


    }
}
