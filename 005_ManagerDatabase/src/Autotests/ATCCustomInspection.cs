/*
 * Represents a custom-inspection measurement step: a single-test command whose payload is a
 * CustomInspectionBaseObject instead of parameters. The XML constructor takes the first definition
 * whose exact type is ATCSingleTest, regardless of id. It copies that definition's fields, then
 * parseXControl reads the index and inspection from the element and takes the command's Name from
 * the inspection. ToXML writes the reverse shape, a command of type "measurement" wrapping the
 * inspection's XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Manager.Database.DataSets;
using Manager.Util;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCCustomInspection : ATCSingleTest, INotifyPropertyChanged
    {
        public ATCCustomInspection() : base()
        {
            this.AllowDrag = true;
            this.VisibleInDefinitions = false;
        }

        public ATCCustomInspection(IATCommand iATCommand, ATCommands commands) : this()
        {
            // Any ATCSingleTest, including subclasses, is accepted here. A null definition fails
            // the is test and also throws InvalidCastException.
            if (!(iATCommand is ATCSingleTest)) { throw new InvalidCastException(); }
            this.CommandDefinition = iATCommand;
            this.Caption = CommandDefinition.Caption;
            this.Id = CommandDefinition.Id;
            this.Name = CommandDefinition.Name;
            this.AllowDrag = true;
            this.UBasicCode = CommandDefinition.UBasicCode;
            this.Parameters = new CommandParameters();
            this.Commands = commands;

            if (CommandDefinition.GetDetails() != null)
                foreach (var item in CommandDefinition.GetDetails())
                {
                    Parameters.Add(new CommandParameter(item as CommandParameter));
                }
        }

        public ATCCustomInspection(XElement xComm, ATCommands commands) : this(
                        AutotestDataDisplay.Commands.FirstOrDefault(x => x.GetType().Equals(typeof(ATCSingleTest))), commands)
        {
            parseXControl(this, xComm);
        }

        protected override void parseXControl(IATCommand thiscommand, XElement xComm)
        {
            // Parse failures are logged and swallowed, so construction still succeeds. If the
            // index or the Measurements/CustomInspectionTest lookup fails, CustomInspection stays
            // null and Name keeps the definition's value.
            try
            {
                Index = int.Parse(xComm.Element(MStructure.AT_Index.StringValue).Value);
                CustomInspection = new CustomInspectionBaseObject(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.CustomInspectionTest.StringValue));

                // The inspection's name replaces the name copied from the definition.
                this.Name = CustomInspection.Name;
            }
            catch (Exception ex)
            {
                Manager.Util.MLogger.WriteError("ATCCustomInspection.parseXControl", ex, true);
            }
        }

        public CustomInspectionBaseObject CustomInspection { get; set; }

        /// <summary>
        /// Returning null means a command created with this object as its definition gets no
        /// parameters, because the definition constructor skips a null detail list.
        /// </summary>
        public override IEnumerable<object> GetDetails()
        {
            return null;
        }

        public override IATCommand DeepCopy()
        {
            ATCCustomInspection newItem = new ATCCustomInspection();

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
            // CustomInspection must be set here, since its DeepCopy is called without a null
            // check.
            newItem.CustomInspection = CustomInspection.DeepCopy();
            return newItem;
        }

        public override XElement ToXML(int index)
        {
            try
            {
                // The command type is "measurement", the same as ATCMeasurement writes, and no Id
                // element is written. The inspection's XML is nested under a Measurements element.
                XElement xCommand = new XElement(MStructure.AT_Command.StringValue,
                        new XAttribute(MStructure.AT_CommandType.StringValue, "measurement"));
                xCommand.SetElementValue(MStructure.AT_Index.StringValue, index);

                XElement xMeasurements = new XElement(MStructure.Measurements.StringValue, "");
                XElement xCustom = CustomInspection.ToXML();

                xMeasurements.Add(xCustom);
                xCommand.Add(xMeasurements);
                return xCommand;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
