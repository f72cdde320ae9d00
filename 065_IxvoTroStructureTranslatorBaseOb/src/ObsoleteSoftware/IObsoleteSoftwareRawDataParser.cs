/*
 * Declares a parser that reads a file into raw data of type T for a profile code, and lists its
 * StructureInstrument entries.
 */
using IxvoTro.BaseStructures;
using System.Collections.Generic;
using System.IO;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware
{

    public interface IObsoleteSoftwareRawDataParser<T>
    {
        T GetObsoleteSoftwareRawData(FileInfo fileInfo, string instrumentProfileCode);
        IEnumerable<StructureInstrument> GetStructureInstruments(FileInfo fileInfo);

    }
}
