/*
 * Holds one immutable code error (type, message, line, column), set once in the constructor and
 * exposed only through read-only properties.
 */
using Gizmox.SoldeLia.Migration.Common;
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMCodeError
	{
		private readonly DOMErrorType menmType;
		private readonly int mintLine;
		private readonly int mintColumn;
		private readonly string mstrMessage;

		/// <summary>
		/// Message comes before line and column here; nothing is validated, so any int, including a
		/// negative one, is stored as given.
		/// </summary>
		public DOMCodeError(DOMErrorType enmType, string strMessage, int intLine, int intColumn)
		{
			menmType = enmType;
			mstrMessage = strMessage;
			mintColumn = intColumn;
			mintLine = intLine;
		}

		public DOMErrorType Type
		{
			get { return menmType; }
		}

		public int Column
		{
			get { return mintColumn; }
		}

		public int Line
		{
			get { return mintLine; }
		}

		public string Message
		{
			get { return mstrMessage; }
		}
	}
}
