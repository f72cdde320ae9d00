using System;

namespace RenreNex
{
    /// <summary>
    /// This class is responsible to send to the informaion that occurred
    /// Not Found Update Exception
    /// </summary>
    public class UpdateNotFoundException : Exception
    {
        /// <summary>
        /// Error keeps the cause separately, and InnerException stays null because the base
        /// constructor does not receive it.
        /// </summary>
        private string fileName;
        public string FileName { get { return this.fileName; } }
        private string httpPath;
        public string HttpPath { get { return this.httpPath; } }
        private Exception error;
        public Exception Error { get { return this.error; } }

        /// <summary>
        /// The message joins both values verbatim, so null values appear as empty text.
        /// </summary>
        public UpdateNotFoundException(string fileName, string httpPath, Exception error) :
            base("Cannot find update: " + fileName + " on the following path: " + httpPath)
        {
            this.fileName = fileName;
            this.httpPath = httpPath;
            this.error = error;
        }

    }
}
