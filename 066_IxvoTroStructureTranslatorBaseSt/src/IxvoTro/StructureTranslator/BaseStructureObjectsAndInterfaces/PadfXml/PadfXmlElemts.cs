/*
 * Names the XML elements and attributes of the structure file format as string constants, so
 * writer and reader code spell each name in one place. TrStructureObject.ToXml writes a structure
 * object with these names, and its XElement constructor reads GENERAL_ID and BASE_OBJ_ID back, so
 * a value changed here changes both sides. As const fields, the values are copied into each using
 * assembly at compile time, so callers in other assemblies keep the old text until rebuilt. XML
 * names are case-sensitive, and files written with an old value no longer match a new one.
 */
using System;
using InterLayer.BaseClasses;
using static InterLayer.InterLayer;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.BaseStructures;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;


namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.PadfXml
{
    public class PadfXmlElemts
    {
        #region General_Data_Defs
        public const string TEXT_EMPTY = "";

        public const string GENERAL_DATA = "Data";
        public const string GENERAL_HEADER = "Header";
        public const string GENERAL_DATABASE = "Database";
        public const string HEADER_VERSION = "Version";

        public const string GENERAL_DATETIME = "DT";


        public const string HEADER_REGION_ID = "RegionId";
        public const string HEADER_CHILD_REGION_ID = "ChildRegionId";
        public const string HEADER_FILE_CREATOR = "FileCreator";
        public const string HEADER_ASSEMBLY_VERSION = "AssemblyVersion";
        public const string HEADER_FILE_OWNER = "FileCreator";
        public const string HEADER_DATABASE_VERSION = "DatabaseVersion";
        public const string HEADER_LAST_USED_DATABASE_VERSION = "LastUsedDatabaseVersion";
        public const string HEADER_LAST_SAVED_DATE = "LastSavedDate";





        /// <summary>
        /// Used as an attribute, not an element, on each structure object element, where it carries
        /// the object's GuId.
        /// </summary>
        public const string GENERAL_ID = "Id";
        /// <summary>
        /// Holds the name, which TrStructureObject takes from its naming parameter and writes as
        /// empty text when there is none.
        /// </summary>
        public const string GENERAL_NAME = "N";
        public const string GENERAL_VALUE = "V";
        public const string GENERAL_GENERIC_VALUE = "GV";
        public const string GENERAL_GENERIC_VALUE_TYPE_ATTRIBUTE = "GVTy";
        public const string GENERAL_GENERIC_VALUE_ATTRIBUTE_ID = "AtId";


        /// <summary>
        /// Written by TrStructureObject even when the comment is null, and then it is an empty
        /// element.
        /// </summary>
        public const string GENERAL_COMMENT = "C";
        public const string GENERAL_STATUS = "S";
        public const string RAW_INSTRUMENT_VALUE = "RawIV";
        public const string GENERAL_TYPE = "Type";
        public const string GENERAL_MIN = "Min";
        public const string GENERAL_MAX = "Max";


        #endregion

        #region BaseElement_Data_Defs
        /// <summary>
        /// Root element of one structure object; its children are written as OID, N, PID, Ps, Ms
        /// and C, in that order.
        /// </summary>
        public const string BASE_ELEMENT = "SO";
        /// <summary>
        /// Holds the database id of the base object, parsed back with Convert.ToInt32.
        /// </summary>
        public const string BASE_OBJ_ID = "OID";
        /// <summary>
        /// Holds the parent's GuId, or "-1" for an object without a parent.
        /// </summary>
        public const string BASE_PARENT_ID = "PID";
        /// <summary>
        /// Element name that TrParameterStructureObject passes to the base ToXml; only set
        /// parameters appear under Ps.
        /// </summary>
        public const string BASE_ELEMENT_PARAMETER = "P";
        public const string BASE_ELEMENT_PARAMETERS = "Ps";
        public const string BASE_ELEMENT_ATTACHMENT = "A";
        public const string BASE_ELEMENT_ATTACHMENTS = "As";
        public const string BASE_ELEMENT_MEASUREMENT_MEASUREMENT = "M";
        /// <summary>
        /// Holds both the measurement and the inspection elements of an object.
        /// </summary>
        public const string BASE_ELEMENT_MEASUREMENT_MEASUREMENTS = "Ms";
         
        public const string BASE_ELEMENT_MEASUREMENT_FUNCTION_ID = "MID";
        public const string BASE_ELEMENT_MEASUREMENT_FUNCTION_RESULT = "R";
        public const string BASE_ELEMENT_MEASUREMENT_FUNCTION_RESULTS = "Rs";
        public const string BASE_ELEMENT_MEASUREMENT_FUNCTION_PARAMETER = "MP";
        public const string BASE_ELEMENT_MEASUREMENT_FUNCTION_PARAMETERS = "MPs";
        public const string BASE_ELEMENT_MEASUREMENT_INSPECTION = "IT";
        public const string BASE_ELEMENT_MEASUREMENT_INSPECTION_ID = "IID";
        public const string BASE_ELEMENT_MEASUREMENT_LIMIT = "L";
        public const string BASE_ELEMENT_MEASUREMENT_LIMITS = "Ls";
        public const string BASE_ELEMENT_MEASUREMENT_GRAPH = "G";
        public const string BASE_ELEMENT_MEASUREMENT_GRAPH_ID = "GID";
        public const string BASE_ELEMENT_MEASUREMENT_GRAPHS = "Gs";

        public const string BASE_ELEMENT_MEASUREMENT_STREAM = "ST";
        public const string BASE_ELEMENT_MEASUREMENT_STREAMS = "STs";

        public const string BASE_ELEMENT_MEASUREMENT_AXES = "AX";
        public const string BASE_ELEMENT_MEASUREMENT_AXIS = "AXs";

        public const string BASE_ELEMENT_MEASUREMENT_GRAPH_POINT = "PT";
        public const string BASE_ELEMENT_MEASUREMENT_GRAPH_POINTS = "PTs";
        public const string BASE_ELEMENT_AUTOTEST = "AT";


        public const string BASE_ELEMENT_STEP_INDEX = "Step";

        public const string BASE_ELEMENT_INSTRUMENT = "I";
        public const string BASE_ELEMENT_INSTRUMENTS = "Is";
        public const string BASE_ELEMENT_INSTRUMENT_GUID = "IGuId";
        public const string BASE_ELEMENT_INSTRUMENT_SERIAL = "ISer";

        public const string BASE_ELEMENT_INSTRUMENT_NAME = "INm";
        public const string BASE_ELEMENT_INSTRUMENT_MINAME = "IMiNm";


        public const string BASE_ELEMENT_INSTRUMENT_INST_CODE = "ICode";
        public const string BASE_ELEMENT_INSTRUMENT_CAL_DATE = "ICalD";
        public const string BASE_ELEMENT_INSTRUMENT_FIRMWARE_VER = "ISwV";
        public const string BASE_ELEMENT_INSTRUMENT_HW_VER = "IHwV";
        public const string BASE_ELEMENT_INSTRUMENT_LANG = "ILang";

        public const string BASE_ELEMENT_INSTRUMENT_FIRM_DATA = "IFiD";
        public const string BASE_ELEMENT_INSTRUMENT_USR_DATA = "IUsD";
        public const string BASE_ELEMENT_INSTRUMENT_DOC_VER = "IDocV";
        public const string BASE_ELEMENT_INSTRUMENT_IPCODE = "IPCode";
        #endregion BaseElement_Data_Defs
    }
}
