/*
 * Creates the SQLite tables that describe one instrument family and fills them from measurement
 * and support-table data, all through the SqliteBaseInterface passed to each method. Each Create
 * method lists its columns as ClassSqliteProperty objects, sometimes adds raw constraint strings,
 * and hands both to CreateSQLiteTable, which renders them and calls CreateTable. Most Create
 * methods return a table name built from the family. The Insert methods take those returned names,
 * wrap their writes in a BEGIN/COMMIT pair, and walk the nested data down to one dictionary per
 * row for Insert. The family-name table must exist first, because CreateFamilyTable inserts into
 * it and the other family tables declare foreign keys to it.
 */
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data.SQLite;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using Ion.Translator.TrTrEnNi.SigmaPatAndroidTanslatorRepository;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.BaseStructures.Basics;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects.Sigma;

namespace IxvoTro.StructureTranslator.SqliteManipulator
{
    /// <summary>
    /// Klasa koja olaksava proces komanda sa hardkodovanim vrednostima. 
    /// </summary>
    public class DataBaseCreator
    {
        /// <summary>
        /// Kreiraj tabelu za upise Familija instrumenata
        /// </summary>
        public static void CreateFamilyNameTable(SqliteBaseInterface dbInterface)
        {
            // Each entry renders through ConvertToSqliteString. These give "Id INTEGER PRIMARY KEY
            // NOT NULL" and "FamilyName NVARCHAR(256) NOT NULL", where the hand type is used
            // because it is set and the column is not primary. The third gives "Notes TEXT", which
            // is nullable and so has no NOT NULL.
            var mainList = new List<ClassSqliteProperty>()
                {
                    new ClassSqliteProperty("Id", typeof(int), isprimary: true),
                     new ClassSqliteProperty("FamilyName", null,isNull: false,  handType: "NVARCHAR(256)"),
                     new ClassSqliteProperty("Notes", typeof(string), isNull: true),
                };

            // The name InstrumentFamilies is fixed. CreateFamilyTable inserts into this table and
            // the other family tables reference its Id, so this call must come before theirs.
            CreateSQLiteTable(dbInterface, "InstrumentFamilies", mainList);
        }

