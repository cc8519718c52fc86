/*
 * Pairs a DOMDatabaseCodeReference with an integer reference count in a holder whose two values
 * are set once at construction and exposed through read-only properties, with no checks on the
 * inputs.
 */
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A database representor for a DOMCodeReference
    /// </summary>
    internal class DOMDatabaseCodeReferenceRecord
    {
        private readonly DOMDatabaseCodeReference mobjReference;
        /// <summary>
        /// Stored as given, so a zero or negative count passes through unchanged.
        /// </summary>
        private readonly int mintReferenceCount;

        internal DOMDatabaseCodeReferenceRecord(DOMDatabaseCodeReference objReference, int intReferenceCount)
        {
            this.mobjReference = objReference;
            this.mintReferenceCount = intReferenceCount;
        }

        public int ReferenceCount
        {
            get
            {
                return this.mintReferenceCount;
            }
        }

        public DOMDatabaseCodeReference Reference
        {
            get
            {
                return this.mobjReference;
            }
        }
    }
}
