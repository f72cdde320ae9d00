namespace WData
{
	/// <summary>
	/// Ids in IntLayer.ParameterDataTypes of wizard parameters that a report table shows as a check box.
	/// </summary>
	public enum WizardParameterValueDataTypes
	{
		Status = 16
	}
}
