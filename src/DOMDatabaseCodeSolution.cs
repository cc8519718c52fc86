/*
 * Holds one read-only pairing of a code id with a solution id and a complexity value. The
 * solution's name is resolved through the owning database whenever it is read. A shared sentinel
 * stands for no solution.
 */
using System.Windows.Forms;
using System.Data.SQLite;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseCodeSolution
	{
		private readonly long mlngCodeId;
		private readonly long mlngSolutionId;
		private readonly int mintComplexityId;
		private readonly DOMDatabase mobjDatabase;

		/// <summary>
		/// Shared sentinel with a null database and solution id -1, so Solution yields "Unknown"
		/// and IsEmpty is true.
		/// </summary>
		private static readonly DOMDatabaseCodeSolution mobjEmptySolution = new DOMDatabaseCodeSolution(null, -1, -1, 0);

		internal DOMDatabaseCodeSolution(DOMDatabase objDatabase, long lngCodeId, long lngSolutionId, int intComplexity)
		{
			mobjDatabase = objDatabase;
			mlngCodeId = lngCodeId;
			mlngSolutionId = lngSolutionId;
			mintComplexityId = intComplexity;
		}

		public long CodeId
		{
			get { return mlngCodeId; }
		}
		public long SolutionId
		{
			get { return mlngSolutionId; }
		}
		public string Solution
		{
			get
			{
				if (mobjDatabase != null)
				{
					// The name is looked up on every read rather than stored, so it reflects the
					// database at call time.
					return mobjDatabase.GetDatabaseName(mlngSolutionId);
				}
				else
				{
					return "Unknown";
				}
			}
		}
		public int ComplexityId
		{
			get { return mintComplexityId; }
		}
		public DOMSolutionComplexity Complexity
		{
			// Plain cast: a value with no matching enum member still comes back as that number.
			get { return (DOMSolutionComplexity)(mintComplexityId); }
		}

		public bool IsEmpty
		{
			// Any instance built with solution id -1 counts as empty, not only the Empty sentinel.
			get { return mlngSolutionId == -1; }
		}

		public static DOMDatabaseCodeSolution Empty
		{
			get { return mobjEmptySolution; }
		}
	}
}
