/*
 * Service returning a TranslationModel for a language id, optional base id and id.
 */
using Ion.Sdk.Ddr.Interfaces;
using Ion.Sdk.Ddr.Models.Base;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IInterLayerTranslatorBaseIdService<TTRan> where TTRan : TranslationModel
    {
        TTRan GetModel(int langId, int? baseId, int id);
    }
}
