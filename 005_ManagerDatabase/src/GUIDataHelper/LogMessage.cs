namespace Manager.Database.GUIDataHelper
{
    public enum LogMessageType
    {
        Info,
        PagesError,
        CorruptBinPath
    }

    /// <summary>
    /// One line of a project's log: a text and what kind of line it is. A corrupt .bin path line
    /// holds the folder of the corrupt files as its text.
    /// </summary>
    public class LogMessage
    {
        public LogMessage(LogMessageType type, string text)
        {
            Type = type;
            Text = text;
        }

        public LogMessageType Type { get; }

        public string Text { get; }

        public bool IsPagesError()
        {
            return Type == LogMessageType.PagesError;
        }

        public bool IsCorruptBinPath()
        {
            return Type == LogMessageType.CorruptBinPath;
        }
    }
}
