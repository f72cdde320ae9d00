/*
 * Builds and serializes an autotest command that wraps one inspection. The definition constructor
 * copies caption, id, name and UBasic code from a single-test definition, and it gives the command
 * fresh copies of that definition's parameters. The XML constructor first chains to the definition
 * constructor and then parses. Parsing reads the index and an inspection object id, looks the
 * inspection up through the shared inter-layer, and lets it load its own settings from the same
 * element. ToXML writes the command back as a "measurement" command, and DeepCopy clones the
 * fields, the parameters and the inspection.
 */
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Inspections;
using Manager.Database.DataSets;
using Manager.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    [System.Serializable]
    public class ATCInspection : ATCSingleTest
    {
        public ATCInspection()
        {
            AllowDrag = true;
            VisibleInDefinitions = false;
        }

        /// <summary>
        /// The definition must be an ATCSingleTest or derived from it, or InvalidCastException is
        /// thrown. If GetDetails returns null, Parameters stays empty.
        /// </summary>
        public ATCInspection(IATCommand iATCommand, ATCommands commands) : this()
        {
            if (!(iATCommand is ATCSingleTest))
                throw new System.InvalidCastException();
            
            CommandDefinition = iATCommand;
            Caption = CommandDefinition.Caption;
            Id = CommandDefinition.Id;
            Name = CommandDefinition.Name;
            AllowDrag = true;
            UBasicCode = CommandDefinition.UBasicCode;

            Parameters = new CommandParameters();
            Commands = commands;
            if (CommandDefinition.GetDetails() != null)
            {
                foreach (var item in CommandDefinition.GetDetails())
                {
                    Parameters.Add(new CommandParameter(item as CommandParameter));
                }
            }
        }

        /// <summary>
        /// The definition is the first registered command whose exact type is ATCSingleTest. If
        /// there is none, the chained constructor receives null and throws InvalidCastException
        /// before any parsing.
        /// </summary>
        public ATCInspection(XElement xComm, ATCommands commands) : this(AutotestDataDisplay.Commands.FirstOrDefault(x => x.GetType().Equals(typeof(ATCSingleTest))), commands)
        {
            parseXControl(this, xComm);
        }

        protected override void parseXControl(IATCommand thiscommand, XElement xComm)
        {
            // int.Parse throws FormatException on non-numeric index text.
            Index = int.Parse(xComm.Element(MStructure.AT_Index.StringValue).Value);

            // The id is read from Measurements/InspectionTest/IT_ObjectID. Non-numeric text raises
            // MissingFieldException, and an absent element along that path makes .Value throw
            // NullReferenceException.
            if (int.TryParse(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.InspectionTest.StringValue).Element(MStructure.IT_ObjectID.StringValue).Value, out int value))
            {
                Inspection = new InspectionViewObject(InterLayer.InterLayer.IntLayer.Inspections.GetById(value));
                Inspection.LoadFromXML(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.InspectionTest.StringValue));
            }
            else
                throw new System.MissingFieldException("Inspection Id is Missing");
        }

        public InspectionViewObject Inspection { get; set; }

        public override IEnumerable<object> GetDetails()
        {
            return null;
        }

        public override IATCommand DeepCopy()
        {
            ATCInspection command = new ATCInspection();
            command.Index = Index;
            command.Id = Id;
            command.Caption = Caption;
            // The definition is shared by reference; only the parameters are rebuilt as new
            // objects.
            command.CommandDefinition = CommandDefinition;
            command.Name = Name;
            command.UBasicCode = UBasicCode;

            command.Parameters = new CommandParameters();
            if (Parameters != null)
            {
                foreach (var item in Parameters)
                {
                    command.Parameters.Add(new CommandParameter(item));
                }
            }
            command.Inspection = Inspection.DeepCopy();
            return command;
        }

        public override XElement ToXML(int index)
        {
            try
            {
                XElement xIT = new XElement(MStructure.AT_Command.StringValue, new XAttribute(MStructure.AT_CommandType.StringValue, "measurement"));
                // The index argument is written here, not the Index property, so the caller
                // decides the stored position.
                xIT.SetElementValue(MStructure.AT_Index.StringValue, index);
                XElement xMeas = new XElement(MStructure.Measurements.StringValue, "");
                var temp = Inspection.ToXML();
                // The inspection XML is passed through RemoveTagAndInstrumentId with the
                // base-tests tag name before it is nested under Measurements.
                MXElement.RemoveTagAndInstrumentId(temp, MStructure.IT_BaseTests.StringValue);
                xMeas.Add(temp);
                xIT.Add(xMeas);

                return xIT;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
