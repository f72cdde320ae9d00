using System.Collections.Generic;
using Ion.Sdk.Ici.Data.StructureObjects;

namespace Ion.Sdk.Ici.Data.Projects
{
    /// <summary>
    /// A project as the SDK moves it between instruments, files and the program: its region, the
    /// instruments that measured it and its tree of structure objects.
    /// </summary>
    public class IciProject
    {
        public string Name { get; set; }

        public string Creator { get; set; }

        public string Owner { get; set; }

        public string AssemblyVersion { get; set; }

        public IciRegion InRegion { get; set; } = new IciRegion();

        public List<IciInstrument> Instruments { get; } = new List<IciInstrument>();

        public List<IciStructureObject> StructureObjects { get; } = new List<IciStructureObject>();
    }
}
