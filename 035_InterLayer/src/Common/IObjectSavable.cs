using InterLayer.Common.Errors;

namespace InterLayer.Common
{
    public interface IObjectSavable
    {
        /// <summary>
        /// Checks whether the object is ready to be saved to a file
        /// </summary>
        /// <returns>list of missing parts, if empty then object is savable</returns>
        SavableErrors IsSavable();
    }
}
