using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Interfaces
{
    /// <summary>
    /// Gives the full list of one model type.
    /// </summary>
    public interface IIoLogicService<T>
    {
        List<T> GetList();
    }
}
