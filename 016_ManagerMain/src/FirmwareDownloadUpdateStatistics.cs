/*
 * Records statistics for a firmware download. It stores the KodaKopa code, the current and new
 * versions and the device serial number in a holder, and UpdateStatistics later serializes and
 * posts that holder.
 */
namespace Manager.Main
{
	public class FirmwareDownloadUpdateStatistics : UpdateStatistics
	{
		protected class FirmwareDownloadUpdateStatisticsHolder : UpdateStatisticsHolder
		{
			public override string Action { get { return "firmware download"; } }

			public string KodaKopa { get; set; }
			public string CurrentVersion { get; set; }
			public string NewVersion { get; set; }
			public string SerialNumber { get; set; }
		}

		public FirmwareDownloadUpdateStatistics(string kodaKopa, string currentVersion, string newVersion, string serialNumber)
		{
			// The holder's Action is "firmware download", so every report made from this class is
			// tagged with that action in the serialized JSON.
			Holder = new FirmwareDownloadUpdateStatisticsHolder
			{
				KodaKopa = kodaKopa,
				CurrentVersion = currentVersion,
				NewVersion = newVersion,
				SerialNumber = serialNumber
			};
		}
	}
}
