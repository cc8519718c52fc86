namespace Gizmox.SoldeLia.Migration.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Mono.Cecil;
    using Mono.Cecil.Cil;

    /// <summary>
    /// Defines a Domain Object Model based Type (Type Template).
    /// </summary>
    internal abstract class DOMGenericType : DOMType, IDOMCodeScope
    {
        #region Fields
        /// <summary>
        /// Generic definition that this closed type wraps; most type queries are passed on to it
        /// unchanged.
        /// </summary>
        private readonly DOMType mobjDOMType;
        /// <summary>
        /// Type arguments in the order given to the constructor. They may be null, in which case
        /// the type has no resolved arguments.
        /// </summary>
        private readonly DOMType[] mobjDOMTypes;
        /// <summary>
        /// Lazily built cache of resolved arguments, filled on the first call to
        /// GetGenericArguments. While it is null, nothing has been resolved yet.
        /// </summary>
        private List<DOMType> mobjTypeArguments;
        /// <summary>
        /// Cache for FullName, built on first read and never rebuilt, because both inputs are
        /// readonly.
        /// </summary>
        private string mstrFullName;
        /// <summary>
        /// Cache for Name, built on first read and never rebuilt.
        /// </summary>
        private string mstrName;
        /// <summary>
        /// Code context created on demand by CodeContext, with this type as its scope.
        /// </summary>
        private DOMCodeContext mobjCodeContext;
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DOMGenericType"/> class.
        /// </summary>
        /// <param name="objDOMType">DOM Generic Type.</param>
        /// <param name="objDOMTypes">Type Arguments.</param>
        public DOMGenericType(DOMType objDOMType, DOMType[] objDOMTypes)
            : base(objDOMType.Mappings)
        {
            // The definition must not be null, because the base constructor already reads its
            // Mappings.
            this.mobjDOMType = objDOMType;
            // The array is stored by reference, so later changes to its elements affect any
            // resolution that has not yet been cached.
            this.mobjDOMTypes = objDOMTypes;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the DOM type name.
        /// </summary>
        /// <value>
        /// The DOM type name.
        /// </value>
        public override string Name
        {
            get
            {
                // The name is built once. A change in the definition's name after the first read
                // is not picked up.
                if (this.mstrName == null)
                {
                    // The definition's name has its generic marker removed, and the argument names
                    // are appended directly, with no separator added here.
                    this.mstrName = string.Format("{0}{1}", DOMElement.GetValueOrEmptyStringWithGenericRemoval(this.mobjDOMType.Name), this.GetTypeArgumentsFullName());
                }

                return this.mstrName;
            }
        }

        /// <summary>
        /// Gets the containing namespace.
        /// </summary>
        /// <value>
        /// The containing namespace.
        /// </value>
        public override string Namespace
        {
            get
            {
                return this.mobjDOMType.Namespace;
            }
        }

        /// <summary>
        /// Determines whether Type is nested and private.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is nested private; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNestedPrivate
        {
            get
            {
                return this.mobjDOMType.IsNestedPrivate;
            }
        }

        /// <summary>
        /// Determines whether Type [is nested protected].
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is nested protected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNestedProtected
        {
            get
            {
                return this.mobjDOMType.IsNestedProtected;
            }
        }

        /// <summary>
        /// Determines whether Type is nested.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is nested; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNested
        {
            get
            {
                return this.mobjDOMType.IsNested;
            }
        }

        /// <summary>
        /// Determines whether Type is enum.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enum; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEnum
        {
            get
            {
                return this.mobjDOMType.IsEnum;
            }
        }

        /// <summary>
        /// Determines whether Type is a class.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is class; otherwise, <c>false</c>.
        /// </value>
        public override bool IsClass
        {
            get
            {
                return this.mobjDOMType.IsClass;
            }
        }

        /// <summary>
        /// Determines whether Type is value type.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is value type; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValueType
        {
            get
            {
                return this.mobjDOMType.IsValueType;
            }
        }

        /// <summary>
        /// Gets the type in which the nested type is declared.
        /// </summary>
        /// <value>
        /// Gets the delaring type (or null).
        /// </value>
        public override DOMType DeclaringType
        {
            get
            {
                return this.mobjDOMType.DeclaringType;
            }
        }

        /// <summary>
        /// Determines whether Type is void.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is void; otherwise, <c>false</c>.
        /// </value>
        public override bool IsVoid
        {
            get
            {
                return mobjDOMType.IsVoid;
            }
        }

        /// <summary>
        /// Gets the type of the base.
        /// </summary>
        /// <returns>
        /// The type of the base.
        /// </returns>
        public override DOMType BaseType
        {
            get
            {
                return this.mobjDOMType.BaseType;
            }

            set
            {
                // This writes through to the shared definition, so every closed type built from
                // the same definition sees the new base type.
                this.mobjDOMType.BaseType = value;
            }
        }

        /// <summary>
        /// Determines whether Type is interface.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is interface; otherwise, <c>false</c>.
        /// </value>
        public override bool IsInterface
        {
            get
            {
                return this.mobjDOMType.IsInterface;
            }
        }

        /// <summary>
        /// Determines whether Type is delegate.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is delegate; otherwise, <c>false</c>.
        /// </value>
        public override bool IsDelegate
        {
            get
            {
                return this.mobjDOMType.IsDelegate;
            }
        }

        /// <summary>
        /// Determines whether Type is array.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is Array; otherwise, <c>false</c>.
        /// </value>
        public override bool IsArray
        {
            get
            {
                return this.mobjDOMType.IsArray;
            }
        }

        /// <summary>
        /// Gets the binary Assembly in which the type is declared.
        /// </summary>
        /// <value>
        /// The assembly.
        /// </value>
        public override DOMAssembly Assembly
        {
            get
            {
                return this.mobjDOMType.Assembly;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the constructors.
        /// </summary>
        /// <returns>
        /// the constructors.
        /// </returns>
        public override DOMMethod[] GetConstructors()
        {
            return this.mobjDOMType.GetConstructors();
        }

        /// <summary>
        /// Returns the constructors which match given <see cref="BindingFlags"/>.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns>
        /// the constructors.
        /// </returns>
        public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
        {
            return this.mobjDOMType.GetConstructors(enmBindingFlags);
        }

        /// <summary>
        /// Returns the methods.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns>
        /// the methods.
        /// </returns>
        public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
        {
            return this.mobjDOMType.GetMethods(enmBindingFlags);
        }

        /// <summary>
        /// Returns the method matches given name binding.
        /// </summary>
        /// <param name="strMethodName">The name of the method.</param>
        /// <returns>
        /// the method or <c>null</c> if not found.
        /// </returns>
        public override DOMMethod GetMethod(string strMethodName)
        {
            return this.mobjDOMType.GetMethod(strMethodName);
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <returns>
        /// the type of the element.
        /// </returns>
        public override DOMType GetElementType()
        {
            return this.mobjDOMType.GetElementType();
        }

        /// <summary>
        /// Gets the DOM interfaces.
        /// </summary>
        /// <returns>
        /// DOM Interfaces.
        /// </returns>
        public override DOMType[] GetInterfaces()
        {
            return this.mobjDOMType.GetInterfaces();
        }

        /// <summary>
        /// Gets the event which matches the requested name.
        /// </summary>
        /// <param name="strEventName">Name of the event.</param>
        /// <returns>
        /// the requested event or <c>null</c>.
        /// </returns>
        public override DOMEvent GetEvent(string strEventName)
        {
            return this.mobjDOMType.GetEvent(strEventName);
        }

        /// <summary>
        /// Returns the fields.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns>
        /// the fields.
        /// </returns>
        public override DOMField[] GetFields(BindingFlags enmBindingFlags)
        {
            return this.mobjDOMType.GetFields(enmBindingFlags);
        }

        /// <summary>
        /// Gets the nested types.
        /// </summary>
        /// <returns>
        /// the nested types.
        /// </returns>
        public override DOMType[] GetNestedTypes()
        {
            return this.mobjDOMType.GetNestedTypes();
        }

        /// <summary>
        /// Returns the properties.
        /// </summary>
        /// <returns>
        /// the properties.
        /// </returns>
        public override DOMProperty[] GetProperties()
        {
            return this.mobjDOMType.GetProperties();
        }

        /// <summary>
        /// Determines whether the specified type is assignable from the current type instance.
        /// </summary>
        /// <param name="objDOMType">The DOM type.</param>
        /// <returns>
        ///   <c>true</c> if the specified DOM type is assignable from this instance]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAssignableFrom(DOMType objDOMType)
        {
            // Assignability here reduces to Equals, so no base-type or interface relationship is
            // consulted.
            return this.Equals(objDOMType);
        }
        #endregion

        #region Enum Methods

        /// <summary>
        /// Gets all the enum values.
        /// </summary>
        /// <returns>
        /// An array containing all .NET values.
        /// </returns>
        public override Array GetEnumValues()
        {
            return this.mobjDOMType.GetEnumValues();
        }

        /// <summary>
        /// Gets the name of the given enum value.
        /// </summary>
        /// <returns>
        /// The name of the enum value.
        /// </returns>
        public override string GetEnumValueName(object objEnumValue)
        {
            return this.mobjDOMType.GetEnumValueName(objEnumValue);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the properties.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns>
        /// the properties.
        /// </returns>
        public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
        {
            return this.mobjDOMType.GetProperties(enmBindingFlags);
        }

        /// <summary>
        /// Returns the events.
        /// </summary>
        /// <returns>
        /// the events.
        /// </returns>
        public override DOMEvent[] GetEvents()
        {
            return this.mobjDOMType.GetEvents();
        }

        /// <summary>
        /// Returns the events.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns>
        /// the events.
        /// </returns>
        public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
        {
            return this.mobjDOMType.GetEvents(enmBindingFlags);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the full name of the DOM type.
        /// </summary>
        /// <value>
        /// The full name.
        /// </value>
        public override string FullName
        {
            get
            {
                // The result is cached after the first read. GetHashCode and ToString both depend
                // on this value.
                if (this.mstrFullName == null)
                {   
                    // The definition's full name, with its generic marker removed, is followed
                    // directly by the argument names.
                    this.mstrFullName = string.Format("{0}{1}", DOMElement.GetValueOrEmptyStringWithGenericRemoval(this.mobjDOMType.FullName), this.GetTypeArgumentsFullName());
                }

                return this.mstrFullName;
            }
        }

        /// <summary>
        /// Gets the context scope type.
        /// </summary>
        /// <returns>
        /// The scope type.
        /// </returns>
        protected override DOMType GetContextScopeType()
        {
            // The definition must implement IDOMCodeContext, or this cast throws
            // InvalidCastException.
            return ((IDOMCodeContext)this.mobjDOMType).ScopeType;
        }
        #endregion

        #region Code Methods

        /// <summary>
        /// Gets the column number of the element's position in a program
        /// source code file.
        /// </summary>
        /// <value>
        /// Code column number  or -1.
        /// </value>
        public override int CodeColumn
        {
            get
            {
                return this.mobjDOMType.CodeColumn;
            }
        }

        /// <summary>
        /// Gets the name of the file that contains the source code of
        /// the element.
        /// </summary>
        /// <value>
        /// Code file name or <c>null</c>.
        /// </value>
        public override string CodeFile
        {
            get
            {
                return this.mobjDOMType.CodeFile;
            }
        }

        /// <summary>
        /// Gets the line number of the element's position in a program
        /// source code file.
        /// </summary>
        /// <value>
        /// Code line number or -1.
        /// </value>
        public override int CodeLine
        {
            get
            {
                return this.mobjDOMType.CodeLine;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="DOMType"/> type can
        /// be casted into the current type.
        /// </summary>
        /// <param name="objDOMCastToType">The type to check.</param>
        /// <returns>
        /// <c>True</c> if <see cref="DOMType"/> type can be casted to  the
        /// current type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanCastTo(DOMType objDOMCastToType)
        {
            return this.mobjDOMType.CanCastTo(objDOMCastToType);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from FullName, so two instances with the same full name hash alike,
            // whatever definition objects they wrap.
            return this.FullName.GetHashCode();
        }

        /// <summary>
        /// Determines whether ActiveX element.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is active X; otherwise, <c>false</c>.
        /// </value>
        public override bool IsActiveX
        {
            get
            {
                return this.mobjDOMType.IsActiveX;
            }
        }

        /// <summary>
        /// Determines whether [is common].
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is common; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCommon
        {
            get
            {
                return this.mobjDOMType.IsCommon;
            }
        }

        /// <summary>
        /// Determines whether Type is implied.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is implied; otherwise, <c>false</c>.
        /// </value>
        public override bool IsImplied
        {
            get
            {
                return this.mobjDOMType.IsImplied;
            }
        }

        /// <summary>
        /// Determines whether this instance of interop.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is interop; otherwise, <c>false</c>.
        /// </value>
        public override bool IsInterop
        {
            get
            {
                return this.mobjDOMType.IsInterop;
            }
        }

        /// <summary>
        /// Determines whether the type is mapped to a dot net type.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is mapped; otherwise, <c>false</c>.
        /// </value>
        public override bool IsMapped
        {
            get
            {
                return this.mobjDOMType.IsMapped;
            }
        }

        /// <summary>
        /// Determines whether the element is missing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is missing; otherwise, <c>false</c>.
        /// </value>
        public override bool IsMissing
        {
            get
            {
                return this.mobjDOMType.IsMissing;
            }
        }

        /// <summary>
        /// Determines whether the element is null.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is null; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNull
        {
            get
            {
                return this.mobjDOMType.IsNull;
            }
        }

        /// <summary>
        /// Determines whether the element is reportable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is reportable; otherwise, <c>false</c>.
        /// </value>
        public override bool IsReportable
        {
            get
            {
                return this.mobjDOMType.IsReportable;
            }
        }

        /// <summary>
        /// Determines whether the element is source.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is source; otherwise, <c>false</c>.
        /// </value>
        public override bool IsSource
        {
            get
            {
                return this.mobjDOMType.IsSource;
            }
        }

        /// <summary>
        /// Determines whether the element is code.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is code; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCode
        {
            get
            {
                return this.mobjDOMType.IsCode;
            }
        }

        /// <summary>
        /// Gets the owner element.
        /// </summary>
        /// <value>
        /// The DOM owner.
        /// </value>
        public override DOMType OwnerElement
        {
            get
            {
                return this.mobjDOMType.OwnerElement;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the member DOM entity from instance.
        /// </summary>
        /// <param name="objInstance">The instance.</param>
        /// <returns>
        /// The DOM Entity or <c>null</c> if not found.
        /// </returns>
        public override DOMEntity GetMemberEntityFromInstance(object objInstance)
        {
            return this.mobjDOMType.GetMemberEntityFromInstance(objInstance);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return this.FullName;
        }

        /// <summary>
        /// Makes the type concrete generic.
        /// </summary>
        /// <param name="arrTypeArguments">The type arguments.</param>
        /// <returns></returns>
        public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
        {
            // A closed type is never made generic again, so callers must handle a null result
            // here.
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether the current type represents a generic type definition, from which other generic types can be constructed.
        /// </summary>
        /// <value>
        /// true if the current type represents a generic type definition; otherwise, false.
        /// </value>
        public override bool IsGenericTypeDefinition
        {
            get
            {
                // A closed type is never a definition, even though its wrapped definition is one.
                return false;
            }
        }

        /// <summary>
        /// Gets the generic arguments.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetGenericArguments()
        {
            // Arguments are resolved once and cached. Each call still returns a fresh array copied
            // from the cache.
            if (this.mobjTypeArguments == null)
            {
                this.mobjTypeArguments = new List<DOMType>();
                // With no type arguments given, the result is an empty array.
                if (this.mobjDOMTypes != null)
                {
                    // The definition's own arguments act as the parameter slots, one for each
                    // position.
                    DOMType[] arrDefinitions = this.mobjDOMType.GetGenericArguments();
                    // The counts must match exactly. On a mismatch, nothing is added and an empty
                    // array is cached for good.
                    if (this.mobjDOMTypes.Length == arrDefinitions.Length)
                    {
                        // Shared index that pairs each supplied argument with the definition slot
                        // in the same position.
                        int x = 0;
                        foreach (DOMType objDOMType in this.mobjDOMTypes)
                        {
                            DOMType objDefinition = arrDefinitions[x];
                            DOMGenericArgumentType objDefinitionGenericArg = objDefinition as DOMGenericArgumentType;
                            // A slot that is a generic parameter is bound to the supplied type,
                            // keeping the parameter's identity attached to it. Any other slot
                            // takes the supplied type as it is.
                            if (objDefinitionGenericArg != null)
                            {
                                // The result of MakeTypeArgument is cast to DOMType, so it must
                                // derive from DOMType or the cast throws.
                                this.mobjTypeArguments.Add((DOMType)objDefinitionGenericArg.MakeTypeArgument(objDOMType));
                            }
                            else
                            {
                                this.mobjTypeArguments.Add(objDOMType);
                            }
                            x++;
                        }
                    }
                }
            }

            // A copy is returned, so callers cannot change the cached list.
            return this.mobjTypeArguments.ToArray();
        }

        /// <summary>
        /// Gets a value indicating whether the current type is a generic type.
        /// </summary>
        /// <value>
        /// true if the current type is a generic type; otherwise, false.
        /// </value>
        public override bool IsGenericType
        {
            get
            {
                // This is always true, because the instance represents a constructed generic type.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current type represents a type parameter.
        /// </summary>
        /// <value>
        /// true if the current type represents a type parameter; otherwise, false.
        /// </value>
        public override bool IsGenericParameter
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region IDOMCodeScope
        /// <summary>
        /// Returns DOM Type that matches the name and space reference.
        /// </summary>
        /// <param name="objTypeReference">The type reference.</param>
        /// <returns>
        /// The DOM type.
        /// </returns>
        DOMResults IDOMCodeScope.GetType(DOMTypeReference objTypeReference)
        {
            string strTypeName = objTypeReference.TypeName;
            // Only simple names can match a generic parameter name. A dotted name skips the
            // argument search and goes straight to the definition.
            if (!strTypeName.Contains('.'))
            {
                // Arguments are checked in declaration order, and the first one whose name matches
                // wins.
                foreach (DOMType objDOMType in this.GetGenericArguments())
                {
                    DOMGenericArgumentType objGenericArguments = objDOMType as DOMGenericArgumentType;
                    // Names are compared ordinally and case-sensitively. Arguments that are not
                    // DOMGenericArgumentType never match.
                    if (objGenericArguments != null && objGenericArguments.ArgumentName == strTypeName)
                    {
                        // The bound argument is returned as DOMResults, through a conversion that
                        // must exist from DOMType.
                        return objDOMType;
                    }
                }
            }

            // When no argument matches, the lookup falls back to the definition's scope, which
            // must implement IDOMCodeContext.
            return ((IDOMCodeContext)this.mobjDOMType).GetType(objTypeReference);
        }

        /// <summary>
        /// Returns DOM Entity that Matches the name and scope reference.
        /// </summary>
        /// <param name="objMemberReference">The DOM member reference.</param>
        /// <returns>
        /// The DOM Entity.
        /// </returns>
        DOMResults IDOMCodeScope.GetMember(DOMMemberReference objMemberReference)
        {
            string strMemberName = objMemberReference.MemberName;
            // A member name that equals a generic parameter name resolves to the bound argument
            // type, in the same way as type lookup.
            if (!strMemberName.Contains('.'))
            {
                foreach (DOMType objDOMType in this.GetGenericArguments())
                {
                    DOMGenericArgumentType objGenericArguments = objDOMType as DOMGenericArgumentType;
                    if (objGenericArguments != null && objGenericArguments.ArgumentName == strMemberName)
                    {
                        return objDOMType;
                    }
                }
            }

            // Otherwise, the member is looked up in the definition's context.
            return ((IDOMCodeContext)this.mobjDOMType).GetMember(objMemberReference);
        }

        /// <summary>
        /// Gets the scope type.
        /// </summary>
        /// <value>
        /// The scope type.
        /// </value>
        DOMType IDOMCodeScope.ScopeType
        {
            // Scope lookups made through this interface see this closed type, not the definition,
            // so that argument names resolve to their bound types.
            get { return this; }
        }
        #endregion

        #region Symbol Table Members
        /// <summary>
        /// Gets the DOM code context.
        /// </summary>
        /// <value>
        /// The DOM code context.
        /// </value>
        private DOMCodeContext CodeContext
        {
            get
            {
                // Created once for each instance. Because the context is built around this type,
                // lookups go through the IDOMCodeScope implementation above.
                if (this.mobjCodeContext == null)
                {
                    this.mobjCodeContext = new DOMCodeContext(this);
                }

                return this.mobjCodeContext;
            }
        }

        /// <summary>
        /// Gets the context DOM member.
        /// </summary>
        /// <param name="objMemberReference">The DOM member reference.</param>
        /// <returns>
        /// The DOM member entity.
        /// </returns>
        protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
        {
            // Member lookups go through this type's own context, so generic argument names are
            // resolved before the definition is asked.
            return this.CodeContext.GetMember(objMemberReference);
        }

        /// <summary>
        /// Gets the context DOM type.
        /// </summary>
        /// <param name="objTypeReference">The DOM type reference.</param>
        /// <returns>
        /// The DOM type.
        /// </returns>
        protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
        {
            // Type lookups go through this type's own context, so a parameter name such as an
            // argument name yields the bound argument.
            return this.CodeContext.GetType(objTypeReference);
        }
        #endregion
    }
}
