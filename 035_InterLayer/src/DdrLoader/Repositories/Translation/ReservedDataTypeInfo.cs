/*
 * Returns the translation model of one reserved parameter data type, found by id in
 * InterLayer.IntLayer.ReservedParameterDataTypes. The requested language is loaded first. The
 * first data type whose Id matches is then copied, with its caption and description for that
 * language, into a new model; when none matches, the method returns null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class ReservedDataTypeInfo :
    // ****************************************************************************
        //           Rezervované datové typy
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedDataTypeInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedDataTypeInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var reservedParameterDataType in InterLayer.IntLayer.ReservedParameterDataTypes)
            {
                // Returns at the first data type with a matching Id, so duplicates further in the
                // list are not considered.
                if (reservedParameterDataType.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedDataTypeInfo();

                    model.Id =       reservedParameterDataType.Id;
                    model.Name =     reservedParameterDataType.Name;
                    // CaptionBase is used when the loaded language yields no caption for this
                    // type.
                    model.Caption =  reservedParameterDataType.GetCaption(LoadedLanguage.Language, true) ?? reservedParameterDataType.CaptionBase;
                    model.Description = reservedParameterDataType.GetDescription(LoadedLanguage.Language, true);
                    // LangId records the requested language, not a value taken from the data type.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
