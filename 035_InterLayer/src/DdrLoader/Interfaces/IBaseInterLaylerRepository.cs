/*
 * Repository filled through LoadList and queried for one model by id or several by a list of ids.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IBaseInterLaylerRepository<T> where T : IBaseModel
    {
        void LoadList(List<T> items);

        T GetModel(int id);

        List<T> GetListFromIds(List<int> ids);
    }
}
