/*
 * Holds one indexer-parameter condition of a query: the required parameter type, plus flags for
 * ignoring the type or its inherited types. The base query element receives the owning query. This
 * class supplies a fixed display name and a display value taken from the type's name. Equals
 * combines the display text, both flags and the type itself, so two conditions match only when all
 * of them agree.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseIndexerParameterQuery : DOMDatabaseQueryElement
	{
		private DOMDatabaseType mobjParameterType;
		private bool mblnIgnoreParameterTypeInheritance;
        private bool mblnIgnoreParameterType;
		private bool mblnIgnoreDirection;

		public DOMDatabaseIndexerParameterQuery(DOMDatabaseQuery objDatabaseQuery)
			: base(objDatabaseQuery)
		{
		}

		/// <summary>
		/// Delegates with false, so a condition built from just a type leaves
		/// IgnoreParameterTypeInheritance off.
		/// </summary>
		internal DOMDatabaseIndexerParameterQuery(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType objParameterType)
			: this(objDatabaseQuery, objParameterType, false)
		{
		}

		/// <summary>
		/// The exact-type argument is stored as IgnoreParameterTypeInheritance. IgnoreParameterType
		/// is not set here and stays false until it is assigned.
		/// </summary>
		internal DOMDatabaseIndexerParameterQuery(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType objParameterType, bool blnFindExactParameterType)
			: base(objDatabaseQuery)
		{
			mobjParameterType = objParameterType;
			mblnIgnoreParameterTypeInheritance = blnFindExactParameterType;
		}

		[System.ComponentModel.Category("1) Signiture")]
		[System.ComponentModel.Description("The required parameter type.")]
		public DOMDatabaseType ParameterType
		{
			get { return mobjParameterType; }
			set { mobjParameterType = value; }
		}

		[System.ComponentModel.Category("2) Ignore Settings")]
		[System.ComponentModel.Description("Ignore inherited types of the required parameter type.")]
		public bool IgnoreParameterTypeInheritance
		{
			get { return mblnIgnoreParameterTypeInheritance; }
			set { mblnIgnoreParameterTypeInheritance = value; }
		}

		protected override string DisplayName
		{
			get { return "Parameter"; }
		}

		protected override string DisplayValue
		{
			get
			{
				// A null type is shown as "[NotSet]" rather than being dereferenced for its Name.
				if (mobjParameterType != null)
				{
					return mobjParameterType.Name;
				}
				return "[NotSet]";
			}
		}

        public bool IgnoreParameterType
        {
            get { return mblnIgnoreParameterType; }
            set { mblnIgnoreParameterType = value; }
        }

		public override bool Equals(object obj)
		{
			DOMDatabaseIndexerParameterQuery objQuery = obj as DOMDatabaseIndexerParameterQuery;

			if (objQuery != null)
			{
				// DisplayName is the constant "Parameter", so this step passes for any two
				// instances of this class. DisplayValue compares type names, and two unset types
				// both yield "[NotSet]".
				if (this.DisplayName == objQuery.DisplayName)
				{
					if (this.DisplayValue == objQuery.DisplayValue)
					{
                        if (this.IgnoreParameterType == objQuery.IgnoreParameterType)
                        {
                            if (this.IgnoreParameterTypeInheritance == objQuery.IgnoreParameterTypeInheritance)
                            {
                                // The type objects themselves are compared with == after the name
                                // check, so matching names alone do not make two conditions equal.
                                if (this.ParameterType == objQuery.ParameterType)
                                {
                                    return true;
                                }
                            }
                        }
					}
				}
			}
			return false;
		}
	}
}
