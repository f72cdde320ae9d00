using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Tools.Results
{
    /// <summary>
    /// Outcome of an operation: failed when any of its reasons is an Error, successful otherwise.
    /// </summary>
    public abstract class ResultBase
    {
        public List<Reason> Reasons { get; } = new List<Reason>();

        /// <summary>
        /// The errors among the result's own reasons (not those they were caused by).
        /// </summary>
        public List<Error> Errors => Reasons.OfType<Error>().ToList();

        public bool IsFailed => Reasons.OfType<Error>().Any();

        public bool IsSuccess => !IsFailed;

        public bool WasSuccessful()
        {
            return IsSuccess;
        }

        /// <summary>
        /// The HasError and HasWarning checks also look at the reasons that caused each reason.
        /// </summary>
        public bool HasError<TError>() where TError : Error
        {
            return HasError<TError>(e => true);
        }

        public bool HasError<TError>(Func<TError, bool> predicate) where TError : Error
        {
            return Reasons.Any(r => r.Any(predicate));
        }

        public bool HasError(Func<Error, bool> predicate)
        {
            return HasError<Error>(predicate);
        }

        public bool HasWarning<TWarning>() where TWarning : Warning
        {
            return HasWarning<TWarning>(w => true);
        }

        public bool HasWarning<TWarning>(Func<TWarning, bool> predicate) where TWarning : Warning
        {
            return Reasons.Any(r => r.Any(predicate));
        }

        public bool HasWarning(Func<Warning, bool> predicate)
        {
            return HasWarning<Warning>(predicate);
        }

        public override string ToString()
        {
            return $"{(IsSuccess ? "Success" : "Failed")}" + string.Concat(Reasons.Select(r => Environment.NewLine + r));
        }
    }

    public abstract class ResultBase<TResult> : ResultBase where TResult : ResultBase<TResult>
    {
        public TResult WithReason(Reason reason)
        {
            Reasons.Add(reason);
            return (TResult)this;
        }

        public TResult WithReasons(IEnumerable<Reason> reasons)
        {
            Reasons.AddRange(reasons);
            return (TResult)this;
        }
    }

    public class Result : ResultBase<Result>
    {
        public static Result Ok()
        {
            return new Result();
        }

        public static Result<TValue> Ok<TValue>(TValue value)
        {
            return new Result<TValue>().WithValue(value);
        }

        public static Result Fail(Error error)
        {
            return new Result().WithReason(error);
        }

        public static Result Fail(string errorMessage)
        {
            return Fail(new Error(errorMessage));
        }

        public static Result Fail(string errorMessage, int status)
        {
            return Fail(new Error(errorMessage, status));
        }

        public static Result Fail(int status)
        {
            return Fail(new Error(status));
        }

        public static Result<TValue> Fail<TValue>(string errorMessage)
        {
            return new Result<TValue>().WithReason(new Error(errorMessage));
        }

        /// <summary>
        /// Ok when the condition holds, else failed with the given message.
        /// </summary>
        public static Result OkIf(bool isSuccess, string errorMessage)
        {
            return isSuccess ? Ok() : Fail(errorMessage);
        }
    }

    public class Result<TValue> : ResultBase<Result<TValue>>
    {
        private TValue value;

        /// <summary>
        /// Throws InvalidOperationException on a failed result, which has no value.
        /// </summary>
        public TValue Value
        {
            get
            {
                if (IsFailed)
                {
                    throw new InvalidOperationException("Result is failed, it has no value: " + string.Join("; ", Errors.Select(e => e.Message)));
                }

                return value;
            }
        }

        public Result<TValue> WithValue(TValue newValue)
        {
            value = newValue;
            return this;
        }

        /// <summary>
        /// Carries the reasons of a result without a value over to a result of any value type.
        /// </summary>
        public static implicit operator Result<TValue>(Result result)
        {
            return new Result<TValue>().WithReasons(result.Reasons);
        }

        /// <summary>
        /// The reasons without the value, where a caller returns a valued result as a plain one.
        /// </summary>
        public static implicit operator Result(Result<TValue> result)
        {
            return new Result().WithReasons(result.Reasons);
        }
    }
}
