/*
 * Represents a generic method bound to concrete type arguments by wrapping its definition, a
 * DOMMethod, together with the supplied types. Most members forward to the wrapped definition,
 * including accessibility, source location, declaring type and context lookups.
 * GetGenericArguments pairs the supplied types with the definition's generic arguments. ReturnType
 * and GetParameters then read that list to substitute any generic-argument type whose argument
 * name matches. Each of the three results is computed on first access and kept in a field, so
 * later changes in the definition are not reflected.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Implements a generic type
    /// </summary>
    internal class DOMGenericMethod : DOMMethod
    {
        /// <summary>
        /// The generic definition that every forwarding member reads from; it is never replaced
        /// after construction.
        /// </summary>
        private readonly DOMMethod mobjDOMMethod;
        /// <summary>
        /// Types supplied by the caller, matched by position against the definition's generic
        /// arguments; may be null, which yields no generic arguments.
        /// </summary>
        private readonly DOMType[] mobjDOMTypes;
        /// <summary>
        /// Filled by GetGenericArguments: null means not yet computed, while an empty list means
        /// computed with nothing bound.
        /// </summary>
        private List<DOMType> mobjTypeArguments;
        private string mstrFullName;
        /// <summary>
        /// Cache for GetParameters, filled on its first call.
        /// </summary>
        private List<DOMParameter> mobjParameters;
        /// <summary>
        /// Cache for ReturnType; it stays null until the getter first finds a non-null result.
        /// </summary>
        private DOMType mobjReturnType;

        /// <summary>
        /// The base constructor reads DeclaringType and OwnerMember from objDOMMethod, so a null
        /// method throws NullReferenceException before any field is set.
        /// </summary>
        internal DOMGenericMethod(DOMMethod objDOMMethod, DOMType[] objDOMTypes) : base(objDOMMethod.DeclaringType, objDOMMethod.OwnerMember)
        {
            this.mobjDOMMethod = objDOMMethod;
            this.mobjDOMTypes = objDOMTypes;
        }

        /// <summary>
        /// Asks the base type of the definition's declaring type for the method that this
        /// constructed method overrides; returns null when either the declaring type or its base
        /// type is missing.
        /// </summary>
        public override DOMMethod GetOverridedMethod()
        {
            DOMType objDOMType = this.DeclaringType;
            if (objDOMType != null)
            {
                DOMType objBaseType = objDOMType.BaseType;

                if (objBaseType != null)
                {
                    return objBaseType.GetOverridedMethod(this);
                }
            }
            return null;
        }

        #region Public Properties

        public override object Instance
        {
            get
            {
                return this.mobjDOMMethod.Instance;
            }
        }

        public override string Name
        {
            get
            {
                return this.mobjDOMMethod.Name;
            }
        }

        public override bool IsPublic
        {
            get
            {
                return mobjDOMMethod.IsPublic;
            }
        }

        public override bool IsProtected
        {
            get
            {
                return mobjDOMMethod.IsProtected;
            }
        }

        public override bool IsPrivate
        {
            get
            {
                return mobjDOMMethod.IsPrivate;
            }
        }

        public override bool IsInternal
        {
            get
            {
                return mobjDOMMethod.IsInternal;
            }
        }

        public override bool IsProtectedInternal
        {
            get
            {
                return mobjDOMMethod.IsProtectedInternal;
            }
        }

        public override bool IsGeneric
        {
            get
            {
                return false; // alway false because we had to make down to a concrete method
            }
        }

        public override bool IsVirtual
        {
            get
            {
                return mobjDOMMethod.IsVirtual;
            }
        }

        public override bool IsFamily
        {
            get
            {
                return mobjDOMMethod.IsFamily;
            }
        }

        public override bool IsAbstract
        {
            get
            {
                return mobjDOMMethod.IsAbstract;
            }
        }

        public override bool IsSealed
        {
            get
            {
                return mobjDOMMethod.IsSealed;
            }
        }

        public override DOMType ReturnType
        {
            get
            {
                // If the definition's return type is null, the cache stays null and the lookup is
                // repeated on every call, because null is also the not-yet-computed marker.
                if (mobjReturnType == null)
                {
                    if (this.mobjDOMMethod.ReturnType is DOMMethodReturnType)
                    {
                        DOMMethodReturnType objDOMMethodReturnType = (DOMMethodReturnType)this.mobjDOMMethod.ReturnType;
                        // Only a return type that is itself a generic argument is substituted: a
                        // definition returning T gets a new DOMMethodReturnType wrapping the entry
                        // for T from GetGenericArguments.
                        if (objDOMMethodReturnType.ReturnType is DOMGenericArgumentType)
                        {
                            DOMGenericArgumentType objDOMGenericArgumentType = (DOMGenericArgumentType)objDOMMethodReturnType.ReturnType;
                            foreach (DOMType objType in this.GetGenericArguments())
                            {
                                if (objType is DOMGenericArgumentType)
                                {
                                    DOMGenericArgumentType objDOMTypeGenericArgumentType = (DOMGenericArgumentType)objType;
                                    // Matches the bound argument's ArgumentName against the return
                                    // type's Name; the loop does not stop at a match, so when
                                    // several entries match, the last one wins.
                                    if (objDOMTypeGenericArgumentType.ArgumentName == objDOMGenericArgumentType.Name)
                                    {
                                        mobjReturnType = new DOMMethodReturnType(this, objType);
                                    }
                                }
                            }
                        }
                    }

                    // Non-generic return types, and generic ones with no matching bound argument,
                    // fall back to the definition's return type unchanged.
                    if (mobjReturnType == null)
                    {
                        mobjReturnType = mobjDOMMethod.ReturnType;
                    }
                }
                return mobjReturnType;
            }
            set
            {
                // The return type is derived from the wrapped definition, so assigning it throws
                // NotSupportedException.
                throw new NotSupportedException();
            }
        }

        public override bool IsConstructor
        {
            get
            {
                return mobjDOMMethod.IsConstructor;
            }
        }

        public override bool IsProperty
        {
            get
            {
                return mobjDOMMethod.IsProperty;
            }
        }

        public override bool IsEvent
        {
            get
            {
                return mobjDOMMethod.IsEvent;
            }
        }

        public override bool IsSpecialName
        {
            get
            {
                return mobjDOMMethod.IsSpecialName;
            }
        }

        public override bool IsDllImport
        {
            get
            {
                return mobjDOMMethod.IsDllImport;
            }
        }

        public override DOMParameter[] GetParameters()
        {
            // Built once; each call returns a new array copied from the cache, so callers cannot
            // alter the cached list.
            if (mobjParameters == null)
            {
                mobjParameters = new List<DOMParameter>();
                foreach (DOMParameter objDOMParameter in mobjDOMMethod.GetParameters())
                {
                    bool blnHasMatch = false;
                    // Each parameter is compared with every bound argument; a parameter typed as a
                    // generic argument whose Name equals an argument's ArgumentName is added as
                    // MakeGenericParameter of that argument.
                    foreach (DOMType objType in this.GetGenericArguments())
                    {
                        if (objDOMParameter.ParameterType is DOMParameterReturnType)
                        {
                            DOMParameterReturnType objDOMParameterReturnType = (DOMParameterReturnType)objDOMParameter.ParameterType;
                            if (objDOMParameterReturnType.ReturnType is DOMGenericArgumentType)
                            {
                                DOMGenericArgumentType objDOMGenericArgumentType = (DOMGenericArgumentType)objDOMParameterReturnType.ReturnType;
                                if (objType is DOMGenericArgumentType)
                                {
                                    DOMGenericArgumentType objDOMTypeGenericArgumentType = (DOMGenericArgumentType)objType;
                                    if (objDOMTypeGenericArgumentType.ArgumentName == objDOMGenericArgumentType.Name)
                                    {
                                        mobjParameters.Add(objDOMParameter.MakeGenericParameter(objType));
                                        blnHasMatch = true;
                                    }
                                }
                            }
                        }
                    }
                    // Parameters with no match are added as the definition's own objects, in the
                    // definition's order.
                    if (!blnHasMatch)
                    {
                        mobjParameters.Add(objDOMParameter);
                    }
                }
            }
            return mobjParameters.ToArray();
        }

        public override DOMType[] GetGenericArguments()
        {
            if (mobjTypeArguments == null)
            {
                mobjTypeArguments = new List<DOMType>();
                
                // With no supplied types, an empty list is cached and the wrapper reports no
                // generic arguments.
                if (mobjDOMTypes != null)
                {
                    DOMType[] arrGenericArguments = mobjDOMMethod.GetGenericArguments();

                    // Binding happens only when the counts agree: two supplied types against a
                    // definition with one generic argument give an empty result, which is cached
                    // for all later calls.
                    if (mobjDOMTypes.Length == arrGenericArguments.Length)
                    {
                        int intIndex = 0;
                        foreach (DOMType objType in mobjDOMTypes)
                        {
                            DOMType objCurrentType = arrGenericArguments[intIndex];

                            // Supplied type i binds to definition entry i. A definition entry that
                            // is a generic argument yields MakeTypeArgument of the supplied type;
                            // any other entry lets the supplied type through as is.
                            if (objCurrentType is DOMGenericArgumentType)
                            {
                                DOMGenericArgumentType objGenericType = (DOMGenericArgumentType)objCurrentType;
                                mobjTypeArguments.Add((DOMType)objGenericType.MakeTypeArgument(objType));
                            }
                            else
                            {
                                mobjTypeArguments.Add(objType);
                            }
                            intIndex++;
                        }
                    }
                }
            }

            return mobjTypeArguments.ToArray();
        }

        /// <summary>
        /// Returns null, so callers must handle null rather than expect a further constructed
        /// method.
        /// </summary>
        public override DOMMethod MakeGenericMethod(DOMType[] arrTypeArguments)
        {
            return null;
        }

        public override int CodeColumn
        {
            get
            {
                return mobjDOMMethod.CodeColumn;
            }
        }

        public override string CodeFile
        {
            get
            {
                return mobjDOMMethod.CodeFile;
            }
        }

        public override int CodeLine
        {
            get
            {
                return mobjDOMMethod.CodeLine;
            }
        }

        /// <summary>
        /// Forwards to the definition, so GetOverridedMethod sees the same declaring type that was
        /// passed to the base constructor.
        /// </summary>
        public override DOMType DeclaringType
        {
            get
            {
                return mobjDOMMethod.DeclaringType;
            }
        }

        /// <summary>
        /// Uses the base DOMMethod computation rather than the wrapped method's FullName.
        /// </summary>
        public override string FullName
        {
            get
            {
                return base.FullName;
            }
        }

        /// <summary>
        /// Member and type lookups are answered through IDOMCodeContext in the wrapped definition's
        /// code context, so name resolution sees the definition's scope.
        /// </summary>
        protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
        {
            return ((IDOMCodeContext)mobjDOMMethod).GetMember(objMemberReference);
        }

        protected override DOMMissingMember GetContextMissingMember(string strMemberName, DOMType[] arrTypeArguments)
        {
            return ((IDOMCodeContext)mobjDOMMethod).GetMissingMember(strMemberName, arrTypeArguments);
        }

        protected override DOMMissingMember GetContextMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
        {
            return ((IDOMCodeContext)mobjDOMMethod).GetMissingMethod(strMethodName, arrParameters, arrTypeArguments);
        }

        protected override DOMType GetContextScopeType()
        {
            return ((IDOMCodeContext)mobjDOMMethod).ScopeType;
        }

        protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
        {
            return ((IDOMCodeContext)mobjDOMMethod).GetType(objTypeReference);
        }

        #endregion

        #region Operator Members

        /// <summary>
        /// The hash comes from FullName, so instances with equal full names hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.FullName.GetHashCode();
        }

        #endregion

        public override bool IsImplied
        {
            get { return mobjDOMMethod.IsImplied; }
        }

        public override bool IsMapped
        {
            get { return mobjDOMMethod.IsMapped; }
        }

        public override bool IsMissing
        {
            get { return mobjDOMMethod.IsMissing; }
        }

        public override bool IsReportable
        {
            get { return mobjDOMMethod.IsReportable; }
        }

        public override DOMType OwnerElement
        {
            get { return mobjDOMMethod.OwnerElement; }
        }

        /// <summary>
        /// Forwards to the definition, so a constructed method prints the same text as its
        /// definition.
        /// </summary>
        public override string ToString()
        {
            return this.mobjDOMMethod.ToString();
        }

        public override bool IsStatic
        {
            get { return this.mobjDOMMethod.IsStatic; }
        }
    }
}
