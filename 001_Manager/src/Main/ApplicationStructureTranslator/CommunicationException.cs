/*
 * Exception that carries structured download/upload errors and, optionally, a list of per-object
 * error holders alongside the usual message. Constructors either take a plain or formatted
 * message, or derive the message from the errors' formatted text and then store the errors.
 * GetMessage joins the base message with one details block per holder.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using ResourceDealer.Properties;

namespace Manager.Main.ApplicationStructureTranslator
{
	[Serializable]
	public class CommunicationException : Exception
	{
		/// <summary>
		/// Null unless set by a constructor that takes the errors or by this setter.
		/// </summary>
		public GeneralDownloadUploadErrors Errors
		{
			get
			{
				return errors;
			}
			set
			{
				errors = value;
			}
		}

		private GeneralDownloadUploadErrors errors;



		/// <summary>
		/// Read by GetMessage; when null, GetMessage returns just Message.
		/// </summary>
		public List<TrBaseStructureErrorHolder> ListErrorHolder
		{
			get
			{
				return listErrorHolder;
			}
			set
			{
				listErrorHolder = value;
			}
		}

		private List<TrBaseStructureErrorHolder> listErrorHolder;

		public CommunicationException()
			: base()
		{
		}

		public CommunicationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The base message comes from _errors.ToFormatedString(), which is evaluated before Errors
		/// is assigned.
		/// </summary>
		public CommunicationException(GeneralDownloadUploadErrors _errors)
			: this(_errors.ToFormatedString())
		{
			Errors = _errors;
		}

		public CommunicationException(GeneralDownloadUploadErrors _errors, List<TrBaseStructureErrorHolder> _listErrorHolder)
			: this(_errors.ToFormatedString())
		{
			Errors = _errors;
			ListErrorHolder = _listErrorHolder;
		}

		/// <summary>
		/// string.Format throws FormatException when the format references an argument that args
		/// does not supply.
		/// </summary>
		public CommunicationException(string format, params object[] args)
			: base(string.Format(format, args))
		{
		}

		public CommunicationException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public CommunicationException(string format, System.Exception innerException, params object[] args)
			: base(string.Format(format, args), innerException)
		{
		}

		protected CommunicationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public CommunicationException(string message, GeneralDownloadUploadErrors _errors, System.Exception innerException)
			: this(message, innerException)
		{
			// Only the errors are stored here; ListErrorHolder stays null.
			errors = _errors;
		}

		/// <summary>
		/// Recupera il messaggio completo e i dettagli degli eventuali errori
		/// </summary>
		public string GetMessage()
		{
			string mex = Message;
			if (ListErrorHolder != null)
			{
				foreach (TrBaseStructureErrorHolder errHolder in ListErrorHolder)
				{
					// Each holder adds its own localized Details header, so one holder on message
					// "X" with an object named Obj gives "X", a newline, the header and colon, a
					// newline, the error text, then " --> Obj".
					mex = mex + Environment.NewLine + Resources.Details + ":" + Environment.NewLine;
					mex = mex + errHolder.Error.ToFormatedString();
					if (errHolder.StructureObject != null)
					{
						mex = mex + " --> " + errHolder.StructureObject.Name;
					}
				}
			}
			return mex;
		}


	}
}
