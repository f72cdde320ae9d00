using System;

namespace Manager.Util
{
    public static class MAssembly
    {
        /// <summary>
        /// The simple name of the assembly that holds the type, e.g. "ReportsEVS".
        /// </summary>
        public static string GetAssemblyName(Type type)
        {
            return type.Assembly.GetName().Name;
        }
    }
}
