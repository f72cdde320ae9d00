/*
 * Byte-backed yes/no flag whose True value is 2, not 1.
 */
namespace Manager.AppUtility
{
    public enum IncludeAttachments : byte
    {
        False = 0,
        True = 2
    }
}
