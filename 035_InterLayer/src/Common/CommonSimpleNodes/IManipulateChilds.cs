using System.Collections.Generic;

namespace InterLayer.Common.CommonSimpleNodes
{
    public interface IManipulateChilds<T>
    {
        /// <summary>
        /// Creates a new child in the Values and returns a handle to the newly created parameter
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        /// <param name="description"></param>
        /// <param name="parrent">It can sometimes be the case where the parrent is not yet set</param>
        /// <returns></returns>
        T CreateNewChild(string name, string caption, string description, object parrent = null);

        /// <summary>
        /// Overloads without a parent leave the parent unset.
        /// </summary>
        T CreateNewChild(string name, string caption, string description);

        T CreateNewChild(string name);

        void RemoveChilds(IEnumerable<T> nodes);

        void RemoveChild(T node);

        /// <summary>
        /// This removes by id instead of by instance.
        /// </summary>
        void RemoveChild(int nodeId);

        /// <summary>
        /// Modifies the specified node
        /// </summary>
        /// <param name="node">Node to be modified</param>
        /// <param name="name">New name of the node</param>
        /// <param name="caption">New caption, defaults to the name if left null. </param>
        /// <param name="description">New description</param>
        /// <returns></returns>
        bool ModifyChild(T node, string name, string caption, string description);
    }
}
