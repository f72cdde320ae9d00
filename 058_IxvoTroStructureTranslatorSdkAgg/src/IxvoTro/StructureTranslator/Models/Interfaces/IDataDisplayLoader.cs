namespace IxvoTro.StructureTranslator.Models.Interfaces
{
    /// <summary>
    /// Loads the data display database the translators read, and tells its version.
    /// </summary>
    public interface IDataDisplayLoader
    {
        bool IsDataDisplayLoaded { get; }

        string DataDisplayVersion { get; }

        string DataDisplayVersionString { get; }

        void LoadDataDisplay();
    }
}
