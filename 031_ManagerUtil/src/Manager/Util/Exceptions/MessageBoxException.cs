using System;

namespace Manager.Util.Exceptions
{
    /// <summary>
    /// An error whose message is meant for the user: MLogger.WriteError shows it in a message box,
    /// while every other exception is only logged.
    /// </summary>
    [Serializable]
    public class MessageBoxException : Exception
    {
        public MessageBoxException(string message) : base(message)
        {
        }
    }
}
