using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CommonControls.Controls
{
	/// <summary>
	/// The projects found in one folder of the PC, listed by TransferFileExplorer for upload.
	/// </summary>
	public class UploadData
	{
		public string FolderPath { get; set; }

		public List<ProjectFile> Files { get; private set; } = new List<ProjectFile>();

		/// <summary>
		/// Lists the project files (*.solrerel) of FolderPath; a missing folder lists none.
		/// </summary>
		public void SearchFolder()
		{
			if (string.IsNullOrEmpty(FolderPath) || !Directory.Exists(FolderPath))
			{
				Files = new List<ProjectFile>();
				return;
			}
			Files = new DirectoryInfo(FolderPath).GetFiles("*.solrerel").Select(x => new ProjectFile(x)).ToList();
		}

		public class ProjectFile
		{
			public ProjectFile(FileInfo file)
			{
				File = file;
			}

			public FileInfo File { get; private set; }

			public string ProjectName
			{
				get { return Path.GetFileNameWithoutExtension(File.Name); }
			}
		}
	}
}
