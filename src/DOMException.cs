/*
 * Declares an internal Exception subclass carrying a message, an inner exception, or both.
 */
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
    internal class DOMException : Exception
    {
        public DOMException(String strMessage) : base(strMessage) { }

        public DOMException(String strMessage, Exception objInnerException) : base(strMessage, objInnerException) { }

        /// <summary>
        /// Reuses the inner exception's message, so a null argument throws when Message is read.
        /// </summary>
        public DOMException(Exception objInnerException) : base(objInnerException.Message, objInnerException) { }

    }
}
