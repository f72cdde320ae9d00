using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ici.Data.Projects;
using IxvoTro.Legacy.Models;
using IxvoTro.Legacy.Models.Interfaces;

namespace IxvoTro.Legacy.ActiveInstruments
{
    /// <summary>
    /// The named test projects for uploading to an MI 3102. None are part of this code base, so
    /// the list is empty and Get finds nothing.
    /// </summary>
    internal class Mi3102UploadTests : IMi302TestUploadStructure
    {
        private readonly List<UploadNameAndProject> _projects = new List<UploadNameAndProject>();

        public IciProject Get(string name)
        {
            return _projects.SingleOrDefault(x => x.Name == name)?.Project;
        }

        public List<string> GetAllNames()
        {
            return _projects.Select(x => x.Name).ToList();
        }
    }
}
