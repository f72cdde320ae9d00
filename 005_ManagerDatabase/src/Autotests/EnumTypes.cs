/*
 * Declares the option sets used by autotest commands and settings; most members carry a
 * HumanReadable text, a Description text or both. The Description texts are what
 * EnumExtensions.GetDescription returns, and a member without a DescriptionAttribute yields its
 * own name.
 */
using ResourceDealer.Properties;
using System.ComponentModel;
using Manager.Util;
using Manager.Database.Attributes;

namespace Manager.Database.Autotests
{
    public enum FlowSettings
    {
        [HumanReadable("Proceed")]       
        Proceed,
        [HumanReadable("End_Status")]
        End_Status,
        [HumanReadable("Alarm")]
        Alarm
    };

    public enum OperationAfterTestMode
    {
        [HumanReadable("Auto")]
        [Description("auto")]
        auto,
        [HumanReadable("Manual")]
        [Description("manual")]
        manual
    }
    /// <summary>
    /// Command types. Description element defines parameter string for main program interface
    /// </summary>
    /// 
    public enum CommandType
    {
        [Description("command")]
        command,
        [Description("control")]
        control,
        [Description("measurement")]
        measurement
    };
    /// <summary>
    /// ATCommand Pause types
    /// </summary>
    public enum PauseType
    {
        [HumanReadable("ShowPicture")]
        ShowPicture,
        [HumanReadable("ShowTextAndOrWarning")]
        ShowTextAndOrWarning,
    }

    public enum CommSettings
    {
        [HumanReadable("RS232PC")]
        RS232PC,
        [HumanReadable("USB")]
        USB
    };

    /// <summary>
    /// The Description texts are capitalised while the member names are lower-case, so
    /// GetDescription gives "On" and "Off".
    /// </summary>
    public enum AutotestParameterStateMode
    {
        [HumanReadable("On")]
        [Description("On")]
        on,
        [HumanReadable("Off")]
        [Description("Off")]
        off
    };

    /// <summary>
    /// No attributes here, so GetDescription returns "Folder" or "Autotest".
    /// </summary>
    public enum LinkNodeType { Folder, Autotest };

    public enum RepeatSetting
    {
        [HumanReadable("Repeat")]
        rep,
        [HumanReadable("Increment")]
        inc
    };

    public enum PrintSave
    {
        [HumanReadable("AutoSave")]
        AutoSave,
        [HumanReadable("AutoPrint")]
        AutoPrint
    };

    public enum SwitchChannels
    {
        /// <summary>
        /// a0 carries two DescriptionAttribute-based attributes; GetDescription returns whichever
        /// of them reflection lists first.
        /// </summary>
        [LocalizedDescription("None", typeof(Resources))]
        [Description("None")]
        a0,
        [Description("1")]
        a1,
        [Description("2")]
        a2,
        /// <summary>
        /// a1 to a4 take the values 1, 2, 4 and 8, one bit each, while their descriptions read 1 to
        /// 4.
        /// </summary>
        [Description("3")]
        a3 = 4,
        [Description("4")]
        a4 = 8
    };
}
