using System;

namespace Manager.Util
{
    public static class DatabaseUtils
    {
        /// <summary>
        /// A new key for a node of a project file: 32 hex digits of a new GUID, or its first
        /// length digits.
        /// </summary>
        public static string GetUniqueKey(int length = 32)
        {
            string key = Guid.NewGuid().ToString("N");
            return length < key.Length ? key.Substring(0, length) : key;
        }
    }
}
