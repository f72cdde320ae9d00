/*
 * Flow command variant that by default is hidden from definitions, not draggable, and does not
 * allow copy or delete. It is built from the definition registered under a given id, which must be
 * exactly of this type; XML loading takes that id from the Id element.
 */
using System;
using System.Xml.Linq;
using Manager.Database.GUIDataHelper;
using Manager.Database.StructureDefinition;
using Manager.Util;

namespace Manager.Database.Autotests
{
    /// <summary>
    /// Struktura klase komande u testu, komanda se izvrsava na kraju testa
    /// </summary>
    public class ATCResultScreenCommand : ATCFlowCommand
    {
        public ATCResultScreenCommand() : base()
        {
            this.Regions = new System.Collections.Generic.List<(int Item1, int Item2)>();
            this.VisibleInDefinitions = false;
            this.AllowDrag = false;
            this.AllowCopyDelete = false;
        }
        /// <summary>
        /// A missing id or a definition of another type throws InvalidCastException. Regions,
        /// AllowDrag and VisibleInDefinitions then follow the definition, while AllowCopyDelete
        /// stays false.
        /// </summary>
        public ATCResultScreenCommand(int commandId, ATCommands commands) : this()
        {
            var xx = AutotestDataDisplay.Commands.GetById(commandId);

            if (xx == null)
                throw new System.InvalidCastException();

            else if (xx.GetType() != this.GetType())
                throw new System.InvalidCastException();

            this.CommandDefinition = xx;
            this.Regions = xx.Regions;
            this.AllowDrag = xx.AllowDrag;
            this.VisibleInDefinitions = xx.VisibleInDefinitions;


            this.Caption = CommandDefinition.Caption;
            this.Id = CommandDefinition.Id;
            this.Name = CommandDefinition.Name;
            this.UBasicCode = CommandDefinition.UBasicCode;

            this.Parameters = new CommandParameters();
            this.Commands = commands;

            if (CommandDefinition.GetDetails() != null)
                foreach (var p in CommandDefinition.GetDetails())
                    this.Parameters.Add(new CommandParameter(p as CommandParameter));
        }

        /// <summary>
        /// Int32.Parse throws when the Id element is missing or not numeric, before any lookup
        /// happens.
        /// </summary>
        public ATCResultScreenCommand(XElement xComm, ATCommands commands) : this(Int32.Parse(xComm.Element(MStructure.Id.StringValue).Value), commands)
        {
            // Definition parameters set by the chained constructor are discarded, and
            // parseXControl refills them from the XML.
            this.Parameters = new CommandParameters();
            parseXControl(this, xComm);
        }
    }
}
