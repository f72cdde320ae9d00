/*
 * Fetches a TranslationModel by language id and id.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IBaseInterLayerTranslatorRepository<TTRan> where TTRan : TranslationModel
    {
        TTRan GetModel(int langId, int id);
    }
}
