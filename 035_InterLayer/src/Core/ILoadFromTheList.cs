/*
 * Loads a list either from a file path or an SQLite path.
 */
namespace InterLayer.Core
{
    public interface ILoadFromTheList
    {
        void LoadList(string filePath);

        void LoadFromSqLite(string path);
    }
}
