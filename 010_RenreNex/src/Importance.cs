/*
 * Urgency levels for an update, declared from least to most urgent, so their underlying values run
 * 0, 1, 2.
 */
namespace RenreNex
{
	public enum Importance
	{
		Normal,
		High,
		Critical,
	}
}