        /// <summary>
        /// Kreiraj familiju instrumenata
        /// </summary>
        /// <returns>novokreirana tabela instrumenta</returns>
        public static string CreateFamilyTable(SqliteBaseInterface dbInterface, InstrumentFamily familyName)
        {
            // Columns created without isNull default to NOT NULL, so FamilyId, SubFunctionId and
            // Welding are required even though they do not say so. For example, ("FamilyId",
            // typeof(int), isprimary: false) renders as "FamilyId INTEGER NOT NULL".
            var mainList = new List<ClassSqliteProperty>()
                {
                    new ClassSqliteProperty("Id", typeof(int), isprimary: true),
                     new ClassSqliteProperty("FamilyId", typeof(int), isprimary: false),
                     new ClassSqliteProperty("InstrumentNameMi", null,isNull: false,  handType: "NVARCHAR(256)"),
                     new ClassSqliteProperty("InstrumentGuid", null,isNull: false,  handType: "NVARCHAR(256)"),
                     new ClassSqliteProperty("FunctionId", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("SubFunctionId", typeof(int), isprimary: false),
                     new ClassSqliteProperty("Welding", typeof(int), isprimary: false),
                     new ClassSqliteProperty("FunctionName", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("NewLinkedMeasurementObjectId", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("ParamIndex", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("DigitIndex", typeof(int), isprimary: false, isNull: true),
                     new ClassSqliteProperty("ParameterType", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("ParameterUnit", typeof(string), isprimary: false, isNull: true),
                     new ClassSqliteProperty("ParameterCapture", typeof(string), isprimary: false, isNull: true),
                     new ClassSqliteProperty("ParamQuantity", typeof(string), isprimary:false, isNull: true),
                     new ClassSqliteProperty("Notes", typeof(string), isprimary: false, isNull: true),
                };

            // Extra strings are appended unchanged after the column definitions, where SQLite
            // expects table constraints. This one ties each row's FamilyId to a row of
            // InstrumentFamilies.
            var addList = new List<string>()
            {
                "FOREIGN KEY(FamilyId) REFERENCES InstrumentFamilies(Id)"
            };

            // The name is whatever familyName.ToString() returns, followed by a fixed suffix, so
            // each family gets its own table. Callers pass the returned name back as tableName to
            // InsertIntoFamilyTable.
            string tableName = familyName.ToString() + "_InstrumentTranslator";

            CreateSQLiteTable(dbInterface, tableName, mainList, addList);

            // The family row is added in its own transaction right after the table is created.
            // Calling this twice for the same family adds a second InstrumentFamilies row with the
            // same FamilyName, since that column has no unique constraint.
            dbInterface.ExecuteNonQuery("BEGIN");

            // Only FamilyName is supplied. Id is declared INTEGER PRIMARY KEY, which SQLite fills
            // with a new row id when it is omitted, and Notes is nullable.
            var record = new Dictionary<string, string>()
                    {
                        { "FamilyName", familyName.ToString()},
                    };
            // The generated Id is not read back here. The familyId that InsertIntoFamilyTable
            // writes into FamilyId comes from its own caller.
            dbInterface.Insert("InstrumentFamilies", record);

            dbInterface.ExecuteNonQuery("COMMIT");
            return tableName;
        }

        /// <summary>
        /// Kreiraj familiju instrumenata
        /// </summary>
        /// <returns>novokreirana tabela instrumenta</returns>
        public static string CreateFamilyLinkTable(SqliteBaseInterface dbInterface, InstrumentFamily familyName)
        {
            // This table has no Id column, so rows are identified only by the composite key added
            // below. SubFunctionId is TEXT here and holds the comma-joined sub-measurement ids
            // written by WriteValueFunctionData.
            var mainList = new List<ClassSqliteProperty>()
                {
                     new ClassSqliteProperty("FamilyId", typeof(int), isprimary: false),
                     new ClassSqliteProperty("InstrumentNameMi", null,isNull: false,  handType: "NVARCHAR(256)"),
                     new ClassSqliteProperty("FunctionId", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("SubFunctionId", typeof(string), isprimary: false,  isNull:false),
                     new ClassSqliteProperty("Welding", typeof(int), isprimary: false, isNull:false),
                     new ClassSqliteProperty("FunctionName", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("NewLinkedMeasurementObjectId", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("ParamIndex", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("DigitIndex", typeof(int), isprimary: false, isNull: true),
                     new ClassSqliteProperty("LinkedObjectId", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("LinkedObjectType", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("PrefixEnding", typeof(string), isprimary: false, isNull: true),
                     new ClassSqliteProperty("UnitEnding", typeof(string), isprimary: false, isNull: true),
                     new ClassSqliteProperty("Notes", typeof(string), isprimary: false, isNull: true),
                };

            // Two links that agree on FunctionId, SubFunctionId, NewLinkedMeasurementObjectId,
            // LinkedObjectId and LinkedObjectType cannot both be stored under this key.
            // PrefixEnding, UnitEnding and ParamIndex are not part of it, and all five key columns
            // are NOT NULL in mainList.
            var addList = new List<string>()
            {
                "PRIMARY KEY (FunctionId, SubFunctionId, NewLinkedMeasurementObjectId, LinkedObjectId, LinkedObjectType)",
                "FOREIGN KEY(FamilyId) REFERENCES InstrumentFamilies(Id)",
            };

            // The suffix differs from CreateFamilyTable, so one family gets separate function and
            // link tables. The returned name goes to InsertIntoFamilyTable as linksTableName.
            string tableName = familyName.ToString() + "_InstrumentLinksWithTypesTranslator";

            CreateSQLiteTable(dbInterface, tableName, mainList, addList);

            return tableName;
        }


        /// <summary>
        /// Kreiraj familiju instrumenata
        /// </summary>
        /// <returns>novokreirana tabela instrumenta</returns>
        public static string CreateFamilyLinkEnumTable(SqliteBaseInterface dbInterface, InstrumentFamily familyName)
        {
            // Id is an auto-numbered INTEGER PRIMARY KEY that WriteValueFunctionEnumLinksData
            // never fills. DigitIndex and Notes are the only nullable columns, and the writer
            // never supplies DigitIndex.
            var mainList = new List<ClassSqliteProperty>()
                {
                    new ClassSqliteProperty("Id", typeof(int), isprimary: true),
                     new ClassSqliteProperty("FamilyId", typeof(int), isprimary: false),
                     new ClassSqliteProperty("InstrumentNameMi", null,isNull: false,  handType: "NVARCHAR(256)"),
                     new ClassSqliteProperty("FunctionId", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("SubFunctionId", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("Welding", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("FunctionName", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("ParamIndex", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("DigitIndex", typeof(int), isprimary: false, isNull: true),
                     new ClassSqliteProperty("LinkingParameterId", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("OldEnumValue", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("NewAttributeId", typeof(int), isprimary: false, isNull: false),
                     new ClassSqliteProperty("Notes", typeof(string), isprimary: false, isNull: true),
                };

            var addList = new List<string>()
            {
                "FOREIGN KEY(FamilyId) REFERENCES InstrumentFamilies(Id)",
            };
            // The returned name is the enumTableName argument of InsertIntoFamilyTable.
            string tableName = familyName.ToString() + "_InstrumentLinksEnumeratedValuesMapping";
            CreateSQLiteTable(dbInterface, tableName, mainList, addList);
            return tableName;
        }

        /// <summary>
        /// Insert u svojih familiju
        /// </summary>
        public static void InsertIntoFamilyTable(SqliteBaseInterface dbInterface, int familyId, List<Tuple<string, List<MeasurementData>>> data, string tableName, string linksTableName, string enumTableName)
        {
            // One transaction covers every row written for the whole data list, across all three
            // tables, and the COMMIT below runs once the loops finish.
            dbInterface.ExecuteNonQuery("BEGIN");

            // Item1 of each tuple is the instrument name, written into both InstrumentNameMi and
            // InstrumentGuid. Item2 holds that instrument's measurements.
            foreach (Tuple<string, List<MeasurementData>> tuple in data)
            {
                foreach (MeasurementData measurementData in tuple.Item2)
                {
                    // totalni uradi.. jer oni uvek postoje!!
                    foreach (FunctObject functionObject in measurementData.FunctionObjects)
                    {
                        // Every function object writes one row into tableName plus one row per
                        // link into linksTableName.
                        WriteValueFunctionData(dbInterface, familyId, tableName, linksTableName, tuple, measurementData, functionObject);

                        // Enum mappings go only to enumTableName, and only for function objects.
                        // MeasurementStatus below is never checked for them.
                        if (functionObject.EnumsToAttributes.Count > 0)
                        {
                            WriteValueFunctionEnumLinksData(dbInterface, familyId, enumTableName, tuple, measurementData, functionObject);
                        }
                    }

                    // ovde moze i da bude null sa sme uvek null link doduduban
                    if (measurementData.MeasurementStatus != null)
                    {
                        // The status object goes through the same writer as the function objects,
                        // so it gets a function row and link rows but no enum rows.
                        WriteValueFunctionData(dbInterface, familyId, tableName, linksTableName, tuple, measurementData, measurementData.MeasurementStatus);
                    }

                }
            }

            dbInterface.ExecuteNonQuery("COMMIT");
        }

        /// <summary>
        /// U bazu upisi podatke funkcije i njene linkove
        /// </summary>
        private static void WriteValueFunctionData(SqliteBaseInterface dbInterface, int familyId, string tableName, string linksTableName, Tuple<string, List<MeasurementData>> tuple, MeasurementData measurementData, FunctObject functionObject)
        {
            // All values are strings, so numbers are turned into text here. ParamType is cast to
            // int first, so the column receives its number, for example "3". SubFunctionId joins
            // the sub-measurement ids with commas, so ids 2 and 5 become "2,5".
            // NewLinkedMeasurementObjectId takes only the first of BaseTypeLinks, and First()
            // throws InvalidOperationException when that sequence is empty.
            var record = new Dictionary<string, string>()
                    {
                        { "FamilyId", familyId.ToString()},
                        { "InstrumentNameMi", tuple.Item1},
                        { "InstrumentGuid", tuple.Item1}, // namerno jer Id se samo lociraju druge strane !!
                        { "FunctionId", measurementData.MeasurementId.ToString()},

                        { "SubFunctionId",
                            string.Join(",", measurementData.SubMeasurementId)},
                        { "Welding", measurementData.Welding.ToString()},
                        { "FunctionName", measurementData.FunctionName},
                        { "NewLinkedMeasurementObjectId", measurementData.BaseTypeLinks.First().Id.ToString()},
                        { "ParamIndex", functionObject.ParamIndex},
                        { "DigitIndex", functionObject.DigitIndex.ToString()},
                        { "ParameterType", ((int) functionObject.ParamType).ToString()},
                        { "ParameterUnit", functionObject.ParameterUnit},
                        { "ParameterCapture", functionObject.ParameterCapture},
                        { "ParamQuantity", functionObject.ParamQuantity},
                        { "Notes", string.Empty},
                    };
            dbInterface.Insert(tableName, record);

            // Each link becomes a row in the links table that copies the function's identifying
            // values, so links can be matched back to the function row on FunctionId,
            // SubFunctionId, ParamIndex and the other shared columns.
            foreach (LinkWithTypeAndValue linkWithTypeAndValue in functionObject.Links)
            {
                // FunctionId, SubFunctionId, NewLinkedMeasurementObjectId, LinkedObjectId and
                // LinkedObjectType here form the composite primary key of the links table.
                // LinkedObjectType is stored as its int value.
                var recordLink = new Dictionary<string, string>()
                    {
                        { "FamilyId", familyId.ToString()},
                        { "InstrumentNameMi", tuple.Item1},
                        { "FunctionId", measurementData.MeasurementId.ToString()},
                        { "SubFunctionId",
                            string.Join(",", measurementData.SubMeasurementId)},
                        { "Welding", measurementData.Welding.ToString()},
                        { "FunctionName", measurementData.FunctionName},
                        { "NewLinkedMeasurementObjectId", measurementData.BaseTypeLinks.First().Id.ToString()},
                        { "ParamIndex", functionObject.ParamIndex},
                        { "DigitIndex", functionObject.DigitIndex.ToString()}, // moze i null da bude
                        { "LinkedObjectId", linkWithTypeAndValue.LinkedObjectId.ToString()},
                        { "LinkedObjectType", ((int) linkWithTypeAndValue.LinkedObjectType).ToString()},
                    };
                    
                // Null or empty endings are left out of the record rather than written as empty
                // strings. Both columns are declared nullable in CreateFamilyLinkTable.
                if (!string.IsNullOrEmpty(linkWithTypeAndValue.PrefixEnding))
                {
                    recordLink.Add("PrefixEnding", linkWithTypeAndValue.PrefixEnding);
                }

                if (!string.IsNullOrEmpty(linkWithTypeAndValue.UnitEnding))
                {
                    recordLink.Add("UnitEnding", linkWithTypeAndValue.UnitEnding);
                }

                dbInterface.Insert(linksTableName, recordLink);
            }
        }

        /// <summary>
        /// U bazu upisi mapiranja enumeracija funkcije
        /// </summary>
        private static void WriteValueFunctionEnumLinksData(SqliteBaseInterface dbInterface, int familyId, string tableName, Tuple<string, List<MeasurementData>> tuple, MeasurementData measurementData, FunctObject functionObject)
        {
            // Each EnumToAttributeValue gives one row, and an empty collection writes nothing. The
            // caller's Count check therefore only skips an empty loop.
            foreach (EnumToAttributeValue enumToAttributeValue in functionObject.EnumsToAttributes)
            {
                // Unlike the function row, ParamIndex is converted with ToString here. Id and
                // DigitIndex are not supplied, so Id is auto-numbered and DigitIndex stays empty.
                var record = new Dictionary<string, string>()
                    {
                        { "FamilyId", familyId.ToString()},
                        { "InstrumentNameMi", tuple.Item1},
                        { "FunctionId", measurementData.MeasurementId.ToString()},
                        { "SubFunctionId", string.Join(",", measurementData.SubMeasurementId)},
                        { "Welding", measurementData.Welding.ToString()},
                        { "FunctionName", measurementData.FunctionName},
                        { "ParamIndex", functionObject.ParamIndex.ToString()},
                        { "OldEnumValue",  enumToAttributeValue.OldEnumSource},
                        { "NewAttributeId", enumToAttributeValue.NewAttributeIdTarget.ToString()},
                        { "LinkingParameterId", enumToAttributeValue.LinkingParameterId.ToString()},
                        { "Notes", string.Empty},
                    };
                dbInterface.Insert(tableName, record);
            }

        }


        /// <summary>
        /// Kreiraj tabelu jedinica
        /// </summary>
        public static string CreateSigmaUNitTable(SqliteBaseInterface dbInterface, InstrumentFamily familyName)
        {
            // These render as "Id TEXT NOT NULL" and "Unit TEXT". With isprimary false and no
            // extra constraints, the table has no key, so nothing in the schema stops the same Id
            // from appearing in several rows.
            var mainList = new List<ClassSqliteProperty>()
                {
                     new ClassSqliteProperty("Id", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("Unit", typeof(string), isNull: true),
                };
            var tableName = familyName.ToString() + "_Units";
            CreateSQLiteTable(dbInterface, tableName, mainList);

            return tableName;
        }

        /// <summary>
        /// Kreiraj tabelu kolicina
        /// </summary>
        public static string CreateSigmaQuantityTable(SqliteBaseInterface dbInterface, InstrumentFamily familyName)
        {
            // Same layout as the units table but with a Quantity column. Id is again TEXT NOT NULL
            // with no key.
            var mainList = new List<ClassSqliteProperty>()
                {
                     new ClassSqliteProperty("Id", typeof(string), isprimary: false, isNull: false),
                     new ClassSqliteProperty("Quantity", typeof(string), isNull: true),
                };
            string tableName = familyName.ToString() + "_Quantity";
            CreateSQLiteTable(dbInterface, tableName, mainList);

            return tableName;
        }

        /// <summary>
        /// Kreiraj tabelu u dataBase!!
        /// </summary>
        /// <param name="tableIn">Naziv tabela</param>
        /// <param name="mainList">Main lista ugradjenih atributa</param>
        /// <param name="addList">Dodatni atributi nestandardni</param>
        private static bool CreateSQLiteTable(SqliteBaseInterface dbInterface, string tableIn, List<ClassSqliteProperty> mainList, List<string> addList = null)
        {
            // Each property becomes one column-definition string, kept in mainList order, for
            // example "Notes TEXT".
            var list = mainList.Select((classSqliteProperty) => classSqliteProperty.ConvertToSqliteString()).ToList();

            // A null addList means no constraints, so the list then holds only column definitions.
            if (addList != null)
            {
                // Constraints are appended after all columns because SQLite requires table
                // constraints to follow the column definitions.
                list.AddRange(addList);
            }

            // CreateTable's bool is passed back, but the public Create methods in this class
            // discard it.
            return dbInterface.CreateTable(tableIn, list);
        }

        /// <summary>
        /// Insert u svojih familiju
        /// </summary>
        public static void InsertSupportTablesToFamilyTable(SqliteBaseInterface baseInterface, int instrumetnId, List<Tuple<string, List<ISupportTable>>> value, string sigmaQuantityTable, string sigmaUnitTable)
        {

            // One transaction wraps all unit and quantity rows from every tuple.
            baseInterface.ExecuteNonQuery("BEGIN");

            foreach (Tuple<string, List<ISupportTable>> tuple in value)
            {
                // Each support table is checked against both types independently. Objects of any
                // other support-table type are passed over without error.
                foreach (ISupportTable supportTable in tuple.Item2)
                {
                    if (supportTable is SupportTableUnits)
                    {
                        SupportTableUnits supportTableUnits = supportTable as SupportTableUnits;
                        // Rows go to sigmaUnitTable, the name returned by CreateSigmaUNitTable.
                        WriteValueSigmaUnitTable(baseInterface, sigmaUnitTable, supportTableUnits);
                    }

                    if (supportTable is SupportTableQuantity)
                    {
                        SupportTableQuantity supportTableQuantity = supportTable as SupportTableQuantity;
                        // Rows go to sigmaQuantityTable, the name returned by
                        // CreateSigmaQuantityTable.
                        WriteValueSigmaQuantityTable(baseInterface, sigmaQuantityTable, supportTableQuantity);
                    }
                }
            }

            baseInterface.ExecuteNonQuery("COMMIT");

        }

        /// <summary>
        /// Writes one (Id, Unit) row per element of the support table into the units table, inside
        /// the caller's transaction.
        /// </summary>
        private static void WriteValueSigmaUnitTable(SqliteBaseInterface dbInterface, string tableName, SupportTableUnits tableContent)
        {

            // Data is cast to IEnumerable<UnitElement>, which throws InvalidCastException if it
            // holds anything else.
            foreach (UnitElement mainElement in (IEnumerable<UnitElement>)tableContent.Data)
            {
                // UnitId is turned into text because Id is a TEXT column in this table.
                var record = new Dictionary<string, string>()
                    {
                       { "Id", mainElement.UnitId.ToString()}, // namerno jer Id se samo lociraju druge strane !!
                       { "Unit", mainElement.Unit},
                    };
                dbInterface.Insert(tableName, record);
            }

        }


        /// <summary>
        /// Follows the same pattern as WriteValueSigmaUnitTable, writing (Id, Quantity) rows into
        /// the quantity table inside the caller's transaction.
        /// </summary>
        private static void WriteValueSigmaQuantityTable(SqliteBaseInterface dbInterface, string tableName, SupportTableQuantity tableContent)
        {

            // The cast of Data to IEnumerable<QuantityElement> throws InvalidCastException for any
            // other content.
            foreach (QuantityElement mainElement in (IEnumerable<QuantityElement>)tableContent.Data)
            {
                var record = new Dictionary<string, string>()
                    {
                       { "Id", mainElement.QuantityId.ToString()}, // namerno jer Id se samo lociraju druge strane !!
                       { "Quantity", mainElement.Quantity},
                    };
                dbInterface.Insert(tableName, record);
            }

        }


        /// <summary>
        /// Builds the welding variant of the test-code table. Its columns match
        /// CreateSigmaTestCodeTable, except that ParamLimitType may be null here.
        /// </summary>
        public static string CreateSigmaTestCodeWeldingTable(SqliteBaseInterface baseInterface, InstrumentFamily familyName)
        {
            // The positional false, false are isprimary and isNull, so DigitIndex renders as
            // "DigitIndex TEXT NOT NULL". ParamLimitType, with isNull true, renders as
            // "ParamLimitType INTEGER".
            var mainList = new List<ClassSqliteProperty>()
                {
                    new ClassSqliteProperty("DigitIndex", typeof(string), false, false),
                     new ClassSqliteProperty("DigitIndexColumn", typeof(int), isNull: false),
                     new ClassSqliteProperty("FunctionName", typeof(string), isNull: false),
                     new ClassSqliteProperty("FunctionId", typeof(int), isNull: false),
                     new ClassSqliteProperty("Digit", typeof(string), isNull: false),
                     new ClassSqliteProperty("ParameterName", typeof(string), isNull: true),
                     new ClassSqliteProperty("ParameterValue", typeof(string), isNull: true),
                     new ClassSqliteProperty("ParamLimitType", typeof(int), isNull: true)
                };
            // The suffix comes from TableNamesAndConstants and is joined to the family name with
            // an underscore.
            var tableName = familyName.ToString() + "_" + TableNamesAndConstants.INSTRUMENT_SIGMA_TESTCODE_WELDING_TABLE;
            CreateSQLiteTable(baseInterface, tableName, mainList);

            return tableName;
        }

        /// <summary>
        /// Builds the default test-code table, with the same columns as the welding one except that
        /// ParamLimitType is NOT NULL.
        /// </summary>
        public static string CreateSigmaTestCodeTable(SqliteBaseInterface baseInterface, IxvoTro.BaseStructures.InstrumentsDefinitions.InstrumentFamily familyName)
        {
            var mainList = new List<ClassSqliteProperty>()
                {
                    new ClassSqliteProperty("DigitIndex", typeof(string), false, false),
                     new ClassSqliteProperty("DigitIndexColumn", typeof(int), isNull: false),
                     new ClassSqliteProperty("FunctionName", typeof(string), isNull: false),
                     new ClassSqliteProperty("FunctionId", typeof(int), isNull: false),
                     new ClassSqliteProperty("Digit", typeof(string), isNull: false),
                     new ClassSqliteProperty("ParameterName", typeof(string), isNull: true),
                     new ClassSqliteProperty("ParameterValue", typeof(string), isNull: true),
                     new ClassSqliteProperty("ParamLimitType", typeof(int), isprimary: false, isNull: false),
                };
            var tableName = familyName.ToString() + "_" + TableNamesAndConstants.INSTRUMENT_SIGMA_TESTCODE_TABLE;
            CreateSQLiteTable(baseInterface, tableName, mainList);

            return tableName;
        }

        /// <summary>
        /// The table-name parameters come in welding-then-default order here, but they are passed
        /// below in WriteValueSigmaSupportTable's order of default then welding. Keep both orders
        /// in mind when changing either signature.
        /// </summary>
        public static void InsertSupportTablesTestCodesToFamilyTable(SqliteBaseInterface baseInterface, int i, List<Tuple<string, List<ISupportTable>>> value, string sigmaTestCodesWeldingTable, string sigmaTestCodesTable)
        {
            // A single transaction wraps the rows written to both test-code tables.
            baseInterface.ExecuteNonQuery("BEGIN");

            foreach (Tuple<string, List<ISupportTable>> tuple in value)
            {
                foreach (ISupportTable supportTable in tuple.Item2)
                {
                    // Only SupportTableTestCodes entries are written here. Unit and quantity
                    // tables in the same list are skipped and handled by
                    // InsertSupportTablesToFamilyTable.
                    if (supportTable is SupportTableTestCodes)
                    {
                        SupportTableTestCodes supportTableUnits = supportTable as SupportTableTestCodes;
                        WriteValueSigmaSupportTable(baseInterface, sigmaTestCodesTable, sigmaTestCodesWeldingTable, supportTableUnits);
                    }
                }
            }

            baseInterface.ExecuteNonQuery("COMMIT");
        }

        /// <summary>
        /// Flattens the test-code hierarchy into rows: one row per ParameterLimit, carrying its
        /// digit, table and function values, and routed by the name of the TestCodeData it came
        /// from.
        /// </summary>
        private static void WriteValueSigmaSupportTable(SqliteBaseInterface baseInterface, string sigmaTestCodesTable, string sigmaTestCodesWeldingTable, SupportTableTestCodes tableContent)
        {
            // Casting Data to TestCodesTables throws InvalidCastException if the support table
            // holds something else.
            var mainElement = ((TestCodesTables)tableContent.Data).TestCodeDataTables;

            foreach (TestCodeData testCodeData in mainElement)
            {
                foreach (Table table in testCodeData.Table)
                {
                    foreach (Digit digit in table.digitList)
                    {
                        foreach (ParameterLimit item in digit.parameterList)
                        {
                            // For example, a table with digitIndex 3 and functionId 7, a digit
                            // "A", and a limit at column 2 with elementType value 1 gives
                            // DigitIndex "3", DigitIndexColumn "2", FunctionId "7", Digit "A" and
                            // ParamLimitType "1".
                            var record = new Dictionary<string, string>()
                            {
                                { "DigitIndex", table.digitIndex.ToString()},
                                { "DigitIndexColumn", item.columnnPosition.ToString()},
                                { "FunctionName", table.functionName},
                                { "FunctionId", table.functionId.ToString()},
                                { "Digit", digit.digitChar},
                                { "ParameterName", item.name},
                                { "ParameterValue", item.value},
                                { "ParamLimitType", ((int)item.elementType).ToString()},
                            };
                            // The match is exact and case-sensitive, and a null name throws
                            // NullReferenceException. A record whose name is neither "default" nor
                            // "welding" is built but written nowhere.
                            if (testCodeData.name.Equals("default"))
                                baseInterface.Insert(sigmaTestCodesTable, record);
                            if (testCodeData.name.Equals("welding"))
                                baseInterface.Insert(sigmaTestCodesWeldingTable, record);

                        }
                    }
                }
            }
        }


    }

}
