/*
 * Contract for a data file that carries archive information, cloud file information, a storage
 * type and a name, and can be saved to a given path.
 */
using Manager.Database.GUIDataHelper;

namespace Manager.Database.Interfaces
{
    public interface ICloudDataSourceFile
    {
        ZipFileInfo FileArchiveInfo { get; set; }

        CloudFileInformation CloudFileInfo { get; set; }

        DataStorageType DataStorageType { get; set; }

        string Name { get; set; }

        void SaveAs(string path);
    }
}
