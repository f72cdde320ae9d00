/*
 * Stores errors raised while saving: SavableErrors is a plain list of SavableError entries, each
 * with a short class name and an error code. ClasicSavableError adds node and parent identifiers
 * and a note.
 */
using SmartHelpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InterLayer.Common.Errors
{
    public class SavableErrors : List<SavableError>
    {
        public SavableErrors() : base()
        { }
    }
	
    public class SavableError
	{
        public string ClassName { get; }
        public SavableErrorEnum Error { get; }

        public SavableError(string className, SavableErrorEnum errorEnum)
        {
            // Keeps only the text after the last dot, so "A.B.C" becomes "C". A null className
            // throws here, because Contains is called on it.
            ClassName = className.Contains(".") ? className.Split('.').Last() : className;
            Error = errorEnum;
        }
	}

	public class ClasicSavableError : SavableError
	{
		// parameters
		public	string Node { get; set; } // name of the object (could be modified later!)
		public int NodeId { get; }

		// parent parameters
		public string Parrent { get; }
		public int ParrentId { get; }

		public string Note { get; }

		public ClasicSavableError(string className, string parent, int nodeId, int parentId, SavableErrorEnum errorEnum, string note) : base(className, errorEnum)
		{
			Note = note;

			Parrent = parent;
			ParrentId = parentId;

			NodeId = nodeId;
		}
	}
}
