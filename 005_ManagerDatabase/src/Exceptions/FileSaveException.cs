/*
 * Exception for a failed save; its message always comes from Messages.SavingError.
 */
using ResourceDealer.Properties;
using System;

namespace Manager.Database.Exceptions
{
    public class FileSaveException : Exception
    {
        public FileSaveException(string filename)
            : base(Messages.SavingError)
        { }
    }

}
