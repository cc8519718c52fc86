/*
 * Extends the member parameter record with two flags that are fixed at construction: whether the
 * parameter is a params array and whether it is generic. The loader fills them from the
 * IsParamArray and IsGeneric columns.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
    #region DOMDatabaseMethodParameter
    internal class DOMDatabaseMethodParameter : DOMDatabaseMemberParameter
    {
        #region Initialization
        internal DOMDatabaseMethodParameter(DOMDatabase objDatabase, long lngId, DOMDatabaseMethod objMethod, long lngNameId, long lngParameterTypeId, bool blnIsParamArray, bool blnIsGeneric)
            : base(objDatabase, lngId, objMethod, lngNameId, lngParameterTypeId)
        {
            mblnIsParamArray = blnIsParamArray;
            mblnIsGeneric = blnIsGeneric;
        }
        #endregion

        #region Properties
        public DOMDatabaseMethod Method
        {
            get
            {
                // The as cast yields null when the owning member is not a DOMDatabaseMethod.
                return Member as DOMDatabaseMethod;
            }
        }

        public bool IsGeneric
        {
            get
            {
                return mblnIsGeneric;
            }
        }

        public bool IsParamArray
        {
            get
            {
                return mblnIsParamArray;
            }
        }
        #endregion

        #region Members
        private readonly bool mblnIsParamArray;
        private readonly bool mblnIsGeneric;
        #endregion
    }
    #endregion
}
