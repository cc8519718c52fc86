/*
 * Pairs a database entity with its reference count; IsCode and ToString read the wrapped entity,
 * so that entity must be non-null when they are called.
 */
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseEntityRefernceRecord
	{
		private readonly DOMDatabaseEntity mobjReference;
		/// <summary>
		/// Stored as given; no range check is made.
		/// </summary>
		private readonly int mintReferenceCount;

		internal DOMDatabaseEntityRefernceRecord(DOMDatabaseEntity objReference, int intReferenceCount)
		{
			mobjReference = objReference;
			mintReferenceCount = intReferenceCount;
		}

		public int ReferenceCount
		{
			get { return mintReferenceCount; }
		}

		public DOMDatabaseEntity Reference
		{
			get { return mobjReference; }
		}

		public bool IsCode
		{
			get { return mobjReference.IsCode; }
		}

		public override string ToString()
		{
			return mobjReference.ToString();
		}
	}
}
