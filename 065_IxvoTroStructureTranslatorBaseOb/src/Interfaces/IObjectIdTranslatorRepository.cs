using System.Collections.Generic;
using System.Reflection;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// Reads the tables, embedded in an assembly, that map an instrument's object ids to the
    /// program's structure objects.
    /// </summary>
    public interface IObjectIdTranslatorRepository
    {
        List<TrBaseObjectIdTranslator> GetData(Assembly assembly, string baseObjectsTranslatorXmlFile, IntRegionRep intReg = null);
        List<BaseEnumTranslatorObject> GetEnumTraslatedDataWithFullFileName(Assembly asm, string fulFileName);
    }
}
