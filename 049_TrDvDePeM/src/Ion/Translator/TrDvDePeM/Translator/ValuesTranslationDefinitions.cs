/*
 * Static lookup tables for the translator. StructureObjectsTranslations maps an old structure type
 * id to a new one and is searched by OldId in CreateStructureObject, where an unlisted type yields
 * Error_InvalidStructureObject. The three dictionaries each give a unit string per id. Because
 * they are separate tables, one id can carry different units; 282 is A among results but Ohm among
 * parameters.
 */
using System.Collections.Generic;

namespace Ion.Translator.TrDvDePeM.Translator
{
    public class ValuesTranslationDefinitions
    {
        /// <summary>
        /// Each OldId must appear only once, because a duplicate would make SingleOrDefault throw.
        /// </summary>
        public static readonly List<SimpleTranslatedValue> StructureObjectsTranslations = new List<SimpleTranslatedValue>()
        {
            new SimpleTranslatedValue(38, 36, "Project"),
            new SimpleTranslatedValue(39, 121, "Object_Hvet"),
            new SimpleTranslatedValue(40, 122, "Test_Point_Hvet"),
        };


        public static readonly Dictionary<int, string> UnitsForResultsIds = new Dictionary<int, string>()
        {
            {275, "Ohm"},
            {276, "Ohm"},
            {277, "Ohm"},
            {280, "A"},
            {281, "A"},
            {282, "A"},
            {298, "V"},
            {418, "V"},
            {419, "V"},
        };

        public static readonly Dictionary<int, string> UnitsForLimitsIds = new Dictionary<int, string>()
        {
            {77, "A"},
            {82, "A"},
            {127, "V"},
            {172, "m"},
            {244, "ft"},
        };

        public static readonly Dictionary<int, string> UnitsForParametersIds = new Dictionary<int, string>()
        {
            {226, "deg"},
            {280, "A"},
            {281, "A"},
            {282, "Ohm"},
        };
    }

    public class SimpleTranslatedValue
    {
        public string Name { get; set; }
        public int OldId { get; set; }
        public int NewId { get; set; }

        public SimpleTranslatedValue(int oldId, int newId, string name = "")
        {
            OldId = oldId;
            NewId = newId;
            Name = name;
        }
    }
}
