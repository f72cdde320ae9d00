/*
 * Builds the command line that launches the explorer in add-module mode. It passes the public
 * database path, a fixed path segment, the password, the culture name and the pipe id, each
 * wrapped in double quotes and joined by spaces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Manager.Util;

namespace Manager.Controls.Browser.PV
{
    public class AddPvModuleLink : PvLink
    {
        protected override string BuildProcessStartArguments(string pipeId, string publicDbPath, string password, CultureInfo culture)
        {
            try
            {
                var arguments = new List<string>();

                arguments.Add("\"" + publicDbPath + "\"");
                arguments.Add("\"" + @"Elsalix/PvDbExplorer/" + "\"");
                arguments.Add("\"" + password + "\"");
                // A null culture throws here; the catch logs the error and rethrows it.
                arguments.Add("\"" + culture.Name + "\"");
                // The pipe id goes last, so culture en-US and pipe 4321 end the line with "en-US"
                // "4321".
                arguments.Add("\"" + pipeId + "\"");

                return string.Join(" ", arguments);
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at BuildProcessStartArguments();", true);
                throw;
            }
        }
    }
}
