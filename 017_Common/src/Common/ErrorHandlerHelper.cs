using System.Collections.Generic;
using System.Text;
using Ion.Tools.Results;
using Ion.Tools.Status;

namespace Common
{
    /// <summary>
    /// Collects the messages of a result's reasons into one text, one line each, with the reasons
    /// behind a reason on the lines after it. The text is built at once, so ErrorBuilder is ready
    /// right after construction.
    /// </summary>
    public class ErrorHandlerHelper
    {
        public ErrorHandlerHelper(IEnumerable<Reason> reasons)
        {
            Append(reasons);
        }

        /// <summary>
        /// One line for each status of an instrument operation, its message text.
        /// </summary>
        public ErrorHandlerHelper(IonOperationStatusList statusList)
        {
            foreach (IonOperationStatus status in statusList)
            {
                ErrorBuilder.AppendLine(status.Message.ToString());
            }
        }

        public StringBuilder ErrorBuilder { get; set; } = new StringBuilder();

        private void Append(IEnumerable<Reason> reasons)
        {
            if (reasons == null)
            {
                return;
            }

            foreach (Reason reason in reasons)
            {
                if (!string.IsNullOrEmpty(reason.Message))
                {
                    ErrorBuilder.AppendLine(reason.Message);
                }

                Append(reason.Reasons);
            }
        }
    }
}
