/*
 * Records statistics for a software download. It stores the KodaKopa code and the current and new
 * versions in a holder tagged with the action "software download", for UpdateStatistics to send.
 */
namespace Manager.Main
{
	public class SoftwareDownloadUpdateStatistics : UpdateStatistics
	{
		protected class SoftwareDownloadUpdateStatisticsHolder : UpdateStatisticsHolder
		{
			public override string Action { get { return "software download"; } }

			public string KodaKopa { get; set; }
			public string CurrentVersion { get; set; }
			public string NewVersion { get; set; }
		}

		public SoftwareDownloadUpdateStatistics(string kodaKopa, string currentVersion, string newVersion)
		{
			Holder = new SoftwareDownloadUpdateStatisticsHolder
			{
				KodaKopa = kodaKopa,
				CurrentVersion = currentVersion,
				NewVersion = newVersion
			};
		}
	}
}
