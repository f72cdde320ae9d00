/*
 * Declares start, add and commit steps for one SQLite output file. The add methods take
 * measurement data or support tables for one instrument family and instrument, and report success
 * as a bool.
 */
using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.BaseStructures.InstrumentsDefinitions;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    public interface ISqliteManipulator
    {
        void StartNewFile(string fileName);
        bool AddDataToSqlite(List<MeasurementData> objects, InstrumentFamily family, string instrument);
        bool AddSupportTablesToSqlite(List<ISupportTable> tableList, InstrumentFamily family, string instrument);
        bool CommitFile();
    }



    /// <summary>
    /// Pairs a table name with untyped content, so tables of differing shapes fit one list.
    /// </summary>
    public interface ISupportTable
    {
        string Name { get; }
        object Data { get; }
    }

}
