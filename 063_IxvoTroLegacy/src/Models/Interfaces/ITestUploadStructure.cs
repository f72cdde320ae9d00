/*
 * Declares a source of IciProject instances looked up by name, plus their names.
 */
using Ion.Sdk.Ici.Data.Projects;
using System.Collections.Generic;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface ITestUploadStructure
    {
        IciProject  Get         (string name);

        List<string> GetAllNames();
    }
}
