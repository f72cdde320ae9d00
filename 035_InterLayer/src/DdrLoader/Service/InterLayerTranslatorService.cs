/*
 * Two pass-through services for translations. One looks a translation up by language, base id and
 * id, and the other by language and id. Neither keeps a cache. Each call goes to the repository
 * that InterLayerDataInstance created for the model type, and that repository returns null when
 * nothing matches.
 */
using Ion.Sdk.Ddr.Interfaces;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Interfaces;

namespace InterLayer.DdrLoader.Service
{
    public class InterLayerTranslatorBaseIdService<TTRan> : IInterLayerTranslatorBaseIdService<TTRan> where TTRan:TranslationModel
    {
        private readonly IBaseInterLayerTranslatorBaseIdRepository<TTRan> _repoService;

        public InterLayerTranslatorBaseIdService(IBaseInterLayerTranslatorBaseIdRepository<TTRan> repo)
        {
            _repoService = repo;
        }

        public TTRan GetModel(int langId, int? baseId, int id)
        {
            return _repoService.GetModel(langId, baseId, id);
        }
    }

    public class InterLayerTranslatorService<TTRan> : IInterLayerTranslatorService<TTRan> where TTRan : TranslationModel
    {
        private readonly IBaseInterLayerTranslatorRepository<TTRan> _repoService;

        public InterLayerTranslatorService(IBaseInterLayerTranslatorRepository<TTRan> repo)
        {
            _repoService = repo;
        }

        public TTRan GetModel(int langId, int id)
        {
            return _repoService.GetModel(langId, id);
        }
    }
}
