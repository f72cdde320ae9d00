using System;

namespace InterLayer
{
    /// <summary>Class holds connection methode to SqlLiteIxvoTro</summary>
    public class ToSqlInterface
    {
        /// <summary>Table names of the general database</summary>
        public const string HeaderDatas = "HeaderDatas";
        public const string AttributeValues = "AttributeValues";
        public const string GeneralNamedGroups = "GeneralNamedGroups";
        public const string Parameters = "Parameters";

        /// <summary>FamilyId of the measurement limit rows: their attribute values and their formula connections</summary>
        public enum AttributeValuesTargets : uint
        {
            CustomFormula = BaseClasses.EntityType.MeasurementLimit,
            Values = BaseClasses.EntityType.MeasurementLimitValues,
        }

        /// <summary>GroupTypeId of the named groups</summary>
        public enum NamedGroupDescriptions : uint
        {
            MeasurementLimits = BaseClasses.EntityType.MeasurementLimits,
        }

        /// <summary>Connection to Sqlite database. Has in memory load capability!</summary>
        /// <param name="path">File path to Sqlite database.</param>
        /// <param name="createFile">Create file if necessary.</param>
        /// <param name="sqliteDataBaseType">What type of database should be created - General(default for basic db opening) </param>
        /// <returns></returns>
        internal static SqlLiteIxvoTro.SqlLiteIxvoTro ConnectToTheDataBase(string path, bool createFile, bool passwordProtected, SqliteDataBaseType sqliteDataBaseType = SqliteDataBaseType.GeneralDataBase)
        {
            // In-memory mode is used only when the configured loading target is DataBase.
            bool move2memory = AppConfigInstance.DataContainerInfo.LoadingTarget == AppConfiguration.DataContainerInfo.DataBaseSchemaLoadingFile.DataBase;
            string pass = "";
            // Each database type opens with its own password; any other type throws before
            // anything is opened.
            switch (sqliteDataBaseType)
            {
                case SqliteDataBaseType.GeneralDataBase:
                    pass = "<general-database-password>";
                    break;
                case SqliteDataBaseType.LanguageTranslationDataBase:
                    pass = "<translation-database-password>";
                    break;
                default:
                    throw new Exception("SqliteDataBaseType not supported!");
            }

            // Outside memory mode, every call returns a new file connection that the caller owns
            // and must dispose.
            if (move2memory)  //in memory init!
            {
                // The first request for a path copies the file into an in-memory database stored
                // under that path; later requests return the same shared in-memory connection.
                if (SqlLiteIxvoTro.InMemoryDb.GetInterface(path) == null)  //gre za prvo prgovoritev!
                {
                    SqlLiteIxvoTro.SqlLiteIxvoTro orgIfc = new SqlLiteIxvoTro.SqlLiteIxvoTro(path, pass, true, createFile, passwordProtected);
                    SqlLiteIxvoTro.SqlLiteIxvoTro memIfc = new SqlLiteIxvoTro.SqlLiteIxvoTro(":memory:", pass, false, createFile, passwordProtected);
                    // The copy must finish before the file connection is disposed on the next
                    // line.
                    orgIfc.BackupDataBaseTo(memIfc);
                    orgIfc.Dispose();
                    SqlLiteIxvoTro.InMemoryDb.CreateInstance(path, memIfc);
                }
                return SqlLiteIxvoTro.InMemoryDb.GetInterface(path);
            }
            else
                return new SqlLiteIxvoTro.SqlLiteIxvoTro(path, pass, move2memory, createFile, passwordProtected);  //return only to instance
        }
    }
}
