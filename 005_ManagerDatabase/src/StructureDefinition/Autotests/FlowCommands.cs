/*
 * Holds the working flow commands of one configuration as an observable collection. AddFlowCommand
 * takes an entry's Id, copies the matching definition from FlowCommandDefs and applies the entry's
 * Status and Properties. UpdateFlowCommand applies the same data to a command already in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;

namespace Manager.Database.StructureDefinition.Autotests
{
    public class FlowCommands : ObservableCollection<FlowCommand>
    {

        public void UpdateFlowCommand(XElement flowCommand)
        {
            // int.Parse throws if the entry has no Id or a non-numeric one; an Id not in the list
            // changes nothing.
            var fc = this.FirstOrDefault(f => f.Id.Equals(int.Parse((string)flowCommand.Attribute("Id"))));
            if(fc != null )
            {
                FlowCommandStatus status = FlowCommandStatus.Off;

                // Status changes only when the text parses; otherwise the command keeps its
                // current status.
                if (Enum.TryParse((string)flowCommand.Element("Status"), out status))
                {
                    fc.Status = status;                    
                }               

                fc.XmlFlowCommandData = flowCommand;
                if (flowCommand.Element("Properties") != null)
                {
                    // Descendants walks every nested element, and each one is offered to
                    // UpdateProperty, which ignores names that match no property.
                    foreach (XElement p in flowCommand.Element("Properties").Descendants())
                    {
                        fc.UpdateProperty(p);
                    }
                }
            }

        }

        public void AddFlowCommand(XElement flowCommand)
        {

            // Adds a copy of the definition from FlowCommandDefs, so the status and properties
            // set here leave the shared definition untouched.
            var fc = FlowCommandDefs.FlowCommands.FirstOrDefault(f => f.Id.Equals(int.Parse((string)flowCommand.Attribute("Id"))))?.DeepCopy();
            // An Id with no definition adds nothing and raises no error.
            if (fc != null)
            {

                FlowCommandStatus status = FlowCommandStatus.On;

                Enum.TryParse((string)flowCommand.Element("Status"), out status);
                
                fc.Status = status;                

                fc.XmlFlowCommandData = flowCommand;
                if (flowCommand.Element("Properties") != null)
                {
                    foreach (XElement p in flowCommand.Element("Properties").Descendants())
                    {
                        fc.UpdateProperty(p);
                    }
                }
                Add(fc);
            }
        }

        /// <summary>
        /// Adds commands one at a time, so CollectionChanged fires once per command; duplicates are
        /// not checked.
        /// </summary>
        public void AddRange(List<FlowCommand> list)
        {
            foreach (var command in list)
            {
                Add(command);
            }
        }

    }
}
