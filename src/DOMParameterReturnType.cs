using System.Xml.Serialization;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents a parameter return type
	/// </summary>
	internal class DOMParameterReturnType : DOMReturnType
	{
		#region Ctor
		/// <summary>
        /// Ctor
        /// </summary>
        public DOMParameterReturnType(DOMParameter objParameter, DOMType objReturnType) : base(objParameter, objReturnType)
        {
        }
        #endregion
	}
}
