/*
 * Outcome of an API call: a StatusCode, plus an optional IonError holding a server error code and
 * text. The one-argument constructor leaves Error null, so check it before reading its fields.
 */
namespace Ion.Cloud.Service.Models.WebApi
{
    public class IonStatus
    {
        public StatusCode Code { get; set; }
        public IonError Error { get; set; }

        public IonStatus(StatusCode code)
        {
            Code = code;
        }

        public IonStatus(StatusCode code, IonError error) : this(code)
        {
            Error = error;
        }
    }

    public class IonError
    {
        public string ErrorCode { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Leaves ErrorCode and Text null.
        /// </summary>
        public IonError()
        {
        }

        public IonError(string errorCode, string text)
        {
            ErrorCode = errorCode;
            Text = text;
        }
    }
}
