/*
 * A list of IExporter plugins that can start empty or be filled from any sequence of exporters.
 */
using System.Collections.Generic;

namespace Export
{
    public class ExportPluginCollection : List<IExporter>
    {
        public ExportPluginCollection()
            : base()
        {
        }

        public ExportPluginCollection(IEnumerable<IExporter> plugins)
            : base()
        {
            this.AddRange(plugins);
        }
    }
}
