using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Tools.Results
{
    /// <summary>
    /// Why a result is what it is: an Error makes it failed, a Warning does not. A reason can be
    /// caused by other reasons, which it carries in Reasons.
    /// </summary>
    public abstract class Reason
    {
        public string Message { get; protected set; }

        public global::Ion.Tools.Results.Message.PredefinedType MessageType { get; set; }

        /// <summary>
        /// Name of the kind of reason, set by the nested kinds such as Error.UploadFailed.
        /// </summary>
        public string MessageCode { get; protected set; }

        public Dictionary<string, object> Metadata { get; } = new Dictionary<string, object>();

        public List<Reason> Reasons { get; } = new List<Reason>();

        /// <summary>
        /// Looks at this reason and, depth first, at every reason it was caused by.
        /// </summary>
        internal bool Any<TReason>(Func<TReason, bool> predicate) where TReason : Reason
        {
            return (this is TReason reason && predicate(reason)) || Reasons.Any(r => r.Any(predicate));
        }

        public override string ToString()
        {
            var text = $"{GetType().Name}: {Message}";
            if (Metadata.Count > 0)
            {
                text += " (" + string.Join(", ", Metadata.Select(m => $"{m.Key}={m.Value}")) + ")";
            }

            foreach (var reason in Reasons)
            {
                text += Environment.NewLine + "  caused by " + reason;
            }

            return text;
        }
    }

    /// <summary>
    /// Reason with a status value, such as a negative HTTP status. The fluent methods return the
    /// reason itself so calls can be chained.
    /// </summary>
    public abstract class ResultWarningErrorValueBase : Reason
    {
        public const int NoValue = 0;

        public int Status { get; }

        protected ResultWarningErrorValueBase(int status)
        {
            Status = status;
        }
    }

    public abstract class ResultWarningErrorValueBase<TReason> : ResultWarningErrorValueBase where TReason : ResultWarningErrorValueBase<TReason>
    {
        protected ResultWarningErrorValueBase(int status) : base(status)
        {
        }

        public TReason WithMessage(string message)
        {
            Message = message;
            return (TReason)this;
        }

        /// <summary>
        /// A key given twice keeps the later value.
        /// </summary>
        public TReason WithMetadata(string key, object value)
        {
            Metadata[key] = value;
            return (TReason)this;
        }

        public TReason CausedBy(Reason reason)
        {
            Reasons.Add(reason);
            return (TReason)this;
        }

        public TReason CausedBy(Exception exception)
        {
            Reasons.Add(new Error(exception));
            return (TReason)this;
        }
    }
}
