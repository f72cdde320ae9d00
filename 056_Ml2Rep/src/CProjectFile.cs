/*
 * Holds one extracted inner entry: its name, content stream and type.
 */
using System.IO;

namespace Ml2Rep
{
    public class CProjectFile
    {
        public string Name { get; set; }
        public Stream Content { get; set; }
        public FileType FileType { get; set; }
    }
}
