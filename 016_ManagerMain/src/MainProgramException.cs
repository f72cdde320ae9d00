/*
 * Exception type that writes itself to the error log as soon as any of its four constructors runs,
 * including the deserialization constructor. The logged text joins the message and stack trace
 * with the inner exception's message and trace when an inner exception exists.
 */
using System;
using System.Linq;
using Manager.Util;
using System.Text;

namespace Manager.Main
{
	[Serializable]
	public class MainProgramException : Exception
	{
		public MainProgramException()
		{
			LogException();
		}

		public MainProgramException(string message)
			: base(message)
		{
			LogException();
		}

		public MainProgramException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			LogException();
		}

		public MainProgramException(string message, Exception innerException)
			: base(message, innerException)
		{
			LogException();
		}

		/// <summary>
		/// Logs the exception details.
		/// </summary>
		void LogException()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine(Message);
			// StackTrace is null until an exception is thrown, so at construction this adds
			// nothing.
			sb.Append(StackTrace);
			if (InnerException != null)
			{
				sb.Append(InnerException.Message);
				sb.Append(InnerException.StackTrace);
			}

			MLogger.WriteError(sb.ToString(), InnerException, true);
		}
	}
}
