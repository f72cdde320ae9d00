/*
 * Extends IIoLogicService<T> with a list lookup by nullable parent id.
 */
using Ion.Sdk.Ddr.Interfaces;
using System.Collections.Generic;

namespace InterLayer.DdrLoader.Interfaces
{
    public interface IInterLayerChildLogicService<T> : IIoLogicService<T>
    {
        List<T> GetList(int? parentId);
    }
}
