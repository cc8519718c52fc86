using System;
using System.Collections.Generic;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    /// <summary>
    /// Implements DOMMethod on IL Dom level
    /// </summary>
    internal class ILMethod : DOMMethod
    {
        /// <summary>
        /// The original method
        /// </summary>
        private readonly MethodDefinition mobjMethod;
        /// <summary>
        /// Holds the resolved mothod return type
        /// </summary>
        private DOMType mobjReturnType;
        /// <summary>
        /// Holds the resolved method parameters
        /// </summary>
        private DOMParameter[] marrParameters;
        /// <summary>
        /// Holds the resolved generic method arguments
        /// </summary>
        private DOMType[] marrGenericArguments;


        internal ILMethod(ILEvent objEvent, MethodDefinition objMethod)
            : this(objEvent.DeclaringType, objMethod, objEvent)
        {
        }

        internal ILMethod(ILProperty objProperty, MethodDefinition objMethod)
            : this(objProperty.DeclaringType, objMethod, objProperty)
        {
        }

        internal ILMethod(DOMType objType, MethodDefinition objMethod)
            : this(objType, objMethod, null)
        {
        }

        internal ILMethod(DOMType objType, MethodDefinition objMethod, DOMMember objOwnerMember)
            : base(objType, objOwnerMember)
        {
            mobjMethod = objMethod;
        }

        public override string Name
        {
            get
            {
                return mobjMethod.Name;
            }
        }

        #region Code
        /// <summary>
        /// Gets the overrided method or null if not
        /// </summary>
        /// <returns></returns>
        public override DOMMethod GetOverridedMethod()
        {
            // Always null at this level, so OverridedMember never resolves for IL methods.
            return null;
        }

        /// <summary>
        /// Gets the method's code
        /// </summary>
        /// <returns></returns>
        public override DOMCode GetCode()
        {
            // Abstract, extern and native methods have no body and give null code.
            if (mobjMethod.HasBody)
            {
                return new ILCode(this.Mappings, this);
            }
            return null;
        }
        #endregion


        #region Basic Properties

        /// <summary>
        /// A flag indicating if this method is public
        /// </summary>
        public override bool IsPublic
        {
            get { return mobjMethod.IsPublic; }
        }

        /// <summary>
        /// A flag indicating if this method is protected
        /// </summary>
        public override bool IsProtected
        {
            // Maps to Cecil's family access, the same flag IsFamily reads.
            get { return mobjMethod.IsFamily; }
        }

        /// <summary>
        /// A flag indicating if this method is private
        /// </summary>
        public override bool IsPrivate
        {
            get { return mobjMethod.IsPrivate; }
        }

        /// <summary>
        /// A flag indicating if this method in internal
        /// </summary>
        public override bool IsInternal
        {
            get
            {
                return mobjMethod.IsAssembly;
            }
        }

        /// <summary>
        /// A flag indicating if this method is protected internal
        /// </summary>
        public override bool IsProtectedInternal
        {
            // Reads the family-or-assembly flag.
            get { return mobjMethod.IsFamilyOrAssembly; }
        }

        /// <summary>
        /// A flag indicating this method is generic
        /// </summary>
        public override bool IsGeneric
        {
            // Reads HasGenericParameters, so a generic method definition
            // reports true here.
            get { return mobjMethod.HasGenericParameters; }
        }


        /// <summary>
        /// A flag indicating if this method is virtual
        /// </summary>
        public override bool IsVirtual
        {
            get { return mobjMethod.IsVirtual; }
        }

        /// <summary>
        /// A flag indicating if this method is family
        /// </summary>
        public override bool IsFamily
        {
            get { return mobjMethod.IsFamily; }
        }

        /// <summary>
        /// A flag indicating if this method is a constructor
        /// </summary>
        public override bool IsConstructor
        {
            get { return mobjMethod.IsConstructor; }
        }

        /// <summary>
        /// A flag indicating if this method has a special name
        /// </summary>
        public override bool IsSpecialName
        {
            get { return mobjMethod.IsSpecialName; }
        }

        #region IsDllImport
        /// <summary>
        /// A flag indicating if this method contains dllimport data
        /// </summary>
        public override bool IsDllImport
        {
            get { return mobjMethod.IsPInvokeImpl; }
        }
        #endregion

        #region DllImportInfo
        /// <summary>
        /// Returns the DllImportInfo for the method
        /// if exists otherwise null
        /// </summary>
        public override DOMMethodDllImportInfo DllImportInfo
        {
            get
            {
                if (IsDllImport)
                {
                    try
                    {
                        // Any failure while reading the import data is swallowed and the property
                        // returns null.
                        return new ILMethodDllImportInfo(this, mobjMethod.PInvokeInfo);
                    }
                    catch
                    {
                    }
                }
                return null;
            }
        }
        #endregion



        /// <summary>
        /// A flag indicating if this method is abstract
        /// </summary>
        public override bool IsAbstract
        {
            get { return mobjMethod.IsAbstract; }
        }

        /// <summary>
        /// A flag indicating if this method is sealed
        /// </summary>
        public override bool IsSealed
        {
            get { return mobjMethod.IsFinal; }
        }

        /// <summary>
        /// A flag indicating if this method is static
        /// </summary>
        public override bool IsStatic
        {
            get { return mobjMethod.IsStatic; }
        }
        #endregion


        #region Resolved Items

        /// <summary>
        /// Gets the method's return type
        /// </summary>
        public override DOMType ReturnType
        {
            get
            {
                if (mobjReturnType == null)
                {
                    // Resolved through the mappings on first read and then cached; a null result
                    // is resolved again on the next read.
                    mobjReturnType = this.Mappings.GetType(mobjMethod.ReturnType, this);
                }
                return mobjReturnType;
            }
            set
            {
                // The return type comes only from the metadata and cannot be assigned.
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Get's the method's parameters
        /// </summary>
        /// <returns></returns>
        public override DOMParameter[] GetParameters()
        {
            if (marrParameters == null)
            {
                List<DOMParameter> objList = new List<DOMParameter>();
                foreach (ParameterDefinition objParameter in mobjMethod.Parameters)
                {
                    objList.Add(new ILParameter(this, objParameter));
                }
                marrParameters = objList.ToArray();
            }
            return marrParameters;
        }

        /// <summary>
        /// Get's the method's generic arguments or null of none
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetGenericArguments()
        {
            if (marrGenericArguments == null)
            {
                List<DOMType> objList = new List<DOMType>();
                foreach (GenericParameter objGenericParameter in mobjMethod.GenericParameters)
                {
                    // Generic parameters the mappings cannot resolve are dropped, so the array may
                    // be shorter than the declared parameter list.
                    DOMType objArgument = this.Mappings.GetType(objGenericParameter, this);
                    if (objArgument != null)
                    {
                        objList.Add(objArgument);
                    }
                }
                marrGenericArguments = objList.ToArray();
            }
            return marrGenericArguments;
        }

        #endregion

        #region IDOMEntity Members

        /// <summary>
        /// The original member
        /// </summary>
        public override object Instance
        {
            get { return mobjMethod; }
        }

        #endregion

        public override string ToString()
        {
            return mobjMethod.ToString();
        }

        internal bool IsMatch(MethodDefinition objMethodDefinition)
        {
            // Compares metadata tokens only, which identify a method within one module, not across
            // modules.
            return objMethodDefinition != null &&
                            mobjMethod.MetadataToken == objMethodDefinition.MetadataToken;
        }
    }
}
