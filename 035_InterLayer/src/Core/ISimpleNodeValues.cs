/*
 * Internal contract over the SimpleNode list in Values: creating children, removing them by node,
 * id or list, and modifying one.
 */
using InterLayer.Common.CommonSimpleNodes;
using System.Collections.Generic;

namespace InterLayer.Core
{
    interface ISimpleNodeValues
    {
        List<SimpleNode> Values { get; set; }

        SimpleNode CreateNewChild(string name, string caption, string description);

        SimpleNode CreateNewChild(string name);

        void RemoveChild(SimpleNode node);

        void RemoveChild(int nodeId);

        void RemoveChilds(List<SimpleNode> nodes);

        /// <summary>
        /// Returns a bool and, beyond name, caption and description, takes a data-type node object.
        /// </summary>
        bool ModifyChild(SimpleNode node, string name, string caption, string description, object ChildDataTypeNode);
    }
}
