namespace WData
{
	/// <summary>
	/// Where a wizard table row came from, stored in the table's "RowSourceType" column.
	/// </summary>
	public enum RowSourceType
	{
		DB = 1
	}
}
