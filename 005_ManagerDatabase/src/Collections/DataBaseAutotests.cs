using System.Collections.Generic;
using Manager.Database.AutotestDef;
using System.IO;
using Manager.Util;

namespace Manager.Database.Collections
{
    /// <summary>
    /// DataBaseAutotests
    /// </summary>
    public class DataBaseAutotests
    {

        /// <summary>
        /// Stays empty until a database path is parsed, so Save() on an instance made with the
        /// default constructor writes nothing.
        /// </summary>
        string autotestFilePath = "";
       
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DataBaseAutotests"/> class.
        /// </summary>
        public DataBaseAutotests()
        {
           
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataBaseAutotests"/> class.
        /// </summary>
        /// <param name="fullFilePath">The full file path.</param>
        public DataBaseAutotests(string fullFilePath)
            : this()
        {
            // Builds the path beside the database file and loads from it, creating an empty file
            // there if none exists. The list is null if that fails.
            autoSequences = Collections.loadAutoSequences(getFilePath(fullFilePath));
        }

        /// <summary>
        /// Gets the path of autotest, "Db_name".docs/UsedAutotests.xml
        /// </summary>
        /// <param name="fullFilePath">The full file path.</param>
        /// <returns></returns>
        private string getFilePath(string fullFilePath)
        {
            if (!string.IsNullOrEmpty(fullFilePath))
            {
                FileInfo fileInfo = new FileInfo(fullFilePath);
                // Everything after the last dot is dropped. A name without a dot gives -1 here,
                // and Substring throws. For C:\x\plant.db the result is
                // C:\x\plant.docs\UsedAutotests.xml.
                string filwName = fileInfo.Name.Substring(0, fileInfo.Name.LastIndexOf("."));
                // Every call overwrites the stored path, so a later plain Save() writes to the
                // most recently parsed location.
                autotestFilePath = fileInfo.Directory.FullName + @"\" + filwName + @".docs\UsedAutotests.xml";
                return autotestFilePath;
            }
            else
            {
                return "";
            }
        }

        private List<AutoSequence> autoSequences;
        /// <summary>
        /// Gets or sets the auto items.
        /// </summary>
        /// <value>
        /// The auto items.
        /// </value>
        public List<AutoSequence> AutoSequences
        {
            get { return autoSequences; }
            set { autoSequences = value; }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            Collections.Save(autotestFilePath, autoSequences);
        }

        /// <summary>
        /// Saves the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Save(string fileName)
        {
            Collections.Save(fileName, autoSequences);
        }

        /// <summary>
        /// Saves the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="neededToParseFilePath">if set to <c>true</c> [needed to parse file path].</param>
        public void Save(string filePath, bool neededToParseFilePath)
        {
            if (neededToParseFilePath)
            {
                Collections.Save(getFilePath(filePath), autoSequences);
            }
            else
            {
                Collections.Save(filePath, autoSequences);
            }
        }





    }
}
