/*
 * Kinds of group; AreaGroup is 0, so it is the default value.
 */
namespace InterLayer.BaseClasses
{
    public enum GroupTypes
    {
        AreaGroup = 0,
    }
}
