using System;

namespace Manager.Util
{
    /// <summary>
    /// Keys of the records in the project files (structure objects, measurements, inspections,
    /// attachments).
    /// </summary>
    public static class DatabaseUtils
    {
        /// <summary>
        /// A new key, unique across files: the 32 hexadecimal digits of a new GUID.
        /// </summary>
        public static string GetUniqueKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// A new random key of the given length (at most 32), for keys that need only be unique
        /// among their siblings.
        /// </summary>
        public static string GetUniqueKey(int length)
        {
            return GetUniqueKey().Substring(0, length);
        }
    }
}
