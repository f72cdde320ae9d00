/*
 * Plain data holder that pairs an identifier string with a node name and the node's runtime Type.
 * Each property is backed by a private field and set without any checks.
 */
using System;

namespace Manager.Main
{
    public class NodesItemId
    {
        private string _Id;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _NodeName;

        public string NodeName
        {
            get { return _NodeName; }
            set { _NodeName = value; }
        }
        private Type _NodeType;

        public Type NodeType
        {
            get { return _NodeType; }
            set { _NodeType = value; }
        }
    }
}
