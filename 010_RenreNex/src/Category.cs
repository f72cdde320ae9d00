/*
 * Names the two kinds of update, firmware and software, that an update can belong to.
 */
namespace RenreNex
{
	public enum Category
	{
		Firmware,
		Software,
	}
}
