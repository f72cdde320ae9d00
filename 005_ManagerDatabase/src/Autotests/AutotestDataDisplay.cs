/*
 * Builds one shared catalogue of autotest command parameters and commands, and holds the UBasic
 * text that frames a generated test program. The constructor fills the parameters first, because
 * every command builder copies entries out of that collection with CommandParameters.GetById. It
 * then fills the measurement, flow and control commands into the static commands collection. Each
 * command carries an Id, caption, allowed regions, parameter list and a UBasic template, in which
 * tokens such as "C{0};P11" pair the {0} placeholder with the Id of one of the command's
 * parameters. Each fill method logs its own exceptions and stops there, so a failure leaves that
 * part of the catalogue only partly filled.
 */
using InterLayer.DBParameters.DataSets.StructureObjects;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.Util;
using ResourceDealer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.Database.Autotests
{
    using Properties = ResourceDealer.Properties;

    /// <summary>
    /// Holds the autotest catalogue in static members, so every instance shares it. Building an
    /// instance fills the catalogue only while commandParameters is still null.
    /// </summary>
    public class AutotestDataDisplay
    {

        #region uBasicStartInfo
        /// <summary>
        /// Sets the four program variables to 0. The templates below use them: a holds query
        /// results, i is the step counter, s is the repeat flag set by manual_proceed, and z is the
        /// step count.
        /// </summary>
        public static string UBasicStartLines = @"
                        a = 0
                        i = 0
                        s = 0
                        z = 0";
        /// <summary>
        /// {0} takes a step number. It builds the label step_start_{0}, which Operation_After_Test
        /// jumps back to with goto "step_start_{1}". The step loop over i is opened here and closed
        /// by UBasicEndStep's "next i".
        /// </summary>
        public static string UBasicStartStep = @"z = get_next_step_count
                        for i = 1 to z
                        :step_start_{0}
                        set_step {0}";
        /// <summary>
        /// The AT_Header label marks the program head and reports step -1 through set_step.
        /// </summary>
        public const string UBasicStartHeader = @":AT_Header
set_step -1";
        /// <summary>
        /// The AT_Footer label reports step -2. Case 2 of manual_proceed jumps here with goto
        /// "AT_Footer", which skips the steps that remain.
        /// </summary>
        public const string UBasicStartFooter = @":AT_Footer
set_step -2
";
        /// <summary>
        /// Closes the step loop opened by UBasicStartStep, which uses i. Resetting i to
        /// 1 afterwards leaves the counter at a known value for the code that follows.
        /// </summary>
        public const string UBasicEndStep = "next i\r\ni = 1";
        /// <summary>
        /// The :quit label followed by end closes the generated program.
        /// </summary>
        public const string UBasicEndProgram = ":quit\r\nend\r\n";
        /// <summary>
        /// Subroutine reached by gosub "manual_proceed" from the Operation_After_Test template.
        /// Decision 0 clears s, so the caller goes on. Decision 1 sets s, so the caller jumps back
        /// to step_start of the same step. Decision 2 jumps to the footer. Decision 3 sets i to
        /// 1000, so a usual for/next loop over i ends at its next "next i" when z is below 1000.
        /// </summary>
        public const string UBasicManualProceedSubroutine = @":manual_proceed
a = get_proceed_decision_st
    select a
        case 0; s = 0 
        case 1; s = 1 
        case 2; goto ""AT_Footer""
        case 3; i = 1000
    end_select
return
"; 
        #endregion
        /// <summary>
        /// Shared by all instances and created when the type is first used. The constructor's guard
        /// tests commandParameters, not this collection. If CommandParameters is set back to null,
        /// a later construction adds every command again to this same collection.
        /// </summary>
        private static ATCommands commands = new ATCommands();
        /// <summary>
        /// Stays null until the first construction. Being non-null is the only sign that the
        /// catalogue has already been filled.
        /// </summary>
        private static CommandParameters commandParameters;
        public static CommandParameters CommandParameters { get => commandParameters; set => commandParameters = value; }
        public static ATCommands Commands { get => commands; set => commands = value; }

        /// <summary>
        /// The order of calls matters. fillCommandParameters must run first, because the command
        /// fills look up parameters by Id in the collection it creates.
        /// </summary>
        public AutotestDataDisplay()
        {
            if (commandParameters == null)
            {
                this.fillCommandParameters();
                this.fillMeasurmentCommands();
                this.fillFlowCommands();
                this.fillControlCommands();
            }
        }
    
        /// <summary>
        /// Adds the single measurement command, Id 10. Its template "measure i" has no {0} and uses
        /// the step counter i from UBasicStartStep directly. The regions are every subregion of
        /// 1000, 2000, 3000, 5000 and 8000, plus the single pair (7000, 2).
        /// </summary>
        private void fillMeasurmentCommands()
        {
            ATCSingleTest tempObj = null;
            try
            {

                tempObj = new ATCSingleTest();
                tempObj.Id = 10;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = false;
                tempObj.Name = "Singletest";
                // Only this caption is converted to upper case. The other captions keep the case
                // of their resource strings.
                tempObj.Caption = Properties.Resources.Singletest.ToUpper();
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(1000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(5000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(8000));
                tempObj.Regions.Add((7000, 2));
                tempObj.UBasicCode = @"measure i";
                commands.Add(tempObj);

            }
            catch (Exception ex)
            {
                // Logs with the exception attached. Any command not yet added when the exception
                // occurs stays out of the catalogue.
                MLogger.WriteError("Error fill control command", ex, true);
            }
        }
        /// <summary>
        /// Adds the loop pair, Id 8 LoopBegin and Id 9 LoopEnd. Both are hidden from definitions
        /// and cannot be dragged, and they share the same regions. LoopBegin opens a loop over j
        /// and LoopEnd closes it, so a program must place the two as a nested pair inside a step.
        /// </summary>
        private void fillControlCommands()
        {
            ATCControl tempObj = null;
            try
            {

                tempObj = new ATCControl();
                tempObj.Id = 8;
                tempObj.VisibleInDefinitions = false;
                tempObj.AllowDrag = false;
                tempObj.Name = "LoopBegin";
                tempObj.Caption = Properties.Resources.LoopBegin;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(1000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(5000));
                tempObj.Regions.Add((7000, 2));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(8000));
                // Takes the Loop parameter, Id 10, whose Value starts as "1". In the template, {0}
                // is the upper bound of the j loop.
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(10) };
                // Uses j so that it does not disturb i of the step loop in UBasicStartStep.
                tempObj.UBasicCode = "for j = 1 to {0}";
                commands.Add(tempObj);


                tempObj = new ATCControl();
                tempObj.Id = 9;
                tempObj.VisibleInDefinitions = false;
                tempObj.AllowDrag = false;
                tempObj.Name = "LoopEnd";
                tempObj.Caption = Properties.Resources.LoopEnd;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(1000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(5000));
                tempObj.Regions.Add((7000, 2));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(8000));
                // Closes the j loop opened by LoopBegin.
                tempObj.UBasicCode = "next j";
                commands.Add(tempObj);

            }
            catch
            {
                // This catch records no exception details. Nothing added after the failing point
                // reaches commands.
                MLogger.WriteError("Error fill control command", true);
            }
        }
        /// <summary>
        /// Adds the flow commands, Ids 0 to 7 and 11 to 17. tempObj is declared as ATCFlowCommand,
        /// yet it also holds ATCOperationAfterEndTest and ATCResultScreenCommand, so both of those
        /// types derive from ATCFlowCommand. Each command is added as soon as it is built, so if an
        /// exception occurs, the earlier commands stay in the catalogue.
        /// </summary>
        private void fillFlowCommands()
        {
            ATCFlowCommand tempObj = null;
            try
            {


                tempObj = new ATCFlowCommand();
                tempObj.Id = 0;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "Pause";
                tempObj.AllowDrag = true;
                tempObj.Caption = Properties.Resources.Pause;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(1000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(5000));
                // Besides the full 1000, 2000, 3000 and 5000 sets, Pause also allows these single
                // pairs from 6000, 7000, 8000, 10000 and 11000. Buzzer has the same region list.
                tempObj.Regions.Add((6000, 1));
                tempObj.Regions.Add((7000, 2));
                tempObj.Regions.Add((8000, 1));
                tempObj.Regions.Add((8000, 2));
                tempObj.Regions.Add((10000, 1));
                tempObj.Regions.Add((11000, 1));
                // The parameters, in order, are Display (11), Duration (0), ScreenText (1),
                // ShowWarningIcon (2) and ImagePath (3). These are the P numbers used in the
                // template.
                tempObj.Parameters = new CommandParameters
                {
                    CommandParameters.GetById(11),
                    CommandParameters.GetById(0),
                    CommandParameters.GetById(1),
                    CommandParameters.GetById(2),
                    CommandParameters.GetById(3),
                };
                // Example trace: get_pause_screen reads Display (P11). If it returns 0, the image
                // in P3 is shown. If it returns 1, the text in P1 is shown together with the P2
                // flag. Then is_infinity checks Duration (P0). A result of 1, as for the
                // OffInfinity entry, waits for the user, and any other result runs delay for the
                // P0 value.
                tempObj.UBasicCode = @"a = get_pause_screen ""C{0};P11""
select a
    case 0; screen_image ""C{0};P3"" 
    case 1; screen_text ""C{0};P1"" ""C{0};P2""
end_select 
a = is_infinity ""C{0};P0""
if a = 1 then 
    wait_user_action 
else 
    delay ""C{0};P0""
endif

";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 1;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "Drive_Output";
                tempObj.Caption = Properties.Resources.DriveOutput;
                // The listed subregions of 2000 are the powers of two from 2 to 256, so (2000, 1)
                // is left out. All of 3000 is added as well. Wait_Input, both Lamps modes and
                // ExternalOK_Key use this same region list.
                tempObj.Regions.Add((2000, 2));
                tempObj.Regions.Add((2000, 4));
                tempObj.Regions.Add((2000, 8));
                tempObj.Regions.Add((2000, 16));
                tempObj.Regions.Add((2000, 32));
                tempObj.Regions.Add((2000, 64));
                tempObj.Regions.Add((2000, 128));
                tempObj.Regions.Add((2000, 256));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Parameters = new CommandParameters
                {
                    CommandParameters.GetById(4),
                };
                // Passes the OutputPins parameter, P4, whose choices are OUT_1 to OUT_8, to
                // set_output.
                tempObj.UBasicCode = @"set_output ""C{0};P4""";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 2;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "Wait_Input";
                tempObj.AllowDrag = true;
                tempObj.Caption = Properties.Resources.WaitInputMode;
                tempObj.Regions.Add((2000, 2));
                tempObj.Regions.Add((2000, 4));
                tempObj.Regions.Add((2000, 8));
                tempObj.Regions.Add((2000, 16));
                tempObj.Regions.Add((2000, 32));
                tempObj.Regions.Add((2000, 64));
                tempObj.Regions.Add((2000, 128));
                tempObj.Regions.Add((2000, 256));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                // State (5) comes with InputPins (6). InputPins carries HiddenDependsOn set to
                // parameter 5 with the text "off".
                tempObj.Parameters = new CommandParameters
                {
                    CommandParameters.GetById(5),
                    CommandParameters.GetById(6),
                };
                tempObj.UBasicCode = @"mode_wait_input ""C{0};P5"" ""C{0};P6""";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 3;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "LampsPassFailMode";
                tempObj.Caption = Properties.Resources.LampsPassFailMode;
                tempObj.Regions.Add((2000, 2));
                tempObj.Regions.Add((2000, 4));
                tempObj.Regions.Add((2000, 8));
                tempObj.Regions.Add((2000, 16));
                tempObj.Regions.Add((2000, 32));
                tempObj.Regions.Add((2000, 64));
                tempObj.Regions.Add((2000, 128));
                tempObj.Regions.Add((2000, 256));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                // The Description text is stored with the command and does not go into the UBasic
                // template.
                tempObj.Description = "DRIVE OUTPUTS settings on pins 3,4 will be ignored till this flow command is ON.";
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(5) };
                tempObj.UBasicCode = @"mode_lamps_pf ""C{0};P5""";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 4;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "LampsHV_Mode";
                tempObj.Caption = Properties.Resources.LampsHVMode;
                tempObj.Regions.Add((2000, 2));
                tempObj.Regions.Add((2000, 4));
                tempObj.Regions.Add((2000, 8));
                tempObj.Regions.Add((2000, 16));
                tempObj.Regions.Add((2000, 32));
                tempObj.Regions.Add((2000, 64));
                tempObj.Regions.Add((2000, 128));
                tempObj.Regions.Add((2000, 256));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Description = "DRIVE OUTPUTS settings on pins 1,2 will be ignored till this flow command is ON.";
                tempObj.Parameters = new CommandParameters
                {
                    CommandParameters.GetById(5),
                };
                tempObj.UBasicCode = @"mode_lamps_hv ""C{0};P5""";
                commands.Add(tempObj);

                // Buzzer is the only mode command with the wide Pause region list. The other mode
                // commands share the 2000/3000 list.
                tempObj = new ATCFlowCommand();
                tempObj.Id = 5;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "Buzzer";
                tempObj.Caption = Properties.Resources.BuzzerMode;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(1000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(5000));
                tempObj.Regions.Add((6000, 1));
                tempObj.Regions.Add((7000, 2));
                tempObj.Regions.Add((8000, 1));
                tempObj.Regions.Add((8000, 2));
                tempObj.Regions.Add((10000, 1));
                tempObj.Regions.Add((11000, 1));
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(5) };
                tempObj.UBasicCode = @"mode_buzzer ""C{0};P5""";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 6;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "ExternalOK_Key";
                tempObj.Caption = Properties.Resources.ExternalOKKeyMode;
                tempObj.Regions.Add((2000, 2));
                tempObj.Regions.Add((2000, 4));
                tempObj.Regions.Add((2000, 8));
                tempObj.Regions.Add((2000, 16));
                tempObj.Regions.Add((2000, 32));
                tempObj.Regions.Add((2000, 64));
                tempObj.Regions.Add((2000, 128));
                tempObj.Regions.Add((2000, 256));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(5) };
                tempObj.UBasicCode = @"mode_ext_ok ""C{0};P5""";
                commands.Add(tempObj);

                // Id 7 is built as ATCOperationAfterEndTest, and its template is the only one that
                // uses {1}. {1} names the step whose step_start label the program jumps back to.
                tempObj = new ATCOperationAfterEndTest();
                tempObj.Id = 7;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = false;
                tempObj.Name = "Operation_After_Test";
                tempObj.Caption = Properties.Resources.OperationAfterEndTest;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                // OperationAETPass (7), OperationAETFail (8) and OperationAETNoStatus (9) each
                // default to manual. Because of this, every status branch calls manual_proceed
                // unless someone changes those defaults.
                tempObj.Parameters = new CommandParameters {
                    CommandParameters.GetById(7),
                    CommandParameters.GetById(8),
                    CommandParameters.GetById(9),
                };
                // Example trace: s is cleared, and get_status_st returns 1. is_manual on P8 gives
                // 1, so a = 1 and manual_proceed runs. If the decision there is 1, s becomes 1 and
                // the goto returns to step_start_{1}, which repeats the step. Status 3 always
                // takes the manual path.
                tempObj.UBasicCode = @"s = 0
