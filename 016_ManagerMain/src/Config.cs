/*
 * Returns the executing assembly's version number as a dotted string.
 */
using System.Reflection;

namespace Manager.Main
{
	public static class Config
	{
		public static string ExtendedVersion
		{
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
		}
	}
}
