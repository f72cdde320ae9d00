/*
 * Represents a measurement command inside an autotest step, holding an ObjectFunctionViewData for
 * the measured object. The XML constructor takes the first definition whose exact type is
 * ATCSingleTest, copies its fields, and sets Commands. parseXControl then reads the index and
 * measurement id and creates the view data for that id in the autotest child region of the owning
 * step. Finally it loads the rest of the measurement XML into it. ToXML writes the view data back
 * under a Measurements element with a newly generated key. DeepCopy rebuilds the view data through
 * its copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Manager.AppUtility;
using Common;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Util;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCMeasurement : ATCSingleTest
    {
        public ATCMeasurement() : base()
        {
            this.AllowDrag = true;
            this.VisibleInDefinitions = false;
        }

        public ATCMeasurement(IATCommand iATCommand, ATCommands commands) : this()
        {
            // Any ATCSingleTest, including subclasses, is accepted, and a null definition also
            // fails this test.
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

        public ATCMeasurement(XElement xComm, ATCommands commands) : this(
                        AutotestDataDisplay.Commands.FirstOrDefault(x => x.GetType().Equals(typeof(ATCSingleTest))), commands)
        {
            parseXControl(this, xComm);
        }

        /// <summary>
        /// Unlike the custom-inspection variant, nothing is caught here, so any parse error escapes
        /// from the XML constructor.
        /// </summary>
        protected override void parseXControl(IATCommand thiscommand, XElement xComm)
        {
            Index = int.Parse(xComm.Element(MStructure.AT_Index.StringValue).Value);
            // For example, a MeasurementID of "42" yields parentObjId 42. An empty or non-numeric
            // value goes to the else branch, and a missing Measurements, Measurement or
            // MeasurementID element throws NullReferenceException before TryParse runs.
            if(int.TryParse(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.Measurement.StringValue).Element(MStructure.MeasurementID.StringValue).Value, out int parentObjId))
            {
                // thiscommand.Commands must already be set, which the definition constructor does
                // before parseXControl is called. Its IStep gives the step the view data belongs
                // to.
                Measurement = new ObjectFunctionViewData(parentObjId,
                    Constants.AutotestChildRegion, 
                    thiscommand.Commands.IStep);
            } else
            {
                throw new System.MissingFieldException("Measurement Id is Missing");
            }
            
            // Loading happens after the object is created from the id, so the XML values are
            // applied on top of that object's initial state.
            Measurement.LoadXMLData(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.Measurement.StringValue));
        }

        public ObjectFunctionViewData Measurement { get; set; }

        public override IEnumerable<object> GetDetails()
        {
            return null;
        }

        public override IATCommand DeepCopy()
        {
            ATCMeasurement newItem = new ATCMeasurement();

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
            // Measurement must be non-null, because the copy is built from it.
            newItem.Measurement = new ObjectFunctionViewData(this.Measurement);
            return newItem;
        }

        public override XElement ToXML(int index)
        {
            try
            {
                XElement xCommand = new XElement(MStructure.AT_Command.StringValue,
                        new XAttribute(MStructure.AT_CommandType.StringValue, "measurement"));
                xCommand.SetElementValue(MStructure.AT_Index.StringValue, index);

                XElement xMeasurements = new XElement(MStructure.Measurements.StringValue, "");
                
                // A new unique key is generated on every call, so two calls produce measurement
                // elements with different keys.
                var measurementElement = this.Measurement.createXMLElement(DatabaseUtils.GetUniqueKey());
                // The element is passed with the Results element name to
                // MXElement.RemoveTagAndInstrumentId before being added to the output.
                MXElement.RemoveTagAndInstrumentId(measurementElement, MStructure.Results.StringValue);

                xMeasurements.Add(measurementElement);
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
