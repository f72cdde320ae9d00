/*
 * Cloud folder model built from a web API Content, copying its id, path, name and dates. Equality
 * and ordering mirror IonFile, so folders sort ahead of files.
 */
using Ion.Cloud.Service.Models.BaseModels;
using Ion.Cloud.Service.Models.WebApi;

namespace Ion.Cloud.Service.Models
{
    public class IonFolder : IonFileFolder
    {
        /// <summary>
        /// content must be non-null; its Id, Path and Name feed the base constructor.
        /// </summary>
        public IonFolder(Content content)
            : base(content.Id.ToString(), content.Path, content.Name)
        {
            Created = content.DateCreated;
            Modified = content.DateModified;
        }

        public IonFolder(string projectKey, Content content)
            : base(projectKey, content.Id.ToString(), content.Path, content.Name)
        {
            Created = content.DateCreated;
            Modified = content.DateModified;
        }

        public override void ClearLazy()
        {
            // ignore
        }
        
        public override bool Equals(IonFileFolder other)
        {
            if (!(other is IonFolder))
            {
                return false;
            }

            return Name == other.Name;
        }

        public override int CompareTo(IonFileFolder other)
        {
            // Returns -1 against any file so folders come first; between folders, names compare by
            // string.CompareTo.
            if (other is IonFile)
            {
                return -1;
            }

            return Name.CompareTo(other.Name);
        }
    }
}
