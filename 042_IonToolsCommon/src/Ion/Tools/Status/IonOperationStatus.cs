using System.Collections.Generic;
using System.Linq;

namespace Ion.Tools.Status
{
    /// <summary>
    /// What a status says: its code, the text shown to the user and any data it refers to.
    /// </summary>
    public class IonOperationMessage
    {
        public IonOperationMessage(MessageCode messageCode, object data, string text)
        {
            MessageCode = messageCode;
            Data = data;
            Text = text;
        }

        public MessageCode MessageCode { get; }

        public object Data { get; }

        public string Text { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Text) ? MessageCode.ToString() : Text;
        }
    }

    public class IonOperationStatus
    {
        /// <param name="source">What reported the status; may be empty.</param>
        public IonOperationStatus(string source, OperationResult result, MessageCode messageCode, object data, string text)
        {
            Source = source;
            Result = result;
            Message = new IonOperationMessage(messageCode, data, text);
        }

        public string Source { get; }

        public OperationResult Result { get; }

        public IonOperationMessage Message { get; }
    }

    /// <summary>
    /// The statuses of an operation; GeneralStatus is the worst of them, Success when empty, and
    /// Error where a step failed (OperationFailure, TryConnectFailed), so the user is told.
    /// </summary>
    public class IonOperationStatusList : List<IonOperationStatus>
    {
        public IonOperationStatusList()
        {
        }

        public IonOperationStatusList(params IonOperationStatus[] statuses) : base(statuses)
        {
        }

        public OperationResult GeneralStatus => Count == 0 ? OperationResult.Success
            : this.Max(s => s.Result) > OperationResult.Warning ? OperationResult.Error : this.Max(s => s.Result);
    }
}
