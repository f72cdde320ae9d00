/*
 * Records statistics for a software install, with the KodaKopa code and the current version, under
 * the action "software install".
 */
namespace Manager.Main
{
	public class SoftwareInstallUpdateStatistics : UpdateStatistics
	{
		protected class SoftwareInstallUpdateStatisticsHolder : UpdateStatisticsHolder
		{
			public override string Action { get { return "software install"; } }

			public string KodaKopa { get; set; }
			public string CurrentVersion { get; set; }
		}

		public SoftwareInstallUpdateStatistics(string kodaKopa, string currentVersion)
		{
			Holder = new SoftwareInstallUpdateStatisticsHolder
			{
				KodaKopa = kodaKopa,
				CurrentVersion = currentVersion,
			};
		}
	}
}
