/*
 * Splits a pipe message into lines and yields each one as a command type and its arguments. The
 * type is the text before the first '?', or the whole line when there is none; a pair without '='
 * gets an empty value.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Mo.Interop
{
    /// <summary>
    /// Reads the commands that the editor writes to the pipe, one per line, each as
    /// "type?name=value&amp;name=value". Values stay URL-encoded as they arrive.
    /// </summary>
    public static class Command
    {
        public static IEnumerable<(string, NameValueCollection)> Parse(string message)
        {
            // A null or empty message yields no commands.
            if (string.IsNullOrEmpty(message)) yield break;

            foreach (var line in message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var queryStart = line.IndexOf('?');
                var type = queryStart < 0 ? line : line.Substring(0, queryStart);
                var args = new NameValueCollection();
                if (queryStart >= 0)
                {
                    foreach (var pair in line.Substring(queryStart + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Splits at the first '=', so "a=b=c" gives name "a" and value "b=c".
                        var equals = pair.IndexOf('=');
                        if (equals < 0) args.Add(pair, "");
                        else args.Add(pair.Substring(0, equals), pair.Substring(equals + 1));
                    }
                }
                yield return (type, args);
            }
        }
    }
}
