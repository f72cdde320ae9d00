/*
 * Supplies updates: fetch the latest, or narrow by a category string and get back a repository to
 * query again.
 */
namespace RenreNex
{
	public interface IRepository
	{
		IUpdate GetLatestUpdate();
		IRepository Filter(string category);
	}
}
