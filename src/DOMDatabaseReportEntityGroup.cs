/*
 * Collects report entities under one database type, together with a reference count that callers
 * assign. The nested comparer orders groups by that count, highest first, and is shared through a
 * single static instance.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseReportEntityGroup : List<DOMDatabaseReportEntity>
	{
		private readonly DOMDatabaseType mobjDOMDatabaseType;
		/// <summary>
		/// Not derived from the list contents; stays 0 until it is assigned.
		/// </summary>
		private int mintReferenceCount = 0;

		internal DOMDatabaseReportEntityGroup(DOMDatabaseType objDOMDatabaseType)
		{
			this.mobjDOMDatabaseType = objDOMDatabaseType;
		}

		public int ReferenceCount
		{
			get
			{
				return this.mintReferenceCount;
			}
			set
			{
				this.mintReferenceCount = value;
			}
		}

		public DOMDatabaseType Type
		{
			get
			{
				return this.mobjDOMDatabaseType;
			}
		}

		private static readonly DOMDatabaseReportEntityGroupComparer mobjComparer = new DOMDatabaseReportEntityGroupComparer();
		internal static DOMDatabaseReportEntityGroupComparer Comparer
		{
			get
			{
				return mobjComparer;
			}
		}

		internal class DOMDatabaseReportEntityGroupComparer : IComparer<DOMDatabaseReportEntityGroup>
		{
			public int Compare(DOMDatabaseReportEntityGroup objGroupA, DOMDatabaseReportEntityGroup objGroupB)
			{
				// The arguments are swapped so larger counts sort first: A with 5 and B with 2
				// gives 2.CompareTo(5) = -1, which places A ahead. If either group is null, the
				// pair is treated as equal.
				if ((objGroupA != null) && (objGroupB != null))
				{
					// by reference count
					return objGroupB.ReferenceCount.CompareTo(objGroupA.ReferenceCount);
				}
				return 0;
			}
		}
	}
}
