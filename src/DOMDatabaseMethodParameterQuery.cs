/*
 * Holds one method-parameter condition of a query, shaped like the indexer version: a required
 * parameter type and flags to ignore the type or its inheritance. Display text comes from the
 * type's name, falling back to "[NotSet]" when no type is set. Equals requires matching display
 * text, matching flags and the same type.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseMethodParameterQuery : DOMDatabaseQueryElement
	{
		private DOMDatabaseType mobjParameterType;
		private bool mblnIgnoreParameterTypeInheritance;
		private bool mblnIgnoreParameterType;

		public DOMDatabaseMethodParameterQuery(DOMDatabaseQuery objDatabaseQuery)
			: base(objDatabaseQuery)
		{
		}

		/// <summary>
		/// Passing false leaves IgnoreParameterTypeInheritance off for conditions created with only
		/// a type.
		/// </summary>
		internal DOMDatabaseMethodParameterQuery(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType objParameterType)
			: this(objDatabaseQuery, objParameterType, false)
		{
		}

		/// <summary>
		/// The exact-type flag maps onto IgnoreParameterTypeInheritance, while IgnoreParameterType
		/// keeps its default of false.
		/// </summary>
		internal DOMDatabaseMethodParameterQuery(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType objParameterType, bool blnFindExactParameterType)
			: base(objDatabaseQuery)
		{
			mobjParameterType = objParameterType;
			mblnIgnoreParameterTypeInheritance = blnFindExactParameterType;
		}

		[System.ComponentModel.Description("The required parameter type.")]
		[System.ComponentModel.Category("1) Signiture")]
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
				// With no type set, the display falls back to "[NotSet]" instead of reading Name
				// from null.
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
			// The as-cast yields null for any other class, including the indexer-parameter query,
			// so such objects never compare equal even with identical settings.
			DOMDatabaseMethodParameterQuery objQuery = obj as DOMDatabaseMethodParameterQuery;

			if (objQuery != null)
			{
				if (this.DisplayName == objQuery.DisplayName)
				{
					if (this.DisplayValue == objQuery.DisplayValue)
					{
						if (this.IgnoreParameterType == objQuery.IgnoreParameterType)
						{
							if (this.IgnoreParameterTypeInheritance == objQuery.IgnoreParameterTypeInheritance)
							{
								// The type objects are compared with == after the name check, so
								// two conditions whose types share a name can still differ here.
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
