/*
 * Implements the SDK DataProvider over the InterLayer services. It forwards model, list and
 * translation requests to InterLayerDataInstance, and throws NotSupportedException for lookups by
 * GUID and for the diagnostic calls. It also builds two region lookup tables on first use. Master
 * regions are keyed by id, and dependent regions are keyed by their master id and mask value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Ion.Sdk.Ddr;
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace InterLayer.DdrLoader
{
    public class InterLayerDataProvider : DataProvider
    {
        /// <summary>
        /// A single shared provider, created when the type initializes.
        /// </summary>
        public static readonly InterLayerDataProvider Instance = new InterLayerDataProvider();

        /// <summary>
        /// Holds regions that have no master region, keyed by region Id.
        /// </summary>
        private readonly ConcurrentDictionary<int, RegionInfo> _masterRegionsDict = new ConcurrentDictionary<int, RegionInfo>();
        /// <summary>
        /// Holds regions that have a master region, keyed by "MasterRegionInfoId_MaskValue".
        /// </summary>
        private readonly ConcurrentDictionary<string, RegionInfo> _regionsDict = new ConcurrentDictionary<string, RegionInfo>();

        /// <summary>
        /// Set to true only after both region dictionaries have been filled.
        /// </summary>
        private bool _isRegionSet = false;

        /// <summary>
        /// Always goes through the child service. T must be registered in the child table, because
        /// otherwise the factory returns null before GetList is called.
        /// </summary>
        public override List<T> GetList<T>(int? parentId)
        {
            return InterLayerDataInstance.Instance.GetChildServiceForModel<T>().GetList(parentId);
        }

        public override T GetModel<T>(int id, bool checkExistence = false)
        {
            return InterLayerDataInstance.Instance.GetServiceForModel<T>().GetModel(id);
        }

        public override T GetGuIdModel<T>(string guId, bool checkExistence = false)
        {
            throw new NotSupportedException();
        }

        public override List<T> GetListFromIds<T>(List<int> ids)
        {
            return InterLayerDataInstance.Instance.GetServiceForModel<T>().GetListFromIds(ids);
        }

        public override List<T> GetListFromIds<T>(List<string> guIds)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// IChildObject types use the child table. For any other type that has no registration, the
        /// ?. and ?? operators return a new empty list instead of null.
        /// </summary>
        public override List<T> GetList<T>()
        {
            if (typeof(IChildObject).IsAssignableFrom(typeof(T)))
            {
                return InterLayerDataInstance.Instance.GetChildServiceForModel<T>().GetList();
            }

            return InterLayerDataInstance.Instance.GetServiceForModel<T>()?.GetList() ?? new List<T>();
        }

        /// <summary>
        /// The base-id service already returns TTRan, and the result is cast up to the
        /// TranslationModel return type that this override requires.
        /// </summary>
        public override TranslationModel GetTranModel<TTRan, T>(int langId, int? baseId, int id)
        {
            return (TranslationModel)InterLayerDataInstance.Instance.GetTranslatorBaseIdServiceForModel<T, TTRan>().GetModel(langId, baseId, id);
        }

        public override TTRan GetTranModelOnlyId<TTRan, T>(int langId, int id)
        {
            return InterLayerDataInstance.Instance.GetTranslatorServiceForModel<T, TTRan>().GetModel(langId, id);
        }

        /// <summary>
        /// Example: a region with Id 4 and no master goes into the master dictionary under 4, and a
        /// region with MasterRegionInfoId 4 and MaskValue 2 goes into the other dictionary under
        /// "4_2". TryAdd keeps the first region seen for a repeated key, and null entries in the
        /// list are skipped.
        /// </summary>
        private void SaveDictionaryRegionInfo()
        {
            List<RegionInfo> regionsMis = InterLayerDataInstance.Instance.GetServiceForModel<RegionInfo>().GetList();
            foreach (RegionInfo regionInfo in regionsMis)
            {
                if (regionInfo?.MasterRegionInfoId == null)
                {
                    if (regionInfo != null)
                    {
                        _masterRegionsDict.TryAdd(regionInfo.Id, regionInfo);
                    }
                    continue;
                }
                _regionsDict.TryAdd(regionInfo.MasterRegionInfoId + "_" + regionInfo.MaskValue, regionInfo);
            }

            _isRegionSet = true;
        }

        /// <summary>
        /// The region dictionaries are filled on the first call to this method or to
        /// GetRegionsDict, and later calls return the same dictionary instances.
        /// </summary>
        public override ConcurrentDictionary<int, RegionInfo> GetMasterRegionsDict()
        {
            if (!_isRegionSet)
            {
                SaveDictionaryRegionInfo();
            }

            return _masterRegionsDict;
        }

        public override ConcurrentDictionary<string, RegionInfo> GetRegionsDict()
        {
            if (!_isRegionSet)
            {
                SaveDictionaryRegionInfo();
            }

            return _regionsDict;
        }

        public override ConcurrentDictionary<Type, TimeSpan> GetDiagnostic()
        {
            throw new NotSupportedException();
        }

        public override ConcurrentDictionary<Type, TimeSpan> GetTranDiagnostic()
        {
            throw new NotSupportedException();
        }
    }
}
