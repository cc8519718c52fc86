/*
 * Return type bound to a missing member; it passes the member and type to DOMReturnType and takes
 * assignability from the missing member.
 */
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMissingMemberReturnType : DOMReturnType
    {
		private readonly DOMMissingMember mobjMissingMember;

        public DOMMissingMemberReturnType( DOMMissingMember objMissingMember , DOMType objReturnType  ) : base( objMissingMember , objReturnType )
        {
            mobjMissingMember = objMissingMember;
        }

        public override bool IsAssignable
        {
            get
            {
                return mobjMissingMember.IsAssignable;
            }
        }
    }
}
