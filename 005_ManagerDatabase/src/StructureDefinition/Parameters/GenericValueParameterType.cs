using InterLayer.Common.CommonSimpleNodes;

namespace Manager.Database.StructureDefinition.Parameters
{
    /// <summary>
    /// Types of generic parameter factory :) 
    /// </summary>
    public enum GenericValueParameterType
    {
        /// <summary>
        /// This means the Answers are defined on the file independantly. If so, all answers must be inserted on the define again after any change in the delarations section.
        /// </summary>
        AffiliationFromFile,

        /// <summary>
        /// This means the Answers are already on the core. From declarations table.
        /// NOTE: If options are given, it is necessary to be careful with the way the options Keys
        /// were given. Once it is a "KeyValue" they must have the same Key as the declarations source.
        /// </summary>
        KeyValuesArray = 47,

        /// <summary>
        /// The answers are plain texts, as contacts taken from the cloud hold them.
        /// </summary>
        Text
    }
}
