using Manager.Util;
using System;


namespace Manager.Database.Autotests
{
    /// <summary>
    /// CommandParameterType enum describes the parameters of a command
    /// DropDownWithEnum provides dropdown list based on collections of EnumAttributes
    /// </summary>
    public enum CommandParameterType
    {
        StoredValueInSeconds = 0,
        ScreenText = 1,
        CheckBox = 2,
        MultiSelectCheckBox = 3,
        OperationAfterTestMode = 4,
        State = 5,
        Search = 6,
        Loop = 7,
        PauseTypeDropDown = 8,
        Integer = 9,
        RepeatSetting = 10,
        DropDownWithEnum = 11,
        MultiSelectCheckBoxWithTranslation = 12,
        String = 13,
        CommunicationSettings = 14,
        StructureObjectType = 15,
        OtfInteger = 16,
        OtfString = 17,
    }
}
