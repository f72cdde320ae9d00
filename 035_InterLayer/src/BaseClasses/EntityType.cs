namespace InterLayer.BaseClasses
{
    /// <summary>
    /// Values are grouped in blocks of 100 per family: the round hundred names the collection, +1 a
    /// single item, and the next numbers its values and groups. A new family needs its own block,
    /// and existing numbers must keep their values if they are ever stored.
    /// </summary>
    public enum EntityType
    {
        /// <summary>
        /// Structure parameters and objects
        /// </summary>
        StructureObjects = 100,
        StructureObject = 101,
        StructureObjectGroups = 102,
        StructureParametersObjectGroups = 103,

        /// <summary>
        /// Parameters
        /// </summary>
        Parameters = 200,
        Parameter = 201,
        ParameterValues = 202,
        ParameterGroups = 203,

        /// <summary>
        /// Measurements
        /// </summary>
        Measurements = 300,
        Measurement = 301,
        /// <summary>
        /// 302 is left unused in this block, so the group entry is 303 rather than 302.
        /// </summary>
        MeasurementGroups = 303,

        /// <summary>
        /// Measurement parameters
        /// </summary>
        MeasurementParameters = 400,
        MeasurementParameter = 401,
        MeasurementParameterValues = 402,
        MeasurementParameterGroups = 403,

        /// <summary>
        /// Profile parameters
        /// </summary>
        ProfileParameters = 500,
        ProfileParameter = 501,
        ProfileParameterValues = 502,
        ProfileParameterGroups = 503,

        /// <summary>
        /// Instruments parameters
        /// </summary>
        Instruments = 600,
        Instrument = 601,
        /// <summary>
        /// In this block and several below, groups take +2 because there is no values entry.
        /// </summary>
        InstrumentGroups = 602,

        /// <summary>
        /// Instrument profiles
        /// </summary>
        InstrumentProfiles = 700,
        InstrumentProfile = 701,
        InstrumentProfileGroups = 702,

        /// <summary>
        /// Measurement Results
        /// </summary>
        MeasurementResults = 800,
        MeasurementResult = 801,
        MeasurementResultValues = 802,
        MeasurementResultGroups = 803,

        /// <summary>
        /// Measurement Limits
        /// </summary>
        MeasurementLimits = 900,
        MeasurementLimit = 901,
        MeasurementResultLimit = MeasurementLimit,
        MeasurementLimitValues = 902,
        MeasurementLimitGroups = 903,

        /// <summary>
        /// Measurement Graphs
        /// </summary>
        MeasurementGraphs = 1000,
        MeasurementGraph = 1001,
        MeasurementGraphGroups = 1002,

        /// <summary>
        /// Measurement Streams
        /// </summary>
        MeasurementStreams = 1100,
        MeasurementStream = 1101,
        MeasurementStreamGroups = 1102,

        /// <summary>
        /// Area groups
        /// </summary>
        AreaGroups = 1200,
        AreaGroup = 1201,
        AreaGroupGroups = 1202,

        /// <summary>
        /// Inspections
        /// </summary>
        Inspections = 1300,
        Inspection = 1301,
        InspectionGroups = 1302,

        /// <summary>
        /// Custom formulas
        /// </summary>
        CustomFormulas = 1400,
        CustomFormula = 1401,
        /// <summary>
        /// The member name is spelled this way in code. Renaming it breaks every reference and any
        /// stored enum name.
        /// </summary>
        CustomFormulaGropus = 1402,

        /// <summary>
        /// Inspections bases
        /// </summary>
        InspectionsBases = 1500,
        InspectionsBase = 1501,
        InspectionsBaseGroups = 1502,

        /// <summary>
        /// Comments
        /// </summary>
        Comments = 1600,
        Comment = 1601,

        /// <summary>
        /// Attachments
        /// </summary>
        Attachments = 1700,
        Attachment = 1701,

        /// <summary>
        /// Wizard Parameters
        /// </summary>
        WizardParameters = 1800,
        WizardParameter = 1801,

        /// <summary>
        /// Reserved words
        /// </summary>
        ReservedWords = 1900,
        ReservedWord = 1901,

        /// <summary>
        /// DataTypes words
        /// </summary>
        DataTypes = 2000,
        DataType = 2001,

        /// <summary>
        /// Regions
        /// </summary>
        MasterRegions = 2100,
        /// <summary>
        /// Regions have only a master and a child entry, with no single-item or group entries.
        /// </summary>
        ChildRegions = 2101,

        /// <summary>
        /// Extended Parameters
        /// </summary>
        ExtendedParameters = 2200,
        ExtendedParameter = 2201,
        ExtendedParameterValues = 2202,
        ExtendedParameterGroups = 2203,

        /// <summary>
        /// 2300 Configurators
        /// </summary>
        Configurators = 2300,
        /// <summary>
        /// Configurator entries step by 10 from 2300 instead of by 1.
        /// </summary>
        ConfiguratorParameters = 2310,
        ConfiguratorMeasurements = 2320,

        /// <summary>
        /// This is negative so it can never collide with a real family block.
        /// </summary>
        Undefined = -100
    }
}
