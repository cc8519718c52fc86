/*
 * Holds one configured solution entry: its description and its default complexity, stored as given
 * with no range check. GetSolutionInstance builds a DOMMappingSolution from it, where a requested
 * complexity outside 1 to 5 falls back to this definition's value.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingSolutionDefinition
	{
		private readonly string mstrDescription;

		/// <summary>
		/// Same 1 to 5 rule as DOMMappingSolution.IsValidComplexity.
		/// </summary>
		internal static bool IsValidComplexity(int intComplexity)
		{
			return intComplexity > 0 && intComplexity < 6;
		}

		private readonly int mintComplexity = 1;

		public DOMMappingSolutionDefinition(string strDescription, int intComplexity)
		{
			this.mstrDescription = strDescription;
			this.mintComplexity = intComplexity;
		}

		#region Methods & Properties

		/// <summary>
		/// Gets the complexity.
		/// </summary>
		/// <value>The complexity.</value>
		public int Complexity
		{
			get
			{
				return this.mintComplexity;
			}
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				return this.mstrDescription;
			}
		}

		internal DOMMappingSolution GetSolutionInstance(int intComplexity)
		{
			return new DOMMappingSolution(this, intComplexity);
		}
		#endregion
	}
}
