/*
 * Pub-sub event types for the file workflow: requesting that a file be opened or created, and
 * announcing that one was opened or changed; every constructor hands its payload to the
 * PubSubEvent base.
 */
namespace Ion.Tools.Common.Events
{
    public class OpenFileRequest : PubSubEvent<IFile>
    {
        public OpenFileRequest(IFile payload)
            : base(payload)
        {
        }
    }
    
    public class NewFileRequest : PubSubEvent<object>
    {
        /// <summary>
        /// The parameterless form publishes a null payload.
        /// </summary>
        public NewFileRequest()
            : base(null)
        {
        }

        public NewFileRequest(object payload)
            : base(payload)
        {
        }
    }

    public class FileOpened : PubSubEvent<IFile>
    {
        public FileOpened(IFile payload)
            : base(payload)
        {
        }
    }

    public class FileChanged : PubSubEvent<IFile>
    {
        public FileChanged(IFile payload)
            : base(payload)
        {
        }
    }
}
