/*
 * Represents a control command inside an autotest step: it is built either from a definition
 * command or from a saved XML element, and can write itself back to XML or be deep-copied.
 * Building from XML is two-stage. The XML constructor looks up the definition in
 * AutotestDataDisplay.Commands by the element's Id and the exact type ATCControl. It then hands
 * that definition to the definition constructor, which copies caption, id, name, code and
 * parameters. Only after that does parseXControl read the element's values onto the already
 * initialised object.
 */
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCControl : ATAbstractCommand
    {
        public ATCControl()
        {
            Regions = new List<(int start, int end)>();
            AllowDrag = true;
            AllowCopyDelete = true;
            VisibleInDefinitions = true;
            Parameters = new CommandParameters();
        }

        public ATCControl(IATCommand iATCommand, ATCommands commands) : this()
        {
            // The type must match exactly, so a subclass of ATCControl is rejected. A null
            // definition, such as a failed lookup, throws NullReferenceException from GetType
            // rather than InvalidCastException.
            if (iATCommand.GetType() != GetType()) { throw new InvalidCastException(); }
            this.CommandDefinition = iATCommand;
            this.AllowDrag = iATCommand.AllowDrag;
            this.VisibleInDefinitions = iATCommand.VisibleInDefinitions;
            this.Caption = CommandDefinition.Caption;
            this.Id = CommandDefinition.Id;
            this.Name = CommandDefinition.Name;
            this.UBasicCode = CommandDefinition.UBasicCode;
            this.Parameters = new CommandParameters();
            this.Commands = commands;

            if (CommandDefinition.GetDetails() != null)
                foreach (var item in CommandDefinition.GetDetails())
                {
                    // Each detail is wrapped in a new CommandParameter built from it, so this
                    // command holds its own parameter objects in its own list rather than the
                    // definition's.
                    Parameters.Add(new CommandParameter(item as CommandParameter));
                }
        }

        /// <summary>
        /// The Id element is parsed inside the lookup lambda, so a missing Id element throws
        /// NullReferenceException and a non-numeric one throws FormatException.
        /// </summary>
        public ATCControl(XElement xComm, ATCommands commands) : this(
                        AutotestDataDisplay.Commands.FirstOrDefault(x => x.Id == int.Parse(xComm.Element(MStructure.Id.StringValue).Value) && x.GetType().Equals(typeof(ATCControl))), commands)
        {
            // This runs after the definition constructor has set Commands and Parameters, so
            // parseXControl sees a fully initialised command.
            parseXControl(this, xComm);
        }

        public override IEnumerable<object> GetDetails()
        {
            return Parameters;
        }

        public override XElement ToXML(int index)
        {
            XElement xCommand = new XElement(MStructure.AT_Command.StringValue,
                            new XAttribute(MStructure.AT_CommandType.StringValue, "control"));
            // The index written is the caller's argument, not this.Index. Only Id and parameters
            // are saved, because caption, name and code are restored from the definition on
            // reload.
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

        public override IATCommand DeepCopy()
        {
            // The copy shares the same definition object but gets new parameter objects. Commands,
            // Regions and the flags keep the defaults set by the parameterless constructor.
            ATCControl newItem = new ATCControl();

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
    }
}
