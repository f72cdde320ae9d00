/*
 * Wraps a repository for one model type and caches its full list on first use under a lock. If
 * loading adds nothing, a later call tries again. GetModel and GetListFromIds skip the cache and
 * go straight to the repository on every call. Because the factory creates a new service on each
 * request, the cache lasts only as long as the caller keeps this object.
 */
using System.Collections.Generic;
using System.Linq;

using Ion.Sdk.Ddr.Interfaces;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Interfaces;

namespace InterLayer.DdrLoader.Service
{
    public class InterLayerLogicService<T> : IInterLayerLogicService<T>, IIoLogicService<T> where T : IBaseModel
    {
        private readonly IBaseInterLaylerRepository<T> _repoService;
        private readonly List<T> _list = new List<T>();
        private readonly object _locker = new object();
        private volatile bool _loaded;

        public InterLayerLogicService(IBaseInterLaylerRepository<T> repo)
        {
            _repoService = repo;
        }

        public List<T> GetList()
        {
            return LoadList();
        }

        private List<T> LoadList()
        {
            if (!_loaded)
            { 
                lock (_locker)
                {
                    // The list is loaded only while it is empty. An empty result leaves _loaded
                    // false, so the next call retries the load.
                    if (!_list.Any())
                        _repoService?.LoadList(_list);
                    _loaded = _list.Any();
                }
            }

            return _list;
        }

        /// <summary>
        /// Reads one model from the repository on each call and does not look at the cached list.
        /// </summary>
        public T GetModel(int id)
        {
            return _repoService.GetModel(id);
        }

        public List<T> GetListFromIds(List<int> ids)
        {
            return _repoService.GetListFromIds(ids);
        }
    }
}
