/*
 * Return type tied to a DOMVariable that always reports itself as assignable; everything else is
 * inherited from DOMReturnType.
 */
namespace Gizmox.SoldeLia.Migration.Common {
	internal class DOMVariableReturnType : DOMReturnType {
		#region Ctor
		public DOMVariableReturnType(DOMVariable objVariable, DOMType objReturnType)
			: base(objVariable, objReturnType) {
		}
		#endregion

		#region IDOMReturnType Members
		public override bool IsAssignable {
			get { return true; }
		}
		#endregion
	}
}
