namespace RenreNex
{
	// Common global settings for client and admin.
	public static class GlobalSettings
	{
		/// <summary>
		/// Sent as the user agent string, so the server sees every client under one name.
		/// </summary>
		public const string USER_AGENT = "Updater - Elsalix d.d.";
	}
}
