/*
 * Pairs a solution definition with the complexity for one use. Valid complexities are 1 to 5, and
 * the constructor swaps any other value for the definition's. The shared Empty instance has no
 * definition and complexity 0, is reported by IsEmpty, and is created on first access.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingSolution
	{
		private readonly DOMMappingSolutionDefinition mobjSolutionDefinition;
		private static DOMMappingSolution mobjEmpty;

		private readonly int mintComplexity = 1;

		internal DOMMappingSolution(DOMMappingSolutionDefinition objSolutionDefinition, int intComplexity)
		{
			this.mobjSolutionDefinition = objSolutionDefinition;
			this.mintComplexity = IsValidComplexity(intComplexity) ? intComplexity : objSolutionDefinition.Complexity;
		}
		private DOMMappingSolution()
		{
			this.mobjSolutionDefinition = null;
			this.mintComplexity = 0;
		}

		internal static bool IsValidComplexity(int intComplexity)
		{
			return intComplexity > 0 && intComplexity < 6;
		}

		public int Complexity
		{
			get
			{
				return this.mintComplexity;
			}
		}

		/// <summary>
		/// Reads through the definition, so it needs a non-empty solution; check IsEmpty first.
		/// </summary>
		public string Description
		{
			get
			{
				return this.mobjSolutionDefinition.Description;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return this.mobjSolutionDefinition == null;
			}
		}

		public static DOMMappingSolution Empty
		{
			get
			{
				if (mobjEmpty == null)
				{
					mobjEmpty = new DOMMappingSolution();
				}

				return mobjEmpty;
			}
		}
	}
}
