/*
 * Serializable exception for failures tied to tree view data, with an optional reference to the
 * item involved. Its constructors follow the standard exception set. They add formatting overloads
 * and one overload that stores the item.
 */
using System;
using System.Runtime.Serialization;
using Manager.Database.Interfaces;

namespace Manager.Database.Exceptions
{

    [Serializable]
    public class TreeViewDataException : Exception
    {
        private ITreeViewData _TreeViewData;
        public ITreeViewData TreeViewData
        {
            get { return _TreeViewData; }
            set { _TreeViewData = value; }
        }

        public TreeViewDataException()
        {
        }

        public TreeViewDataException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is built with string.Format, so ("Item {0} failed", 5) gives "Item 5
        /// failed". A placeholder with no matching argument throws FormatException instead.
        /// </summary>
        public TreeViewDataException(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }

        public TreeViewDataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public TreeViewDataException(string format, Exception innerException, params object[] args)
            : base(string.Format(format, args), innerException)
        {
        }

        /// <summary>
        /// Needed to rebuild the exception from serialized data; only the base exception state is
        /// restored here.
        /// </summary>
        protected TreeViewDataException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The only constructor that fills TreeViewData; every other one leaves it null until the
        /// setter is used.
        /// </summary>
        public TreeViewDataException(string message, ITreeViewData tvd, Exception innerException)
            : this(message, innerException)
        {
            _TreeViewData = tvd;
        }

    }


}
