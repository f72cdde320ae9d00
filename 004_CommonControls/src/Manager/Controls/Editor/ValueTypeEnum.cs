namespace Manager.Controls.Editor
{
    /// <summary>
    /// Ids of the catalogue's value data types (IMeasurementViewValue.ValueType.Id) that the
    /// editors pick their control by. 1 to 3 are the date types MvvMask parses, 5, 7, 9, 18 and 25
    /// the ones the measurement editor's grid switches on.
    /// </summary>
    public enum ValueTypeEnum
    {
        DateTime = 1,
        Date = 2,
        Time = 3,
        ObjectRef = 4,
        Integer = 5,
        ValueUnit = 7,
        ValueUnitSelectionFromFile = 9,
        Status = 10,
        Value = 18,
        Result = 20,
        ThreeState = 25,
    }

    /// <summary>
    /// Value data types of the values a reference points at that are edited as numbers.
    /// </summary>
    public enum SubValueTypes
    {
        Integer = ValueTypeEnum.Integer,
        Value = ValueTypeEnum.Value,
    }

    /// <summary>
    /// Ids of the catalogue's measurement parameters and limits (ObjectDefinitionId) that the
    /// parameter editor treats on their own.
    /// </summary>
    public enum ObjectDefinitionEnum
    {
        Phase = 3,
        Acc_Ground_Phase = 4,
        OptionRef = 99,
    }
}
