/*
 * Adds no members to TranslationModel and has no BaseId field.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.LanguageTranslationModels
{
    public class ObjectMeasurementsInfo : TranslationModel
    {
    }
}
