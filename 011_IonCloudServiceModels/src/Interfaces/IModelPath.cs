/*
 * Lets a type expose a settable model path string.
 */
namespace Ion.Cloud.Service.Models.Interfaces
{
    public interface IModelPath
    {
        string ModelPath { get; set; }
    }
}
