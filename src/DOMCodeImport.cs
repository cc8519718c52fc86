namespace Gizmox.SoldeLia.Migration.Common
{
    #region DOMCodeImport
    /// <summary>
    /// This class describe a class that manage a code import (Imports or using declaration)
    /// </summary>
    internal abstract class DOMCodeImport : DOMElement
    {
        #region Construction
       
       public DOMCodeImport(DOMMappings objMappings)
			: base(objMappings)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// This property holds the element's owner element.
		/// </summary>
        public override DOMType OwnerElement
		{
			get
			{
				return null;
			}
		}

        /// <summary>
        /// This property holds the element's  Alias
        /// </summary>
        public abstract string Alias
        {
            get;
        }

        /// <summary>
        /// This property holds the element's  Namespace
        /// </summary>
        public abstract string Namespace
        {
            get;
        }
		#endregion
    }
	#endregion
}
