/*
 * Base for the parameters of an indexed property. Subclasses supply the name, type, param-array
 * flag and generic form. This base supplies the owner, display text and a cached full name. It
 * always reports itself as assignable.
 */
#region Imports...


#endregion

namespace Gizmox.SoldeLia.Migration.Common
{
    internal abstract class DOMPropertyParameter : DOMMemberElement
    {
        private readonly DOMProperty mobjProperty;
        private string mstrFullName;

        public DOMPropertyParameter( DOMProperty objProperty ) : base( objProperty )
        {
            mobjProperty = objProperty;
        }

        public override bool IsAssignable
        {
            get { return true; }
        }

        public abstract string Name { get; }
        public abstract DOMType ParameterType { get; }
        public abstract bool IsParamArray { get; }
        public abstract DOMPropertyParameter MakeGenericParameter( DOMType objType );

        public override string FullName
        {
            get
            {
                // Built once on first read and then cached, so later changes to Name or
                // ParameterType are not reflected; e.g. property "P", name "i", type
                // "System.Int32" give "P::p[i]:System.Int32".
                if( mstrFullName == null )
                {
                    mstrFullName = string.Format( "{0}::p[{1}]:{2}" , mobjProperty.FullName , Name , ParameterType.FullName );
                }

                return mstrFullName;
            }
        }

        public DOMProperty Property
        {
            get{ return mobjProperty; }
        }

        public override DOMType OwnerElement
        {
            // The owner is the property's declaring type, not the property itself.
            get { return mobjProperty.DeclaringType; }
        }

        public override string ToDisplayString(bool blnDisplayOwner)
        {
            string strDisplayOwner = string.Empty;
            if( blnDisplayOwner )
            {
                // With an owner, the result has the shape "Owner.Name : Type"; without one it is
                // "Name : Type".
                strDisplayOwner = string.Format( "{0}." , DOMElement.ToDisplayTypeString( Property.DeclaringType ) );
            }
            return string.Format( "{0}{1} : {2}" , strDisplayOwner , Name , DOMElement.ToDisplayTypeString( ParameterType ) );
        }
    }
}
