/*
 * Flow command variant that does not allow copy or delete. Its definition is always the registered
 * command with id 7, whatever Id the XML holds, and that definition must be exactly of this type.
 */
using ResourceDealer;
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
    public class ATCOperationAfterEndTest : ATCFlowCommand
    {
        public ATCOperationAfterEndTest() : base()
        {
            this.Regions = new System.Collections.Generic.List<(int Item1, int Item2)>();
            this.VisibleInDefinitions = true;
            this.AllowDrag = true;
            // Runs after the base default constructor and overrides its AllowCopyDelete value.
            this.AllowCopyDelete = false;
        }

        public ATCOperationAfterEndTest(ATCommands commands) : this()
        {
            // Lookup by a fixed id; null or a definition of another type throws
            // InvalidCastException.
            var xx = AutotestDataDisplay.Commands.GetById(7); // 2962(2919) - end of step is not triggered correctly if no one previous action is added

            if (xx == null)
                throw new System.InvalidCastException();

            else if (xx.GetType() != this.GetType())
                throw new System.InvalidCastException();

            this.CommandDefinition = xx;
            // These values replace the defaults. AllowCopyDelete is not taken from the definition
            // and stays false.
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

        public ATCOperationAfterEndTest(XElement xComm, ATCommands commands) : this(commands)
        {
            // The chained constructor filled Parameters from the definition. They are replaced
            // with an empty set that parseXControl fills from the XML.
            this.Parameters = new CommandParameters();
            parseXControl(this, xComm);
        }
    }
}
