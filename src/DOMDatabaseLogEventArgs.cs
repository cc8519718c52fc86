using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Database log event arguments.
	/// </summary>
	internal class DOMDatabaseLogEventArgs : EventArgs
	{
		#region Member Fields

		/// <summary>
		/// Holds the message given at construction; it is never changed afterwards, so one instance
		/// can be passed to several handlers.
		/// </summary>
		private readonly String mstrMessage;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMDatabaseLogEventArgs class.
		/// </summary>
		/// <param name="strMessage">A string holding an error message.</param>
		internal DOMDatabaseLogEventArgs(String strMessage)
		{
			mstrMessage = strMessage;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the database log message.
		/// </summary>
		public String Message
		{
			get
			{
				return mstrMessage;
			}
		}

		#endregion
	}
}
