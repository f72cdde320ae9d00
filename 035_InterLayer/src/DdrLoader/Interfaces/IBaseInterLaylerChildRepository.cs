/*
 * Repository taking models through LoadList and returning a list for a parent id that may be null.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace InterLayer.DdrLoader.Interfaces
{ 
    public interface IBaseInterLaylerChildRepository<T> where T : IBaseModel
    {
        void LoadList(List<T> items);

        List<T> GetList(int? parentId);
    }
}
