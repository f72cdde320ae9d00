namespace Ion.Sdk.Shared.Logging
{
    using System;
    using System.Diagnostics;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The SDK's own trace log: each line names the level, the class and member it came from, and
    /// the message with its {placeholders} filled in order from the arguments.
    /// </summary>
    internal class Logger
    {
        private static readonly Regex Placeholder = new Regex(@"\{[^{}]+\}");

        private readonly string context;

        public Logger()
        {
        }

        private Logger(string context)
        {
            this.context = context;
        }

        public Logger ForContextMember(Type type, string member)
        {
            return new Logger(type.Name + "." + member);
        }

        public void Debug(string template, params object[] args) => Write("DBG", template, args);

        public void Information(string template, params object[] args) => Write("INF", template, args);

        public void Warning(string template, params object[] args) => Write("WRN", template, args);

        public void Error(Exception exception, string template, params object[] args)
            => Write("ERR", template + " " + exception, args);

        private void Write(string level, string template, object[] args)
        {
            var index = 0;
            var message = Placeholder.Replace(template ?? string.Empty,
                m => index < args.Length ? Convert.ToString(args[index++]) : m.Value);
            Trace.WriteLine($"[{level}] {context}: {message}");
        }
    }
}