a = get_status_st
select a
    case 0; if is_manual ""C{0};P7""		then a = 1 else a = 0
    case 1; if is_manual ""C{0};P8""		then a = 1 else a = 0
    case 2; if is_manual ""C{0};P9""		then a = 1 else a = 0
    case 3; a = 1
end_select		
if a = 1 then gosub ""manual_proceed""
if s = 1 then goto ""step_start_{1}""";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 11;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "NoNotificationMode";
                tempObj.Caption = Properties.Resources.NoNotificationMode;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.Add((8000, 2));
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(5) };
                tempObj.UBasicCode = @"mode_no_notifications ""C{0};P5""";
                commands.Add(tempObj);

                tempObj = new ATCResultScreenCommand();
                tempObj.Id = 12;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = false;
                tempObj.Name = "ResultScreen";
                tempObj.Caption = Properties.Resources.ResultScreen;
                // The template reads LocalSave (P12) through is_true. When it is set, result_save
                // runs before screen_result, and screen_result runs in every case. No regions are
                // added to this command.
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(12) };
                tempObj.UBasicCode = @"a = is_true ""C{0};P12""
if a = 1 then result_save
screen_result
";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 13;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "ApplianceInfo";
                tempObj.Caption = Properties.Resources.ApplianceInfo;
                // Takes RepeatSetting (15), ApplianceType (16) and DefaultApplianceInfo (18), in
                // the same order as the P tokens. No regions are added to this command.
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(15), CommandParameters.GetById(16), CommandParameters.GetById(18) };
                tempObj.UBasicCode = @"screen_appliance_info ""C{0};P15"" ""C{0};P16"" ""C{0};P18""";
                commands.Add(tempObj);

                tempObj = new ATCFlowCommand();
                tempObj.Id = 14;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "FlowProtocol";         
                tempObj.Caption = Properties.Resources.FlowProtocol;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));

                // (2000, 1) is allowed for FlowProtocol only when Constants.Nadstandard is true at
                // the moment the catalogue is filled.
                if (Constants.Nadstandard)
                {
                    tempObj.Regions.Add((2000, 1));
                }
                // Takes CommunicationSettings (14) and FlowSettings (17).
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(14), CommandParameters.GetById(17) };
                tempObj.UBasicCode = @"mode_flow_protocol ""C{0};P14"" ""C{0};P17""";
                commands.Add(tempObj);

                // Inspection expert mode
                tempObj = new ATCFlowCommand();
                tempObj.Id = 15;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "InspectionExpertmode";
                tempObj.Caption = Properties.Resources.InspectionExpertmode;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.Add((8000, 2));
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(5) };
                tempObj.UBasicCode = @"mode_inspection_expert ""C{0};P5""";
                commands.Add(tempObj);

                // 16screens version
                tempObj = new ATCResultScreenCommand();
                // Shares its Name and Caption with Id 12, so only the Id tells the two result
                // screen commands apart. Its template has no P tokens. {0} alone is passed to
                // sixteen_screen_result.
                tempObj.Id = 16;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = false;
                tempObj.Name = "ResultScreen";
                tempObj.Caption = Properties.Resources.ResultScreen;
                // Takes PrintSave (21), which has no default value.
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(21) };
                tempObj.UBasicCode = @"sixteen_screen_result {0}";
                commands.Add(tempObj);
                // Sixteen screen version of appliance info command
                tempObj = new ATCFlowCommand();
                // Shares its Name and Caption with Id 13. This version also takes ApplianceName
                // (19) and RetestPeriod (20) and is given regions. Its template passes only {0}.
                tempObj.Id = 17;
                tempObj.AllowDrag = true;
                tempObj.VisibleInDefinitions = true;
                tempObj.Name = "ApplianceInfo";
                tempObj.Caption = Properties.Resources.ApplianceInfo;
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(2000));
                tempObj.Regions.AddRange(AutiotestDataDisplayHelper.GetAllSubRegions(3000));
                tempObj.Regions.Add((8000, 2));
                tempObj.Parameters = new CommandParameters { CommandParameters.GetById(15), CommandParameters.GetById(16), CommandParameters.GetById(18),
                CommandParameters.GetById(19), CommandParameters.GetById(20)};
                tempObj.UBasicCode = @"seventeen_screen_appliance_info {0}";
                commands.Add(tempObj);

            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error fill flowCommands", ex, true);
            }
        }

        /// <summary>
        /// Creates the shared parameter collection before the try. Because of this, even if filling
        /// fails, commandParameters is no longer null and later constructions do not fill the
        /// catalogue again. The Ids run from 0 to 21, and the command fills refer to the parameters
        /// by those Ids.
        /// </summary>
        private void fillCommandParameters()
        {
            commandParameters = new CommandParameters();
            try
            {

                //FLOW
                CommandParameter tempObj = new CommandParameter();
                tempObj.Id = 0;
                tempObj.Name = "Duration";
                tempObj.Caption = Properties.Resources.Duration;
                tempObj.TypeId = CommandParameterType.StoredValueInSeconds;
                // The first choice is the OffInfinity resource string, and the rest are fixed
                // texts in seconds. No default is chosen.
                tempObj.Values = new List<object> { Properties.Resources.OffInfinity, "0.5 s", "1 s", "2 s", "3 s", "5 s" };
                tempObj.DefaultValue = null;

                // Built like the Duration part of the Pause template, but this one uses wait_user
                // where Pause uses wait_user_action.
                tempObj.UBasicCode = @"a = is_infinity ""C{0};P0""
if a = 1 wait_user
else delay ""C{0};P0""";
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 1;
                tempObj.Name = "ScreenText";       
                tempObj.Caption = Properties.Resources.Text; 
                tempObj.TypeId = CommandParameterType.ScreenText;
                tempObj.UBasicCode = @"screen_text  ""C{0};P1""";
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 2;
                tempObj.Name = "ShowWarningIcon";          
                tempObj.Caption = Properties.Resources.ShowWarningIcon;
                tempObj.TypeId = CommandParameterType.CheckBox;
                tempObj.UBasicCode = @"screen_warning ""C{0};P1""";
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 3;
                tempObj.Name = "ImagePath";                  
                tempObj.Caption = Properties.Resources.ImagePath;
                tempObj.TypeId = CommandParameterType.Search;
                tempObj.UBasicCode = @"screen_image ""C{0};P3""";
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 4;
                tempObj.Name = "OutputPins";                 
                tempObj.Caption = Properties.Resources.OutputPins;
                tempObj.TypeId = CommandParameterType.MultiSelectCheckBox;
                // Eight output choices, OUT_1 to OUT_8. These are the pins Drive_Output sends
                // through P4.
                tempObj.Values = new List<object> { "OUT_1", "OUT_2", "OUT_3", "OUT_4", "OUT_5", "OUT_6", "OUT_7", "OUT_8" }; ;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 5;
                tempObj.Name = "State";                      
                tempObj.Caption = Properties.Resources.State;
                // Values holds the enum members off and on. The default is off, taken from
                // Values[0].
                tempObj.Values = new List<object> { AutotestParameterStateMode.off, AutotestParameterStateMode.on };
                tempObj.TypeId = CommandParameterType.State;
                tempObj.DefaultValue = tempObj.Values[0];
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 6;
                tempObj.Name = "InputPins";
                tempObj.Caption = Properties.Resources.InputPins;
                tempObj.TypeId = CommandParameterType.MultiSelectCheckBox;
                // Only IN_2 to IN_5 are offered. The HiddenDependsOn below stores State's Id 5
                // together with the text "off" made by ToString, so it holds a string, not the
                // enum member.
                tempObj.Values = new List<object> { "IN_2", "IN_3", "IN_4", "IN_5" };
                tempObj.HiddenDependsOn = new KeyValuePair<int, string>(5, AutotestParameterStateMode.off.ToString());
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 7;
                tempObj.Name = "OperationAETPass";               
                tempObj.Caption = Properties.Resources.OperationAETPass;
                tempObj.TypeId = CommandParameterType.OperationAfterTestMode;
                tempObj.Values = new List<object> { OperationAfterTestMode.auto, OperationAfterTestMode.manual };
                // Values[1] is OperationAfterTestMode.manual. Enum.GetName turns it into the text
                // "manual", so DefaultValue holds the enum member and Value holds its name.
                // Parameters 8 and 9 repeat this pattern.
                tempObj.DefaultValue = tempObj.Values[1];
                tempObj.Value = Enum.GetName(typeof(OperationAfterTestMode), tempObj.DefaultValue);
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 8;
                tempObj.Name = "OperationAETFail";               
                tempObj.Caption = Properties.Resources.OperationAETFail;
                tempObj.TypeId = CommandParameterType.OperationAfterTestMode;
                tempObj.Values = new List<object> { OperationAfterTestMode.auto, OperationAfterTestMode.manual };
                tempObj.DefaultValue = tempObj.Values[1];
                tempObj.Value = Enum.GetName(typeof(OperationAfterTestMode), tempObj.DefaultValue);
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 9;
                tempObj.Name = "OperationAETNoStatus";           
                tempObj.Caption = Properties.Resources.OperationAETNoStatus;
                tempObj.TypeId = CommandParameterType.OperationAfterTestMode;
                tempObj.Values = new List<object> { OperationAfterTestMode.auto, OperationAfterTestMode.manual };
                tempObj.DefaultValue = tempObj.Values[1];
                tempObj.Value = Enum.GetName(typeof(OperationAfterTestMode), tempObj.DefaultValue);
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 10;
                tempObj.Name = "Loop";
                tempObj.Caption = Properties.Resources.LoopIterations;
                tempObj.TypeId = CommandParameterType.Loop;
                // The loop count begins as the text "1". LoopBegin uses this parameter as its j
                // loop bound.
                tempObj.Value = "1";
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 11;
                tempObj.Name = "Display";
                tempObj.Caption = Properties.Resources.PauseType;
                tempObj.TypeId = CommandParameterType.PauseTypeDropDown;
                // The default is the integer 1, and no Values list is set here. The Pause template
                // checks the value that get_pause_screen returns for 0 or 1.
                tempObj.DefaultValue = 1;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 12;
                tempObj.Name = "LocalSave";
                tempObj.Caption = Properties.Resources.AutoSave;
                tempObj.TypeId = CommandParameterType.CheckBox;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 13;
                tempObj.Name = "Send";
                tempObj.Caption = Properties.Resources.Send;
                tempObj.TypeId = CommandParameterType.CheckBox;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 14;
                tempObj.Name = "CommunicationSettings";         
                tempObj.Caption = Properties.Resources.CommunicationSettings;
                tempObj.TypeId = CommandParameterType.CommunicationSettings;
                // Two choices are offered, RS232PC and USB, and no default is set.
                tempObj.Values = new List<object> { CommSettings.RS232PC, CommSettings.USB };
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 15;
                tempObj.Name = "RepeatSetting";                  
                tempObj.Caption = Properties.Resources.RepeatSetting;
                tempObj.TypeId = CommandParameterType.RepeatSetting;
                // The default is rep, taken from Values[0].
                tempObj.Values = new List<object> { RepeatSetting.rep, RepeatSetting.inc };
                tempObj.DefaultValue = tempObj.Values[0];
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 16;
                tempObj.Name = "ApplianceType";                  
                tempObj.Caption = Properties.Resources.ApplianceType;
                tempObj.TypeId = CommandParameterType.StructureObjectType;
                // Lists the Ids of structure objects of the listed equipment types. If none match,
                // the list is empty and no default is set.
                tempObj.Values = IntLayer.StructureObjects.Where(x => x.EquipmentType == EquipmentType.Appliance
                                                                                   || x.EquipmentType == EquipmentType.ApplianceMedical
                                                                                   || x.EquipmentType == EquipmentType.ApplianceWelding)
                                                                                .Select(y => y.Id as object)
                                                    .ToList();
                // The list is read once, when the catalogue is first filled. Structure objects
                // that reach IntLayer later do not show up in this parameter.
                tempObj.DefaultValue = tempObj.Values.FirstOrDefault();
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 17;
                tempObj.Name = "FlowSettings";
                tempObj.Caption = Properties.Resources.FlowSettings;
                tempObj.TypeId = CommandParameterType.MultiSelectCheckBoxWithTranslation;
                // The choices come from ResourceDealerClass as prepared data for the FlowSettings
                // type, converted to objects.
                tempObj.Values = ResourceDealerClass
                    .GetHumanReadablePreparedDatasource(typeof(FlowSettings))
                    .Cast<object>().ToList();
                // If that list is empty, Values[0] throws ArgumentOutOfRangeException. The catch
                // below logs it, and parameters 18 to 21 are then never added.
                tempObj.DefaultValue = tempObj.Values[0];
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 18;
                tempObj.Name = "DefaultApplianceInfo";
                tempObj.Caption = Properties.Resources.DefaultApplianceID;
                tempObj.TypeId = CommandParameterType.String;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 19;
                tempObj.Name = "ApplianceName";
                tempObj.Caption = Properties.Resources.ApplianceName;
                // Types 19 and 20 are OtfString and OtfInteger. Only the sixteen screen
                // ApplianceInfo command, Id 17, uses them.
                tempObj.TypeId = CommandParameterType.OtfString;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 20;
                tempObj.Name = "RetestPeriod";
                tempObj.Caption = Properties.Resources.RetestPeriod;
                tempObj.TypeId = CommandParameterType.OtfInteger;
                commandParameters.Add(tempObj);

                tempObj = new CommandParameter();
                tempObj.Id = 21;
                tempObj.Name = "PrintSave";
                tempObj.Caption = Properties.Resources.PrintSave;
                tempObj.TypeId = CommandParameterType.MultiSelectCheckBoxWithTranslation;
                // Built the same way as FlowSettings, but from the PrintSave type. Unlike
                // parameter 17, it sets no DefaultValue, so an empty list does not throw here.
                tempObj.Values = ResourceDealerClass
                    .GetHumanReadablePreparedDatasource(typeof(PrintSave))
                    .Cast<object>().ToList();
                commandParameters.Add(tempObj);


            }
            catch
            {
                // Logs without the exception. commandParameters keeps the entries added before the
                // failure, and the constructor's guard stops the fill from being tried again.
                MLogger.WriteError("Error on create autotest Parameters", true);
            }
        }
    }
}
