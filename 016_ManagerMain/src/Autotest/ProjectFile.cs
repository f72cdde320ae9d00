using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Manager.Main.Autotest
{
    /// <summary>
    /// A project or autotest file chosen for upload to the instrument. An upload sequence sets the
    /// error of a failed file on its property, where the list of files shows it.
    /// </summary>
    public class ProjectFile : IDataErrorInfo
    {
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();

        public ProjectFile(string filenameWithPath)
        {
            FilenameWithPath = filenameWithPath;
        }

        public string FilenameWithPath { get; }

        public string ProjectName => Path.GetFileNameWithoutExtension(FilenameWithPath);

        public bool Exists()
        {
            return File.Exists(FilenameWithPath);
        }

        public void SetError(string propertyName, string error)
        {
            errors[propertyName] = error;
        }

        public string this[string columnName] => errors.TryGetValue(columnName, out var error) ? error : null;

        public string Error => string.Join(Environment.NewLine, errors.Values);
    }
}
