/*
 * Lookups returning T by exact name or id, or every name match.
 */
using System.Collections.Generic;

namespace InterLayer.Common.CommonSimpleNodes
{
    public interface IGetOperations<T>
    {
        T GetByName(string name);

        T GetById(int id);

        IEnumerable<T> ContainsInName(string name);
    }
}
