using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Principal;
using Manager.Util;
using RenreNex;

namespace Manager.Main
{
	/// <summary>
	/// Common class contains helper methods that are used by several other classes.
	/// </summary>
	public static class Common
	{
		public static string CurrentUserName
		{
			get
			{
				WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();

				string name = string.Empty;
				try
				{
					int idx = windowsIdentity.Name.IndexOf('\\');
					idx++;
					name = windowsIdentity.Name.Substring(idx);
				}
				catch
				{
					//NOP; don't try to get name in other way
				}

				return name;
			}
		}
		
		public static FileInfo GetTempDatabaseFileInfo()
		{
			// A new GUID on every call, so the name does not repeat. The file itself is not
			// created.
			return new FileInfo(Path.GetTempPath() + Guid.NewGuid());
		}

		public static AppUtility.ThreeStateStatus GetThreeStateStatus(bool success)
		{
            return success ? AppUtility.ThreeStateStatus.Success : AppUtility.ThreeStateStatus.Failure;
		}
	}
}
