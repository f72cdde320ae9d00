using System;

namespace RenreNex
{
	/// <summary>
	/// Each update carries two separate files, the package and its release notes, each with its own
	/// download, name, size and hash. Both hashes should be checked against their own files.
	/// </summary>
	public interface IUpdate
	{
		// Download for update file.
		IUpdateDownload Download { get; }
		// Download for release notes file.
		IUpdateDownload ReleaseNotesDownload { get; }
		// Update file name.
		string FileName { get; }
		// Release notes file name.
		string ReleaseNotesFileName { get; }
		// Update file size.
		long FileSize { get; }
		// Release notes file size.
		long ReleaseNotesFileSize { get; }
		// Update description.
		string Description { get; }
		// Update change log.
		string ChangeLog { get; }
		// Is the update critical.
		Importance Importance { get; }
		// Update category - in most cases Software.
		Category Category { get; }
		// Software update depends on this firmware version.
		string Dependency { get; }
		// Firmware version.
		string FirmwareVersion { get; }
		// Software version.
		string SoftwareVersion { get; }
		// Version with which update is compatible.
		string CompatibleVersion { get; }
		// Update file hash.
		Hash Hash { get; }
		// Release notes file hash.
		Hash ReleaseNotesHash { get; }
	}
}
