namespace WData
{
	/// <summary>
	/// Ids in IntLayer.ParameterDataTypes of the value types that DataConverter formats.
	/// </summary>
	public enum MParameterValueDataType
	{
		Date = 3,
		Time = 4,
		DateTime = 5,
		Measure = 6,
		NumericForUnits = 7,
		Cost = 11,
		StringForUnits = 12
	}
}
