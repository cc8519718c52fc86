/*
 * Models a type in a migration object model and answers name lookups made from inside that type.
 * Scope lookups resolve a type name or a member reference against the type's own generic
 * arguments, nested types, fields, properties, events, import aliases and methods, then fall back
 * to base types or interfaces. Many derived facts are computed on first read and cached in
 * per-instance fields: Kind, Status, the Is* flags, the display name and the array, pointer,
 * by-ref and nullable forms. Static helpers turn elements into types, parse generic type names,
 * build lookup keys and test assignability, including a fixed table of implicit numeric widenings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{    
	/// <summary>
	/// A base of all DOM types
	/// </summary>
	internal abstract class DOMType : DOMElement, IDOMCodeScope
	{
		#region Members

		/// <summary>
		/// One zero-length array shared by every caller of EmptyArray, so asking for an empty
		/// result never allocates.
		/// </summary>
		private static readonly DOMType[] mobjEmptyArray = new DOMType[0];

        /// <summary>
        /// Created on the first MakeArrayType call and returned on every later call, so this type
        /// has a single array form.
        /// </summary>
        private DOMType mobjArrayType = null;
        /// <summary>
        /// Holds the pointer form once MakePointerType has built it.
        /// </summary>
        private DOMType mobjPointerType = null;
        /// <summary>
        /// Holds the by-ref form once MakeByRefType has built it.
        /// </summary>
        private DOMType mobjByRefType = null;
        /// <summary>
        /// Holds the nullable form once MakeNullableType has built it.
        /// </summary>
        private DOMType mobjNullableType = null;
        
        /// <summary>
        /// Null means the flag has not been worked out yet. After the first read of the matching
        /// property it holds that property's answer for the life of the instance.
        /// </summary>
        private bool? mblnIsObject = null;
        private bool? mblnIsCommon = null;
		/// <summary>
		/// Filled from the mappings on the first read of IsSource.
		/// </summary>
		private bool? mblnIsSource = null;
        /// <summary>
        /// Filled from the mappings on the first read of IsCode. The GetType scope lookup reads it
        /// to decide whether to try namespace and import prefixes.
        /// </summary>
        private bool? mblnIsCode = null;        
        /// <summary>
        /// Copied from IsCOM the first time IsInterop is read.
        /// </summary>
        private bool? mblnIsInterop = null;
		/// <summary>
		/// Filled by walking the base type chain the first time IsActiveX is read.
		/// </summary>
		private bool? mblnIsActiveX = null;

        /// <summary>
        /// Null until Status first runs. Status then stores the category it picked here.
        /// </summary>
        private DOMTypeStatus? menmTypeStatus = null;
        
        /// <summary>
        /// Unknown marks "not yet classified". Kind always replaces it with a concrete kind, so the
        /// classification runs only once.
        /// </summary>
        private DOMTypeKind menmDOMTypeKind = DOMTypeKind.Unknown;
		/// <summary>
		/// Stays null until the mappings return a non-null target. A null answer is not cached, so
		/// MappedType asks again on the next read.
		/// </summary>
		private DOMType mobjMappedType = null;

		/// <summary>
		/// The name plus its rendered type argument list, built on the first GetDisplayName call.
		/// </summary>
		private string mstrDisplayName = null;

        /// <summary>
        /// Created lazily by the CodeContext property and then reused for every context member and
        /// type lookup.
        /// </summary>
        private DOMCodeContext mobjCodeContext = null;
        /// <summary>
        /// Placeholder members created for names that could not be resolved. Plain member names and
        /// method signature keys share this dictionary. Method keys always contain parentheses, so
        /// the two kinds of entry do not collide.
        /// </summary>
        private Dictionary<string, DOMMissingMember> mobjMissingMembers = new Dictionary<string, DOMMissingMember>();

        #endregion

		#region CTOR
		/// <summary>
		/// Initializes a new instance of the <see cref="DOMType"/> class.
		/// </summary>
		/// <param name="objMappings">The mappings.</param>
		public DOMType(DOMMappings objMappings) : base(objMappings) {}

		#endregion

        #region Methods

        /// <summary>
        /// Builds a constructed generic type from this type and the given type arguments. The
        /// string overload further down calls it once it has resolved each argument.
        /// </summary>
        public abstract DOMType MakeGenericType(DOMType[] arrTypeArguments);

        #endregion

        #region Abstract

        public abstract bool IsGenericTypeDefinition { get; }
        public abstract bool IsGenericType { get; }
        public abstract bool IsGenericParameter { get; }
        public abstract string Namespace { get; }
        public abstract string Name { get; }
        public abstract bool IsNested { get; }
        public abstract bool IsEnum { get; }
        public abstract bool IsClass { get; }
        public abstract bool IsValueType { get; }
        public abstract DOMType DeclaringType { get; }
        public abstract bool IsVoid { get; }
        public abstract bool IsByRef { get; }
        public abstract bool IsNestedPrivate { get; }
        public abstract bool IsNestedProtected { get; }
        public abstract DOMType BaseType { set; get; }
        public abstract bool IsInterface { get; }
        public abstract bool IsDelegate { get; }
        public abstract DOMMethod GetDeledateMethod();        
        public abstract bool IsArray { get; }
        public abstract bool IsCOM { get; }        
        public abstract DOMTypeComInfo COMInfo { get; }
        public abstract bool IsPublic { get; }
        public abstract bool IsPrivate { get; }
        public abstract bool IsProtected { get; }
        public abstract bool IsInternal { get; }
        public abstract bool IsProtectedInternal { get; }
        public abstract DOMAssembly Assembly { get; }        
        public abstract DOMMethod[] GetConstructors();
        public abstract DOMMethod[] GetConstructors(BindingFlags enmBindingFlags);
        public abstract DOMMethod[] GetMethods(BindingFlags enmBindingFlags);
        public abstract DOMMethod GetMethod(string strMethodName);        
        public abstract DOMType GetElementType();        
        public abstract DOMType[] GetInterfaces();
        public abstract DOMEvent GetEvent(string strEventName);
        public abstract DOMField[] GetFields(BindingFlags enmBindingFlags);
        public abstract DOMType[] GetNestedTypes();
        public abstract DOMProperty[] GetProperties();
        public abstract Array GetEnumValues();
        public abstract IEnumerable<string> GetEnumNames();
        public abstract string GetEnumValueName(object objEnumValue);
        public abstract DOMProperty[] GetProperties(BindingFlags enmBindingFlags);
        public abstract DOMEvent[] GetEvents();
        public abstract DOMEvent[] GetEvents(BindingFlags enmBindingFlags);
        public abstract DOMType[] GetGenericArguments();

        #endregion

        #region Properties

        /// <summary>
        /// The language of the assembly that holds this type. A type without an assembly reports
        /// Unknown. Name comparisons in the lookups below pass this value to
        /// DOMCodeContext.IsSameName.
        /// </summary>
        public DOMCodeLanguage Language
        {
            get
            {
                DOMAssembly objAssembly = this.Assembly;

                if (objAssembly != null)
                {
                    return objAssembly.Language;
                }

                return DOMCodeLanguage.Unknown;
            }
        }

        #endregion
        
        #region IDOMCodeScope Implementation

        /// <summary>
        /// A type acts as its own scope type when it serves as a lookup scope.
        /// </summary>
        DOMType IDOMCodeScope.ScopeType
        {
            get { return this; }
        }

        /// <summary>
        /// Resolves a type name as seen from inside this type. Dotted and undotted names take
        /// different paths, and an empty or null name gives null.
        /// </summary>
        DOMResults IDOMCodeScope.GetType(DOMTypeReference objTypeReference)
        {
            DOMType objType = null;

            var strTypeName = objTypeReference.TypeName;

            if (!string.IsNullOrEmpty(strTypeName))
            {
                // For a dotted name such as "Inner.Item", this type's namespace is tried as a
                // prefix first. Then each aliased import whose alias starts the name is tried, and
                // finally the name is looked up as written.
                if (strTypeName.Contains('.'))
                {
                    objType = this.Mappings.GetType(string.Format("{0}.{1}",
                                    this.Namespace,
                                    strTypeName),
                                    objTypeReference.Context, objTypeReference.TypeArguments);

                    // A result that exists but is marked missing does not stop the search. It only
                    // ends the search when it is the last attempt.
                    if (objType != null && !objType.IsMissing)
                    {
                        return objType;
                    }

                    foreach (var objDOMCodeImport in this.GetTypeImports())
                    {
                        if (!string.IsNullOrEmpty(objDOMCodeImport.Alias))
                        {
                            // With alias "IO" and name "IO.File", the prefix "IO." matches, so the
                            // import's namespace followed by "File" is looked up.
                            string strTypeAlias = string.Format("{0}.", objDOMCodeImport.Alias);

                            if (strTypeName.StartsWith(strTypeAlias))
                            {
                                objType = this.Mappings.GetType(string.Format("{0}.{1}",
                                        objDOMCodeImport.Namespace, strTypeName.Substring(strTypeAlias.Length)),
                                        objTypeReference.Context, objTypeReference.TypeArguments);

                                if (objType != null && !objType.IsMissing)
                                {
                                    return objType;
                                }
                            }
                        }
                    }

                    // Last attempt for a dotted name. Whatever the mappings return, missing or
                    // not, is the result.
                    objType = this.Mappings.GetType(strTypeName,
                               objTypeReference.Context, objTypeReference.TypeArguments);
                }
                else
                {
                    // An undotted name may be one of this definition's own type parameters, such
                    // as "T". It is matched on the exact argument name.
                    if (this.IsGenericTypeDefinition)
                    {
                        foreach (var objGenericArgumentType in this.GetGenericArguments())
                        {
                            DOMGenericArgumentType objArgumentType = objGenericArgumentType as DOMGenericArgumentType;

                            if (objArgumentType != null && objArgumentType.ArgumentName == strTypeName)
                            {
                                return objArgumentType;
                            }
                        }
                    }

                    // Nested types match by short name or by full name, and the first match is
                    // returned.
                    foreach (var objNestedType in this.GetNestedTypes())
                    {
                        if (objNestedType.Name == strTypeName || objNestedType.FullName == strTypeName)
                        {
                            return objNestedType;
                        }
                    }

                    // Only code types try this type's namespace and the imports. Other types look
                    // the name up directly.
                    if (this.IsCode)
                    {
                        objType = this.Mappings.GetType(string.Format("{0}.{1}",
                                    this.Namespace,
                                    strTypeName),
                                    objTypeReference.Context, objTypeReference.TypeArguments);

                        if (objType != null && !objType.IsMissing)
                        {
                            return objType;
                        }

                        // Unaliased imports are tried as a namespace prefix. An aliased import is
                        // used only when the alias itself equals the name, and then the import's
                        // namespace is looked up as a type. The loop stops at the first result
                        // that is not missing. Otherwise objType keeps the last attempt, which may
                        // be missing or null.
                        foreach (var objDOMCodeImport in this.GetTypeImports())
                        {
                            if (string.IsNullOrEmpty(objDOMCodeImport.Alias))
                            {
                                objType = this.Mappings.GetType(string.Format("{0}.{1}",
                                        objDOMCodeImport.Namespace, strTypeName),
                                        objTypeReference.Context, objTypeReference.TypeArguments);

                                if (objType != null && !objType.IsMissing)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                if (DOMCodeContext.IsSameName(this.Language, objDOMCodeImport.Alias, strTypeName))
                                {
                                    objType = this.Mappings.GetType(
                                       string.Format(objDOMCodeImport.Namespace),
                                       objTypeReference.Context, objTypeReference.TypeArguments);

                                    if (objType != null && !objType.IsMissing)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        {
                            objType = this.Mappings.GetType(strTypeName,
                                    objTypeReference.Context, objTypeReference.TypeArguments);
                        }
                    }
                }
            }

            return objType;
        }

        /// <summary>
        /// Resolves a member reference. The type's own members are checked first. Interfaces then
        /// search their inherited interfaces, and other non-enum types search their base type.
        /// </summary>
        DOMResults IDOMCodeScope.GetMember(DOMMemberReference objMemberReference)
        {
            // Look in our self
			DOMResults objResults = this.GetLocalMember(objMemberReference);

            // Enums never reach this branch, because GetLocalMember always returns an enum value
            // for them.
            if (objResults == null)
            {
                if (this.IsInterface)
                {
                    // Look in the interface implementations
                    foreach (var objInterface in this.GetInterfaces())
                    {
                        // For an interface, the first inherited interface that resolves the member
                        // wins, and its result is returned unwrapped.
                        objResults = ((IDOMCodeContext)objInterface).GetMember(objMemberReference);

                        if (objResults != null)
                        {
                            return objResults;
                        }
                    }
                }
                else if (!this.IsEnum)
                {
                    // Look in the base class
                    var objType = this.BaseType;
                    if (objType != null)
                    {
                        objResults = ((IDOMCodeContext)objType).GetMember(objMemberReference);
                    }

                    // A member found on the base type is wrapped so that it reports this type as
                    // the one it was reached through. A null result, or a result that is not a
                    // property, event, method or field, passes through unchanged.
                    objResults = DOMType.CreateReturnMember(this, (DOMElement)objResults);
                }
            }

            return objResults;
        }

        /// <summary>
        /// Searches only this type's own members. The order is: generic argument, nested type,
        /// field, property, event, import alias, method. The first match wins, and any match in the
        /// first six groups only counts when the reference has no parameters.
        /// </summary>
        private DOMResults GetLocalMember(DOMMemberReference objMemberReference)
        {
            string strMemberName = objMemberReference.MemberName;
            DOMType[] arrParameters = objMemberReference.Parmaters;
            DOMType objCaller = objMemberReference.Caller;
			DOMType[] arrTypeArguments = objMemberReference.TypeArguments;
			bool blnHasTypeArguments = objMemberReference.HasTypeArguments;

            // An enum lookup never fails. The last constructor argument is false when the name
            // matches one of GetEnumNames and true otherwise.
            if (this.IsEnum)
            {
                foreach (var strEnumName in this.GetEnumNames())
                {
                    if (DOMCodeContext.IsSameName(this.Language, strEnumName, strMemberName))
                    {
                        return new DOMEnumValue(this, strMemberName, false);
                    }
                }

                return new DOMEnumValue(this, strMemberName, true);
            }
            else
            {
                // The special name "::indexer" selects an indexer property, which is a property
                // named "this" or "@this". It is chosen by index parameter count, and each
                // argument must be assignable to its parameter type.
                if (strMemberName == "::indexer")
                {
                    if (arrParameters != null)
                    {
                        foreach (var objProperty in this.GetProperties())
                        {
                            if (objProperty.Name == "this" || objProperty.Name == "@this")
                            {
                                var arrIndexParameters = objProperty.GetIndexParameters();

                                if (arrIndexParameters.Length == arrParameters.Length)
                                {
                                    bool blnFoundParams = true;

                                    for (int intIndex = 0; intIndex < arrParameters.Length; intIndex++)
                                    {
                                        var objParameter = arrIndexParameters[intIndex];
                                        // A null slot in the index parameter list is not checked,
                                        // so it accepts any argument type.
                                        if (objParameter != null && !objParameter.ParameterType.IsAssignableFrom(arrParameters[intIndex]))
                                        {
                                            blnFoundParams = false;
                                            break;
                                        }
                                    }

                                    if (blnFoundParams)
                                    {
                                        return objProperty;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A type parameter can only be named by a parameterless reference.
                    if (arrParameters == null || arrParameters.Length == 0)
                    {
                        // Parameterless things - field, properties, events
                        if (this.IsGenericTypeDefinition)
                        {
                            foreach (var objGenericArgumentType in this.GetGenericArguments())
                            {
                                DOMGenericArgumentType objArgumentType = objGenericArgumentType as DOMGenericArgumentType;

                                if (objArgumentType != null && objArgumentType.ArgumentName == strMemberName)
                                {
                                    return objArgumentType;
                                }
                            }
                        }
                    }

					if (arrParameters == null || arrParameters.Length == 0)
					{
						foreach (var objNestedType in this.GetNestedTypes())
						{
							if (DOMCodeContext.IsSameName(this.Language, objNestedType.Name, strMemberName))
							{
								// Access rule used for each member kind below: a private member is
								// visible only when the caller is this type. A protected or family
								// member is visible only when this type is assignable from the
								// caller, that is, when the caller is this type or a type that
								// derives from it.
								if (!objNestedType.IsNestedPrivate || objCaller == this)
								{
									if (!objNestedType.IsNestedProtected || this.IsAssignableFrom(objCaller))
									{
										return objNestedType;
									}
								}
							}
						}
					}

                    if (arrParameters == null || arrParameters.Length == 0)
                    {
                        foreach (var objField in this.GetFields())
                        {
                            if (DOMCodeContext.IsSameName(this.Language, objField.Name, strMemberName))
                            {
                                if (!objField.IsPrivate || objCaller == this)
                                {
                                    if (!objField.IsFamily || this.IsAssignableFrom(objCaller))
                                    {
                                        return objField;
                                    }
                                }
                            }
                        }
                    }

					if (arrParameters == null || arrParameters.Length == 0)
					{
						foreach (var objProperty in this.GetProperties())
						{
							if (DOMCodeContext.IsSameName(this.Language, objProperty.Name, strMemberName))
							{
								if (!objProperty.IsPrivate || objCaller == this)
								{
									if (!objProperty.IsProtected || this.IsAssignableFrom(objCaller))
									{
										return objProperty;
									}
								}
							}
						}
					}

                    // Events are skipped when the reference carries type arguments, as well as
                    // when it has parameters.
                    if (!blnHasTypeArguments && (arrParameters == null || arrParameters.Length == 0))
                    {
                        foreach (var objEvent in this.GetEvents())
                        {
                            if (DOMCodeContext.IsSameName(this.Language, objEvent.Name, strMemberName))
                            {
                                if (!objEvent.IsPrivate || objCaller == this)
                                {
                                    if (!objEvent.IsFamily || this.IsAssignableFrom(objCaller))
                                    {
                                        return objEvent;
                                    }
                                }
                            }
                        }
                    }

					if (arrParameters == null || arrParameters.Length == 0)
					{
						foreach (DOMCodeImport objDOMCodeImport in this.GetTypeImports())
						{
							string strAlias = objDOMCodeImport.Alias;

							// An aliased import whose alias equals the member name resolves to the
							// imported namespace if the mappings know one. Otherwise it resolves
							// to a type with that name.
							if (!string.IsNullOrEmpty(strAlias))
							{
								if (DOMCodeContext.IsSameName(this.Language, strAlias, strMemberName))
								{
									DOMNamespace objNSType = this.Mappings.GetNamespace(objDOMCodeImport.Namespace);
									if (objNSType != null)
									{
										return objNSType;
									}

									DOMType objType = this.Mappings.GetType(objDOMCodeImport.Namespace, objMemberReference.Context, 
										objMemberReference.TypeArguments);
									if (objType != null)
									{
										return objType;
									}
								}
							}
						}
					}

                    // Methods
                    {
                        foreach (var objMethod in this.GetMethods())
                        {
							DOMMethod objCurrMethod = objMethod;
							// With type arguments, only generic methods are considered, and each
							// is first closed over the arguments. Methods that cannot be closed
							// are skipped. The name and parameter checks then run on the closed
							// method.
							if (blnHasTypeArguments)
							{
								if (!objCurrMethod.IsGeneric)
								{
									continue;
								}
								DOMMethod objGenericMethod = objCurrMethod.MakeGenericMethod(arrTypeArguments);
								if (objGenericMethod == null)
								{
									continue;
								}
								objCurrMethod = objGenericMethod;
							}

							if (DOMCodeContext.IsSameName(this.Language, objCurrMethod.Name, strMemberName))
                            {
                                if (!objCurrMethod.IsPrivate || objCaller == this)
                                {
                                    if (!objCurrMethod.IsProtected || this.IsAssignableFrom(objCaller))
                                    {
                                        var arrParms = objCurrMethod.GetParameters();

                                        bool blnParmsArray = false;

                                        // A trailing params parameter allows the call to pass more
                                        // arguments than there are parameters, or one fewer.
                                        if (arrParms.Length > 0)
                                        {
                                            var objParm = arrParms[arrParms.Length - 1];
                                            if (objParm != null)
                                            {
                                                blnParmsArray = objParm.IsParamArray;
                                            }
                                        }

                                        // A null parameter array means "no argument list". Such a
                                        // reference only matches a method that has no parameters.
                                        if (arrParameters != null)
                                        {
                                            if (arrParms.Length != arrParameters.Length)
                                            {
                                                // The counts may differ only when the method ends in
                                                // a params parameter and at least all parameters
                                                // before it are supplied. For M(int a, params int[]
                                                // b), the argument lists (int) and (int, int, int)
                                                // pass this check, but () does not.
                                                if (!blnParmsArray || arrParameters.Length < arrParms.Length - 1)
                                                {
                                                    continue;
                                                }
                                            }

                                            bool blnFoundParams = true;

                                            // The loop covers the longer of the two lists. Extra
                                            // arguments are checked against the last parameter.
                                            // For M(int, params int[]) with arguments (int, int,
                                            // int), index 2 is clamped to parameter 1 and compared
                                            // with the array's element type int.
                                            for (int intCount = Math.Max(arrParms.Length, arrParameters.Length), intIndex = 0; intIndex < intCount; intIndex++)
                                            {
                                                int intParamIndex = intIndex;

                                                if (intParamIndex >= arrParms.Length)
                                                {
                                                    intParamIndex = arrParms.Length - 1;
                                                }

                                                var objParameter = arrParms[intParamIndex];

                                                var objParameterType = objParameter.ParameterType;

                                                if (objParameterType != null)
                                                {
                                                    if (objParameter.IsParamArray && objParameterType.IsArray)
                                                    {
                                                        objParameterType = objParameterType.GetElementType();
                                                    }

                                                    if (arrParameters.Length > intIndex)
                                                    {
                                                        var objParamType = arrParameters[intIndex];

                                                        // An argument that is itself an array is also
                                                        // reduced to its element type, so passing an int[]
                                                        // to params int[] compares int with int.
                                                        if (objParameter.IsParamArray && objParamType.IsArray)
                                                        {
                                                            objParamType = objParamType.GetElementType();
                                                        }

                                                        if (!objParameterType.IsAssignableFrom(objParamType))
                                                        {
                                                            blnFoundParams = false;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // When there are fewer arguments than parameters,
                                                        // the only parameter allowed to go unfilled is the
                                                        // params one.
                                                        if (!objParameter.IsParamArray)
                                                        {
                                                            blnFoundParams = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A parameter whose type is null never matches.
                                                    blnFoundParams = false;
                                                    break;
                                                }
                                            }

                                            if (!blnFoundParams)
                                            {
                                                continue;
                                            }

                                            return objCurrMethod;
                                        }
                                        else if (arrParms.Length == 0)
                                        {
                                            return objCurrMethod;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }                
            }

            return null;
        }

        /// <summary>
        /// Built on first use around this type. GetContextMember and GetContextType both route
        /// through it.
        /// </summary>
        private DOMCodeContext CodeContext
        {
            get
            {
                if (mobjCodeContext == null)
                {
                    this.mobjCodeContext = new DOMCodeContext(this);
                }

                return this.mobjCodeContext;
            }
        }

        protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
        {
            return this.CodeContext.GetMember(objMemberReference);
        }

        protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
        {
            return this.CodeContext.GetType(objTypeReference);
        }        

        #endregion

        #region Static

        /// <summary>
        /// Gets an enpty array of DOMType.
        /// </summary>
        /// <value>An array of <see cref="DOMType"/> objects.</value>
        public static DOMType[] EmptyArray   
        {       
            // Always the same shared zero-length instance.
            get
            {
                return mobjEmptyArray;
            }
        }

		#endregion

        #region Overridden

        /// <summary>
        /// Gets the specified global property.
        /// </summary>
        /// <param name="strProperty">The global property.</param>
        /// <returns>The global property value if exists.</returns>
        public override string GetGlobalProperty(String strProperty)
        {
            // Global properties belong to the assembly. A type with no assembly reports null for
            // any property.
            var objAssembly = this.Assembly;
            
            if (objAssembly != null)
            {
                return objAssembly.GetGlobalProperty(strProperty);
            }

            return null;
        }
        #endregion
        #region Methods      
        /// <summary>
        /// Lazily builds this type's array form and caches it, so repeated calls return the same
        /// object. The pointer, by-ref and nullable builders below work the same way.
        /// </summary>
        public DOMType MakeArrayType()
        {
            if (mobjArrayType == null)
            {
                this.mobjArrayType = new DOMArrayType(this);
            }
            
            return this.mobjArrayType;
        }       

        public DOMType MakePointerType()
        {
            if (mobjPointerType == null)
            {
                this.mobjPointerType = new DOMPointerType(this);
            }

            return this.mobjPointerType;
        }
        
        public DOMType MakeByRefType()
        {
            if (mobjByRefType == null)
            {
                this.mobjByRefType = new DOMByRefType(this);
            }

            return this.mobjByRefType;
        }
        
        public DOMType MakeNullableType()
        {
            if (mobjNullableType == null)
            {
                this.mobjNullableType = new DOMNullableType(this);
            }

            return this.mobjNullableType;
        }
        
        /// <summary>
        /// Produces the short name followed by the type argument list, for example "Name&lt;A,
        /// B&gt;" for a generic type. The result is cached, so later changes to the arguments are
        /// not reflected.
        /// </summary>
        internal string GetDisplayName()
        {
            if (this.mstrDisplayName == null)
            {
                this.mstrDisplayName = String.Format("{0}{1}", this.Name, this.GetTypeArgumentsFullName());
            }

            return this.mstrDisplayName;
        }

        #endregion
        #region Properties   

        /// <summary>
        /// A type is its own owner element.
        /// </summary>
        public override DOMType OwnerElement
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The mapped target is fetched only for mapped types, and only while no target has been
        /// cached.
        /// </summary>
        public DOMType MappedType
        {
            get
            {
                if (this.mobjMappedType == null && this.IsMapped)
                {
                    this.mobjMappedType = this.Mappings.GetTargetType(this);
                }

                return this.mobjMappedType;
            }
        }
        
        public bool IsObject
        {
            get
            {
                if (!this.mblnIsObject.HasValue)
                {
                    // Recognized by full name only, so it does not depend on the type's object
                    // identity.
                    this.mblnIsObject = (this.FullName == "System.Object");
                }

                return this.mblnIsObject.Value;
            }
        }
        
        #endregion                
        #region Overridden

        /// <summary>
        /// A type is its own context scope type.
        /// </summary>
        protected override DOMType GetContextScopeType()
        {
            return this;
        }

        /// <summary>
        /// Returns one placeholder per member name. A later call with the same name gets the first
        /// placeholder, even when it passes different type arguments.
        /// </summary>
        protected override DOMMissingMember GetContextMissingMember(string strMemberName, DOMType[] arrTypeArguments)
        {
            DOMMissingMember objMissingMember = null;

            if (!this.mobjMissingMembers.TryGetValue(strMemberName, out objMissingMember))
            {
                this.mobjMissingMembers[strMemberName] = objMissingMember = new DOMMissingMember(
                        this, strMemberName, null, arrTypeArguments);
            }

            return objMissingMember;            
        }

        /// <summary>
        /// Placeholder methods are keyed by name, type arguments and parameter types together, so
        /// overloads that could not be resolved each get their own entry.
        /// </summary>
        protected override DOMMissingMember GetContextMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
        {
            string strKey = this.GetMissingMethodKey(strMethodName, arrParameters, arrTypeArguments);

            DOMMissingMember objMissingMethod = null;

            if (!this.mobjMissingMembers.TryGetValue(strKey, out objMissingMethod))
            {
                this.mobjMissingMembers[strKey] = objMissingMethod = new DOMMissingMethod(
                        this, strMethodName, arrParameters, null, arrTypeArguments);
            }

            return objMissingMethod;
        }

        /// <summary>
        /// Builds the key text. For name "Foo", type arguments [System.Int32] and parameters
        /// [System.String, null], the key is "Foo&lt;System.Int32&gt;(System.String,)". A null
        /// entry leaves an empty slot but keeps its comma, and a null parameter array gives
        /// "Foo()".
        /// </summary>
        private string GetMissingMethodKey(string strMemberName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
        {
            StringBuilder objKey = new StringBuilder();

            objKey.Append(strMemberName);

            if (arrTypeArguments != null && arrTypeArguments.Length > 0)
            {
                objKey.Append("<");

                bool blnFirst = true;

                foreach (var objTypeArgument in arrTypeArguments)
                {
                    if (!blnFirst)
                    {
                        objKey.Append(",");
                    }

                    if (objTypeArgument != null)
                    {
                        objKey.Append(objTypeArgument.FullName);
                    }

                    blnFirst = false;
                }

                objKey.Append(">");
            }

            objKey.Append("(");

            if (arrParameters != null)
            {
                bool blnFirst = true;

                foreach (var objArgument in arrParameters)
                {
                    if (!blnFirst)
                    {
                        objKey.Append(",");
                    }

                    if (objArgument != null)
                    {
                        objKey.Append(objArgument.FullName);
                    }

                    blnFirst = false;
                }
            }

            objKey.Append(")");
            
            return objKey.ToString();
        }

        #endregion        
        #region Methods

        /// <summary>
        /// Asks for public and non-public members declared on this type itself, not on its bases.
        /// Member lookup then walks the base types separately.
        /// </summary>
        public DOMField[] GetFields()
        {
            return this.GetFields(
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        }
        
        public DOMMethod[] GetMethods()
        {
            return this.GetMethods(
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        }
		
		/// <summary>
		/// Base implementation has no imports. Derived types may override it to supply their own,
		/// which the lookups above then search for prefixes and aliases.
		/// </summary>
		public virtual DOMCodeImport[] GetTypeImports()
		{
			return new DOMCodeImport[0];
		}

        #endregion
        #region Properties

        public DOMTypeKind Kind
        {
            get
            {
                // The checks run in a fixed order and the first match wins. In Windows Forms,
                // Form, UserControl and AxHost all derive from Control, so they must be tested
                // before Control or they would all be classed as Control.
                if (this.menmDOMTypeKind == DOMTypeKind.Unknown)
                {
                    if (this.IsAssignableTo("System.Windows.Forms.Form"))
                    {
                        this.menmDOMTypeKind = DOMTypeKind.Form;
                    }

                    else if (this.IsAssignableTo("System.Windows.Forms.UserControl"))
                    {
                        this.menmDOMTypeKind = DOMTypeKind.UserControl;
                    }

					else if (this.IsAssignableTo("System.Windows.Forms.AxHost"))
					{
						this.menmDOMTypeKind = DOMTypeKind.AxControl;
					}

					else if (this.IsAssignableTo("System.Windows.Forms.Control"))
					{
						this.menmDOMTypeKind = DOMTypeKind.Control;
					}

					else if (this.Mappings.IsInteropType(this))
                    {
                        this.menmDOMTypeKind = DOMTypeKind.ComObject;
                    }

                    else
                    {
                        this.menmDOMTypeKind = DOMTypeKind.Other;
                    }
                }

                return this.menmDOMTypeKind;
            }
        }

        /// <summary>
        /// Compares full names while walking up the base type chain. For a form class whose base is
        /// System.Windows.Forms.Form, the test for "System.Windows.Forms.Control" succeeds two or
        /// more levels up. A type with a null base that has not matched yet returns false.
        /// </summary>
        public bool IsAssignableTo(string strFullName)
        {
            if (this.FullName == strFullName)
            {
                return true;
            }

            var objBaseType = this.BaseType;

            if (objBaseType != null)
            {
                return objBaseType.IsAssignableTo(strFullName);
            }

            return false;
        }

		public override bool IsImplied
		{
			get
			{
				// Implied types are recognized purely by a name that starts with "?:".
				return this.Name.StartsWith("?:");
			}
		}

		public override bool IsReportable
		{
			get
			{
				return true;
			}
		}

        public virtual bool IsNull
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsReturnType
        {
            get
            {
                return false;
            }
        }

        public virtual DOMType GetReturnElementType()
        {
            return null;
        }

        /// <summary>
        /// Treats null the same as a type marked missing.
        /// </summary>
        public static bool IsMissingType(DOMType objType)
        {
            return objType == null || objType.IsMissing;
        }

		/// <summary>
		/// Null is never implied.
		/// </summary>
		public static bool IsImpliedType(DOMType objType)
		{
			return objType != null && objType.IsImplied;
		}

        public static bool IsMissingOrImpliedType(DOMType objType)
        {
            return IsMissingType(objType) || IsImpliedType(objType);
        }

        public virtual bool IsPointer
        {
            get
            {
                return false;
            }
        }
        
        public virtual bool IsNullable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Asked of the mappings once, then cached.
        /// </summary>
        public override bool IsCommon
        {
            get
            {
                if (!this.mblnIsCommon.HasValue)
                {
                    this.mblnIsCommon = this.Mappings.IsCommonType(this);
                }

                return this.mblnIsCommon.Value;
            }
        }

        public override bool IsSource
        {
            get
            {
                if (!this.mblnIsSource.HasValue)
                {
                    this.mblnIsSource = this.Mappings.IsSourceType(this);
                }

                return this.mblnIsSource.Value;
            }
        }

        public override bool IsCode
        {
            get
            {
                if (!this.mblnIsCode.HasValue)
                {
                    this.mblnIsCode = this.Mappings.IsCodeType(this);
                }

                return this.mblnIsCode.Value;
            }
        }

        public virtual bool IsActiveX
        {
            get
            {
                if (!this.mblnIsActiveX.HasValue)
                {
                    // Each type in the chain caches its own answer, so later queries on derived
                    // types stop at the first base that has already been resolved.
                    this.mblnIsActiveX = this.GetIsActiveX();
                }

                return this.mblnIsActiveX.Value;
            }
        }

		private bool GetIsActiveX()
		{
			// A type named AxHost is decided here. It is true in System.Windows.Forms and false in
			// any other namespace, and its base types are not examined.
			if (this.Name == "AxHost")
			{
				if (this.Namespace == "System.Windows.Forms")
				{
					return true;
				}
			}
			else
			{
				var objBaseType = this.BaseType;
				if (objBaseType != null)
				{
					return objBaseType.IsActiveX;
				}
			}

			return false;
		}

		public virtual bool IsInterop
		{
			get
			{
				if (!this.mblnIsInterop.HasValue)
				{
					// Interop status is taken from IsCOM at first read and is not recomputed
					// afterwards.
					this.mblnIsInterop = this.IsCOM;
				}

				return this.mblnIsInterop.Value;
			}
		}

        
        #endregion        
        #region Internals	

        /// <summary>
        /// Gets the property method.
        /// </summary>
        /// <param name="strPropertyMethodName">property method name.</param>
        /// <returns>
        /// A <see cref="DOMMethod"/> object or null if not exists.
        /// </returns>
        internal DOMMethod GetPropertyMethod(string strPropertyMethodName)
        {
            // The accessor name is reduced to the property name, for example "get_Item" to "Item".
            // The accessor is then picked from that property by its exact full name. If either
            // step fails, the result is null.
            var objDOMProperty = this.GetProperty(this.GetSpecialMethodMemberName(strPropertyMethodName));

            if (objDOMProperty != null)
            {
                foreach (var objMethod in objDOMProperty.GetMethods())
                {
                    if (objMethod.Name == strPropertyMethodName)
                    {
                        return objMethod;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the event method.
        /// </summary>
        /// <param name="strEventMethodName">method name.</param>
        /// <returns>
        /// A <see cref="DOMMethod"/> object or null if not exists.
        /// </returns>
        internal DOMMethod GetEventMethod(string strEventMethodName)
        {
            // Same scheme for events: "add_Click" finds the event "Click" and returns its accessor
            // named "add_Click".
            var objDOMEvent = this.GetEvent(this.GetSpecialMethodMemberName(strEventMethodName));

            if (objDOMEvent != null)
            {
                foreach (var objMethod in objDOMEvent.GetMethods())
                {
                    if (objMethod.Name == strEventMethodName)
                    {
                        return objMethod;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the name of the special method member.
        /// </summary>
        /// <param name="strMethodName">Name of the method.</param>
        /// <returns>The special method name</returns>
        private string GetSpecialMethodMemberName(string strMethodName)
        {
            if (strMethodName != null)
            {
                // Splits only at the first underscore, so "add_My_Event" yields "My_Event". A name
                // with no underscore is returned as it is, and null gives an empty string.
                var arrMethodNameParts = strMethodName.Split(new char[] { '_' }, 2);

                if (arrMethodNameParts.Length == 2)
                {
                    return arrMethodNameParts[1];
                }
                else
                {
                    return strMethodName;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Determines whether the method is event method.
        /// </summary>
        /// <param name="strMethodName">Name of the method.</param>
        ///   <c>true</c> if [is event method] [the specified method name]; otherwise, <c>false</c>.
        internal static bool IsEventMethod(string strMethodName)
        {
            // Matches by prefix alone. strMethodName must not be null, or StartsWith throws.
            bool blnIsEvent = false;
            blnIsEvent |= strMethodName.StartsWith("add_");
            blnIsEvent |= strMethodName.StartsWith("remove_");
            blnIsEvent |= strMethodName.StartsWith("raise_");
            return blnIsEvent;
        }

        /// <summary>
        /// Determines whether the specified method is event or property method.
        /// </summary>
        /// <param name="strMethodName">Name of the method.</param>
        ///   <c>true</c> if the specified method name is event or property method; otherwise, <c>false</c>.
        internal static bool IsEventOrPropertyMethod(string strMethodName)
        {
            return DOMType.IsEventMethod(strMethodName) || DOMType.IsPropertyMethod(strMethodName);
        }

        /// <summary>
        /// Determines whether the specified method is property method.
        /// </summary>
        /// <param name="strMethodName">Name of the method.</param>
        ///   <c>true</c> if the specified method name is property method; otherwise, <c>false</c>.
        internal static bool IsPropertyMethod(string strMethodName)
        {
            // Recognizes only the get_ and set_ accessor prefixes. A null name throws, as in
            // IsEventMethod.
            bool blnIsProperty = false;
            blnIsProperty |= strMethodName.StartsWith("get_");
            blnIsProperty |= strMethodName.StartsWith("set_");
            return blnIsProperty;
        }
        
        /// <summary>
        /// Determines whether the object can be assigned from otehr DOM Type object.
        /// </summary>
        /// <param name="objDOMType">Type of the obj DOM.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can cast from] [the specified obj DOM type]; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsAssignableFrom(DOMType objDOMType)
        {
            // A null source type is never assignable.
            if (objDOMType != null)
            {
                // System.Object accepts every non-null type.
                if (this.IsObject)
                {
                    return true;
                }
                else if (this.IsInterface)
                {
                    // An interface accepts itself, matched by full name, or any type that has an
                    // interface this one is assignable from. That check recurses, so inherited
                    // interface chains are followed.
                    if (objDOMType.IsInterface && objDOMType.FullName == this.FullName)
                    {
                        return true;
                    }
                    else
                    {
                        foreach (var objInterface in objDOMType.GetInterfaces())
                        {
                            if (this.IsAssignableFrom(objInterface))
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (this.IsEnum)
                {
                    // An enum accepts only the same enum. A non-enum source falls through to
                    // false.
                    if (objDOMType.IsEnum)
                    {
                        return objDOMType.FullName == this.FullName;
                    }
                }
                else if (this.IsValueType)
                {
                    // A value type accepts the same type, a source covered by the implicit numeric
                    // widening table, or a primitive source that reports it can cast to this type.
                    // Reference-type sources give false.
                    if (objDOMType.IsValueType)
                    {
                        if (this.FullName == objDOMType.FullName)
                        {
                            return true;
                        }

                        if (DOMType.CanImplicitCastValueType(this.FullName, objDOMType.FullName))
                        {
                            return true;
                        }

                        DOMPrimativeType objPrimativeType = objDOMType as DOMPrimativeType;
                        if (objPrimativeType != null)
                        {
                            return objPrimativeType.CanCastTo(this);
                        }
                    }
                }
                else
                {
                    // Reference types compare full names and then retry with the source's base
                    // type. The walk ends at a null base, which returns false.
                    if (objDOMType.FullName == this.FullName)
                    {
                        return true;
                    }

                    return this.IsAssignableFrom(objDOMType.BaseType);
                }
            }

            return false;
        }

        /// <summary>
        /// Note the argument order: target first, source second. For example, (System.Int64,
        /// System.Int32) is true because int widens to long, while (System.Int32, System.Int64) is
        /// false. Pairs that are not listed, including any non-numeric name, return false.
        /// </summary>
        private static bool CanImplicitCastValueType(string strToType, string strFromType)
        {
            if (strFromType == typeof(float).FullName)
            {
                if (strToType == typeof(double).FullName) return true;
            }

            else if (strFromType == typeof(ulong).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
            }

            else if (strFromType == typeof(char).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
                if (strToType == typeof(short).FullName) return true;
                if (strToType == typeof(int).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
                if (strToType == typeof(ushort).FullName) return true;
                if (strToType == typeof(uint).FullName) return true;
                if (strToType == typeof(ulong).FullName) return true;
            }

            else if (strFromType == typeof(long).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
            }

            else if (strFromType == typeof(uint).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
                if (strToType == typeof(ulong).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
            }

            else if (strFromType == typeof(int).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
            }

            else if (strFromType == typeof(ushort).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(int).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
                if (strToType == typeof(ushort).FullName) return true;
                if (strToType == typeof(uint).FullName) return true;
                if (strToType == typeof(ulong).FullName) return true;
            }

            else if (strFromType == typeof(short).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(int).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
            }

            else if (strFromType == typeof(byte).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(short).FullName) return true;
                if (strToType == typeof(ushort).FullName) return true;
                if (strToType == typeof(int).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
                if (strToType == typeof(uint).FullName) return true;
                if (strToType == typeof(ulong).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
            }

            else if (strFromType == typeof(sbyte).FullName)
            {                
                if (strToType == typeof(double).FullName) return true;
                if (strToType == typeof(decimal).FullName) return true;
                if (strToType == typeof(short).FullName) return true;
                if (strToType == typeof(int).FullName) return true;
                if (strToType == typeof(long).FullName) return true;
                if (strToType == typeof(float).FullName) return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the specified property by name.
        /// </summary>
        /// <param name="strPropertyName">The property name.</param>
        /// <returns>If found, the relevant property; Otherwise - Null.</returns>
        public virtual DOMProperty GetProperty(string strPropertyName)
        {
            // The first property with an exact, case-sensitive name match is returned, even when
            // several share the name.
            foreach (DOMProperty objProperty in this.GetProperties())
            {
                if (objProperty.Name == strPropertyName)
                {
                    return objProperty;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance can be casted to the specified DOM type.
        /// </summary>
        /// <param name="objDOMCastToType">Type to cast to.</param>
        /// <returns>
        ///   <c>true</c> if this instance can be casted to the specified DOM type; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool CanCastTo(DOMType objDOMCastToType)
        {
            // Defined as the reverse of IsAssignableFrom. A null target gives false.
            if (objDOMCastToType != null)
            {                
                if (objDOMCastToType.IsAssignableFrom(this))
                {
                    return true;
                }
            }

            return false;
        }

        public DOMTypeStatus Status
        {
            get
            {
                // The checks run in order and the first match wins. Absent means the type itself
                // is marked missing. Missing, at the end, means a type that exists but is not
                // source, common or mapped.
                if (! this.menmTypeStatus.HasValue)
                {
                    if (this.IsMissing)
                    {
                        this.menmTypeStatus = DOMTypeStatus.Absent;
                    }
                    else if (this.IsSource)
                    {
                        this.menmTypeStatus = DOMTypeStatus.Source;
                    }
                    else if (this.IsCommon)
                    {
                        this.menmTypeStatus = DOMTypeStatus.Common;
                    }
                    else if (this.IsMapped)
                    {
                        this.menmTypeStatus = DOMTypeStatus.Mapped;
                    }
                    else
                    {
                        this.menmTypeStatus = DOMTypeStatus.Missing;
                    }
                }

                return this.menmTypeStatus.Value;
            }
        }

        /// <summary>
        /// Converts a DOM Entity Object to a Type if the entity is a Type.
        /// </summary>
        /// <param name="objDOMEntity">The DOM entity.</param>
        /// <returns>
        /// A <see cref="DOMType"/> if the DOM entity is type based element, null otherwise.
        /// </returns>
        public static DOMType GetTypeFromElement(DOMEntity objDOMEntity)
        {
            // Maps an element to the type it carries: the type itself, a property's type, a
            // method's return type, a field's type, an event's handler type, a parameter's type, a
            // missing member's type or a variable's type. Null, or any other element, gives null.
            DOMType objType = objDOMEntity as DOMType;

            if (objType != null)
            {
                return objType;
            }

            DOMProperty objProperty = objDOMEntity as DOMProperty;
            if (objProperty != null)
            {
                return objProperty.PropertyType;
            }

            DOMMethod objMethod = objDOMEntity as DOMMethod;
            if (objMethod != null)
            {
                return objMethod.ReturnType;
            }

            DOMField objField = objDOMEntity as DOMField;
            if (objField != null)
            {
                return objField.FieldType;
            }

            DOMEvent objEvent = objDOMEntity as DOMEvent;
            if (objEvent != null)
            {
                return objEvent.EventHandlerType;
            }

            DOMParameter objParam = objDOMEntity as DOMParameter;
            if (objParam != null)
            {
                return objParam.ParameterType;
            }

            DOMMissingMember objMissingMember = objDOMEntity as DOMMissingMember;
            if (objMissingMember != null)
            {
                return objMissingMember.MemberType;
            }

            DOMVariable objVariable = objDOMEntity as DOMVariable;
            if (objVariable != null)
            {
                return objVariable.VariableType;
            }

            DOMPropertyParameter objParameter = objDOMEntity as DOMPropertyParameter;
            if (objParameter != null)
            {
                return objParameter.ParameterType;
            }

            return null;
        }

        /// <summary>
        /// The output has one entry per input element, in the same order, with null where an
        /// element carries no type. A null input gives an empty array.
        /// </summary>
        public static DOMType[] GetTypesFromElements(DOMElement[] arrDOMElements)
        {
            List<DOMType> arrTypes = new List<DOMType>();

            if (arrDOMElements != null)
            {
                foreach (DOMElement objDOMElement in arrDOMElements)
                {
                    arrTypes.Add(DOMType.GetTypeFromElement(objDOMElement));
                }
            }

            return arrTypes.ToArray();
        }

        /// <summary>
        /// Only generic definitions and constructed generic types have an argument list. Every
        /// other type yields an empty string.
        /// </summary>
        protected string GetTypeArgumentsFullName()
        {
            if (this.IsGenericTypeDefinition || this is DOMGenericType)
            {
                return GetTypeArgumentsFullName(this.GetGenericArguments());
            }

            return string.Empty;
        }

        /// <summary>
        /// Turns a name such as "List&lt;int&gt;" into a constructed type by parsing the argument
        /// text and comparing it with this definition's parameter names. If every argument text
        /// equals its parameter name, as in "List&lt;T&gt;", this definition is returned. The same
        /// happens when the counts differ, because the loop never runs. A constructed type is built
        /// only when every argument differs and resolves. Otherwise the result is null, as it is
        /// for any type that is not a generic definition.
        /// </summary>
        internal DOMType MakeGenericType(string strGenericTypeName)
        {
            if (this.IsGenericTypeDefinition)
            {
                var arrNewParams = DOMType.ParseTypeArguments(strGenericTypeName);
                var arrParams = this.GetGenericArguments();

                bool blnAreEquals = true;
                List<DOMType> arrNewTypes = new List<DOMType>();

                if (arrNewParams.Length == arrParams.Length)
                {
                    for (int intIndex = 0; intIndex < arrNewParams.Length; intIndex++)
                    {
                        if (arrParams[intIndex].Name != arrNewParams[intIndex])
                        {
                            blnAreEquals = false;
                            arrNewTypes.Add(Mappings.GetType(arrNewParams[intIndex], this));
                        }
                    }
                }

                if (blnAreEquals)
                {
                    return this;
                }

                if (arrNewTypes.Count == arrParams.Length)
                {
                    return MakeGenericType(arrNewTypes.ToArray());
                }
            }

            return null;
        }

        public static string[] ParseTypeArguments(string strTypeName)
        {
            int intNumParams = 0;
            string strTypeName2 = null;

            // Convenience overload that discards the parameter count and the bare name.
            return ParseTypeArguments(strTypeName, out intNumParams, out strTypeName2);
        }

        public static string[] ParseTypeArguments(string strTypeName, out int intNumberOfParams)
        {
            string strTypeName2 = null;

            return ParseTypeArguments(strTypeName, out intNumberOfParams, out strTypeName2);
        }

        /// <summary>
        /// Splits a generic type name into its top-level argument texts and its bare name. For
        /// "List&lt;int, string&gt;", the opening '&lt;' at index 4 marks the end of the name. The
        /// ',' at index 8 closes "int", and the '&gt;' at index 16 closes "string". The result is
        /// ["int", "string"] with bare name "List". Square brackets are treated the same as angle
        /// brackets.
        /// </summary>
        public static string[] ParseTypeArguments(string strTypeName, out int intNumberOfParams, out string strTypeNameWithoutGenerics)
        {
            List<string> arrArgs = null;

            int intOpenIndex = 0;
            int intOpenCount = 0;

            int intNumTicks = 0;
            int intAddTicks = 0;
            bool blnCountTicks = false;

            int intTypeNameEnd = -1;

            for (int intIndex = 0; intIndex < strTypeName.Length; intIndex++)
            {
                var chrChar = strTypeName[intIndex];

                // Digits right after a backtick feed intNumberOfParams. For "List`2" it becomes 2.
                // A name without a backtick reports 0.
                if (blnCountTicks)
                {
                    if (Char.IsDigit(chrChar))
                    {
                        intNumTicks = int.Parse(chrChar.ToString()) * (int)Math.Pow(2, intAddTicks);
                        intAddTicks++;
                    }
                    else
                    {
                        blnCountTicks = false;
                    }
                }

                switch (chrChar)
                {
                    case '<':
                    case '[':
                        if (intTypeNameEnd == -1)
                        {
                            intTypeNameEnd = intIndex;
                        }

                        // Only an opening bracket at depth zero starts a new argument list. An
                        // opening bracket at that depth later in the name replaces the list
                        // gathered so far.
                        if (intOpenCount == 0)
                        {
                            intOpenIndex = intIndex;
                            arrArgs = new List<string>();
                        }

                        intOpenCount++;

                        break;

                    case ']':
                    case '>':
                    case ',':
                        // Separators inside nested brackets are ignored. Only those at depth one
                        // end an argument, which is then trimmed of separators, brackets and
                        // spaces.
                        if (intOpenCount == 1)
                        {
                            if (intIndex > intOpenIndex)
                            {
                                if (arrArgs != null)
                                {
                                    arrArgs.Add(strTypeName.Substring(intOpenIndex, intIndex - intOpenIndex).Trim(new char[] { ',', ' ', '<', '>', '[', ']' }));
                                }
                            }

                            intOpenIndex = intIndex;
                        }

                        if (strTypeName[intIndex] == '>' || strTypeName[intIndex] == ']')
                        {
                            intOpenCount--;
                        }

                        break;

                    case '`':
                        intAddTicks = 0;
                        intNumTicks = 0;
                        blnCountTicks = true;
                        break;

                    case '\\':
                        break;

                    default:
                        break;

                }
            }

            intNumberOfParams = intNumTicks;

            // A bracket at index 0, or no bracket at all, leaves the whole input as the bare name.
            if (intTypeNameEnd > 0)
            {
                strTypeNameWithoutGenerics = strTypeName.Substring(0, intTypeNameEnd);
            }
            else
            {
                strTypeNameWithoutGenerics = strTypeName;
            }

            // Without any bracket, the result is an empty array rather than null.
            if (arrArgs != null)
            {
                return arrArgs.ToArray();
            }
            else
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Returns the cached array form of each input type, in input order. The nullable, by-ref
        /// and pointer versions below work the same way.
        /// </summary>
        public static DOMType[] MakeArrayTypes(DOMType[] arrElementDOMTypes)
        {
            List<DOMType> arrTypes = new List<DOMType>();

            foreach (var objDOMType in arrElementDOMTypes)
            {
                arrTypes.Add(objDOMType.MakeArrayType());
            }

            return arrTypes.ToArray();
        }

        public static DOMType[] MakeNullableTypes(DOMType[] arrElementDOMTypes)
        {
            List<DOMType> arrTypes = new List<DOMType>();

            foreach (var objDOMType in arrElementDOMTypes)
            {
                arrTypes.Add(objDOMType.MakeNullableType());
            }

            return arrTypes.ToArray();
        }

        public static DOMType[] MakeByRefTypes(DOMType[] arrElementDOMTypes)
        {
            List<DOMType> arrTypes = new List<DOMType>();

            foreach (var objDOMType in arrElementDOMTypes)
            {
                arrTypes.Add(objDOMType.MakeByRefType());
            }

            return arrTypes.ToArray();
        }

        public static DOMType[] MakePointerTypes(DOMType[] arrElementDOMTypes)
        {
            List<DOMType> arrTypes = new List<DOMType>();

            foreach (var objDOMType in arrElementDOMTypes)
            {
                arrTypes.Add(objDOMType.MakePointerType());
            }

            return arrTypes.ToArray();
        }

        /// <summary>
        /// Base types cannot map an instance to a member entity and always return null.
        /// </summary>
        public virtual DOMEntity GetMemberEntityFromInstance(object objInstance)
        {
            return null;
        }

        /// <summary>
        /// Finds one of this definition's own type parameters by exact name. Types that are not
        /// generic definitions, or unknown names, give null.
        /// </summary>
        public override DOMType GetContextTypeArgumentByName(string strArgumentName)
        {
            if (this.IsGenericTypeDefinition)
            {
                foreach (var objGenericArgumentType in this.GetGenericArguments())
                {
                    DOMGenericArgumentType objArgumentType = objGenericArgumentType as DOMGenericArgumentType;

                    if (objArgumentType != null && objArgumentType.ArgumentName == strArgumentName)
                    {
                        return objArgumentType;
                    }
                }
            }

            return null;
        }

        public static string GetFullName(string strTypeName, DOMType[] arrTypeArguments)
        {
            // For example, "Pair" with two arguments renders as "Pair<A, B>", using each
            // argument's display string.
            return string.Format("{0}{1}", strTypeName, DOMType.GetTypeArgumentsFullName(arrTypeArguments));
        }

        public static string GetTypeArgumentsFullName(DOMType[] arrTypeArguments)
        {
            // An empty argument array gives an empty string, so a plain name comes back unchanged.
            if (arrTypeArguments.Length > 0)
            {
                StringBuilder objBuilder = new StringBuilder();

                objBuilder.Append("<");

                bool blnFirst = true;

                foreach (var objDOMType in arrTypeArguments)
                {
                    if (!blnFirst)
                    {
                        objBuilder.Append(", ");
                    }

                    objBuilder.Append(DOMElement.ToDisplayTypeString(objDOMType));

                    blnFirst = false;
                }

                objBuilder.Append(">");

                return objBuilder.ToString();
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Wraps a member found elsewhere so it is reported as reached through objReturningType.
        /// Each kind gets its matching return wrapper, and null or any other element is returned as
        /// it is.
        /// </summary>
        public static DOMElement CreateReturnMember(DOMType objReturningType, DOMElement objReturnedMember)
        {
            DOMProperty objProperty = objReturnedMember as DOMProperty;
            if (objProperty != null)
            {
                objReturnedMember = new DOMReturnProperty(objReturningType, objProperty);
            }

            DOMEvent objEvent = objReturnedMember as DOMEvent;
            if (objEvent != null)
            {
                objReturnedMember = new DOMReturnEvent(objReturningType, objEvent);
            }

            DOMMethod objMethod = objReturnedMember as DOMMethod;
            if (objMethod != null)
            {
                objReturnedMember = new DOMReturnMethod(objReturningType, objMethod);
            }

            DOMField objField = objReturnedMember as DOMField;
            if (objField != null)
            {
                objReturnedMember = new DOMReturnField(objReturningType, objField);
            }

            return objReturnedMember;
        }

        internal static DOMType GetTypeFromElements(DOMEntity[] arrDOMEntities)
        {
            // Only the first entity is used. A null or empty array gives null.
            if (arrDOMEntities != null && arrDOMEntities.Length > 0)
            {
                return DOMType.GetTypeFromElement(arrDOMEntities[0]);
            }

            return null;
        }
        /// <summary>
        /// Looks for the closest overridable method with the same name, the same return type object
        /// and the same parameter count. Parameter types are not compared. A sealed match ends the
        /// search with null. When nothing on this type matches, the search continues on the base
        /// type.
        /// </summary>
        public virtual DOMMethod GetOverridedMethod(DOMMethod objMethod)
        {
            foreach (DOMMethod objMember in this.GetMethods())
            {
                if (objMember.IsVirtual || objMember.IsAbstract || objMember.IsSealed)
                {
                    if (objMember.Name == objMethod.Name && objMember.ReturnType == objMethod.ReturnType)
                    {
                        DOMParameter[] arrParams1 = objMethod.GetParameters();
                        DOMParameter[] arrParams2 = objMember.GetParameters();

                        if (arrParams1.Length == arrParams2.Length)
                        {
                            if (objMember.IsSealed)
                            {
                                return null;
                            }

                            return objMember;
                        }
                    }
                }
            }

            DOMType objBaseType = this.BaseType;

            if (objBaseType != null)
            {
                return objBaseType.GetOverridedMethod(objMethod);
            }

            return null;
        }

        /// <summary>
        /// Same walk for properties, matched by name and by property type using ==. Here a sealed
        /// match is returned as it is.
        /// </summary>
        public virtual DOMProperty GetOverridedProperty(DOMProperty objProperty)
        {
            foreach (DOMProperty objMember in this.GetProperties())
            {
                if (objMember.IsVirtual || objMember.IsSealed)
                {
                    if (objMember.Name == objProperty.Name && objMember.PropertyType == objProperty.PropertyType)
                    {
                        return objMember;
                    }
                }
            }

            DOMType objBaseType = this.BaseType;

            if (objBaseType != null)
            {
                return objBaseType.GetOverridedProperty(objProperty);
            }

            return null;
        }
        
        internal static string GetTypeWithoutGenerics(string strTypeName)
        {
            if (!string.IsNullOrEmpty(strTypeName))
            {
                // Cuts at the first '[', '<' or '`'. For example, "List`1[System.Int32]" and
                // "List<int>" both give "List", and null or empty input gives an empty string.
                var arrParts = strTypeName.Split(new char[] { '[', '<', '`' });

                return arrParts[0];
            }

            return string.Empty;
        }
        
        internal static string GetTypeNamespace(string strTypeName)
        {
            if (strTypeName != null)
            {
                // Returns only the text before the first dot. For example,
                // "System.Collections.Generic.List" gives "System". A name without a dot, or null,
                // gives an empty string.
                int intNSIndex = strTypeName.IndexOf('.');

                if (intNSIndex > -1)
                {
                    return strTypeName.Substring(0, intNSIndex);
                }
            }

            return string.Empty;
        }

        #endregion             
    }
}
