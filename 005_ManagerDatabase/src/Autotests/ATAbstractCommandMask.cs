/*
 * Chooses and builds the concrete autotest command for one command XML element. The choice depends
 * on its CommandType attribute and, for plain commands, on the type of the registered definition
 * with the same Id. The result is kept in ICommand, which stays null when the attribute does not
 * parse or no case matches.
 */
using System.Linq;
using System.Xml.Linq;
using Manager.Database.GUIDataHelper;
using Manager.Database.StructureDefinition;
using Manager.Util;

namespace Manager.Database.Autotests {
    public class ATAbstractCommandMask {
        public IATCommand ICommand { get; set; }

        public ATAbstractCommandMask(XElement xCommand, ATCommands aTCommands) {
            this.xCommand = xCommand;
            setCommand(xCommand, aTCommands);
        }

        private XElement xCommand;

        private void setCommand(XElement xComm, ATCommands commands) {
            // Attribute(...).Value throws when the attribute is missing, and an unrecognised value
            // leaves ICommand null.
            if(System.Enum.TryParse<CommandType>(xComm.Attribute(MStructure.AT_CommandType.StringValue).Value, out CommandType ccType)) {
                switch(ccType) {
                    case CommandType.control:
                        this.ICommand = new ATCControl(xComm, commands);
                        break;

                    case CommandType.command:
                        // The subclass checks come first because both classes derive from
                        // ATCFlowCommand. The Id text is parsed again for each definition
                        // compared, and a non-numeric Id throws.
                        if(AutotestDataDisplay.Commands.FirstOrDefault<IATCommand>(x => x.Id == int.Parse(xComm.Element(MStructure.Id.StringValue).Value)) is ATCOperationAfterEndTest) {
                            this.ICommand = new ATCOperationAfterEndTest(xComm, commands);
                        } else if(AutotestDataDisplay.Commands.FirstOrDefault<IATCommand>(x => x.Id == int.Parse(xComm.Element(MStructure.Id.StringValue).Value)) is ATCResultScreenCommand) {
                            this.ICommand = new ATCResultScreenCommand(xComm, commands);
                        } else
                            this.ICommand = new ATCFlowCommand(xComm, commands);
                        break;

                    case CommandType.measurement:
                        // Checked in the order Measurement, InspectionTest, CustomInspectionTest,
                        // and the first child found decides. If none is found, ICommand stays
                        // null; a missing Measurements element throws.
                        if(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.Measurement.StringValue) != null)
                            this.ICommand = new ATCMeasurement(xComm, commands);
                        else if(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.InspectionTest.StringValue) != null)
                            this.ICommand = new ATCInspection(xComm, commands);
                        else if(xComm.Element(MStructure.Measurements.StringValue).Element(MStructure.CustomInspectionTest.StringValue) != null)
                            this.ICommand = new ATCCustomInspection(xComm, commands);

                        break;
                }
            }
        }
    }
}
