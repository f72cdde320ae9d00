/*
 * Fetches a TranslationModel by language id, optional base id and id.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IBaseInterLayerTranslatorBaseIdRepository<TTRan> where TTRan : TranslationModel
    {
        TTRan GetModel(int langId, int? baseId, int id);
    }
}
