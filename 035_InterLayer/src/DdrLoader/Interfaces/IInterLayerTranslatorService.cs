/*
 * Service returning a TranslationModel for a language id and id.
 */
using Ion.Sdk.Ddr.Interfaces;
using Ion.Sdk.Ddr.Models.Base;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IInterLayerTranslatorService<TTRan> where TTRan : TranslationModel
    {
        TTRan GetModel(int langId, int id);
    }
}
