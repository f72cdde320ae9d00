/*
 * Classifies an update by what it updates and how urgent it is.
 */
namespace Ion.Tools.Updates
{
    public enum UpdateCategory
    {
        Software,
        Firmware
    }

    public enum UpdateImportance
    {
        Normal,
        Critical
    }
}
