/*
 * CloningHack copies an object graph through BinaryFormatter: SerializeToStream writes it into a
 * new MemoryStream, and DeserializeFromStream rewinds and reads it back, so calling both yields a
 * separate copy of a serializable object. CTreeNode is a Windows Forms tree node that also holds
 * one key/value entry and acts as an IDictionaryEnumerator over its own child Nodes.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace InterLayer
{
    public class CloningHack
    {
        /// <summary>
        /// Serializes an object to a MemoryStream
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static System.IO.MemoryStream SerializeToStream(object o)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, o);
            // The stream is returned positioned at its end; DeserializeFromStream rewinds it, so
            // the pair works without the caller seeking.
            return stream;
        }

        #region Deserializing from memory Streams
        /// <summary>
        /// Deserializes the input stream into an object.  Eg type (MyClass)Deserialize(MyInputStream);
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static object DeserializeFromStream(System.IO.MemoryStream stream)
        {
            IFormatter formatter = new BinaryFormatter();
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            return formatter.Deserialize(stream);
        }
        #endregion
    }

    public class CTreeNode : TreeNode, IDictionaryEnumerator
    {
        /// <summary>
        /// The node's own entry starts as a default DictionaryEntry with a null Key, so NodeKey
        /// must be set before it is read, because its getter calls ToString on the key.
        /// </summary>
        private DictionaryEntry nodeEntry;
        private IEnumerator enumerator;
        private bool walkStarted;

        public CTreeNode(string name) : base(name)
        {
            // An initial enumerator is taken here; MoveNext takes a fresh one when a walk begins.
            enumerator = this.Nodes.GetEnumerator();
        }

        public CTreeNode()
        {
            enumerator = this.Nodes.GetEnumerator();
        }

        public string NodeKey
        {
            get
            {
                return nodeEntry.Key.ToString();
            }
            set
            {
                nodeEntry.Key = value;
            }
        }

        public object NodeValue
        {
            get
            {
                return nodeEntry.Value;
            }
            set
            {
                nodeEntry.Value = value;
            }
        }

        public DictionaryEntry Entry
        {
            get
            {
                return nodeEntry;
            }
        }

        #region IEnumerator implementation

        /// <summary>
        /// The first MoveNext after construction or Reset takes a new enumerator, so children added
        /// since the constructor are included; later calls advance that enumerator.
        /// </summary>
        public bool MoveNext()
        {
            if (!walkStarted)
            {
                enumerator = this.Nodes.GetEnumerator();
                walkStarted = true;
            }
            return enumerator.MoveNext();
        }
        #endregion
        #region IDictionaryEnumerator implementation
        /// <summary>
        /// Current is the child node reached by MoveNext, while Key, Value and Entry always
        /// describe this node's own entry, not the current child.
        /// </summary>
        public object Current
        {
            get
            {
                return enumerator.Current;
            }
        }

        public object Key
        {
            get
            {
                return nodeEntry.Key;
            }
        }

        public object Value
        {
            get
            {
                return nodeEntry.Value;
            }
        }

        public void Reset()
        {
            enumerator.Reset();
            walkStarted = false;
        }

        #endregion


    }
}
