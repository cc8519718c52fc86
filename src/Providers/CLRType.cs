using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    internal class CLRType : DOMType
    {
        #region Fields

        private Type mobjType;
        private DOMType[] mobjArguments;
        private DOMType[] marrInterfaces;
        private DOMType mobjElementType;
        private Dictionary<MemberInfo, DOMElement> mobjMembers;
        private DOMTypeComInfo mobjCOMInfo;
        private bool? mblnIsCOM = null;
        private DOMType mobjDeclaringType;
        private DOMType mobjBaseType;
        private DOMAssembly mobjAssembly;
        private DOMMethod[] marrConstructors;
        private DOMMethod[] marrMethods;
        private DOMEvent[] marrEvents;
        private DOMField[] marrFields;
        private DOMType[] marrNestedTypes;
        private DOMProperty[] marrProperties;
        private bool? mblnIsDelegate = null;
        private DOMMethod mobjDelegateMethod;
        private string[] marrEnumNames;

        #endregion

        #region Constructor

        /// <summary>
        /// The wrapped Type is required and never changes afterwards, because every cached value
        /// below is derived from it.
        /// </summary>
        internal CLRType(DOMMappings objMappings, Type objType)
            : base(objMappings)
        {
            if (objType == null)
            {
                throw new ArgumentNullException("objType");
            }
            mobjType = objType;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this instance is COM.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is COM; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCOM
        {
            get
            {
                // The nullable flag caches both outcomes, so the attribute scan runs at most once
                // even when the answer is false. Inherited attributes are included in the check.
                if (!mblnIsCOM.HasValue)
                {
                    object[] arrAttributes =
                        mobjType.GetCustomAttributes(typeof(ComImportAttribute), true);
                    if (arrAttributes != null && arrAttributes.Length > 0)
                    {
                        mblnIsCOM = true;
                    }
                    else
                    {
                        mblnIsCOM = false;
                    }
                }
                return mblnIsCOM.Value;
            }
        }

        /// <summary>
        /// Gets the enumeration names.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> GetEnumNames()
        {
            // Enum.GetNames lists the names in the order of GetEnumValues, so the n-th name matches
            // the n-th value, and values that share a number keep their own names. A generic type,
            // whose GetEnumValues is empty, gets an empty array.
            if (marrEnumNames == null)
            {
                marrEnumNames = mobjType.IsGenericType ? new string[0] : Enum.GetNames(mobjType);
            }
            return marrEnumNames;
        }

        /// <summary>
        /// Gets the COM info.
        /// </summary>
        /// <value>The COM info.</value>
        public override DOMTypeComInfo COMInfo
        {
            get
            {
                // COM info is looked up only for ComImport types. A type whose GUID is empty
                // leaves the cache null, so the lookup is tried again on each access and this
                // property returns null.
                if (IsCOM && mobjCOMInfo == null)
                {
                    Guid objTypeGUID = mobjType.GUID;
                    if (objTypeGUID != Guid.Empty)
                    {
                        mobjCOMInfo = DOMTypeComInfo.GetTypeComInfo(objTypeGUID);
                    }
                }
                return mobjCOMInfo;
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public override object Instance
        {
            get { return mobjType; }
        }

        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <value>The members.</value>
        private Dictionary<MemberInfo, DOMElement> Members
        {
            get
            {
                // The dictionary is built once on first access and serves every member lookup
                // below. The member arrays that come from it are cached as well, so they reflect
                // the members as they were at that first load.
                if (mobjMembers == null)
                {
                    mobjMembers = new Dictionary<MemberInfo, DOMElement>();
                    // Only members declared on this type are loaded; inherited members are reached
                    // through BaseType. Instance and static members are queried separately because
                    // GetMembers returns nothing unless Instance or Static is set.
                    foreach (MemberInfo objMember in
                        mobjType.GetMembers(
                            BindingFlags.DeclaredOnly |
                            BindingFlags.Instance |
                            BindingFlags.Public |
                            BindingFlags.NonPublic))
                    {
                        LoadMember(objMember);
                    }
                    foreach (MemberInfo objMember in
                        mobjType.GetMembers(
                            BindingFlags.DeclaredOnly |
                            BindingFlags.Static |
                            BindingFlags.Public |
                            BindingFlags.NonPublic))
                    {
                        LoadMember(objMember);
                    }
                }
                return mobjMembers;
            }
        }

        /// <summary>
        /// Loads the member.
        /// </summary>
        /// <param name="objMember">The obj member.</param>
        private void LoadMember(MemberInfo objMember)
        {
            // Instance and static members are loaded in two passes, so this key check keeps the
            // first wrapper built for a member and never replaces it. Callers that hold a wrapper
            // therefore keep seeing the same object.
            if (!mobjMembers.ContainsKey(objMember))
            {
                // The type checks run in this order: methods and constructors (both MethodBase),
                // then fields, events and properties. Any other member kind, such as a nested
                // type, gets no entry in the dictionary.
                MethodBase objMethod = objMember as MethodBase;
                if (objMethod != null)
                {
                    mobjMembers[objMember] = new CLRMethod(this, objMethod);
                    return;
                }
                FieldInfo objField = objMember as FieldInfo;
                if (objField != null)
                {
                    mobjMembers[objMember] = new CLRField(this, objField);
                    return;
                }
                EventInfo objEvent = objMember as EventInfo;
                if (objEvent != null)
                {
                    mobjMembers[objMember] = new CLREvent(this, objEvent);
                    return;
                }
                PropertyInfo objProperty = objMember as PropertyInfo;
                if (objProperty != null)
                {
                    mobjMembers[objMember] = new CLRProperty(this, objProperty);
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the full name of the type including the namespace
        /// </summary>
        /// <value></value>
        public override string Namespace
        {
            get { return mobjType.Namespace; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        internal Type Type
        {
            get
            {
                return mobjType;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a val;ie indicating whether this instance is nested private.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is nested private; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNestedPrivate
        {
            get { return mobjType.IsNestedPrivate; }
        }

        /// <summary>
        /// Gets a val;ie indicating whether this instance is nested protected
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is nested protected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNestedProtected
        {
            get { return mobjType.IsNestedFamily; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is by ref.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is by ref; otherwise, <c>false</c>.
        /// </value>
        public override bool IsByRef
        {
            get { return mobjType.IsByRef; }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is nullable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is nullable; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNullable
        {
            get
            {
                // This is true only for a closed Nullable, such as int?. The open definition
                // Nullable<> is excluded, so GetElementType does not ask for the underlying type
                // of an unbound parameter.
                return
                    mobjType.IsGenericType &&
                    !mobjType.IsGenericTypeDefinition &&
                    mobjType.GetGenericTypeDefinition() == typeof(Nullable<>);
            }
        }

        /// <summary>
        /// Gets the name of the DOM entity.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return mobjType.Name; }
        }

        /// <summary>
        /// Gets the full name of the value.
        /// </summary>
        /// <value>The name.</value>
        public override string FullName
        {
            get { return mobjType.FullName; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is nested.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is nested; otherwise, <c>false</c>.
        /// </value>
        public override bool IsNested
        {
            get { return mobjType.IsNested; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enum.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is enum; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEnum
        {
            get { return mobjType.IsEnum; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is class.
        /// </summary>
        /// <value><c>true</c> if this instance is class; otherwise, <c>false</c>.</value>
        public override bool IsClass
        {
            get { return mobjType.IsClass; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is value type.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is value type; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValueType
        {
            get { return mobjType.IsValueType; }
        }


        /// <summary>
        /// Gets the declaring type.
        /// </summary>
        /// <value>The declaring type.</value>
        public override DOMType DeclaringType
        {
            get
            {
                // A type that is not nested has a null DeclaringType, so the mapping is asked
                // again on every access.
                if (mobjDeclaringType == null)
                {
                    mobjDeclaringType =
                        Mappings.GetType(mobjType.DeclaringType);
                }
                return mobjDeclaringType;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is void.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is void; otherwise, <c>false</c>.
        /// </value>
        public override bool IsVoid
        {
            get
            {
                return mobjType == typeof(void);
            }
        }

        /// <summary>
        /// Gets the base type.
        /// </summary>
        /// <value>The base type.</value>
        public override DOMType BaseType
        {
            get
            {
                // System.Object, interfaces and generic parameters with no constraint have a null
                // base type. That null is not cached, so the reflection call repeats on each
                // access.
                if (mobjBaseType == null)
                {
                    Type objBaseType = mobjType.BaseType;
                    if (objBaseType != null)
                    {
                        mobjBaseType = Mappings.GetType(objBaseType);
                    }
                }
                return mobjBaseType;
            }
            // The base type of a reflected type is fixed, so assigning to this property always
            // throws.
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="objMappings">The obj mappings.</param>
        /// <param name="objType">Type of the obj.</param>
        /// <returns></returns>
        public static DOMType GetType(DOMMappings objMappings, Type objType)
        {
            // Null input returns null here, so this helper does not pass null into the mappings.
            return objType != null ? objMappings.GetType(objType) : null;
        }

        #region DOMType Members

        /// <summary>
        /// GetGenericArguments:
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetGenericArguments()
        {
            if (mobjArguments == null)
            {
                List<DOMType> objArguments = new List<DOMType>();
                // Open generic parameters such as T go through GetGenericArgumentType. Concrete
                // arguments are resolved with this type as context. For Dictionary<string, T> the
                // result is {string, T}, in declaration order.
                foreach (Type objArgument in mobjType.GetGenericArguments())
                {
                    if (objArgument.IsGenericParameter)
                    {
                        objArguments.Add(Mappings.GetGenericArgumentType(objArgument));
                    }
                    else
                    {
                        objArguments.Add(Mappings.GetType(objArgument, this));
                    }
                }
                mobjArguments = objArguments.ToArray();
            }
            return mobjArguments;
        }
        public override bool IsInterface
        {
            get { return mobjType.IsInterface; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is delegate.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is delegate; otherwise, <c>false</c>.
        /// </value>
        public override bool IsDelegate
        {
            get
            {
                if (!mblnIsDelegate.HasValue)
                {
                    // This is true for System.Delegate, System.MulticastDelegate and every
                    // delegate type derived from them.
                    mblnIsDelegate = typeof(Delegate).IsAssignableFrom(mobjType);
                }
                return (bool)mblnIsDelegate;
            }
        }

        /// <summary>
        /// Gets the deledate method.
        /// </summary>
        /// <returns></returns>
        public override DOMMethod GetDeledateMethod()
        {
            // A delegate signature is read from its Invoke method. For a non-delegate type, or a
            // delegate without Invoke, this returns null and the lookup is repeated on every call.
            if (mobjDelegateMethod == null && IsDelegate)
            {
                // The name is matched exactly. Type.GetMethod throws AmbiguousMatchException when
                // more than one public Invoke overload exists.
                MethodInfo objMethod = mobjType.GetMethod("Invoke");
                if (objMethod != null)
                {
                    mobjDelegateMethod = new CLRMethod(this, objMethod);
                }
            }
            return mobjDelegateMethod;
        }
        /// <summary>
        /// Gets a value indicating whether this instance is array.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is array; otherwise, <c>false</c>.
        /// </value>
        public override bool IsArray
        {
            get { return mobjType.IsArray; }
        }

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <value>The assembly.</value>
        public override DOMAssembly Assembly
        {
            get
            {
                if (mobjAssembly == null)
                {
                    mobjAssembly = Mappings.GetAssembly(this);
                }
                return mobjAssembly;
            }
        }

        /// <summary>
        /// Gets the constructors.
        /// </summary>
        /// <returns></returns>
        public override DOMMethod[] GetConstructors()
        {
            if (marrConstructors == null)
            {
                List<DOMMethod> objConstructors = new List<DOMMethod>();
                foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
                {
                    if (item.Key is ConstructorInfo)
                    {
                        DOMMethod objMethod = item.Value as DOMMethod;
                        if (objMethod != null)
                        {
                            objConstructors.Add(objMethod);
                        }
                    }
                }

                marrConstructors = objConstructors.ToArray();
            }
            return marrConstructors;
        }

        /// <summary>
        /// Gets the constructors.
        /// </summary>
        /// <returns></returns>
        public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
        {
            return GetConstructors();
        }

        /// <summary>
        /// Gets the methods.
        /// </summary>
        /// <returns></returns>
        public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
        {
            if (marrMethods == null)
            {
                List<DOMMethod> objMethods = new List<DOMMethod>();
                foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
                {
                    if (item.Key is MethodInfo)
                    {
                        DOMMethod objMethod = item.Value as DOMMethod;
                        if (objMethod != null)
                        {
                            objMethods.Add(objMethod);
                        }
                    }
                }

                marrMethods = objMethods.ToArray();
            }
            return marrMethods;
        }

        /// <summary>
        /// Gets the method.
        /// </summary>
        /// <param name="strMethodName">Name of the method.</param>
        /// <returns></returns>
        public override DOMMethod GetMethod(string strMethodName)
        {
            // This is a linear search over all declared methods that returns the first name match.
            // With overloads, which one is returned follows the dictionary's enumeration order.
            // Constructors never match because they are not MethodInfo.
            foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
            {
                if (item.Key is MethodInfo)
                {
                    DOMMethod objMethod = item.Value as DOMMethod;
                    if (objMethod != null && objMethod.Name == strMethodName)
                    {
                        return objMethod;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <returns></returns>
        public override DOMType GetElementType()
        {
            if (mobjElementType == null)
            {
                // A nullable type unwraps to its underlying type, so int? gives int. Any other
                // type uses Type.GetElementType, which is set for arrays, by-ref and pointer types
                // and is null otherwise. A null result is not cached, so the lookup repeats on
                // each call.
                if (IsNullable)
                {
                    mobjElementType = Mappings.GetType(Nullable.GetUnderlyingType(mobjType));
                }
                else
                {
                    mobjElementType = Mappings.GetType(mobjType.GetElementType());
                }
            }

            return mobjElementType;
        }

        /// <summary>
        /// Gets the interfaces.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetInterfaces()
        {
            if (marrInterfaces == null)
            {
                List<DOMType> objTypes = new List<DOMType>();

                foreach (Type objInterfaceType in mobjType.GetInterfaces())
                {
                    // Interfaces are resolved with this type as context, in the same way as
                    // generic arguments. Entries the mappings return as null are dropped, so the
                    // array can be shorter than Type.GetInterfaces.
                    DOMType objType = Mappings.GetType(objInterfaceType, this);
                    if (objType != null)
                    {
                        objTypes.Add(objType);
                    }
                }
                marrInterfaces = objTypes.ToArray();
            }

            return marrInterfaces;
        }

        /// <summary>
        /// Gets the event.
        /// </summary>
        /// <param name="strEventName">Name of the STR event.</param>
        /// <returns></returns>
        public override DOMEvent GetEvent(string strEventName)
        {
            // This returns the first declared event whose name matches exactly, or null when none
            // does.
            foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
            {
                if (item.Key is EventInfo)
                {
                    DOMEvent objEvent = item.Value as DOMEvent;
                    if (objEvent != null && objEvent.Name == strEventName)
                    {
                        return objEvent;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <returns></returns>
        public override DOMEvent[] GetEvents()
        {
            if (marrEvents == null)
            {
                List<DOMEvent> objEvents = new List<DOMEvent>();
                foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
                {
                    if (item.Key is EventInfo)
                    {
                        DOMEvent objEvent = item.Value as DOMEvent;
                        if (objEvent != null)
                        {
                            objEvents.Add(objEvent);
                        }
                    }
                }

                marrEvents = objEvents.ToArray();
            }

            return marrEvents;
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <returns></returns>
        public override DOMField[] GetFields(BindingFlags enmBindingFlags)
        {
            if (marrFields == null)
            {
                List<DOMField> objFields = new List<DOMField>();
                foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
                {
                    if (item.Key is FieldInfo)
                    {
                        DOMField objField = item.Value as DOMField;
                        if (objField != null)
                        {
                            objFields.Add(objField);
                        }
                    }
                }

                marrFields = objFields.ToArray();
            }

            return marrFields;
        }

        /// <summary>
        /// Gets the nested types.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetNestedTypes()
        {
            if (marrNestedTypes == null)
            {
                List<DOMType> objTypes = new List<DOMType>();
                // Type.GetNestedTypes with no flags returns only public nested types. Unmapped
                // entries are dropped.
                foreach (Type objType in mobjType.GetNestedTypes())
                {
                    DOMType objDOMType = Mappings.GetType(objType);
                    if (objDOMType != null)
                    {
                        objTypes.Add(objDOMType);
                    }
                }

                marrNestedTypes = objTypes.ToArray();
            }

            return marrNestedTypes;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override DOMProperty[] GetProperties()
        {
            if (marrProperties == null)
            {
                List<DOMProperty> objProperties = new List<DOMProperty>();
                foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
                {
                    if (item.Key is PropertyInfo)
                    {
                        DOMProperty objProperty = item.Value as DOMProperty;
                        if (objProperty != null)
                        {
                            objProperties.Add(objProperty);
                        }
                    }
                }

                marrProperties = objProperties.ToArray();
            }

            return marrProperties;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
        {
            return GetProperties();
        }


        /// <summary>
        /// Determines whether [is assignable from] [the specified DOM type].
        /// </summary>
        /// <param name="objDOMType">Type of the obj DOM.</param>
        /// <returns>
        /// 	<c>true</c> if [is assignable from] [the specified obj DOM type]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAssignableFrom(DOMType objDOMType)
        {
            // Assignability is decided only between two reflection-backed types. Any other DOMType
            // implementation, or null, gives false.
            CLRType objCLRType = objDOMType as CLRType;
            return objCLRType != null && mobjType.IsAssignableFrom(objCLRType.mobjType);
        }

        /// <summary>
        /// Gets the enum values.
        /// </summary>
        /// <returns></returns>
        public override Array GetEnumValues()
        {
            // A generic type yields an empty array instead of going to Enum.GetValues.
            // Enum.GetValues throws ArgumentException when the type is not an enum.
            return mobjType.IsGenericType ? new object[0] : Enum.GetValues(mobjType);
        }

        /// <summary>
        /// Gets the name of the enum value.
        /// </summary>
        /// <param name="objEnumValue">The obj enum value.</param>
        /// <returns></returns>
        public override string GetEnumValueName(object objEnumValue)
        {
            // Enum.GetName returns null when no member has this value. For a combined flags value,
            // such as 3 formed from 1 and 2, it also returns null.
            return Enum.GetName(mobjType, objEnumValue);
        }

        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the wrapped Type, so two wrappers of the same Type hash alike.
            return mobjType.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            return mobjType.ToString();
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <param name="enmBindingFlags">The binding flags.</param>
        /// <returns></returns>
        public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
        {
            return GetEvents();
        }

        /// <summary>
        /// Makes the generic type.
        /// </summary>
        /// <param name="arrTypeArguments">The arr type arguments.</param>
        /// <returns></returns>
        public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
        {
            return new CLRGenericType(this, arrTypeArguments);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is generic type definition.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is generic type definition; otherwise, <c>false</c>.
        /// </value>
        public override bool IsGenericTypeDefinition
        {
            get { return mobjType.IsGenericTypeDefinition; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is generic parameter.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is generic parameter; otherwise, <c>false</c>.
        /// </value>
        public override bool IsGenericParameter
        {
            get { return mobjType.IsGenericParameter; }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is generic type.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is generic type; otherwise, <c>false</c>.
        /// </value>
        public override bool IsGenericType
        {
            get { return mobjType.IsGenericType; }
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is public.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is public; otherwise, <c>false</c>.
        /// </value>
        public override bool IsPublic
        {
            get
            {
                return mobjType.IsPublic;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is private.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is private; otherwise, <c>false</c>.
        /// </value>
        public override bool IsPrivate
        {
            get
            {
                return mobjType.IsNotPublic;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is protected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is protected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsProtected
        {
            // For a type, protected means nested with family access. A top-level type is never
            // protected.
            get
            {
                return mobjType.IsNestedFamily;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is internal.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is internal; otherwise, <c>false</c>.
        /// </value>
        public override bool IsInternal
        {
            // This is only the nested-assembly flag, so a top-level type that is not public
            // reports false here.
            get
            {
                return mobjType.IsNestedAssembly;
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
                return mobjType.IsNestedFamORAssem;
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
                return GetAssemblyFile(mobjType);
            }
        }


        /// <summary>
        /// Gets the assembly file.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <returns></returns>
        private static string GetAssemblyFile(Type objType)
        {
            // Type.Assembly is never null for a runtime type, so this returns the CodeBase of the
            // assembly, which is a file URI.
            return objType.Assembly == null ?
                "" :
                objType.Assembly.CodeBase;
        }

        /// <summary>
        /// Gets the member.
        /// </summary>
        /// <param name="objCLRMember">The obj CLR member.</param>
        /// <returns></returns>
        internal DOMElement GetMember(MemberInfo objCLRMember)
        {
            // Only members declared on this type are found. A member of a base type, or a
            // MemberInfo obtained through a different reflected type, returns null.
            if (objCLRMember != null)
            {
                DOMElement objElement = null;
                Members.TryGetValue(objCLRMember, out objElement);
                if (objElement != null)
                {
                    return objElement;
                }
            }
            return null;
        }

        /// <summary>
        /// This does the same dictionary lookup as GetMember and returns the member wrapper as a
        /// DOMEntity.
        /// </summary>
        internal DOMEntity GetMemberCodeReference(MemberInfo objCLRMember)
        {
            if (objCLRMember != null)
            {
                DOMElement objElement = null;
                Members.TryGetValue(objCLRMember, out objElement);
                if (objElement != null)
                {
                    return objElement;
                }
            }
            return null;
        }

        internal object GetProperty(string strPropertyName)
        {
            // This returns the first declared property whose name matches exactly, so with indexer
            // overloads only one is returned. The result is the DOMProperty wrapper, or null.
            foreach (KeyValuePair<MemberInfo, DOMElement> item in Members)
            {
                if (item.Key is PropertyInfo)
                {
                    DOMProperty objProperty = item.Value as DOMProperty;
                    if (objProperty != null && objProperty.Name == strPropertyName)
                    {
                        return objProperty;
                    }
                }
            }

            return null;
        }
    }
}
