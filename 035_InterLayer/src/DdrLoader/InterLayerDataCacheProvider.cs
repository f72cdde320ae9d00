/*
 * Caches one list of models per model type, fetched once through the logic services of
 * InterLayerDataInstance, and builds lookup indexes from each list as it loads. GetList<T>() is
 * the single loading path: the first call for a type fetches the list and, depending on the type,
 * fills a parent-id index, an id index, or the two region dictionaries. Every other lookup first
 * checks whether the type is in _dictionary and, if not, calls GetList<T>() so that the index it
 * reads exists. The two translation lookups skip the cache and call a translator service on every
 * request.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ddr;
using Ion.Sdk.Ddr.Interfaces;
using Ion.Sdk.Ddr.Interfaces.Services.Logic.Base;
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace InterLayer.DdrLoader
{
    public class InterLayerDataCacheProvider : DataProvider
    {
        /// <summary>
        /// Full list per model type; whether a type is present here is how the other methods decide
        /// if it has already been loaded.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IList> _dictionary =
            new ConcurrentDictionary<Type, IList>();

        /// <summary>
        /// Per child-model type, the models grouped into lists by ParentId; filled only by
        /// SaveDictionaryParent.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Dictionary<int, IList>>
            _parentSplittedDictionary =
                new ConcurrentDictionary<Type, Dictionary<int, IList>>();

        /// <summary>
        /// Per ILargeModelToDict type, the models keyed by their Id; filled only by
        /// SaveDictionaryLargeModel.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConcurrentDictionary<int, Model>>
            _largeStructureDictionary =
                new ConcurrentDictionary<Type, ConcurrentDictionary<int, Model>>();

        private readonly ConcurrentDictionary<Type, Type>
            _dictionaryTranslator =
                new ConcurrentDictionary<Type, Type>();

        private readonly ConcurrentDictionary<Type, Dictionary<int, Dictionary<int,TranslationModel>>>
            _parentSplitteddictionaryOnlyIdTranslator =
                new ConcurrentDictionary<Type, Dictionary<int, Dictionary<int, TranslationModel>>>();

        private readonly ConcurrentDictionary<Type, Dictionary<int, Dictionary<int, Dictionary<int, TranslationModel>>>>
            _parentSplitteddictionaryTranslator = new ConcurrentDictionary<Type,
                Dictionary<int, Dictionary<int, Dictionary<int, TranslationModel>>>>();

        /// <summary>
        /// RegionInfo entries whose MasterRegionInfoId is null, keyed by Id.
        /// </summary>
        private readonly ConcurrentDictionary<int, RegionInfo> _masterRegionsDict =
            new ConcurrentDictionary<int, RegionInfo>();

        /// <summary>
        /// RegionInfo entries that have a master, keyed by master id and mask joined by an
        /// underscore; for example, master 5 with mask 3 gives the key "5_3".
        /// </summary>
        private readonly ConcurrentDictionary<string, RegionInfo> _regionsDict =
            new ConcurrentDictionary<string, RegionInfo>();

        /// <summary>
        /// Groups IChildObject models into buckets by ParentId; models that are not IChildObject or
        /// that have no ParentId are left out. The index is added with TryAdd, so if the type is
        /// already present, the first index stays.
        /// </summary>
        private void SaveDictionaryParent<T>(IEnumerable<Model> list)
        {
            Dictionary<int, IList> ValueFactory()
            {
                var dict = new Dictionary<int, IList>();
                foreach (var model in list)
                {

                    if (model is IChildObject item)
                    {
                        if (item.ParentId != null)
                        {
                            var parentId = item.ParentId;
                            if (parentId != null)
                            {
                                var key = (int) parentId;
                                if (!dict.ContainsKey(key))
                                {
                                    // Buckets must be List<T>, because GetList<T>(int?) hands them
                                    // back with an "as List<T>" cast, and any other list type
                                    // would come back as null.
                                    dict.Add(key, new List<T>());
                                }

                                dict[key].Add(model);
                            }
                        }
                    }
                }

                return dict;
            }

            _parentSplittedDictionary.TryAdd(typeof(T),
                ValueFactory());
        }


        /// <summary>
        /// Indexes models by Id, and when two models share an Id, the first one in list order is
        /// kept.
        /// </summary>
        private void SaveDictionaryLargeModel<T>(IEnumerable<Model> list)
        {
            ConcurrentDictionary<int, Model> ValueFactory()
            {
                var dict = new ConcurrentDictionary<int, Model>();
                foreach (var model in list)
                {
                    if (!dict.ContainsKey(model.Id))
                    {
                        dict.TryAdd(model.Id, model);
                    }
                }

                return dict;
            }

            _largeStructureDictionary.TryAdd(typeof(T),
                ValueFactory());
        }


        /// <summary>
        /// Sorts regions into the two region dictionaries and skips null entries; with TryAdd, the
        /// first entry for a repeated key wins.
        /// </summary>
        private void SaveDictionaryRegionInfo(IEnumerable<RegionInfo> list)
        {
            foreach (var item in list)
            {
                // The null-conditional makes this branch catch null items as well, which is why
                // the add below checks item again.
                if (item?.MasterRegionInfoId == null)
                {
                    if (item != null) _masterRegionsDict.TryAdd(item.Id, item);
                }
                else
                {
                    _regionsDict.TryAdd(item.MasterRegionInfoId + "_" + item.MaskValue, item);
                }
            }
        }

        /// <summary>
        /// Shared instance that code inside the assembly can replace.
        /// </summary>
        public static InterLayerDataCacheProvider Instance { get; internal set; } = new InterLayerDataCacheProvider();

        /// <summary>
        /// T must implement ILargeModelToDict; otherwise no index is built and the indexer below
        /// throws KeyNotFoundException.
        /// </summary>
        private ConcurrentDictionary<int, Model> GetLargeDictionary<T>() where T : Model
        {
            if (!_dictionary.ContainsKey(typeof(T)))
            {
                GetList<T>();
            }

            return _largeStructureDictionary[typeof(T)];
        }

        /// <summary>
        /// Returns null for a null parentId and a new empty list for a parent with no children. T
        /// must be a Model implementing IChildObject; otherwise no parent index exists and the
        /// lookup below throws KeyNotFoundException.
        /// </summary>
        public override List<T> GetList<T>(int? parentId)
        {
            if (!parentId.HasValue)
            {
                return null;
            }

            var safeId = parentId.Value;
            if (!_dictionary.ContainsKey(typeof(T)))
            {
                GetList<T>();
            }

            if (!_parentSplittedDictionary[typeof(T)].ContainsKey(safeId))
            {
                return new List<T>();
            }

            // This is the stored bucket itself, so a caller that changes it changes the cache.
            return _parentSplittedDictionary[typeof(T)][safeId] as List<T>;
        }

        /// <summary>
        /// The fast path reads the cached list. On a miss, GetOrAdd runs a factory that builds the
        /// Lazy and reads its Value at once, so the load and index building happen inside the
        /// factory. Under contention, GetOrAdd can run the factory more than once, but only one
        /// list is stored.
        /// </summary>
        public override List<T> GetList<T>()
        {
            if (_dictionary.TryGetValue(typeof(T), out var value))
            {
                return value as List<T>;
            }
            else
            {
                return _dictionary.GetOrAdd(typeof(T), x => ForAlias<T>().Value) as List<T>;
            }


            Lazy<IList> ForAlias<T>() where T : BaseModel =>
                new Lazy<IList>(() =>
                {
                    List<T> list;

                    if (!typeof(IChildObject).IsAssignableFrom(typeof(T)))
                    {
                        // Types that are not children use the regular service and child types use
                        // the child service; a null service yields a null list through the ?.
                        // call.
                        list = ((IIoLogicService<T>) InterLayerDataInstance.Instance.GetServiceForModel<T>())
                            ?.GetList();
                    }
                    else
                    {
                        list = ((IIoLogicService<T>) InterLayerDataInstance.Instance.GetChildServiceForModel<T>())
                            ?.GetList();
                    }

                    // A missing service or a null result becomes an empty list, so an empty list
                    // is cached and that type is not fetched again.
                    if (list == null)
                    {
                        list = new List<T>();
                    }

                    // Indexes are built only when T is also a Model, since both index builders
                    // work on Model.Id or ParentId.
                    if (typeof(IChildObject).IsAssignableFrom(typeof(T)) &&
                        typeof(Model).IsAssignableFrom(typeof(T)))
                    {
                        SaveDictionaryParent<T>(list.OfType<Model>());
                    }

                    if (typeof(ILargeModelToDict).IsAssignableFrom(typeof(T)) &&
                        typeof(Model).IsAssignableFrom(typeof(T)))
                    {
                        SaveDictionaryLargeModel<T>(list.OfType<Model>());
                    }

                    // This is an exact type match, so a type derived from RegionInfo does not fill
                    // the region dictionaries.
                    if (typeof(RegionInfo) == typeof(T))
                    {
                        SaveDictionaryRegionInfo(list.OfType<RegionInfo>());
                    }

                    return list;
                });
        }


        /// <summary>
        /// Resolves the base-id translator service for T and TTRan on each call and casts its
        /// result to TranslationModel.
        /// </summary>
        public override TranslationModel GetTranModel<TTRan, T>(int langId, int? baseId, int id)
            => (TranslationModel) InterLayerDataInstance.Instance.GetTranslatorBaseIdServiceForModel<T, TTRan>()
                .GetModel(langId, baseId, id);


        /// <summary>
        /// Delegates to the id-only translator service on each call; no result is cached here.
        /// </summary>
        public override TTRan GetTranModelOnlyId<TTRan, T>(int langId, int id)
            => InterLayerDataInstance.Instance.GetTranslatorServiceForModel<T, TTRan>().GetModel(langId, id);

        /// <summary>
        /// Loads RegionInfo first if needed, then returns the live dictionary, which later loads
        /// never replace.
        /// </summary>
        public override ConcurrentDictionary<int, RegionInfo> GetMasterRegionsDict()
        {
            if (!_dictionary.ContainsKey(typeof(RegionInfo)))
            {
                GetList<RegionInfo>();
            }

            return _masterRegionsDict;
        }

        public override ConcurrentDictionary<string, RegionInfo> GetRegionsDict()
        {
            if (!_dictionary.ContainsKey(typeof(RegionInfo)))
            {
                GetList<RegionInfo>();
            }

            return _regionsDict;
        }
    }
}
