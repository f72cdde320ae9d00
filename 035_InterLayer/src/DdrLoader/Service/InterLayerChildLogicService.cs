/*
 * Wraps a child repository and caches its full list on the first GetList call, under a lock so
 * that only one thread fills the list. The filtered GetList(parentId) is not cached and reads from
 * the repository on every call.
 */
using System.Collections.Generic;
using System.Linq;

using Ion.Sdk.Ddr.Interfaces;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Interfaces;

namespace InterLayer.DdrLoader.Service
{
    public class InterLayerChildLogicService<T> : IInterLayerChildLogicService<T>, IIoLogicService<T> where T : IBaseModel
    {
        private readonly IBaseInterLaylerChildRepository<T> _repoService;
        private readonly List<T> _list = new List<T>();
        private readonly object _locker = new object();
        /// <summary>
        /// Volatile, so a thread that sees true also sees the filled list without taking the lock.
        /// </summary>
        private volatile bool _loaded;

        public InterLayerChildLogicService(IBaseInterLaylerChildRepository<T> repo)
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
                    // The list is filled only while it is empty. If the repository adds nothing,
                    // _loaded stays false and the next call tries to load again.
                    if (!_list.Any())
                        _repoService?.LoadList(_list);
                    _loaded = _list.Any();
                }
            }

            return _list;
        }

        /// <summary>
        /// Calls the repository directly, with no cache and no null check on the repository.
        /// </summary>
        public List<T> GetList(int? parentId)
        {
            return _repoService.GetList(parentId);
        }
    }
}
