/*
 * Resolves type names and reflection types into DOM types, caches the results, and maps source
 * types and their members to target counterparts according to the mapping settings. Name
 * resolution in GetType(string, DOMElement) strips array, pointer, by-ref and nullable suffixes
 * recursively and substitutes type parameters from the context. It then parses generic arguments
 * and lets the subclass's GetTypes supply candidates, caching each plain name in a dictionary that
 * every later lookup consults. Target mapping first builds a target type name from a mapped type
 * or namespace and resolves it through that same cache. Member matching then compares names and
 * mapped types of events, properties, fields and methods, walking up the target base type chain.
 * Missing types and generic argument placeholders live in their own caches, so a repeated request
 * for the same key returns the instance created the first time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents the mapping of the analyzer dom, which resolves type names into dom types
    /// and maps source types and members to their target equivalents.
    /// </summary>
    internal abstract class DOMMappings : IDisposable
    {
        #region Private Members

        /// <summary>
        /// Holds the mapping global settings.
        /// </summary>
        private readonly DOMMappingSettings mobjMappingSettings = new DOMMappingSettings();

        /// <summary>
        /// The type cache.
        /// </summary>
        private Dictionary<string, DOMType> mobjTypeCache = new Dictionary<string, DOMType>();

        /// <summary>
        /// The missing type cache.
        /// </summary>
        private Dictionary<string, DOMType> mobjMissingTypeCache = new Dictionary<string, DOMType>();

        /// <summary>
        /// A shared cache of generic argument types.
        /// </summary>
        private Dictionary<string, DOMType> mobjGenericArgumentTypes = new Dictionary<string, DOMType>();

        /// <summary>
        /// A generic represneation of all the null reference types possible.
        /// </summary>
        private readonly DOMNullType mobjNullType;

        /// <summary>
        /// Holds the base type to be used by physical assemblies that cannot be resolved in DOM
        /// </summary>
        private readonly DOMUnknownType mobjDOMUnknownBaseType;

        /// <summary>
        /// Holds the array base type.
        /// </summary>
        private DOMType mobjArrayType;

        /// <summary>
        /// Holds the delegate base type
        /// </summary>
        private DOMType mobjDelegateType;
        #endregion Private Members
        #region Abstract Methods

        /// <summary>
        /// Decides whether a type element counts as mapped; IsMappedElement calls it directly for
        /// DOMType elements, while members are judged by matching against their target type
        /// instead.
        /// </summary>
        public abstract bool IsMappedType(DOMType objType);

        /// <summary>
        /// Supplies the candidate types for a name; GetType(string, DOMElement, DOMType[]) picks
        /// one of them and treats a null result as no match, caching that null.
        /// </summary>
        public abstract DOMType[] GetTypes(string strFullName, DOMElement objContext);

        public abstract DOMDatabase Database { get; }

        /// <summary>
        /// Reflection lookup used by GetType(Object, ...) and GetType(Type); GetType(Type) falls
        /// back to a full-name lookup when this returns null.
        /// </summary>
        public abstract DOMType GetType(Type objType, DOMElement objContext);

        /// <summary>
        /// Assembly lookup for a DOM type, supplied by each subclass.
        /// </summary>
        public abstract DOMAssembly GetAssembly(DOMType objType);

        public abstract DOMNamespace GetNamespace(string strNamespace);

        /// <summary>
        /// Message logging with format arguments, left to the subclass.
        /// </summary>
        public abstract void Log(string strMessage, params object[] objArguments);

        #endregion Abstract Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DOMMappings"/> class.
        /// </summary>
        public DOMMappings()
        {
            // Both shared singletons are built once per mappings instance, are handed this
            // instance, and are returned unchanged by NullType and UnknownBaseType.
            this.mobjNullType = new DOMNullType(this);
            this.mobjDOMUnknownBaseType = new DOMUnknownType(this);
        }

        #region Internal Abstracts

        /// <summary>
        /// Gets the type of the delegate.
        /// </summary>
        /// <value>
        /// The type of the delegate.
        /// </value>
        public DOMType DelegateType
        {
            get
            {
                // Resolved lazily through the name cache on first access. If the name resolves to
                // null, the field stays null and the lookup repeats on each access, though GetType
                // then answers from its cached null entry.
                if (this.mobjDelegateType == null)
                {
                    this.mobjDelegateType = this.GetType("System.Delegate", null);
                }

                return this.mobjDelegateType;
            }
        }

        /// <summary>
        /// Gets the generic null type.
        /// </summary>
        public DOMNullType NullType
        {
            get { return this.mobjNullType; }
        }

        /// <summary>
        /// Provides a basic unknown base type.
        /// </summary>
        public DOMUnknownType UnknownBaseType
        {
            get { return this.mobjDOMUnknownBaseType; }
        }

        /// <summary>
        /// Gets the physical assemblies that are loaded by the resolver.
        /// </summary>
        public virtual IEnumerable<DOMAssembly> LoadedAssemblies
        {
            // Default reports no loaded assemblies; subclasses that load physical assemblies
            // override it.
            get { return new DOMAssembly[0]; }
        }

        /// <summary>
        /// Gets the uknown assembly.
        /// </summary>
        /// <value>
        /// The uknown assembly.
        /// </value>
        public virtual DOMAssembly UknownAssembly
        {
            // Default has no unknown assembly; overriders may supply one.
            get { return null; }
        }

        #endregion Internal Abstracts

        #region Protected Properties

        /// <summary>
        /// Gets the mapping settings.
        /// </summary>
        /// <value>
        /// The mapping settings.
        /// </value>
        protected DOMMappingSettings MappingSettings
        {
            // The settings object is created with this instance and never replaced, so every
            // mapping query in this class reads the same settings.
            get { return this.mobjMappingSettings; }
        }

        #endregion Protected Properties

        #region Public Properties

        /// <summary>
        /// Gets the array type.
        /// </summary>
        /// <value>
        /// The array type.
        /// </value>
        public DOMType ArrayType
        {
            get
            {
                // Same lazy, name-cached resolution as DelegateType, here for the array base type.
                if (this.mobjArrayType == null)
                {
                    this.mobjArrayType = this.GetType("System.Array", null);
                }

                return this.mobjArrayType;
            }
        }
        #endregion Public Properties

        #region Public Methods


        /// <summary>
        /// Determines whether a type is folders as common type.
        /// </summary>
        public bool IsCommonType(DOMType objType)
        {
            // objType must not be null; only its assembly's classification is checked, and a type
            // without an assembly is never common.
            DOMAssembly objAssembly = objType.Assembly;

            return objAssembly != null && objAssembly.AssemblyType == DOMAssemblyType.Common;
        }

        /// <summary>
        /// Determines whether a type is folders as code type.
        /// </summary>
        public bool IsCodeType(DOMType objType)
        {
            // Same rule as IsCommonType but for code assemblies; a null assembly gives false.
            DOMAssembly objAssembly = objType.Assembly;
            return objAssembly != null && objAssembly.AssemblyType == DOMAssemblyType.Code;
        }

        /// <summary>
        /// Determines whether a type is folders as Interop type.
        /// </summary>
        public virtual bool IsInteropType(DOMType objType)
        {
            // Unlike the assembly-based checks, this one tolerates a null type and returns false
            // for it.
            return objType != null ? objType.IsInterop : false;
        }

        /// <summary>
        /// Determines whether a type is folders as source type.
        /// </summary>
        public bool IsSourceType(DOMType objType)
        {
            // Source classification comes from the assembly; GetAssemblyType shows how assembly
            // names are classified.
            DOMAssembly objAssembly = objType.Assembly;

            return objAssembly != null && objAssembly.AssemblyType == DOMAssemblyType.Source;
        }

        /// <summary>
        /// Determines whether the given element is mapped.
        /// </summary>
        /// <param name="objDOMElement">The DOM object.</param>
        /// <returns></returns>
        internal bool IsMappedElement(DOMElement objDOMElement)
        {
            #region DOMType

            // Types are judged by IsMappedType. Members are judged by finding a matching member on
            // the nearest mapped type in the declaring type's chain. Member elements defer to
            // their linked member's IsMapped flag; anything else is not mapped.
            DOMType objDOMType = objDOMElement as DOMType;

            if (objDOMType != null)
            {
                return this.IsMappedType(objDOMType);
            }

            #endregion DOMType

            #region DOMMember

            DOMMember objDOMMember = objDOMElement as DOMMember;

            if (objDOMMember != null)
            {
                // Walks the declaring type and its bases until one yields a target type; with no
                // target anywhere in the chain, the member cannot be mapped and false results.
                DOMType objMappedDOMType = GetSelfOrBaseTargetType(objDOMMember.DeclaringType);

                if (objMappedDOMType != null)
                {
                    #region DOMEvent

                    // Member kinds are tested in turn; a member that is none of event, property,
                    // field or method falls through to false.
                    DOMEvent objDOMEvent = objDOMElement as DOMEvent;

                    if (objDOMEvent != null)
                    {
                        return this.IsMappedEvent(objDOMEvent, objMappedDOMType);
                    }

                    #endregion DOMEvent

                    #region DOMProperty

                    DOMProperty objDOMProperty = objDOMElement as DOMProperty;

                    if (objDOMProperty != null)
                    {
                        return this.IsMappedProperty(objDOMProperty, objMappedDOMType); ;
                    }

                    #endregion DOMProperty

                    #region DOMField

                    DOMField objDOMField = objDOMElement as DOMField;

                    if (objDOMField != null)
                    {
                        return this.IsMappedField(objDOMField, objMappedDOMType);
                    }

                    #endregion DOMField

                    #region DOMMethod

                    DOMMethod objDOMMethod = objDOMElement as DOMMethod;

                    if (objDOMMethod != null)
                    {
                        return this.IsMappedMethod(objDOMMethod, objMappedDOMType);
                    }

                    #endregion DOMMethod
                }
            }

            #endregion DOMMember

            #region DOMMemberElement

            else
            {
                // This branch pairs with the member test, so only elements that are not DOMMember
                // reach the member-element check.
                DOMMemberElement objDOMMemberElement = objDOMElement as DOMMemberElement;

                if (objDOMMemberElement != null)
                {
                    DOMMember objDOMLinkedMember = objDOMMemberElement.Member;

                    if (objDOMLinkedMember != null)
                    {
                        // The linked member's own flag decides; a member element without a linked
                        // member is not mapped.
                        return objDOMLinkedMember.IsMapped;
                    }
                }
            }

            #endregion DOMMemberElement

            return false;
        }

        /// <summary>
        /// Each IsMapped helper succeeds when the matching GetTarget search returns a member, which
        /// already includes the walk through the target type's bases.
        /// </summary>
        private bool IsMappedEvent(DOMEvent objEvent, DOMType objMappedType)
        {
            return this.GetTargetEvent(objEvent, objMappedType) != null;
        }

        private bool IsMappedMethod(DOMMethod objMethod, DOMType objMappedType)
        {
            return this.GetTargetMethod(objMethod, objMappedType) != null;
        }

        private bool IsMappedProperty(DOMProperty objProperty, DOMType objMappedType)
        {
            return this.GetTargetProperty(objProperty, objMappedType) != null;
        }
        
        private bool IsMappedField(DOMField objField, DOMType objMappedType)
        {
            return this.GetTargetField(objField, objMappedType) != null;
        }

        /// <summary>
        /// Delegates entirely to the settings, which own the per-element solution rules.
        /// </summary>
        public DOMMappingSolution GetMappingSolution(DOMElement objElement)
        {
            return this.MappingSettings.GetElementSolution(objElement);
        }

        /// <summary>
        /// Determines whether a type is folders as a target type.
        /// </summary>
        /// <param name="objType">Type of the DOM.</param>
        /// <returns></returns>
        public bool IsTargetType(DOMType objType)
        {
            // Mirrors the other assembly-based checks; objType must not be null.
            DOMAssembly objAssembly = objType.Assembly;

            return objAssembly != null && objAssembly.AssemblyType == DOMAssemblyType.Target;
        }

        /// <summary>
        /// Gets the self or base target type.
        /// </summary>
        /// <param name="objSourceType">Type of the source.</param>
        /// <returns></returns>
        public DOMType GetSelfOrBaseTargetType(DOMType objSourceType)
        {
            // Stops at the first type that yields a target. For a source class A with no mapping
            // deriving from source class B mapped to T, A gives null, B gives T, so T is returned;
            // a non-source type returns itself at once.
            DOMType objTargetType = null ;
            if (objSourceType != null)
            {
                objTargetType = this.GetTargetType(objSourceType);
                if (objTargetType ==  null)
                {
                    objTargetType = GetSelfOrBaseTargetType(objSourceType.BaseType);
                }
            }
            return objTargetType;
        }

        /// <summary>
        /// Gets the type of the target.
        /// </summary>
        /// <param name="objSourceType">Type of the source.</param>
        /// <returns></returns>
        public virtual DOMType GetTargetType(DOMType objSourceType)
        {
            // A non-source type is its own target. A source type is mapped through
            // GetTargetTypeName, and an unmapped source type or a null input gives null.
            if (objSourceType != null)
            {
                if (objSourceType.IsSource)
                {
                    string targetTypeName = GetTargetTypeName(objSourceType);

                    if (!string.IsNullOrEmpty(targetTypeName))
                    {
                        DOMType targetType = this.GetType(targetTypeName, null);
                        if (targetType!=null)
                        {
                            // A missing placeholder type counts as no target, so callers never
                            // receive one from here.
                            return targetType.IsMissing ? null : targetType;
                        }
                    }
                }
                else
                {
                    return objSourceType;
                }
            }
            return null;
        }

        /// <summary>
        /// A mapped namespace is replaced; an unmapped one is returned unchanged, and a null
        /// namespace becomes the empty string.
        /// </summary>
        public string GetTargetNamespace(string strSourceNamespace)
        {
            if (!String.IsNullOrEmpty(strSourceNamespace))
            {
                string strTargetNamespace;
                if (this.MappingSettings.GetMappedNamespace(strSourceNamespace, out strTargetNamespace))
                {
                    return strTargetNamespace;
                }
            }
            return strSourceNamespace ?? String.Empty;
        }

        /// <summary>
        /// Produces an array of the same length and order, keeping each source type wherever no
        /// target type exists.
        /// </summary>
        private DOMType[] GetTargetTypes(DOMType[] objSourceTypes)
        {
            List<DOMType> objTargetTypes = new List<DOMType>();

            foreach (DOMType objSourceType in objSourceTypes)
            {
                DOMType objTargetType = this.GetTargetType(objSourceType);
                if (objTargetType != null)
                {
                    objTargetTypes.Add(objTargetType);
                }
                else
                {
                    objTargetTypes.Add(objSourceType);
                }
            }

            return objTargetTypes.ToArray();
        }

        /// <summary>
        /// Gets the type target type full name.
        /// </summary>
        /// <param name="objSourceType"></param>
        /// <returns></returns>
        public string GetTargetTypeName(DOMType objSourceType)
        {
            #region Is Mapped Type?

            // Both namespace and full name must be non-empty. An explicit full-name mapping wins
            // over a namespace mapping, and null means the type is unmapped.
            if (!String.IsNullOrEmpty(objSourceType.Namespace) && !String.IsNullOrEmpty(objSourceType.FullName))
            {
                string strTargetTypeFullName;

                if (this.MappingSettings.GetMappedType(objSourceType.FullName, out strTargetTypeFullName))
                {
                    return strTargetTypeFullName;
                }
                else
                {
                    string strTargetNamespace;

                    if (this.MappingSettings.GetMappedNamespace(objSourceType.Namespace, out strTargetNamespace))
                    {
                        // Only the namespace is swapped and nesting is kept. With namespace N
                        // mapped to M, a type Inner nested in Outer becomes "M.Outer+Inner".
                        return String.Format("{0}.{1}", strTargetNamespace, GetTypeNameWithNesting(objSourceType));
                    }
                }
            }

            #endregion Is Mapped Type?

            return null;
        }

        /// <summary>
        /// Builds the name below the namespace, joining declaring types with '+', so Inner inside
        /// Mid inside Outer yields "Outer+Mid+Inner". A nested type is expected to have a declaring
        /// type.
        /// </summary>
        protected string GetTypeNameWithNesting(DOMType objSourceType)
        {
            if (objSourceType.IsNested)
            {
                return
                    String.Format("{0}+{1}", GetTypeNameWithNesting(objSourceType.DeclaringType), objSourceType.Name);
            }
            return objSourceType.Name;
        }


        /// <summary>
        /// Returns the assembly type for an assembly name string literal.
        /// </summary>
        public virtual DOMAssemblyType GetAssemblyType(string strAssemblyName)
        {
            // Resolve the type by the assembly name - it will detect the assembly type based on the assembly name.
            if (!String.IsNullOrEmpty(strAssemblyName))
            {
                // Comparison uses the trimmed, lowercased simple name, so "System.Windows.Forms,
                // Culture=neutral" is tested as "system.windows.forms".
                strAssemblyName = GetShortAssemblyName(strAssemblyName);
                // Order matters: this check runs before the "system." and "microsoft." prefix
                // checks, which would otherwise classify these assemblies as Common.
                if (strAssemblyName == "system.windows.forms" || strAssemblyName.StartsWith("microsoft.visualstudio."))
                {
                    return DOMAssemblyType.Source;
                }
                else if (strAssemblyName.StartsWith("gizmox."))
                {
                    return DOMAssemblyType.Target;
                }
                else if (strAssemblyName.StartsWith("system."))
                {
                    return DOMAssemblyType.Common;
                }
                else if (strAssemblyName == "system")
                {
                    return DOMAssemblyType.Common;
                }
                else if (strAssemblyName == "mscorlib")
                {
                    return DOMAssemblyType.Common;
                }
                else if (strAssemblyName.StartsWith("microsoft."))
                {
                    return DOMAssemblyType.Common;
                }
            }

            // Null, empty and unrecognised assembly names all default to Source.
            return DOMAssemblyType.Source;
        }

        /// <summary>
        /// Gets the name of the physical assembly by.
        /// </summary>
        /// <param name="strAssemblyName">Name of the assembly.</param>
        /// <returns></returns>
        public virtual DOMAssembly GetAssemblyByName(string strAssemblyName)
        {
            // Default resolves no assembly by name; subclasses that hold physical assemblies
            // override it.
            return null;
        }

        /// <summary>
        /// Keeps the text before the first comma, trims spaces and lowercases invariantly, so "
        /// MyLib , Culture=neutral" becomes "mylib"; a name without a comma is used whole, and null
        /// gives an empty string.
        /// </summary>
        public static string GetShortAssemblyName(string strAssemblyName)
        {
            if (strAssemblyName != null)
            {
                string[] arrSplitted = strAssemblyName.Split(',');

                return arrSplitted[0].Trim(' ').ToLowerInvariant();
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns object ofType type in the model, using a given context includes namespace resolution.
        /// </summary>
        /// <param name="objTypeObject">A reflection type</param>
        /// <param name="objContext">The dom element to use as the context where the reference was specified</param>
        public virtual DOMType GetType(Object objTypeObject, DOMElement objContext)
        {
            // Only System.Type instances are resolved here; any other object, or null, gives null.
            Type objType = objTypeObject as Type;

            if (objType != null)
            {
                return this.GetType(objType, objContext);
            }

            return null;
        }

        /// <summary>
        /// Returns object ofType type in the model without a context. A provider that does not model
        /// reflection types gives null for it, and the type is then looked up by its full name.
        /// </summary>
        /// <param name="objType">A reflection type</param>
        public DOMType GetType(Type objType)
        {
            DOMType objDOMType = this.GetType(objType, null);
            // The name fallback is skipped for a null Type, so null in gives whatever the provider
            // returns for null.
            if (objDOMType == null && objType != null)
            {
                objDOMType = this.GetType(objType.FullName, null);
            }
            return objDOMType;
        }

        public DOMType GetType(string strFullName, DOMElement objContext)
        {
            DOMType objType = null;

            // A null or empty name returns null and touches no cache.
            if (!String.IsNullOrEmpty(strFullName))
            {
                // A hit returns the cached value even when that value is null, so a name that
                // failed once is not looked up again.
                if (!this.mobjTypeCache.TryGetValue(strFullName, out objType))
                {
                    #region Array Type

                    // Suffixes are peeled one at a time from the end. "System.Int32[]*" strips
                    // "*", then "[]", resolves "System.Int32", and returns a pointer to an array
                    // of it. Only the plain inner name is stored in the cache, so composite
                    // results are rebuilt from it on each call.
                    if (strFullName.EndsWith("[]"))
                    {
                        DOMType objArrayType = this.GetType(strFullName.Substring(0, strFullName.Length - 2), objContext);
                        if (objArrayType != null)
                        {
                            objType = objArrayType.MakeArrayType();
                        }
                    }

                    #endregion Array Type

                    #region Pointer Type

                    // This is an else-if of the array check, so a name ending in "[]" keeps its
                    // array result and does not fall into the final plain-name branch.
                    else if (strFullName.EndsWith("*"))
                    {
                        DOMType objPointerType = this.GetType(strFullName.Substring(0, strFullName.Length - 1), objContext);
                        if (objPointerType != null)
                        {
                            objType = objPointerType.MakePointerType();
                        }
                    }

                    #endregion Pointer Type

                    #region By Reference Type

                    else if (strFullName.EndsWith("&"))
                    {
                        DOMType objByRedType = this.GetType(strFullName.Substring(0, strFullName.Length - 1), objContext);
                        if (objByRedType != null)
                        {
                            objType = objByRedType.MakeByRefType();
                        }
                    }

                    #endregion By Reference Type

                    #region Nullable Type

                    else if (strFullName.EndsWith("?"))
                    {
                        // A trailing "?" resolves the underlying type and wraps it as nullable,
                        // such as "System.Int32?".
                        DOMType objNullableType = this.GetType(strFullName.Substring(0, strFullName.Length - 1), objContext);
                        if (objNullableType != null)
                        {
                            objType = objNullableType.MakeNullableType();
                        }
                    }

                    #endregion Nullable Type

                    #region NonArray Type

                    else
                    {
                        #region Argument Type

                        // A simple name such as "T" is first tried as a type parameter of the
                        // context. A hit is returned without caching, so the same name can resolve
                        // differently in another context.
                        if (objContext != null && IsValidArgumentName(strFullName))
                        {
                            DOMType objArgumentDOMType = objContext.GetContextTypeArgumentByName(strFullName);
                            if (objArgumentDOMType != null)
                            {
                                return objArgumentDOMType;
                            }
                        }

                        #endregion Argument Type

                        if (!this.mobjTypeCache.TryGetValue(strFullName, out objType))
                        {
                            List<DOMType> objTypeArguments = new List<DOMType>();
                            string strTypeName;
                            int iGenericArgumentCount;
                            // The returned type name and argument strings feed the lookup below,
                            // with the arguments resolved first.
                            string[] arrArgumentTypes = DOMType.ParseTypeArguments(strFullName, out iGenericArgumentCount, out strTypeName);

                            if (arrArgumentTypes.Length > 0)
                            {
                                foreach (string strArgumentName in arrArgumentTypes)
                                {
                                    DOMType objTypeArgument = null;
                                    if (strArgumentName != null)
                                    {
                                        // Arguments without a dot are treated as generic parameter
                                        // placeholders shared across all contexts, while dotted
                                        // names are resolved recursively. A null entry stays null,
                                        // so argument positions are preserved.
                                        if (!strArgumentName.Contains("."))
                                        {
                                            objTypeArgument = this.GetGenericArgumentType(strArgumentName);
                                        }
                                        else
                                        {
                                            objTypeArgument = this.GetType(strArgumentName, objContext);
                                        }
                                    }

                                    objTypeArguments.Add(objTypeArgument);
                                }

                            }

                            // The result is cached under the original full name, including a null
                            // result, so later calls hit the check above.
                            this.mobjTypeCache[strFullName] = objType = this.GetType(strTypeName, objContext, objTypeArguments.ToArray());
                        }
                    }

                    #endregion NonArray Type
                }
            }

            return objType;
        }

        protected bool IsValidArgumentName(string strTypeName)
        {
            // Accepts only non-empty names free of '.', '<', '[' and '+': "T" passes, while
            // "System.String", "List<T>", "T[]" and "Outer+Inner" do not.
            return !string.IsNullOrEmpty(strTypeName) && strTypeName.IndexOfAny(marrNonValidTypeArgumentChars) == -1;
        }

        /// <summary>
        /// The different seperators of invalid type argument names.
        /// </summary>
        private static char[] marrNonValidTypeArgumentChars = new[]{'.', '<', '[', '+'};

        /// <summary>
        /// Gets the type with the given full name.
        /// </summary>
        /// <param name="strTypeName">Name of the type.</param>
        /// <param name="objContext">The context to resolve the type in.</param>
        /// <param name="arrTypeArguments">The type arguments.</param>
        /// <returns></returns>
        public DOMType GetType(string strTypeName, DOMElement objContext, DOMType[] arrTypeArguments)
        {
            // Results are cached under a key built from the name and arguments, and a null result
            // is cached too. With arguments, the first generic type definition whose parameter
            // count equals the argument count is constructed. Without arguments, the last
            // non-generic candidate wins, because the loop never breaks. Only when every candidate
            // is a generic definition does the first candidate get used.
            DOMType objType = null;

            string strTypeNameKey = DOMType.GetFullName(strTypeName, arrTypeArguments);

            if (!this.mobjTypeCache.TryGetValue(strTypeNameKey, out objType))
            {
                DOMType[] arrTypes = this.GetTypes(strTypeName, objContext);

                if (arrTypes != null)
                {
                    // For a name with two arguments and candidates G`1 and G`2 as definitions,
                    // only G`2 has two parameters, so G`2 is constructed; if none matches, null is
                    // cached.
                    if (arrTypeArguments != null && arrTypeArguments.Length > 0)
                    {
                        foreach (DOMType objGenericType in arrTypes)
                        {
                            if (objGenericType.IsGenericTypeDefinition)
                            {
                                DOMType[] arrTemplateTypes = objGenericType.GetGenericArguments();
                                if (arrTemplateTypes != null && arrTemplateTypes.Length == arrTypeArguments.Length)
                                {
                                    objType = objGenericType.MakeGenericType(arrTypeArguments);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (DOMType objNonGenericType in arrTypes)
                        {
                            if (!objNonGenericType.IsGenericTypeDefinition)
                            {
                                objType = objNonGenericType;
                            }
                        }

                        if (objType == null)
                        {
                            if (arrTypes.Length > 0)
                            {
                                objType = arrTypes[0];
                            }
                        }
                    }
                }

                // Stored even when GetTypes returned null or nothing matched, so a failed key is
                // never looked up again.
                this.mobjTypeCache[strTypeNameKey] = objType;
            }

            return objType;
        }

        public string GetTargetTypeNameOrSelf(DOMType objSourceType)
        {
            // Falls back to the source full name when no type or namespace mapping applies;
            // objSourceType must not be null.
            string strTargetTypeName = GetTargetTypeName(objSourceType);
            
            if (String.IsNullOrEmpty(strTargetTypeName))
            {
                strTargetTypeName = objSourceType.FullName;
            }
            return strTargetTypeName;
        }

        /// <summary>
        /// Each source parameter type is mapped to its target type, or kept when it has none,
        /// giving the parameter list a target method must have. The return type is mapped the same
        /// way, and a null return type stays null. Candidates are then compared with
        /// IsTargetMethod, and the search repeats on the target's base type until the chain ends in
        /// null.
        /// </summary>
        private DOMMethod GetTargetMethod(DOMMethod objSourceMethod, DOMType objTargetType)
        {
            if (objTargetType != null)
            {
                List<DOMType> objRequiredTargetParameterTypes = new List<DOMType>();
                foreach (DOMParameter objParameter in objSourceMethod.GetParameters())
                {
                    DOMType targetparam = this.GetTargetType(objParameter.ParameterType);
                    if (targetparam == null)
                    {
                        objRequiredTargetParameterTypes.Add(objParameter.ParameterType);
                    }
                    else
                    {
                        objRequiredTargetParameterTypes.Add(targetparam);
                    }
                }

                DOMType[] arrTargetMethodParameterTypes = objRequiredTargetParameterTypes.ToArray();
                DOMType objRequiredTargetMethodReturnType = this.GetTargetType(this.GetMethodReturnType(objSourceMethod));

                #region Constructor

                if (objSourceMethod.IsConstructor)
                {
                    // Constructors are searched among instance constructors, both public and
                    // non-public.
                    foreach (DOMMethod objTargetMethod in objTargetType.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                    {
                        if (this.IsTargetMethod(objSourceMethod, arrTargetMethodParameterTypes, objRequiredTargetMethodReturnType, objTargetMethod))
                        {
                            return objTargetMethod;
                        }
                    }
                }

                #endregion Constructor

                #region Non Constructor

                else
                {
                    DOMMethod[] arrTargetMethods = null;
                    // Accessor methods are matched through their owning event or property. The
                    // target event's or property's own accessors become the candidates, so an
                    // accessor only matches once its owner has been mapped.
                    DOMMember objOwnerMember = objSourceMethod.OwnerMember;

                    if (objOwnerMember != null)
                    {
                        #region Event

                        DOMEvent objSourceEvent = objOwnerMember as DOMEvent;

                        if (objSourceEvent != null)
                        {
                            DOMEvent objTargetEvent = GetTargetEvent(objSourceEvent, objTargetType);
                            if (objTargetEvent != null)
                            {
                                arrTargetMethods = objTargetEvent.GetMemberMethods();
                            }
                        }

                        #endregion Event

                        #region Property

                        else
                        {
                            DOMProperty objSourceProperty = objOwnerMember as DOMProperty;

                            if (objSourceProperty != null)
                            {
                                DOMProperty objTargetProperty = GetTargetProperty(objSourceProperty, objTargetType);
                                if (objTargetProperty != null)
                                {
                                    arrTargetMethods = objTargetProperty.GetMemberMethods();
                                }
                            }
                        }

                        #endregion Property
                    }

                    #region Methods

                    else
                    {
                        // Ordinary methods are compared against every method the target type
                        // returns.
                        arrTargetMethods = objTargetType.GetMethods();
                    }

                    #endregion Methods

                    if (arrTargetMethods != null)
                    {
                        foreach (DOMMethod objTargetMethod in arrTargetMethods)
                        {
                            if (this.IsTargetMethod(objSourceMethod, arrTargetMethodParameterTypes, objRequiredTargetMethodReturnType, objTargetMethod))
                            {
                                return objTargetMethod;
                            }
                        }
                    }
                }

                #endregion Non Constructor

                // Reached when this level has no match, including an owner that is neither event
                // nor property; the base type is searched next.
                return this.GetTargetMethod(objSourceMethod, objTargetType.BaseType);
            }

            return null;
        }

        private bool IsTargetMethod(DOMMethod objSourceMethod, DOMType[] objRequiredTargetParameterTypes, DOMType objRequiredTargetMethodReturnType, DOMMethod objTargetMethod)
        {
            // Name and return type must be equal, then parameter count, then each parameter type
            // by position. Source Foo(int, SourceControl), with SourceControl mapped to
            // TargetControl, matches target Foo(int, TargetControl) but not Foo(int).
            if (objTargetMethod.Name == objSourceMethod.Name && this.GetMethodReturnType(objTargetMethod) == objRequiredTargetMethodReturnType)
            {
                DOMParameter[] arrTargetMethodParameters = objTargetMethod.GetParameters();

                if (arrTargetMethodParameters.Length == objRequiredTargetParameterTypes.Length)
                {
                    bool blnIsSameParameters = true;

                    for (int iParameterIndex = 0; iParameterIndex < arrTargetMethodParameters.Length; iParameterIndex++)
                    {
                        if (arrTargetMethodParameters[iParameterIndex].ParameterType != objRequiredTargetParameterTypes[iParameterIndex])
                        {
                            blnIsSameParameters = false;
                            break;
                        }
                    }

                    if (blnIsSameParameters)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the method's return type, or null for a null method.
        /// </summary>
        private DOMType GetMethodReturnType(DOMMethod objSourceMethod)
        {
            DOMMethod objMethod = objSourceMethod as DOMMethod;
            return (objMethod != null) ? objMethod.ReturnType : null;
        }

        private DOMEvent GetTargetEvent(DOMEvent objSourceEvent, DOMType objTargetType)
        {
            if (objTargetType != null)
            {
                // The handler type is mapped to its target, or kept when unmapped. The target
                // event must have the same name and that exact handler type, checked level by
                // level up the base chain.
                DOMType objTargetDOMType = this.GetTargetType(objSourceEvent.EventHandlerType);

                if (objTargetDOMType == null)
                {
                    objTargetDOMType = objSourceEvent.EventHandlerType;
                }

                DOMEvent objTargetEvent = objTargetType.GetEvent(objSourceEvent.Name);

                if (objTargetEvent != null && objTargetEvent.EventHandlerType == objTargetDOMType)
                {
                    return objTargetEvent;
                }

                // search for equivilant events in base class.
                return this.GetTargetEvent(objSourceEvent, objTargetType.BaseType);
            }

            return null;
        }

        /// <summary>
        /// Fields match on name and mapped field type by linear scan, then the base type is
        /// searched; null results once the chain runs out.
        /// </summary>
        private DOMField GetTargetField(DOMField objSourceField, DOMType objTargetType)
        {
            if (objTargetType != null)
            {
                DOMType objTargetDOMType = this.GetTargetType(objSourceField.FieldType);

                if (objTargetDOMType == null)
                {
                    objTargetDOMType = objSourceField.FieldType;
                }

                DOMField[] arrTargetMethods = objTargetType.GetFields();

                if (arrTargetMethods != null)
                {
                    foreach (DOMField objTargetField in arrTargetMethods)
                    {
                        if (objTargetField.Name == objSourceField.Name && objTargetField.FieldType == objTargetDOMType)
                        {
                            return objTargetField;
                        }
                    }
                }

                // search for equivilant fields in base class.
                return this.GetTargetField(objSourceField, objTargetType.BaseType);
            }

            return null;
        }

        /// <summary>
        /// Properties match on name and mapped property type, with the same base-chain fallback as
        /// fields and events.
        /// </summary>
        private DOMProperty GetTargetProperty(DOMProperty objSourceProperty, DOMType objTargetType)
        {
            if (objTargetType != null)
            {
                DOMType objTargetDOMType = this.GetTargetType(objSourceProperty.PropertyType);

                if (objTargetDOMType == null)
                {
                    objTargetDOMType = objSourceProperty.PropertyType;
                }

                DOMProperty[] arrTargetProperties = objTargetType.GetProperties();
                if (arrTargetProperties != null)
                {
                    foreach (DOMProperty objTargetProperty in arrTargetProperties)
                    {
                        if (objTargetProperty.Name == objSourceProperty.Name && objTargetProperty.PropertyType == objTargetDOMType)
                        {
                            return objTargetProperty;
                        }
                    }
                }

                // search for equivilant properties in base class.
                return this.GetTargetProperty(objSourceProperty, objTargetType.BaseType);
            }

            return null;
        }

        /// <summary>
        /// The explicit interface call forwards to the protected virtual Dispose, whose default
        /// releases nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        protected virtual void Dispose()
        {

        }

        #endregion Public Methods

        #region Public Missing Type Methods

        /// <summary>
        /// Overloads build a DOMTypeReference and share the single cached path below.
        /// </summary>
        public DOMType GetMissingType(string strTypeName, DOMElement objContext)
        {
            return this.GetMissingType(strTypeName, null, objContext);

        }

        public DOMType GetMissingType(string strTypeName, DOMType[] arrTypeArguments, DOMElement objContext)
        {
            return this.GetMissingType(new DOMTypeReference(strTypeName, objContext, arrTypeArguments));
        }

        public DOMType GetMissingType(DOMTypeReference objDOMTypeReference)
        {
            DOMType objType = null;

            // One missing type is created per reference hash key; later requests with the same key
            // get the same instance.
            if (!this.mobjMissingTypeCache.TryGetValue(objDOMTypeReference.HashKey, out objType))
            {
                this.mobjMissingTypeCache[objDOMTypeReference.HashKey] = objType = this.CreateMissingType(objDOMTypeReference.TypeName, objDOMTypeReference.TypeArguments, objDOMTypeReference.Context);
            }

            return objType;
        }

        protected virtual DOMType CreateMissingType(string strTypeName, DOMElement objContext)
        {
            return this.CreateMissingType(strTypeName, null, objContext);
        }

        protected virtual DOMType CreateMissingType(string strTypeName, DOMType[] arrTypeArguments, DOMElement objContext)
        {
            // The final flag is true when the context is not a code element.
            return new DOMMissingType(this, strTypeName, arrTypeArguments, DOMElement.IsCodeElement(objContext) == false);
        }

        #endregion Public Missing Type Methods

        #region Public Virtual Methods

        /// <summary>
        /// Gets the entity from object.
        /// </summary>
        /// <param name="objInstance">The obj instance.</param>
        /// <param name="objContext">The obj context.</param>
        /// <returns></returns>
        public virtual DOMEntity GetEntityFromObject(Object objInstance, DOMElement objContext)
        {
            // Only instances that already are DOM entities are returned; everything else gives
            // null unless a subclass overrides this.
            DOMEntity objEntity = objInstance as DOMEntity;

            if (objEntity != null)
            {
                return objEntity;
            }

            return null;
        }

        #endregion Public Virtual Methods

        #region Generic Arguments

        /// <summary>
        /// Gets a DOM type of the generic argument.
        /// </summary>
        /// <param name="objType">Type of the argument.</param>
        /// <returns></returns>
        public DOMType GetGenericArgumentType(Type objType)
        {
            // Array, pointer and by-ref types are unwrapped recursively down to a generic
            // parameter and then rewrapped. A reflection type T[] yields the shared "T"
            // placeholder made into an array, and a type such as System.Int32 gives null.
            DOMType objGenericArgument = null;
            if (objType != null)
            {
                if (objType.IsArray)
                {
                    objGenericArgument = this.GetGenericArgumentType(objType.GetElementType());
                    if (objGenericArgument != null)
                    {
                        objGenericArgument = objGenericArgument.MakeArrayType();
                    }
                }
                else if (objType.IsPointer)
                {
                    objGenericArgument = this.GetGenericArgumentType(objType.GetElementType());
                    if (objGenericArgument != null)
                    {
                        objGenericArgument = objGenericArgument.MakePointerType();
                    }
                }
                else if (objType.IsByRef)
                {
                    objGenericArgument = this.GetGenericArgumentType(objType.GetElementType());
                    if (objGenericArgument != null)
                    {
                        objGenericArgument = objGenericArgument.MakeByRefType();
                    }
                }
                else if (objType.IsGenericParameter)
                {
                    objGenericArgument = this.GetGenericArgumentType(objType.Name);
                }
            }

            return objGenericArgument;
        }

        /// <summary>
        /// Gets an argument type by it's name.
        /// </summary>
        /// <param name="strArgumentName">Name of the argument type.</param>
        /// <returns></returns>
        public DOMType GetGenericArgumentType(string strArgumentName)
        {
            // Returns one placeholder per name for the whole mappings instance, created on first
            // request; a null or empty name gives null.
            DOMType objGenericArgument = null;

            if (!String.IsNullOrEmpty(strArgumentName))
            {
                if (!this.mobjGenericArgumentTypes.TryGetValue(strArgumentName, out objGenericArgument))
                {
                    this.mobjGenericArgumentTypes[strArgumentName] = objGenericArgument = new DOMGenericArgumentType(this, strArgumentName);
                }
            }

            return objGenericArgument;
        }

        #endregion Generic Arguments

        #region Entity Causing

        /// <summary>
        /// Gets the entity category that caused this element to be initialized.
        /// </summary>
        /// <param name="objDOMElement">The DOM element.</param>
        /// <returns></returns>
        public virtual DOMEntityCategory GetEntityCategory(DOMElement objDOMElement)
        {
            // A nested type takes the category of its declaring type. A top-level type takes its
            // category from the settings by full name, and a member takes its declaring type's
            // category. Anything else, or a missing declaring type, gives None.
            DOMType objDOMType = objDOMElement as DOMType;
            if (objDOMType != null)
            {
                if (objDOMType.IsNested)
                {
                    objDOMType = objDOMType.DeclaringType;
                    if (objDOMType != null)
                    {
                        return objDOMType.Category;
                    }
                }
                else
                {
                    return this.MappingSettings.GetTypeCategory(objDOMType.FullName);
                }
            }
            else
            {
                DOMMember objDOMMember = objDOMElement as DOMMember;

                if (objDOMMember != null)
                {
                    objDOMType = objDOMMember.DeclaringType;
                    if (objDOMType != null)
                    {
                        return objDOMType.Category;
                    }
                }
            }

            return DOMEntityCategory.None;
        }

        #endregion Entity Causing


        /// <summary>
        /// Default knows no global properties and returns null for every name.
        /// </summary>
        public virtual string GetGlobalProperty(string strProperty)
        {
            return null;
        }
    }
}
