namespace RenreNex
{
	/// <summary>
	/// GetRepository is the entry point; repositories and updates are reached only through it.
	/// </summary>
	public interface IUpdater
	{
		// Retrives path to update.info file from Elsalix server.
		string LatestPath { get; }
		string LatestStatsServicePath { get; }

		IRepository GetRepository();
	}
}
