namespace IxvoTro.Legacy.Models.Interfaces
{
    /// <summary>
    /// The test projects for uploading to an MI 3102.
    /// </summary>
    internal interface IMi302TestUploadStructure : ITestUploadStructure
    {
    }
}
