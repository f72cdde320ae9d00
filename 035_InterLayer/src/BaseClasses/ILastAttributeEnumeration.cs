namespace InterLayer.BaseClasses
{
    /// <summary>
    /// This is needed for classes to remember last attribute enumeration id
    /// </summary>
    public interface ILastAttributeEnumeration
    {
        /// <summary>
        /// Each call should hand out a new id for saving an attribute.
        /// </summary>
        int GetNewAttributeSavingId();
    }
}
