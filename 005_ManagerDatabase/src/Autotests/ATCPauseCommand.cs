/*
 * Represents a pause command in the autotest flow, built from a flow-command definition or from a
 * saved XML element, written back to XML with command type "command", and deep-copied. The XML
 * constructor finds the definition by Id and the exact type ATCFlowCommand, and copies its fields
 * and parameters. It then replaces the parameters with an empty collection before parseXControl
 * runs. Unlike the other step commands, this class takes no ATCommands argument, so Commands is
 * never set by these constructors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCPauseCommand : ATCFlowCommand, INotifyPropertyChanged
    {
        public ATCPauseCommand()
        {
            VisibleInDefinitions = true;
            AllowDrag = true;
        }

        public ATCPauseCommand(IATCommand iATCommand) : this()
        {
            // The definition must be a flow command, as the Pause definition of
            // AutotestDataDisplay.Commands is; anything else, or none, throws InvalidCastException.
            if (!(iATCommand is ATCFlowCommand)) { throw new InvalidCastException(); }
            this.CommandDefinition = iATCommand;
            // The drag and visibility flags are taken from the definition, overriding the true
            // defaults set by the parameterless constructor.
            this.AllowDrag = iATCommand.AllowDrag;
            this.VisibleInDefinitions = iATCommand.VisibleInDefinitions;
            this.Caption = CommandDefinition.Caption;
            this.Id = CommandDefinition.Id;
            this.Name = CommandDefinition.Name;
            this.UBasicCode = CommandDefinition.UBasicCode;
            this.Parameters = new CommandParameters();

            if (CommandDefinition.GetDetails() != null)
                foreach (var item in CommandDefinition.GetDetails())
                {
                    // Each definition detail is wrapped in a new CommandParameter, giving this
                    // command its own parameter objects.
                    Parameters.Add(new CommandParameter(item as CommandParameter));
                }
        }

        public ATCPauseCommand(XElement xComm) : this(
                        AutotestDataDisplay.Commands.FirstOrDefault(x => x.Id == int.Parse(xComm.Element(MStructure.Id.StringValue).Value) && x.GetType().Equals(typeof(ATCFlowCommand))))
        {
            // This discards the parameters copied from the definition, so after parsing the
            // command holds only what parseXControl adds.
            Parameters = new CommandParameters();
            parseXControl(this, xComm);
        }

        public override IATCommand DeepCopy()
        {
            // The copy shares the definition object but gets new parameter objects. The flags keep
            // the parameterless constructor's defaults, not this object's values.
            ATCPauseCommand newItem = new ATCPauseCommand();

            newItem.Index = this.Index;
            newItem.Id = this.Id;
            newItem.Caption = this.Caption;
            newItem.CommandDefinition = this.CommandDefinition;
            newItem.Name = this.Name;
            newItem.UBasicCode = this.UBasicCode;
            newItem.Parameters = new CommandParameters();
            if (this.Parameters != null)
            {
                foreach (CommandParameter param in this.Parameters)
                {
                    newItem.Parameters.Add(new CommandParameter(param));
                }
            }
            return newItem;
        }

        public override IEnumerable<object> GetDetails()
        {
            return Parameters;
        }

        public override XElement ToXML(int index)
        {
            XElement xCommand = new XElement(MStructure.AT_Command.StringValue,
                            new XAttribute(MStructure.AT_CommandType.StringValue, "command"));
            // The caller's index is written, not this.Index, along with Id so the definition can
            // be found again on load.
            xCommand.SetElementValue(MStructure.AT_Index.StringValue, index);
            xCommand.SetElementValue(MStructure.Id.StringValue, Id);
            XElement xCommandParameters = new XElement(MStructure.AT_CommandParameters.StringValue, "");
            foreach (CommandParameter param in Parameters)
            {
                xCommandParameters.Add(param.ToXML());
            }
            xCommand.Add(xCommandParameters);
            return xCommand;
        }
    }
}
