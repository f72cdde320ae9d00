using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace Ion.Sdk.Ddr
{
    /// <summary>
    /// Source of the data display models; Default is the one the models themselves read from.
    /// </summary>
    public abstract class DataProvider
    {
        public static DataProvider Default { get; set; }

        public abstract List<T> GetList<T>() where T : BaseModel;

        /// <summary>
        /// The child models of the parent with parentId.
        /// </summary>
        public abstract List<T> GetList<T>(int? parentId) where T : BaseModel;

        public virtual T GetModel<T>(int id, bool checkExistence = false) where T : BaseModel
        {
            var model = GetList<T>().FirstOrDefault(x => x.Id == id);
            if (model == null && checkExistence)
            {
                throw new KeyNotFoundException($"{typeof(T).Name} {id} not found");
            }
            return model;
        }

        public virtual T GetGuIdModel<T>(string guId, bool checkExistence = false) where T : BaseModel
        {
            throw new NotSupportedException();
        }

        public virtual List<T> GetListFromIds<T>(List<int> ids) where T : BaseModel
        {
            return GetList<T>().Where(x => ids.Contains(x.Id)).ToList();
        }

        public virtual List<T> GetListFromIds<T>(List<string> guIds) where T : BaseModel
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The translation of the model id (under baseId, for values) in the language langId.
        /// </summary>
        public abstract TranslationModel GetTranModel<TTRan, T>(int langId, int? baseId, int id) where TTRan : TranslationModel where T : IModel;

        public abstract TTRan GetTranModelOnlyId<TTRan, T>(int langId, int id) where TTRan : TranslationModel where T : IModel;

        /// <summary>
        /// Master regions by id.
        /// </summary>
        public abstract ConcurrentDictionary<int, RegionInfo> GetMasterRegionsDict();

        /// <summary>
        /// Child regions by "masterId_mask".
        /// </summary>
        public abstract ConcurrentDictionary<string, RegionInfo> GetRegionsDict();

        /// <summary>
        /// Time spent loading each model type.
        /// </summary>
        public virtual ConcurrentDictionary<Type, TimeSpan> GetDiagnostic()
        {
            return new ConcurrentDictionary<Type, TimeSpan>();
        }

        public virtual ConcurrentDictionary<Type, TimeSpan> GetTranDiagnostic()
        {
            return new ConcurrentDictionary<Type, TimeSpan>();
        }
    }
}
