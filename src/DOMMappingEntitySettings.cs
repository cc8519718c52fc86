/*
 * Abstract base for every named node in the mapping model: a fixed name, an optional counterpart
 * entity in Mapping, a category and an optional solution. Solution never returns null. With
 * nothing set through SetSolution it hands back the shared DOMMappingSolution.Empty, so callers
 * test IsEmpty instead.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal abstract class DOMMappingEntitySettings
	{
		private readonly string mstrName;
		private DOMMappingEntitySettings mobjMapping;
		private DOMEntityCategory menmCategory;
		private DOMMappingSolution mobjSolution;

		public DOMMappingEntitySettings(string strName)
		{
			this.mstrName = strName;
		}

		public string Name
		{
			get
			{
				return this.mstrName;
			}
		}

		public DOMMappingEntitySettings Mapping
		{
			get
			{
				return this.mobjMapping;
			}
			set
			{
				this.mobjMapping = value;
			}
		}

		public DOMEntityCategory Category
		{
			get
			{
				return this.menmCategory;
			}
			set
			{
				this.menmCategory = value;
			}
		}

		public DOMMappingSolution Solution
		{
			get
			{
				if (this.mobjSolution == null)
				{
					return DOMMappingSolution.Empty;
				}
				return this.mobjSolution;
			}
		}

		internal void SetSolution(DOMMappingSolution objSolution)
		{
			this.mobjSolution = objSolution;
		}
	}
}
