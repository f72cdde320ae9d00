/*
 * Pairs an upload name with a project that may be null.
 */
using Ion.Sdk.Ici.Data.Projects;

namespace IxvoTro.Legacy.Models;

internal class UploadNameAndProject
{
    public string Name { get; set; }
    internal IciProject? Project { get; set; }
}
