/*
 * Lazily loads the flow command definitions from XMLFiles/FlowCommands.xml, a path relative to the
 * current working directory. Both the document and the FlowCommand list parsed from it are cached
 * in static fields. The first read of FlowCommands loads the document if needed, and later reads
 * return the same list and the same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;


namespace Manager.Database.StructureDefinition.Autotests
{
    public static class FlowCommandDefs
    {
        private static XDocument xmlFlowCommands;
        private static List<FlowCommand> flowCommands;

        public static XDocument XmlFlowCommands
        {
            get
            {
                if (xmlFlowCommands == null)
                {
                    loadXmlFlowCommands();
                }
                return xmlFlowCommands;
            }
        }

        private static void loadXmlFlowCommands()
        {
            try
            {
                // A missing or malformed file throws on the first read of either property. The
                // field then stays null, so the next read tries again.
                xmlFlowCommands = XDocument.Load( System.IO.Path.Combine("XMLFiles", "FlowCommands.xml"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public static List<FlowCommand> FlowCommands
        {
            get
            {
                if(flowCommands == null)
                {
                    loadFlowCommands();
                }

                return flowCommands;
            }
        }

        /// <summary>
        /// Built once from every FlowCommand element in the file; later callers get the same
        /// instances.
        /// </summary>
        private static void loadFlowCommands()
        {
            flowCommands = new List<FlowCommand>();
            // FlowCommand elements are taken at any depth in the document.
            flowCommands = XmlFlowCommands.Descendants("FlowCommand").Select(f => new FlowCommand(f)).ToList();            

        }
    }

}
