/*
 * Flow command placed in an autotest. It is created either as a copy of a registered definition or
 * from saved XML. It is written back to XML with command type "command", which
 * ATAbstractCommandMask maps back to this class or one of its subclasses.
 */
using Manager.Database.GUIDataHelper;
using Manager.Util;
using ResourceDealer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCFlowCommand : ATAbstractCommand, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults for an instance without a definition: empty regions, visible in definitions,
        /// draggable, and copy and delete allowed.
        /// </summary>
        public ATCFlowCommand()
            : base()
        {
            this.Regions = new List<(int Item1, int Item2)>();
            this.VisibleInDefinitions = true;
            this.AllowDrag = true;
            this.AllowCopyDelete = true;
        }


        public ATCFlowCommand(IATCommand iATCommand, ATCommands commands)
            : this()
        {
            // The definition must be exactly ATCFlowCommand; a null definition or a subclass
            // definition throws InvalidCastException.
            if (iATCommand == null)
                throw new System.InvalidCastException();
            else if (iATCommand.GetType() != this.GetType())
                throw new System.InvalidCastException();

            this.CommandDefinition = iATCommand;
            // Regions, AllowDrag and VisibleInDefinitions come from the definition and replace the
            // defaults, while AllowCopyDelete keeps its default.
            this.Regions = iATCommand.Regions;
            this.AllowDrag = iATCommand.AllowDrag;
            this.VisibleInDefinitions = iATCommand.VisibleInDefinitions;


            this.Caption = CommandDefinition.Caption;
            this.Id = CommandDefinition.Id;
            this.Name = CommandDefinition.Name;
            this.UBasicCode = CommandDefinition.UBasicCode;

            this.Parameters = new CommandParameters();
            this.Commands = commands;

            // Each definition detail becomes a new CommandParameter built from it. A detail that
            // is not a CommandParameter reaches that constructor as null through the as cast.
            if (CommandDefinition.GetDetails() != null)
                foreach (object p in CommandDefinition.GetDetails())
                    this.Parameters.Add(new CommandParameter(p as CommandParameter));
        }

        public ATCFlowCommand(XElement xComm, ATCommands commands)
            : this(AutotestDataDisplay.Commands.FirstOrDefault<IATCommand>(x => x.Id == int.Parse(xComm.Element(MStructure.Id.StringValue).Value)
                && x.GetType().Equals(typeof(ATCFlowCommand))), commands)
        {
            // Drops the parameters copied from the definition so that parseXControl fills them
            // from the XML alone.
            this.Parameters = new CommandParameters();
            parseXControl(this, xComm);
        }

        public override IATCommand DeepCopy()
        {
            // Only identity, definition, code and parameters are copied. Regions, AllowDrag,
            // VisibleInDefinitions, AllowCopyDelete and Commands keep the default constructor
            // values, and a subclass instance copies into a plain ATCFlowCommand.
            ATCFlowCommand _new = new ATCFlowCommand();
            _new.Index = this.Index;
            _new.Id = this.Id;
            _new.Caption = this.Caption;
            _new.CommandDefinition = this.CommandDefinition;
            _new.Name = this.Name;
            _new.UBasicCode = this.UBasicCode;
            _new.Parameters = new CommandParameters();

            if (this.Parameters != null)
                foreach (var p in this.Parameters)

                    _new.Parameters.Add(new CommandParameter(p));


            return _new;
        }

        public override IEnumerable<object> GetDetails() { return Parameters; }

        public override XElement ToXML(int index)
        {
            XElement xcommand = new XElement(MStructure.AT_Command.StringValue, new XAttribute(MStructure.AT_CommandType.StringValue, "command"));
            // The written index is the argument, not this.Index; ToXML(3) writes 3 whatever Index
            // holds.
            xcommand.SetElementValue(MStructure.AT_Index.StringValue, index);
            xcommand.SetElementValue(MStructure.Id.StringValue, this.Id);
            XElement xcomParameters = new XElement(MStructure.AT_CommandParameters.StringValue, "");
            // Parameters is iterated without a null check, so it must be set before saving.
            foreach (var par in this.Parameters)
            {
                xcomParameters.Add(par.ToXML());
            }
            xcommand.Add(xcomParameters);
            return xcommand;
        }
    }
}
