using System.Text;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// The base .NET method
    /// </summary>
    internal abstract class DOMMethod : DOMMember
    , IDOMCodeScope
    {
        /// <summary>
        /// The type that this method is declared with
        /// </summary>
        private readonly DOMType mobjDeclaringType;
        /// <summary>
        /// The method context
        /// </summary>
        private DOMCodeContext mobjCodeContext;
        /// <summary>
        /// The method's full name
        /// </summary>
        private string mstrFullName;
        /// <summary>
        /// Is the method is a ShowDialog call
        /// </summary>
        private bool? mblnIsShowModalDialog;
        /// <summary>
        /// The overridden method or null if it's not an override
        /// </summary>
        private DOMMethod mobjOverridedMethod;
        /// <summary>
        /// Holds the current owner. 
        /// This is used for parsing event wiring and property variable setting
        /// </summary>
        private readonly DOMMember mobjOwnerMember;

        /// <summary>
        /// Get's the overrided method or null if not
        /// </summary>
        /// <returns></returns>
        public abstract DOMMethod GetOverridedMethod();

        /// <summary>
        /// A flag indicating if this method is public
        /// </summary>
        public abstract bool IsPublic { get; }
        /// <summary>
        /// A flag indicating if this method is protected
        /// </summary>
        public abstract bool IsProtected { get; }
        /// <summary>
        /// A flag indicating if this method is private
        /// </summary>
        public abstract bool IsPrivate { get; }
        /// <summary>
        /// A flag indicating if this method in internal
        /// </summary>
        public abstract bool IsInternal { get; }
        /// <summary>
        /// A flag indicating if this method is protected internal
        /// </summary>
        public abstract bool IsProtectedInternal { get; }
        /// <summary>
        /// A flag indicating this method is generic
        /// </summary>
        public abstract bool IsGeneric { get; }
        /// <summary>
        /// A flag indicating if this method is virtual
        /// </summary>
        public abstract bool IsVirtual { get; }
        /// <summary>
        /// A flag indicating if this method is family
        /// </summary>
        public abstract bool IsFamily { get; }
        /// <summary>
        /// The return type of the method
        /// </summary>
        public abstract DOMType ReturnType { get; set; }
        /// <summary>
        /// A flag indicating if this method is a constructor
        /// </summary>
        public abstract bool IsConstructor { get; }
        /// <summary>
        /// A flag indicating if this method has a special name
        /// </summary>
        public abstract bool IsSpecialName { get; }
        /// <summary>
        /// A flag indicating if this method contains dllimport data
        /// </summary>
        public abstract bool IsDllImport { get; }
        /// <summary>
        /// A flag indicating if this method is abstract
        /// </summary>
        public abstract bool IsAbstract { get; }
        /// <summary>
        /// A flag indicating if this method is sealed
        /// </summary>
        public abstract bool IsSealed { get; }
        /// <summary>
        /// A flag indicating if this method is static
        /// </summary>
        public abstract bool IsStatic { get; }
        /// <summary>
        /// Gets the method parameters
        /// </summary>
        /// <returns></returns>
        public abstract DOMParameter[] GetParameters();
        /// <summary>
        /// Gets the method generic arguments
        /// </summary>
        /// <returns></returns>
        public abstract DOMType[] GetGenericArguments();

        /// <summary>
        /// Initializing cosntructor
        /// </summary>
        /// <param name="objDeclaringType"></param>
        protected DOMMethod(DOMType objDeclaringType, DOMMember objOwnerMember)
            : base(objDeclaringType.Mappings)
        {
            // The declaring type is never replaced, so the cached full name and the code context
            // built from it stay valid for the life of the method.
            mobjDeclaringType = objDeclaringType;
            // Null for ordinary methods; set to the property or event when this method is one of
            // its accessors, which is what IsProperty and IsEvent test.
            mobjOwnerMember = objOwnerMember;
        }

        /// <summary>
        /// Returns the current property that own this method
        /// This is used for parsing event wiring and property variable setting
        /// </summary>
        public DOMMember OwnerMember
        {
            get
            {
                return mobjOwnerMember;
            }
        }

        /// <summary>
        /// Returns true indidcating this member is a method
        /// </summary>
        public override bool IsMethod
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Gets the member that this member is overriding o null
        /// </summary>
        public override DOMMember OverridedMember
        {
            get
            {
                // A null result is not cached, so an override that resolves to nothing calls
                // GetOverridedMethod again on every read.
                if (IsOverride && mobjOverridedMethod == null)
                {
                    mobjOverridedMethod = GetOverridedMethod();
                }
                return mobjOverridedMethod;
            }
        }

        /// <summary>
        /// A flag indicating that this method is a show dialog call
        /// </summary>
        /// <returns></returns>
        public bool IsShowModalDialog
        {
            get
            {
                // Computed once and cached; the name and declaring type are assumed not to change
                // after the first read.
                if (!mblnIsShowModalDialog.HasValue)
                {
                    // string.Compare here is culture-sensitive and case-sensitive, so "showdialog"
                    // does not match.
                    if (0 == string.Compare(this.Name, "ShowDialog"))
                    {
                        // Only Form.ShowDialog itself counts; a ShowDialog declared on a derived
                        // form or another class gives false.
                        if (0 == string.Compare(this.DeclaringType.FullName, "System.Windows.Forms.Form"))
                        {
                            mblnIsShowModalDialog = true;
                        }
                        else
                        {
                            mblnIsShowModalDialog = false;
                        }
                    }
                    else if (0 == string.Compare(this.Name, "Show"))
                    {
                        // Only MessageBox.Show is modal; Show on any other type, such as
                        // Form.Show, is non-modal and gives false.
                        if (0 == string.Compare(this.DeclaringType.FullName, "System.Windows.Forms.MessageBox"))
                        {
                            mblnIsShowModalDialog = true;
                        }
                        else
                        {
                            mblnIsShowModalDialog = false;
                        }
                    }
                    else
                    {
                        mblnIsShowModalDialog = false;
                    }
                }
                return mblnIsShowModalDialog.Value;
            }
        }

        /// <summary>
        /// Gets the generic type by name
        /// </summary>
        /// <param name="strArgumentName"></param>
        /// <returns></returns>
        public override DOMType GetContextTypeArgumentByName(string strArgumentName)
        {
            // Method-level generic arguments are searched before the base lookup, so a method
            // argument T hides a type-level argument T.
            if (this.IsGeneric)
            {
                foreach (DOMType objGenericArgument in GetGenericArguments())
                {
                    // Only unbound argument placeholders match by name; concrete types supplied to
                    // a generic method are skipped.
                    if (objGenericArgument is DOMGenericArgumentType &&
                        0 == string.Compare(
                                ((DOMGenericArgumentType)objGenericArgument).ArgumentName,
                                strArgumentName))
                    {
                        return objGenericArgument;
                    }
                }
            }
            return base.GetContextTypeArgumentByName(strArgumentName);
        }

        #region Name Manipulations


        /// <summary>
        /// Gets member's fullname
        /// which is declaring:type.name(paramterTypes)
        /// </summary>
        public override string FullName
        {
            get
            {
                // Built once and cached, so the name, parameters and return type must be
                // resolvable on the first read.
                if (mstrFullName == null)
                {
                    // For a method Foo taking an int and returning a string on type A.B this gives
                    // "A.B::Foo(System.Int32):System.String".
                    mstrFullName = string.Format(
                        "{0}::{1}{2}({3}):{4}",
                        this.DeclaringType.FullName,
                        this.Name,
                        GetFullNameTypeArguments(),
                        GetFullNameParameteres(),
                        this.ReturnType.FullName);
                }
                return mstrFullName;
            }
        }
        private string GetFullNameTypeArguments()
        {
            // Both open generic methods and constructed DOMGenericMethod instances add their
            // argument list to the name.
            if (this.IsGeneric || this is DOMGenericMethod)
            {
                DOMType[] arrArguments = this.GetGenericArguments();
                // An empty argument list gives no angle brackets at all, rather than "<>".
                if (arrArguments.Length > 0)
                {
                    StringBuilder objResults = new StringBuilder();
                    objResults.Append("<");
                    bool blnFirst = true;
                    foreach (DOMType objArgument in arrArguments)
                    {
                        if (!blnFirst)
                        {
                            objResults.Append(", ");
                        }
                        objResults.Append(ToDisplayTypeString(objArgument));
                        blnFirst = false;
                    }
                    objResults.Append(">");

                    return objResults.ToString();
                }
            }
            return string.Empty;
        }

        private string GetFullNameParameteres()
        {
            StringBuilder objResults = new StringBuilder();
            bool blnFirst = true;
            foreach (DOMParameter objParameter in GetParameters())
            {
                if (!blnFirst)
                {
                    // Parameter types are joined with "," without a space, unlike the ", " used
                    // for display names.
                    objResults.Append(",");
                }
                DOMType objParameterType = objParameter.ParameterType;
                if (objParameterType != null)
                {
                    objResults.Append(objParameter.ParameterType.FullName);
                }
                else
                {
                    // An unresolved parameter type is written as "?" so the name still has one
                    // slot per parameter.
                    objResults.Append("?");
                }
                blnFirst = false;
            }
            return objResults.ToString();
        }
        #endregion


        #region Capabilities

        #region MakeGenericMethod
        public virtual DOMMethod MakeGenericMethod(DOMType[] arrTypeArguments)
        {
            // Returns null, not an exception, when the method is not generic or the argument count
            // differs from its own generic arguments.
            if (arrTypeArguments != null && this.IsGeneric)
            {
                DOMType[] arrOriginArguments = this.GetGenericArguments();
                if (arrOriginArguments.Length == arrTypeArguments.Length)
                {
                    return new DOMGenericMethod(this, arrTypeArguments);
                }
            }
            return null;
        }
        #endregion



        #region IsProperty
        /// <summary>
        /// A flag indicating whether this method is a property accessor
        /// </summary>
        public virtual bool IsProperty
        {
            get
            {
                return this.OwnerMember is DOMProperty;
            }
        }
        #endregion

        #region IsEvent
        /// <summary>
        /// A flag indicating whether this method is an event accessor
        /// </summary>
        public virtual bool IsEvent
        {
            get
            {
                return this.OwnerMember is DOMEvent;
            }
        }
        #endregion




        #region DllImportInfo
        /// <summary>
        /// Returns the DllImportInfo for the method
        /// if exists otherwise null
        /// </summary>
        public virtual DOMMethodDllImportInfo DllImportInfo
        {
            get
            {
                // The base has no native import data; subclasses that can read it override this.
                return null;
            }
        }
        #endregion

        #endregion


        #region IDOMEntity Members
        /// <summary>
        /// A flag indicating all methods are reportable
        /// </summary>
        public override bool IsReportable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the type that this method is declared with
        /// </summary>
        public override DOMType DeclaringType
        {
            get
            {
                return mobjDeclaringType;
            }
        }
        /// <summary>
        /// Gets the type that holds this method
        /// </summary>
        public override DOMType OwnerElement
        {
            get
            {
                return mobjDeclaringType;
            }
        }
        #endregion

        #region Code
        /// <summary>
        /// Gets the method's code
        /// </summary>
        /// <returns></returns>
        public virtual DOMCode GetCode()
        {
            // The base has no body to read; subclasses with bodies return their code.
            return null;
        }
        #endregion

        /// <summary>
        /// Gets the method's display name
        /// </summary>
        /// <param name="blnDisplayOwner"></param>
        /// <returns></returns>
        public override string ToDisplayString(bool blnDisplayOwner)
        {

            string strOwner = string.Empty;
            if (blnDisplayOwner)
            {
                strOwner = string.Format(
                    "{0}.",
                    ToDisplayTypeString(this.DeclaringType));
            }

            // For example with the owner shown: "Form1.Foo(int) : void", shaped by
            // ToDisplayTypeString.
            return string.Format(
                "{0}{1} : {2}",
                strOwner,
                ToDisplayNameString(),
                ToDisplayTypeString(ReturnType));
        }

        /// <summary>
        /// Gets the DOMMethod's display name without it's owner
        /// </summary>
        /// <returns></returns>
        private string ToDisplayNameString()
        {
            StringBuilder objResults = new StringBuilder();
            objResults.Append(this.Name);
            objResults.Append(GetFullNameTypeArguments());
            objResults.Append("(");
            bool blnFirst = true;
            foreach (DOMParameter objParameter in this.GetParameters())
            {
                if (!blnFirst)
                {
                    objResults.Append(", ");
                }
                objResults.Append(ToDisplayTypeString(objParameter.ParameterType));
                blnFirst = false;
            }
            objResults.Append(")");
            return objResults.ToString();
        }

        /// <summary>
        /// Gets the method's context scope which is it's declaring type
        /// </summary>
        /// <returns></returns>
        protected override DOMType GetContextScopeType()
        {
            return mobjDeclaringType;
        }

        #region IDOMCodeScope Members
        DOMResults IDOMCodeScope.GetType(DOMTypeReference objTypeRefernce)
        {
            DOMType objContextType = null;
            // A method has no types of its own, so type lookups go straight to the declaring type.
            DOMType objContextScopeType = DeclaringType;
            if (objContextScopeType != null)
            {
                objContextType = (DOMType)((IDOMCodeContext)objContextScopeType).GetType(objTypeRefernce);
            }
            return objContextType;
        }
        DOMType IDOMCodeScope.ScopeType
        {
            get
            {
                return DeclaringType;
            }
        }

        DOMResults IDOMCodeScope.GetMember(DOMMemberReference objMemberReference)
        {
            //First try local
            DOMElement objContextMember = GetLocalMember(objMemberReference);
            // A parameter or the method's own name found locally hides any member of the same name
            // on the declaring type.
            if (objContextMember == null)
            {
                DOMType objContextType = DeclaringType;
                if (objContextType != null)
                {
                    return ((IDOMCodeContext)objContextType).GetMember(objMemberReference);
                }
            }
            return objContextMember;
        }

        /// <summary>
        /// Gets member from local scope
        /// </summary>
        /// <param name="objMemberReference"></param>
        /// <returns></returns>
        protected virtual DOMElement GetLocalMember(DOMMemberReference objMemberReference)
        {
            foreach (DOMParameter objParameter in GetParameters())
            {
                // Name comparison follows the declaring type's language rules, so matching may be
                // case-insensitive.
                if (DOMCodeContext.IsSameName(this.Language, objParameter.Name, objMemberReference.MemberName))
                {
                    return objParameter;
                }
            }

            // Checked after the parameters, so a parameter with the method's own name wins.
            if (DOMCodeContext.IsSameName(this.Language, this.Name, objMemberReference.MemberName))
            {
                return this;
            }
            return null;
        }
        public DOMCodeLanguage Language
        {
            get
            {
                return this.DeclaringType.Language;
            }
        }

        #endregion

        private DOMCodeContext CodeContext
        {
            get
            {
                if (mobjCodeContext == null)
                {
                    // Created on first use and reused for every later member and type lookup.
                    mobjCodeContext = new DOMCodeContext(this);
                }
                return mobjCodeContext;
            }
        }

        protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
        {
            return CodeContext.GetMember(objMemberReference);
        }

        protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
        {
            return CodeContext.GetType(objTypeReference);
        }
    }
}
