namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents method return type data
	/// </summary>
	internal class DOMMethodReturnType : DOMReturnType
	{
		#region Ctor

		/// <summary>
		/// Initializes a new instance of the DOMMethodReturnType class.
		/// </summary>
		public DOMMethodReturnType(DOMMethod objMethod, DOMType objReturnType) 
			: base(objMethod, objReturnType)
		{

		}
		#endregion
	}
}
