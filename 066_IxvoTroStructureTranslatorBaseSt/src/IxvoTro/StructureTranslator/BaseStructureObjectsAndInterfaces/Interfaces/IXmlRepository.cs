using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// Interface for all classes that convert from BaseStructureObjects to base names used for XmlDocuments.
    /// </summary>
    public interface IXmlRepository
    {
        /// <summary>
        /// Convert a BaseStructerObject to an XmlDocument element base name.
        /// </summary>
        /// <param name="structureProject">The base element.</param>
        /// <returns>True if successful, else false.</returns>
        bool ToXml(BaseStructureProject structureProject);
    }
}
