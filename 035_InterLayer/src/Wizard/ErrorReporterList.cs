/*
 * Collects wizard parameter errors and renders them as text, one line per error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace InterLayer.Wizard
{
    public class ErrorReporterList: List<ErrorReporter>
    {

        /// <summary>
        /// Writes id, name and type for each entry and adds the description only when it is
        /// non-empty, ending every entry with a newline; an empty list yields an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var reporter in this)
            {
                sb.AppendFormat("Parameter Id:{0} ", reporter.ParamId);
                sb.AppendFormat("Name:{0} ", reporter.ParamName);
                sb.AppendFormat("Type :{0} ", reporter.ErrorType);
                if (!string.IsNullOrEmpty(reporter.Description))
                {
                    sb.AppendFormat("Description:{0} ", reporter.Description);
                }

                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }
    }
}
