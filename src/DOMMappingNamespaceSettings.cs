namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingNamespaceSettings : DOMMappingElementSettings<DOMMappingTypeSettings>
	{
		#region Ctor

		public DOMMappingNamespaceSettings(string strName) : base(strName)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the or create type.
		/// </summary>
		/// <param name="strTypeName">Name of the STR type.</param>
		internal DOMMappingTypeSettings GetOrCreateType(string strTypeName)
		{
			DOMMappingTypeSettings objType = null;
			if (!this.TryGetValue(strTypeName, out objType))
			{
				this[strTypeName] = objType = new DOMMappingTypeSettings(this, strTypeName);
			}
			return objType;
		}

		#endregion
	}
}
