using Ion.Cloud.Service.Models.Interfaces;

namespace Ion.Cloud.Service.Models.BaseModels
{
    public abstract class IonContentBase : IModelPath
    {
        public string ModelPath { get; set; }
        public string Name { get; set; }
        public IonFolder Parent { get; set; }

        /// <summary>
        /// Path recurses through Parent and joins each ModelPath with "/": parent Path "docs" plus
        /// ModelPath "a.txt" gives "docs/a.txt", and an item without a parent returns its
        /// ModelPath.
        /// </summary>
        public string Path
        {
            get
            {
                var path = ModelPath;
                if (Parent != null) path = Parent.Path + "/" + path;
                return path;
            }
        }

        protected IonContentBase(string name)
        {
            Name = name;
            // ModelPath starts equal to Name but can be set separately, and Path uses ModelPath.
            ModelPath = name;
        }
    }
}
