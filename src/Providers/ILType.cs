namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;


    using Mono.Cecil;

    /// <summary>
    /// Represents IL type.
    /// </summary>
    internal class ILType : DOMType
    {
        /// <summary>
        /// Represents the type definition.
        /// </summary>
        private readonly TypeDefinition mobjTypeDefinition;

        /// <summary>
        /// Represents the type reference.
        /// </summary>
        private readonly TypeReference mobjTypeReference;

        /// <summary>
        /// Represents the declaring type.
        /// </summary>
        private DOMType mobjDeclaringType;

        /// <summary>
        /// Represents the base type.
        /// </summary>
        private DOMType mobjBaseType;

        /// <summary>
        /// Represents the full name.
        /// </summary>
        private string mstrFullName;

        /// <summary>
        /// Represents the delegate method.
        /// </summary>
        private DOMMethod mobjDeledateMethod;

        /// <summary>
        /// Represents the constructor's collection.
        /// </summary>
        private DOMMethod[] marrConstructos;

        /// <summary>
        /// Represents the methods collection.
        /// </summary>
        private DOMMethod[] marrMethods;

        /// <summary>
        /// Represents the interfaces collection.
        /// </summary>
        private DOMType[] marrInterfaces;

        /// <summary>
        /// Represents the fields collection.
        /// </summary>
        private DOMField[] marrFields;

        /// <summary>
        /// Represents the nested types collection.
        /// </summary>
        private DOMType[] marrNestedTypes;

        /// <summary>
        /// Represents the element type.
        /// </summary>
        private DOMType mobjElementType;

        /// <summary>
        /// Represents the properties collection.
        /// </summary>
        private DOMProperty[] marrProperties;

        /// <summary>
        /// Represents the events collection.
        /// </summary>
        private DOMEvent[] marrEvents;

        /// <summary>
        /// Represents the generic argument types collection.
        /// </summary>
        private DOMType[] marrGenericArguments;

        /// <summary>
        /// Represents the enum values collection.
        /// </summary>
        private FieldDefinition[] marrEnumValues;

        /// <summary>
        /// Represents the IL assembly.
        /// </summary>
        private readonly ILAssembly mobjILAssembly;

        /// <summary>
        /// Represents the enum names collection.
        /// </summary>
        private string[] marrEnumNames;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ILType"/> class.
        /// </summary>
        /// <param name="objILAssembly">The IL assembly.</param>
        /// <param name="objTypeReference">The type reference.</param>
        internal ILType(ILAssembly objILAssembly, TypeReference objTypeReference)
            : base(objILAssembly.Mappings)
        {
            // The cast yields null when the reference points into an assembly that was not loaded,
            // or when it is not a definition. Everything that needs the definition checks for null
            // and falls back to false or an empty result, and IsMissing reports exactly this case.
            this.mobjTypeDefinition = objTypeReference as TypeDefinition;
            // The raw reference is always kept. Name, namespace, nesting and generic details stay
            // available even when the definition could not be obtained.
            this.mobjTypeReference = objTypeReference;
            this.mobjILAssembly = objILAssembly;
        }

        /// <summary>
        /// Makes the generic type.
        /// </summary>
        /// <param name="arrTypeArguments">The type arguments.</param>
        /// <returns></returns>
        public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
        {
            // The arguments are kept by the generic wrapper. This type's cached members are not
            // changed.
            return new ILGenericType(this, arrTypeArguments);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is generic type definition.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is generic type definition; otherwise, <c>false</c>.
        /// </value>
        public override bool IsGenericTypeDefinition
        {
            get
            {
                // Only an open definition such as List`1 counts here. It declares generic
                // parameters and is not itself an instantiation.
                return this.mobjTypeReference.HasGenericParameters && !this.mobjTypeReference.IsGenericInstance;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is generic type, that is not a generic type definition.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is generic type; otherwise, <c>false</c>.
        /// </value>
        public override bool IsGenericType
        {
            get
            {
                // Both an open definition and a closed instance such as List<int> count as
                // generic.
                return this.mobjTypeReference.HasGenericParameters || this.mobjTypeReference.IsGenericInstance;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is mapped].
        /// </summary>
        /// <value><c>true</c> if [is mapped]; otherwise, <c>false</c>.</value>
        public override bool IsMapped
        {
            get
            {
                // The mapping state is managed entirely by the base class.
                return base.IsMapped;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a generic parameter.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is a generic parameter; otherwise, <c>false</c>.
        /// </value>
        public override bool IsGenericParameter
        {
            get
            {
                return this.mobjTypeReference.IsGenericParameter;
            }
        }

        /// <summary>
        /// Gets the namespace.
        /// </summary>
        /// <value>The namespace.</value>
        public override string Namespace
        {
            get
            {
                // A nested type has no namespace of its own in metadata, so the namespace comes
                // from its declaring type. When the declaring type cannot be mapped, the result is
                // empty rather than null.
                if (this.IsNested)
                {
                    DOMType objDeclaringType = this.DeclaringType;
                    if (objDeclaringType != null)
                    {
                        return objDeclaringType.Namespace;
                    }

                    return string.Empty;
                }

                return this.mobjTypeReference.Namespace;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                return this.mobjTypeReference.Name;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public TypeReference Type
        {
            get
            {
                return this.mobjTypeReference;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is nested.
        /// </summary>
        /// <value><c>true</c> if this instance is nested; otherwise, <c>false</c>.</value>
        public override bool IsNested
        {
            get
            {
                return this.mobjTypeReference.IsNested;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an enum.
        /// </summary>
        /// <value><c>true</c> if this instance is an enum; otherwise, <c>false</c>.</value>
        public override bool IsEnum
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsEnum;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a class.
        /// </summary>
        /// <value><c>true</c> if this instance is a class; otherwise, <c>false</c>.</value>
        public override bool IsClass
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsClass;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is value type.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is value type; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValueType
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsValueType;
            }
        }

        /// <summary>
        /// Gets the declaring type.
        /// </summary>
        /// <value>The declaring type.</value>
        public override DOMType DeclaringType
        {
            get
            {
                if (this.mobjDeclaringType == null)
                {
                    // The declaring type is resolved lazily through the mappings and then cached.
                    // A null result is not cached, so an unresolved declaring type is looked up
                    // again on every call.
                    this.mobjDeclaringType = this.Mappings.GetType(this.mobjTypeReference.DeclaringType, this);
                }

                return this.mobjDeclaringType;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is void.
        /// </summary>
        /// <value><c>true</c> if this instance is void; otherwise, <c>false</c>.</value>
        public override bool IsVoid
        {
            get
            {
                // Void is recognised by its full name, so a void reference from any loaded
                // assembly matches, even one whose definition is missing.
                return this.mobjTypeReference.FullName == "System.Void";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is by ref.
        /// </summary>
        /// <value><c>true</c> if this instance is by ref; otherwise, <c>false</c>.</value>
        public override bool IsByRef
        {
            get
            {
                // Cecil represents by-ref, array and pointer types as separate reference kinds.
                // This wrapper always reports false for all three.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an array.
        /// </summary>
        /// <value><c>true</c> if this instance is an array; otherwise, <c>false</c>.</value>
        public override bool IsArray
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is pointer.
        /// </summary>
        /// <value><c>true</c> if this instance is pointer; otherwise, <c>false</c>.</value>
        public override bool IsPointer
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is nested private.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is nested private; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNestedPrivate
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsNestedPrivate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is nested protected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is nested protected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNestedProtected
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsNestedFamily;
            }
        }

        /// <summary>
        /// Gets the type of the base.
        /// @return The base type.
        /// </summary>
        /// <value>The type of the base.</value>
        public override DOMType BaseType
        {
            get
            {
                if (this.mobjBaseType == null)
                {
                    // A type without a definition still reports System.Object as its base type.
                    // Callers can walk the base chain of a missing type without a null check at
                    // the first step.
                    if (this.mobjTypeDefinition != null)
                    {
                        // For System.Object itself, and for interfaces, the definition's base type
                        // is null. What the mappings return for null decides the end of the base
                        // chain.
                        this.mobjBaseType = this.Mappings.GetType(this.mobjTypeDefinition.BaseType, this);
                    }
                    else
                    {
                        this.mobjBaseType = this.Mappings.GetType("System.Object", this);
                    }
                }

                return this.mobjBaseType;
            }

            set
            {
                // The base type always comes from metadata, so setting it is rejected.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is interface.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is interface; otherwise, <c>false</c>.
        /// </value>
        public override bool IsInterface
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsInterface;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is delegate.
        /// </summary>
        /// <value><c>true</c> if this instance is delegate; otherwise, <c>false</c>.</value>
        public override bool IsDelegate
        {
            get
            {
                // The check relies on the definition's base type being System.MulticastDelegate, so
                // a type without a definition is never treated as a delegate.
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.BaseType != null && this.mobjTypeDefinition.BaseType.FullName == "System.MulticastDelegate";
            }
        }

        /// <summary>
        /// Gets the deledate method.
        /// </summary>
        /// <returns></returns>
        public override DOMMethod GetDeledateMethod()
        {
            // The stored delegate method is never assigned in this type, so the non-throwing path
            // returns null.
            if (this.IsDelegate)
            {
                throw new NotSupportedException();
            }

            return this.mobjDeledateMethod;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is COM.
        /// </summary>
        /// <value><c>true</c> if this instance is COM; otherwise, <c>false</c>.</value>
        public override bool IsCOM
        {
            get
            {
                // Types marked with the metadata import flag are reported as COM types.
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsImport;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is missing.
        /// </summary>
        /// <value><c>true</c> if this instance is missing; otherwise, <c>false</c>.</value>
        public override bool IsMissing
        {
            get
            {
                // Missing means only that the reference could not be cast to a definition. The
                // name and namespace remain usable.
                return this.mobjTypeDefinition == null;
            }
        }

        /// <summary>
        /// Gets the COM info.
        /// </summary>
        /// <value>The COM info.</value>
        public override DOMTypeComInfo COMInfo
        {
            get
            {
                // No COM details are read from IL metadata, so this is always null, even when
                // IsCOM is true.
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is public.
        /// </summary>
        /// <value><c>true</c> if this instance is public; otherwise, <c>false</c>.</value>
        public override bool IsPublic
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsPublic;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is private.
        /// </summary>
        /// <value><c>true</c> if this instance is private; otherwise, <c>false</c>.</value>
        public override bool IsPrivate
        {
            get
            {
                // Private is taken from the nested-private flag only. A top-level non-public type
                // reports false here.
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsNestedPrivate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is protected.
        /// </summary>
        /// <value><c>true</c> if this instance is protected; otherwise, <c>false</c>.</value>
        public override bool IsProtected
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsNestedFamily;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is internal.
        /// </summary>
        /// <value><c>true</c> if this instance is internal; otherwise, <c>false</c>.</value>
        public override bool IsInternal
        {
            get
            {
                // Internal is taken from the nested-assembly flag only. Top-level non-public types
                // are not reported as internal.
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsNestedAssembly;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is protected internal.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is protected internal; otherwise, <c>false</c>.
        /// </value>
        public override bool IsProtectedInternal
        {
            get
            {
                return this.mobjTypeDefinition != null && this.mobjTypeDefinition.IsNestedFamilyOrAssembly;
            }
        }

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <value>The assembly.</value>
        public override DOMAssembly Assembly
        {
            get
            {
                // Every type wrapped here belongs to the assembly given at construction, including
                // references into other assemblies.
                return this.mobjILAssembly;
            }
        }

        /// <summary>
        /// Gets the code file.
        /// </summary>
        /// <value>The code file.</value>
        public override string CodeFile
        {
            get
            {
                return this.mobjILAssembly.AssemblyFile;
            }
        }

        /// <summary>
        /// Gets the constructors.
        /// </summary>
        /// <returns></returns>
        public override DOMMethod[] GetConstructors()
        {
            // Constructors are collected from the same Methods list as other methods, keeping only
            // those whose IsConstructor flag is set. Signature validity is not checked here. The
            // array is cached after the first call, and a missing definition yields an empty array
            // rather than null.
            if (this.marrConstructos == null)
            {
                List<DOMMethod> lstConstructors = new List<DOMMethod>();
                if (this.mobjTypeDefinition != null)
                {
                    foreach (MethodDefinition objMethodDefinition in this.mobjTypeDefinition.Methods)
                    {
                        if (objMethodDefinition.IsConstructor)
                        {
                            lstConstructors.Add(new ILMethod(this, objMethodDefinition));
                        }
                    }
                }

                this.marrConstructos = lstConstructors.ToArray();
            }

            return this.marrConstructos;
        }

        /// <summary>
        /// Gets the constructors.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
        {
            return this.GetConstructors();
        }

        /// <summary>
        /// Gets the methods.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
        {
            // The method list is built once, on the first call, and then cached. The binding flags
            // are not part of the cache key, so every call returns the same array whatever flags
            // are passed.
            if (this.marrMethods == null)
            {
                List<DOMMethod> lstMethods = new List<DOMMethod>();
                if (this.mobjTypeDefinition != null)
                {
                    foreach (MethodDefinition objMethodDefinition in this.mobjTypeDefinition.Methods)
                    {
                        // Property and event accessors are excluded by name, so they appear only
                        // through properties and events. Methods whose signature touches a
                        // modifier or function pointer type are skipped as well. A lookup by name
                        // can therefore miss methods that exist in metadata.
                        if (!IsEventOrPropertyMethod(objMethodDefinition.Name) && IsValidMethod(objMethodDefinition))
                        {
                            lstMethods.Add(new ILMethod(this, objMethodDefinition));
                        }
                    }
                }

                this.marrMethods = lstMethods.ToArray();
            }

            return this.marrMethods;
        } 

        /// <summary>
        /// Gets the method.
        /// </summary>
        /// <param name="strMethodName">The  method name.</param>
        /// <returns></returns>
        public override DOMMethod GetMethod(string strMethodName)
        {
            // The first method with the given name wins. With overloads, which one is returned
            // depends on metadata order.
            foreach (DOMMethod objMethod in this.GetMethods())
            {
                if (objMethod.Name == strMethodName)
                {
                    return objMethod;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Gets type of the element.
        /// </summary>
        /// <returns></returns>
        public override DOMType GetElementType()
        {   
            // Consistent with IsArray, IsByRef and IsPointer, no element type is ever exposed.
            return null;
        }

        /// <summary>
        /// Gets the interfaces.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetInterfaces()
        {
            if (this.marrInterfaces == null)
            {
                List<DOMType> lstInterfaces = new List<DOMType>();
                if (this.mobjTypeDefinition != null)
                {
                    // Interfaces listed on this type's definition are returned. Interfaces
                    // inherited through base types are not collected. Entries the mappings cannot
                    // resolve are dropped, so the result may hold fewer interfaces than the
                    // metadata lists.
                    foreach (TypeReference objInterface in this.mobjTypeDefinition.Interfaces)
                    {
                        DOMType objType = this.Mappings.GetType(objInterface, this);
                        if (objType != null)
                        {
                            lstInterfaces.Add(objType);
                        }
                    }
                }

                this.marrInterfaces = lstInterfaces.ToArray();
            }

            return this.marrInterfaces;
        }

        /// <summary>
        /// Gets the event.
        /// </summary>
        /// <param name="strEventName">Name of the event.</param>
        /// <returns></returns>
        public override DOMEvent GetEvent(string strEventName)
        {
            foreach (DOMEvent objEvent in this.GetEvents())
            {
                if (objEvent.Name == strEventName)
                {
                    return objEvent;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMField[] GetFields(BindingFlags enmBindingFlags)
        {
            // Fields are filtered by the same type check as methods and cached on the first call.
            // The binding flags play no part, and literal enum members are included.
            if (this.marrFields == null)
            {
                List<DOMField> lstFields = new List<DOMField>();
                if (this.mobjTypeDefinition != null)
                {
                    foreach (FieldDefinition objFieldDefinition in this.mobjTypeDefinition.Fields)
                    {
                        if (IsValidField(objFieldDefinition))
                        {
                            lstFields.Add(new ILField(this, objFieldDefinition));
                        }
                    }
                }

                this.marrFields = lstFields.ToArray();
            }

            return this.marrFields;
        }

        /// <summary>
        /// Determines whether [is valid field] [the specified obj field definition].
        /// </summary>
        /// <param name="objFieldDefinition">The fieldReference.</param>
        /// <returns>
        ///   <c>true</c> if [is valid field] [the specified obj field definition]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsValidField(FieldDefinition objFieldDefinition)
        {
            if (objFieldDefinition == null)
            {
                return false;
            }

            return IsValidType(objFieldDefinition.FieldType);
        }

        /// <summary>
        /// Determines whether [is valid method] [the specified obj method definition].
        /// </summary>
        /// <param name="objMethodDefinition">The method definition.</param>
        /// <returns>
        ///   <c>true</c> if [is valid method] [the specified obj method definition]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsValidMethod(MethodDefinition objMethodDefinition)
        {
            if (objMethodDefinition == null)
            {
                return false;
            }

            if (!IsValidType(objMethodDefinition.ReturnType))
            {
                return false;
            }

            foreach (ParameterDefinition objParameterDefinition in objMethodDefinition.Parameters)
            {
                if (!IsValidType(objParameterDefinition.ParameterType))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the nested types.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetNestedTypes()
        {
            if (this.marrNestedTypes == null)
            {
                List<DOMType> lstNestedTypes = new List<DOMType>();
                if (this.mobjTypeDefinition != null)
                {
                    foreach (TypeDefinition objTypeDefinition in this.mobjTypeDefinition.NestedTypes)
                    {
                        // Nested types are mapped through the shared mappings instead of being
                        // wrapped directly. This lets the mappings return the same instance they
                        // hand out elsewhere, and unresolved entries are dropped.
                        DOMType objType = this.Mappings.GetType(objTypeDefinition, this);
                        if (objType != null)
                        {
                            lstNestedTypes.Add(objType);
                        }
                    }
                }

                this.marrNestedTypes = lstNestedTypes.ToArray();
            }

            return this.marrNestedTypes;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override DOMProperty[] GetProperties()
        {
            if (this.marrProperties == null)
            {
                List<DOMProperty> lstProperties = new List<DOMProperty>();
                if (this.mobjTypeDefinition != null)
                {
                    // Every property is wrapped, with no signature filtering, unlike methods and
                    // fields.
                    foreach (PropertyDefinition objPropertyDefinition in this.mobjTypeDefinition.Properties)
                    {
                        lstProperties.Add(new ILProperty(this, objPropertyDefinition));
                    }
                }

                this.marrProperties = lstProperties.ToArray();
            }

            return this.marrProperties;
        }

        /// <summary>
        /// Get enum value names of DOM object for all Enum values
        /// @return Enum value name collection
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> GetEnumNames()
        {
            if (this.marrEnumNames == null)
            {
                List<string> lstEnumNames = new List<string>();
                // Names are derived from the value array, so both keep the same order and length.
                // On a type that is not an enum, any literal constants it declares are listed the
                // same way.
                foreach (object objEnumValue in this.GetEnumValues())
                {
                    lstEnumNames.Add(this.GetEnumValueName(objEnumValue));
                }

                this.marrEnumNames = lstEnumNames.ToArray();
            }

            return this.marrEnumNames;
        }

        /// <summary>
        /// Gets the enum values.
        /// </summary>
        /// <returns></returns>
        public override Array GetEnumValues()
        {
            if (this.marrEnumValues == null)
            {
                List<FieldDefinition> lstEnumValues = new List<FieldDefinition>();
                if (this.mobjTypeDefinition != null)
                {
                    // Literal fields are the named constants of an enum. The instance value__
                    // field is not literal, so it is excluded. The array holds FieldDefinition
                    // objects, not boxed numbers, and only GetEnumValueName understands them.
                    foreach (FieldDefinition objFieldDefinition in this.mobjTypeDefinition.Fields)
                    {
                        if (objFieldDefinition.IsLiteral)
                        {
                            lstEnumValues.Add(objFieldDefinition);
                        }
                    }
                }

                this.marrEnumValues = lstEnumValues.ToArray();
            }

            return this.marrEnumValues;
        }

        /// <summary>
        /// Gets the name of the enum value.
        /// </summary>
        /// <param name="objEnumValue">The enum value.</param>
        /// <returns></returns>
        public override string GetEnumValueName(object objEnumValue)
        {
            // Only the FieldDefinition objects produced by GetEnumValues are recognised. Any other
            // value, including a boxed integer, yields an empty string rather than null or an
            // exception.
            FieldDefinition objFieldDefinition = objEnumValue as FieldDefinition;
            if (objFieldDefinition != null)
            {
                return objFieldDefinition.Name;
            }

            return "";
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
        {
            return this.GetProperties();
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <returns></returns>
        public override DOMEvent[] GetEvents()
        {
            if (this.marrEvents == null)
            {
                List<DOMEvent> lstEvents = new List<DOMEvent>();
                if (this.mobjTypeDefinition != null)
                {
                    // Every event is wrapped unfiltered, and the list is cached on the first call.
                    foreach (EventDefinition objEventDefinition in this.mobjTypeDefinition.Events)
                    {
                        lstEvents.Add(new ILEvent(this, objEventDefinition));
                    }
                }

                this.marrEvents = lstEvents.ToArray();
            }

            return this.marrEvents;
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
        {
            return this.GetEvents();
        }

        /// <summary>
        /// Gets the generic arguments.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetGenericArguments()
        {
            if (this.marrGenericArguments == null)
            {
                List<DOMType> lstGenericArguments = new List<DOMType>();
                // The generic parameters, not the arguments of an instance, are read from the
                // reference. For a closed instance this list may be empty, since instantiation
                // goes through MakeGenericType and the generic type it creates.
                foreach (GenericParameter objGenericParameter in this.mobjTypeReference.GenericParameters)
                {
                    DOMType objType = this.Mappings.GetType(objGenericParameter, this);

                    if (objType != null)
                    {
                        lstGenericArguments.Add(objType);
                    }
                }

                this.marrGenericArguments = lstGenericArguments.ToArray();
            }

            return this.marrGenericArguments;
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public override object Instance
        {
            get
            {
                // The underlying Cecil reference is exposed as the instance, so callers can match
                // it back to this wrapper through the mappings.
                return this.mobjTypeReference;
            }
        }

        /// <summary>
        /// Gets the name of the full.
        /// </summary>
        /// <value>The name of the full.</value>
        public override string FullName
        {
            get
            {
                if (this.mstrFullName == null)
                {
                    // The full name is computed once and cached. Every later change to the name
                    // must go through this getter, because ToString and other callers rely on the
                    // cached value.
                    this.mstrFullName = this.mobjTypeReference.FullName;

                    if (this.mstrFullName != null)
                    {
                        // Cecil separates a nested type from its declaring type with '/', while
                        // reflection uses '+'. Replacing it makes names such as "Outer/Inner" read
                        // "Outer+Inner", so they compare equal to names built from System.Type.
                        this.mstrFullName = this.mstrFullName.Replace('/', '+');
                    }
                    else
                    {
                        // A null full name is cached as an empty string. The getter then never
                        // returns null, and the null check on the cached field does not run again
                        // on every call.
                        this.mstrFullName = string.Empty;
                    }
                }

                return this.mstrFullName;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return this.FullName;
        }

        /// <summary>
        /// Gets the type of the member entity from instance.
        /// </summary>
        /// <param name="objInstance">The instance.</param>
        /// <returns></returns>
        public override DOMEntity GetMemberEntityFromInstance(object objInstance)
        {
            // Only Cecil member references are handled here. Any other instance goes to the base
            // implementation.
            MemberReference objMemberReference = objInstance as MemberReference;
            if (objMemberReference != null)
            {
                return GetMemberEntity(objMemberReference);
            }

            return base.GetMemberEntityFromInstance(objInstance);
        }

        /// <summary>
        /// Gets the type of the member entity from instance.
        /// </summary>
        /// <param name="objMemberReference">The member info.</param>
        /// <returns></returns>
        internal DOMEntity GetMemberEntity(MemberReference objMemberReference)
        {
            MethodReference objMethodReference = objMemberReference as MethodReference;

            if (objMethodReference != null)
            {
                // The ".ctor" name matches instance constructors only. A static constructor
                // (".cctor") falls through to the ordinary method search.
                if (objMethodReference.Name == ".ctor")
                {
                    // Constructor method
                    MethodDefinition objMethodDefinition = objMethodReference.Resolve();
                    if (objMethodDefinition != null)
                    {
                        foreach (DOMMethod objConstructor in this.GetConstructors())
                        {
                            ILMethod objILMethod = objConstructor as ILMethod;
                            if (objILMethod != null && objILMethod.IsMatch(objMethodDefinition))
                            {
                                return objConstructor;
                            }
                        }
                    }
                }
                else
                {
                    // Accessor methods are tested before the general search. GetMethods leaves
                    // them out, so a search there would never find them.
                    if (IsPropertyMethod(objMethodReference))
                    {
                        return this.GetPropertyMethod(objMethodReference);
                    }

                    if (IsEventMethod(objMethodReference))
                    {
                        return this.GetEventMethod(objMethodReference);
                    }

                    // Common method
                    MethodDefinition objMethodDefinition = objMethodReference.Resolve();
                    if (objMethodDefinition != null)
                    {
                        foreach (DOMMethod objMethod in this.GetMethods())
                        {
                            ILMethod objILMethod = objMethod as ILMethod;
                            if (objILMethod != null && objILMethod.IsMatch(objMethodDefinition))
                            {
                                return objMethod;
                            }
                        }
                    }
                }
            }
            else
            {
                EventReference objEventReference = objMemberReference as EventReference;
                if (objEventReference != null)
                {
                    // Event
                    foreach (DOMEvent objEvent in this.GetEvents())
                    {
                        if (objEvent.Name == objEventReference.Name)
                        {
                            return objEvent;
                        }
                    }
                }
                else
                {
                    // A MethodReference has already been handled above, so this chain tests the
                    // other member kinds one at a time. Any kind it does not handle yields null.
                    FieldReference objFieldReference = objMemberReference as FieldReference;
                    if (objFieldReference != null)
                    {
                        // Field
                        foreach (DOMField objField in this.GetFields())
                        {
                            if (objField.Name == objFieldReference.Name)
                            {
                                return objField;
                            }
                        }
                    }
                    else
                    {
                        PropertyReference objPropertyReference = objMemberReference as PropertyReference;
                        if (objPropertyReference != null)
                        {
                            // Property
                            foreach (DOMProperty objProperty in this.GetProperties())
                            {
                                if (objProperty.Name == objPropertyReference.Name)
                                {
                                    return objProperty;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the property method.
        /// </summary>
        /// <param name="objMethodReference">The method reference.</param>
        /// <returns></returns>
        private DOMMethod GetPropertyMethod(MethodReference objMethodReference)
        {
            return this.GetPropertyMethod(objMethodReference.Name);
        }

        /// <summary>
        /// Gets the event method.
        /// </summary>
        /// <param name="objMethodReference">The method reference.</param>
        /// <returns></returns>
        private DOMMethod GetEventMethod(MethodReference objMethodReference)
        {
            return this.GetEventMethod(objMethodReference.Name);
        }

        /// <summary>
        /// Determines whether the specified method info is event method.
        /// </summary>
        /// <param name="objMethodReference">The method reference.</param>
        /// <returns>
        /// 	<c>true</c> if the specified method info is event method; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsEventMethod(MethodReference objMethodReference)
        {
            return objMethodReference != null && IsEventMethod(objMethodReference.Name);
        }

        /// <summary>
        /// Determines whether the specified method info is property method.
        /// </summary>
        /// <param name="objMethodReference">The method reference.</param>
        /// <returns>
        /// 	<c>true</c> if the specified method info is property method; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsPropertyMethod(MethodReference objMethodReference)
        {
            return objMethodReference != null && IsPropertyMethod(objMethodReference.Name);
        }

        /// <summary>
        /// Determines whether [is valid type] [the specified type definition].
        /// </summary>
        /// <param name="objTypeReference">The type definition.</param>
        /// <returns>
        ///   <c>true</c> if [is valid type] [the specified type definition]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsValidType(TypeReference objTypeReference)
        {
            if (objTypeReference != null)
            {
                // A type is accepted unless its reference is one of three wrapper shapes: an
                // optional modifier, a required modifier or a function pointer. Any other
                // reference passes, including arrays, generic instances and generic parameters. A
                // null reference is rejected, so callers can pass unchecked return or parameter
                // types.
                bool blnIsInvalidType = false;
                blnIsInvalidType |= objTypeReference is OptionalModifierType;
                blnIsInvalidType |= objTypeReference is FunctionPointerType;
                blnIsInvalidType |= objTypeReference is RequiredModifierType;
                return !blnIsInvalidType;
            }

            return false;
        }
    }
}
