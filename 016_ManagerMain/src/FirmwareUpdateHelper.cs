/*
 * Manages the working folders for a downloaded firmware update and starts its flashing program.
 * The static constructor prepares a download folder under the temp path, with release_notes and
 * flash_me subfolders, and falls back to the temp root whenever creating one fails. The path
 * helpers combine those folders with file names taken from an IUpdate. IsHashCorrect checks the
 * downloaded archive against the update's hash. TryStartingUpdateUpload unpacks that same archive
 * into flash_me and starts FlashMe.exe, so the archive must already sit in the download folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Ionic.Zip;
using Manager.AppUtility;
using Manager.Util;
using RenreNex;

namespace Manager.Main
{
	public static class FirmwareUpdateHelper
	{
		private static string downloadPath;
		private static string releaseNotesDownloadPath;
		private static string flashMePath;

		static FirmwareUpdateHelper()
		{
			try
			{
				// The folder name is a fixed prefix plus ApplicationInfoBase.Current.MesmKopaKoda,
				// so each such value gets its own folder under the temp path.
				string appId = "esm_fw_update_temp" + ApplicationInfoBase.Current.MesmKopaKoda;
				downloadPath = Path.Combine(Path.GetTempPath(), appId);
				if (!Directory.Exists(downloadPath))
				{
					Directory.CreateDirectory(downloadPath);
				}
			}
			catch
			{
				// On any failure, downloads go directly into the temp root, and both subfolders
				// below are then created under the temp root as well.
				downloadPath = Path.GetTempPath();
			}

			try
			{
				releaseNotesDownloadPath = Path.Combine(downloadPath, "release_notes");
				if (!Directory.Exists(releaseNotesDownloadPath))
				{
					Directory.CreateDirectory(releaseNotesDownloadPath);
				}
			}
			catch
			{
				releaseNotesDownloadPath = Path.GetTempPath();
			}

			try
			{
				flashMePath = Path.Combine(downloadPath, "flash_me");
				if (!Directory.Exists(flashMePath))
				{
					Directory.CreateDirectory(flashMePath);
				}
			}
			catch
			{
				flashMePath = Path.GetTempPath();
			}
		}

		/// <summary>
		/// Returns true once FlashMe.exe has been started, not when flashing ends; every failure is
		/// caught here and yields false.
		/// </summary>
		public static bool TryStartingUpdateUpload(RenreNex.IUpdate update)
		{
			bool result = false;
			try
			{
				ZipFile zipFile = new ZipFile(GetFullDownloadPath(update));
				ExtractAllInsideFolder(zipFile, flashMePath);

				// The archive must hold data\automatic\FlashMe.exe under its root, for example
				// <flash_me>\data\automatic\FlashMe.exe after extraction.
				string flashMeDirPath = Path.Combine(flashMePath, "data", "automatic");
				string flashMePath2 = Path.Combine(flashMeDirPath, "FlashMe.exe");
				Process proc = new Process();
				proc.StartInfo.FileName = flashMePath2;
				// The working directory is the exe's own folder, so relative paths used by the
				// started program resolve there.
				proc.StartInfo.WorkingDirectory = flashMeDirPath;

				SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);

				proc.Start();
				// Close releases only this object's handle, and the started program keeps running
				// without being awaited.
				proc.Close();

				result = true;
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				// Any other Win32 error from Start, such as a missing exe, is logged, while this
				// code returns false silently.
				if (ex.NativeErrorCode != 1223) //when user canceles uac prompt
				{
					MLogger.WriteError("Error while installing the upgrade!", ex, true);
				}
			}
			catch (Exception ex)
			{
				MLogger.WriteError("Error while installing the upgrade!", ex, true);
			}
			return result;
		}

		/// <summary>
		/// Every entry is checked before anything is extracted, so one entry that resolves outside
		/// targetPath (for example a name starting with ..\) throws IOException and nothing is
		/// written.
		/// </summary>
		private static void ExtractAllInsideFolder(ZipFile zipFile, string targetPath)
		{
			string basePath = Path.GetFullPath(targetPath);
			// The trailing separator matters: without it, a base of C:\t\flash_me would also
			// accept C:\t\flash_me2\x.
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			foreach (ZipEntry entry in zipFile)
			{
				string entryPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
				if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
				{
					throw new IOException("Zip entry points outside the target folder: " + entry.FileName);
				}
			}
			// Files left by an earlier extraction are overwritten without prompting, and files
			// absent from the archive stay in place.
			zipFile.ExtractAll(targetPath, ExtractExistingFileAction.OverwriteSilently);
		}

		[DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		public static string GetDownloadPath()
		{
			return downloadPath;
		}

		/// <summary>
		/// Throws ArgumentNullException for a null update; otherwise it joins the download folder
		/// with the update's FileName unchanged.
		/// </summary>
		public static string GetFullDownloadPath(RenreNex.IUpdate update)
		{
			if (update == null)
			{
				throw new ArgumentNullException();
			}
			return Path.Combine(downloadPath, update.FileName);
		}

		public static string GetReleaseNotesDownloadPath()
		{
			return releaseNotesDownloadPath;
		}

		public static string GetReleaseNotesFullDownloadPath(RenreNex.IUpdate update)
		{
			if (update == null)
			{
				throw new ArgumentNullException();
			}
			return Path.Combine(releaseNotesDownloadPath, update.ReleaseNotesFileName);
		}

		/// <summary>
		/// Fixed document name inside the release notes folder; nothing in this class creates the
		/// file.
		/// </summary>
		public static string GetReleaseNotesDocumentFileFullPath()
		{
			return Path.Combine(GetReleaseNotesDownloadPath(), "release_notes.htm");
		}

		/// <summary>
		/// Any exception, such as ArgumentNullException for a null update or a missing file, gives
		/// false with the same trace message as a real hash mismatch.
		/// </summary>
		public static bool IsHashCorrect(RenreNex.IUpdate update)
		{
			try
			{
				string filePath = GetFullDownloadPath(update);
				Hash downloadedHash = RenreNex.Hash.CalculateFromFile(filePath);
				if (downloadedHash.AreHashesEqual(update.Hash))
				{
					return true;
				}
				MLogger.WriteTrace("Wrong update hash code.");
				return false;
			}
			catch
			{
				MLogger.WriteTrace("Wrong update hash code.");
				return false;
			}
		}
	}
}
