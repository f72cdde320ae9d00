namespace RenreNex
{
	// Common values for client and admin.
	public static class CommonValues
	{
		/// <summary>
		/// Client and admin both use these names, so changing one breaks the other side's lookup of
		/// the update package.
		/// </summary>
		public const string DEFAULT_UPDATE_FILE_NAME = "update.zip";
		public const string DEFAULT_UPDATE_INFO_FILE_NAME = "update.info";
	}
}
