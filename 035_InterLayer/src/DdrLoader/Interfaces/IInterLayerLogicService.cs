/*
 * Extends IIoLogicService<T> with lookups for one model by id or several by a list of ids.
 */
using Ion.Sdk.Ddr.Interfaces;
using System.Collections.Generic;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IInterLayerLogicService<T> : IIoLogicService<T>
    {
        T GetModel(int id);

        List<T> GetListFromIds(List<int> ids);
    }
}
