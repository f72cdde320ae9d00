namespace WData
{
	/// <summary>
	/// Ids of fixed entries in the reference catalogues that the wizard code compares with.
	/// </summary>
	public static class ClassIds
	{
		public static class DataTypeIds
		{
			/// <summary>
			/// Ids in IntLayer.ParameterDataTypes of the wizard's boolean editors.
			/// </summary>
			public enum ValueDataTypeID
			{
				BooleanRadiobutton = 14,
				BooleanCheckbox = 15
			}
		}
	}
}
