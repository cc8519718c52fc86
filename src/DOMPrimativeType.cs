using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
  /// <summary>
  /// A mapped regular <see cref="DOMType"/> but with a primative value.
  /// </summary>
  internal class DOMPrimativeType : DOMType
  {
    #region Private Members

    /// <summary>
    /// The original primative <see cref="DOMType"/>.
    /// </summary>
    private readonly DOMType mobjPrimativeDOMType;

    /// <summary>
    /// The primative associated value.
    /// </summary>
    private readonly object mobjPrimativeValue;
    
    /// <summary>
    /// Class private constructor.
    /// </summary>
    private DOMPrimativeType(DOMType objPrimativeDOMType, object objPrimativeValue)
      : base(objPrimativeDOMType.Mappings)
    {
      // The wrapped type supplies almost all answers; this class adds only the known constant
      // value.
      mobjPrimativeDOMType = objPrimativeDOMType;
      mobjPrimativeValue = objPrimativeValue;
    }

    #endregion

    #region Public Methods

    #region DOMType Implementation

    /// <summary>
    /// Gets the namespace of a type.
    /// </summary>
    public override string Namespace
    {
      get { return mobjPrimativeDOMType.Namespace; }
    }

    /// <summary>
    /// If the type represents a delegat type, returns the delegate invoke method.
    /// </summary>
    public override DOMMethod GetDeledateMethod()
    {
      return null;
    }

    /// <summary>
    /// Returns a flag indicating if the type is a COM class
    /// </summary>
    public override bool IsCOM
    {
      get { return false; }
    }

    /// <summary>
    /// Gets the <see cref="DOMTypeComInfo"/> information for this type.
    /// </summary>
    public override DOMTypeComInfo COMInfo
    {
      get { return null; }
    }

    /// <summary>
    /// Gets the underlying instance object.
    /// </summary>
    public override object Instance
    {
      get { return mobjPrimativeDOMType.Instance; }
    }

    /// <summary>
    /// Gets an enumerator for the enum member names.
    /// </summary>
    public override IEnumerable<string> GetEnumNames()
    {
      return mobjPrimativeDOMType.GetEnumNames();
    }

    /// <summary>
    /// Returns an array of <see cref="Type"/> objects that represent the type arguments of a closed generic type or the type parameters of a generic type definition. Returns an empty array if the current type is not a generic type
    /// </summary>
    public override DOMType[] GetGenericArguments()
    {
      return mobjPrimativeDOMType.GetGenericArguments();
    }

    /// <summary>
    /// Determines whether the type is nested and private.
    /// </summary>
    public override bool IsNestedPrivate
    {
      get { return mobjPrimativeDOMType.IsNestedPrivate; }
    }

    /// <summary>
    /// Determines whether the type is nested and protected.
    /// </summary>
    public override bool IsNestedProtected
    {
      get { return mobjPrimativeDOMType.IsNestedProtected; }
    }

    /// <summary>
    /// Determines whether the type is a reference pointer type.
    /// </summary>
    public override bool IsByRef
    {
      // A constant value is never passed by reference, so this is always false.
      get { return false; }
    }

    /// <summary>
    /// Gets the type display name;
    /// </summary>
    public override string Name
    {
      get { return mobjPrimativeDOMType.Name; }
    }

    /// <summary>
    /// Determines whether the type is nested in another type.
    /// </summary>
    public override bool IsNested
    {
      get { return mobjPrimativeDOMType.IsNested; }
    }

    /// <summary>
    /// Determines whether the type inherits from System.Enum.
    /// </summary>
    public override bool IsEnum
    {
      get { return mobjPrimativeDOMType.IsEnum; }
    }

    /// <summary>
    /// Determines whether the type is a class.
    /// </summary>
    public override bool IsClass
    {
      get { return mobjPrimativeDOMType.IsClass; }
    }

    /// <summary>
    /// Determines whether the type is a value type.
    /// </summary>
    public override bool IsValueType
    {
      get { return mobjPrimativeDOMType.IsValueType; }
    }

    /// <summary>
    /// Gets the <see cref="DOMType"/> this type is declared by.
    /// </summary>
    public override DOMType DeclaringType
    {
      get { return mobjPrimativeDOMType.DeclaringType; }
    }

    /// <summary>
    /// Determines whether the type is a void type.
    /// </summary>
    public override bool IsVoid
    {
      get { return mobjPrimativeDOMType.IsVoid; }
    }

    /// <summary>
    /// Gets or sets the type this type inherits from.
    /// </summary>
    public override DOMType BaseType
    {
      get { return mobjPrimativeDOMType.BaseType; }
      // Setting the base type changes the wrapped type, which all wrappers of it share.
      set { mobjPrimativeDOMType.BaseType = value; }
    }

    /// <summary>
    /// Determines whether the type is an interface.
    /// </summary>
    public override bool IsInterface
    {
      get { return mobjPrimativeDOMType.IsInterface; }
    }

    /// <summary>
    /// Determines whether the type is a delegate.
    /// </summary>
    public override bool IsDelegate
    {
      get { return mobjPrimativeDOMType.IsDelegate; }
    }

    /// <summary>
    /// Determines whether the type is an array.
    /// </summary>
    public override bool IsArray
    {
      get { return mobjPrimativeDOMType.IsArray; }
    }

    /// <summary>
    /// Gets the <see cref="DOMAssembly"/> this type is contained by.
    /// </summary>
    public override DOMAssembly Assembly
    {
      get { return mobjPrimativeDOMType.Assembly; }
    }

    /// <summary>
    /// Gets all the constructors with all scopes.
    /// </summary>
    public override DOMMethod[] GetConstructors()
    {
      return mobjPrimativeDOMType.GetConstructors();
    }

    /// <summary>
    /// Gets all the constructors with a sepecific scope.
    /// </summary>
    public override DOMMethod[] GetConstructors(System.Reflection.BindingFlags enmBindingFlags)
    {
      return mobjPrimativeDOMType.GetConstructors(enmBindingFlags);
    }

    /// <summary>
    /// Gets all the methods of a type.
    /// </summary>
    public override DOMMethod[] GetMethods(System.Reflection.BindingFlags enmBindingFlags)
    {
      return mobjPrimativeDOMType.GetMethods(enmBindingFlags);
    }

    /// <summary>
    /// Gets a method member by its method name.
    /// </summary>
    /// <param name="strMethodName">The member method name.</param>
    public override DOMMethod GetMethod(string strMethodName)
    {
      return mobjPrimativeDOMType.GetMethod(strMethodName);
    }

    /// <summary>
    /// Gets the field type of enums or the semantic element type of arrays. For non array types and non enum like types, returns the type itself.
    /// </summary>
    public override DOMType GetElementType()
    {
      return mobjPrimativeDOMType.GetElementType();
    }

    /// <summary>
    /// Gets all the interfaces a type implements.
    /// </summary>
    public override DOMType[] GetInterfaces()
    {
      return mobjPrimativeDOMType.GetInterfaces();
    }

    /// <summary>
    /// Gets an event member by its event name.
    /// </summary>
    /// <param name="strEventName">The member event name.</param>
    public override DOMEvent GetEvent(string strEventName)
    {
      return mobjPrimativeDOMType.GetEvent(strEventName);
    }

    /// <summary>
    /// Gets all the fields of a type.
    /// </summary>
    public override DOMField[] GetFields(System.Reflection.BindingFlags enmBindingFlags)
    {
      return mobjPrimativeDOMType.GetFields(enmBindingFlags);
    }

    /// <summary>
    /// Gets all the nested types of a type.
    /// </summary>
    public override DOMType[] GetNestedTypes()
    {
      return mobjPrimativeDOMType.GetNestedTypes();
    }

    /// <summary>
    /// Gets all the properties of a type.
    /// </summary>
    public override DOMProperty[] GetProperties()
    {
      return mobjPrimativeDOMType.GetProperties();
    }

    /// <summary>
    /// Determines whether an instance of another type can be assigned to the type.
    /// </summary>
    /// <param name="objDOMType">The assigned value type.</param>
    public override bool IsAssignableFrom(DOMType objDOMType)
    {
      return mobjPrimativeDOMType.IsAssignableFrom(objDOMType);
    }

    /// <summary>
    /// Retrieves an array of the values of the constants in a specified enumeration.
    /// </summary>
    public override Array GetEnumValues()
    {
      return mobjPrimativeDOMType.GetEnumValues();
    }

    /// <summary>
    /// Retrieves the name of the constant in the specified enumeration that has the specified value.
    /// </summary>
    public override string GetEnumValueName(object objEnumValue)
    {
      return mobjPrimativeDOMType.GetEnumValueName(objEnumValue);
    }

    /// <summary>
    /// Gets all the properties of a type.
    /// </summary>
    public override DOMProperty[] GetProperties(System.Reflection.BindingFlags enmBindingFlags)
    {
      return mobjPrimativeDOMType.GetProperties(enmBindingFlags);
    }

    /// <summary>
    /// Gets all the events of a type.
    /// </summary>
    public override DOMEvent[] GetEvents()
    {
      return mobjPrimativeDOMType.GetEvents();
    }

    /// <summary>
    /// Gets all the events of a type.
    /// </summary>
    public override DOMEvent[] GetEvents(System.Reflection.BindingFlags enmBindingFlags)
    {
      return mobjPrimativeDOMType.GetEvents(enmBindingFlags);
    }

    /// <summary>
    /// Gets the fully qualified name of the type.
    /// </summary>
    public override string FullName
    {
      get { return mobjPrimativeDOMType.FullName; }
    }

    /// <summary>
    /// Abstract implementation of getting an inner member with a given scope in the types context.
    /// </summary>
    protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
    {
      // The wrapped type is cast to the code context interface, so every type given here must
      // implement it.
      return ((IDOMCodeContext)mobjPrimativeDOMType).GetMember(objMemberReference);
    }

    /// <summary>
    /// Gets the context current scope type.
    /// </summary>
    protected override DOMType GetContextScopeType()
    {
      return ((IDOMCodeContext)mobjPrimativeDOMType).ScopeType;
    }

    protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
    {
      return ((IDOMCodeContext)mobjPrimativeDOMType).GetType(objTypeReference);
    }
    
    #endregion

    #region IDOMConvertible Members

    /// <summary>
    /// Determines whether the source type can be converted to the destination type.
    /// </summary>
    /// <param name="objDOMCastToType">The destination type.</param>
    public override bool CanCastTo(DOMType objDOMCastToType)
    {
      // Ask current type
      bool blnCanCastTo = mobjPrimativeDOMType.CanCastTo(objDOMCastToType);

      // Check if primative type is not yet handled using a reference conversion.
      if (!blnCanCastTo)
      {
        // Only value types in the System namespace get the value based check; other targets keep
        // the wrapped type's answer.
        if (objDOMCastToType != null && objDOMCastToType.IsValueType && objDOMCastToType.Namespace == "System")
        {
          // Get the proxyed value type
          Type objPrimativeValueType = mobjPrimativeValue.GetType();
          // The value is never null here, because the factory below returns the null type for null
          // values.
          if (objPrimativeValueType != null)
          {
            // Check it its numeric
            if (IsNumeric(objPrimativeValueType.FullName))
            {
              // Conversion is judged by the actual value, so the Int32 constant 200 can cast to
              // Byte but 300 cannot.
              switch (objDOMCastToType.FullName)
              {
                // Target types not listed leave the result false.
                case "System.Int16": blnCanCastTo = IsConvertibleToInt16; break;
                case "System.Int32": blnCanCastTo = IsConvertibleToInt32; break;
                case "System.Int64": blnCanCastTo = IsConvertibleToInt64; break;
                case "System.UInt16": blnCanCastTo = IsConvertibleToUInt16; break;
                case "System.UInt32": blnCanCastTo = IsConvertibleToUInt32; break;
                case "System.UInt64": blnCanCastTo = IsConvertibleToUInt64; break;
                case "System.Byte": blnCanCastTo = IsConvertibleToByte; break;
                case "System.SByte": blnCanCastTo = IsConvertibleToSByte; break;
                case "System.Char": blnCanCastTo = IsConvertibleToChar; break;
                case "System.Double": blnCanCastTo = IsConvertibleToDouble; break;
                case "System.Decimal": blnCanCastTo = IsConvertibleToDecimal; break;
                case "System.Single": blnCanCastTo = IsConvertibleToSingle; break;
              }
            }
          }
        }
      }

      return blnCanCastTo;
    }

    /// <summary>
    /// Char is counted as numeric so character constants can be checked for numeric targets too.
    /// </summary>
    private bool IsNumeric(string strTypeName)
    {
      switch (strTypeName)
      {
        case "System.Int16":
        case "System.Int32":
        case "System.Int64":
        case "System.UInt16":
        case "System.UInt32":
        case "System.UInt64":
        case "System.Byte":
        case "System.SByte":
        case "System.Char":
        case "System.Double":
        case "System.Decimal":
        case "System.Single":
          return true;
      }
      return false;
    }

    private bool IsConvertibleToByte
    {
      get
      {
        // Any conversion failure, whether overflow, bad format or an invalid cast, means the cast
        // is refused.
        try { Convert.ToByte(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToInt16
    {
      get
      {
        try { Convert.ToInt16(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToInt32
    {
      get
      {
        try { Convert.ToInt32(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToInt64
    {
      get
      {
        try { Convert.ToInt64(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToSByte
    {
      get
      {
        try { Convert.ToSByte(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToChar
    {
      get
      {
        try { Convert.ToChar(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToDecimal
    {
      get
      {
        try { Convert.ToDecimal(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToDouble
    {
      get
      {
        try { Convert.ToDouble(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToSingle
    {
      get
      {
        try { Convert.ToSingle(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToUInt16
    {
      get
      {
        try { Convert.ToUInt16(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToUInt32
    {
      get
      {
        try { Convert.ToUInt32(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    private bool IsConvertibleToUInt64
    {
      get
      {
        try { Convert.ToUInt64(mobjPrimativeValue); return true; }
        catch (Exception) { return false; }
      }
    }

    #endregion

    #region DOMEntity Implementation

    /// <see cref="Object.GetHashCode"/>
    public override int GetHashCode()
    {
      // Hashing follows the wrapped type, so the wrapper and the type it wraps hash alike.
      return mobjPrimativeDOMType.GetHashCode();
    }

    /// <summary>
    /// Determines if the entity is an Active X COM class.
    /// </summary>
    public override bool IsActiveX
    {
      get { return false; }
    }

    /// <summary>
    /// Determines if the entity is Common i.e exist in all frameworks versions.
    /// </summary>
    public override bool IsCommon
    {
      get { return mobjPrimativeDOMType.IsCommon; }
    }

    /// <summary>
    /// Determines if the entity is ImpliedType i.e. logically exists but never physically exists.
    /// </summary>
    public override bool IsImplied
    {
      get { return mobjPrimativeDOMType.IsImplied; }
    }

    /// <summary>
    /// Determines if the entity is an Interop member.
    /// </summary>
    public override bool IsInterop
    {
      get { return mobjPrimativeDOMType.IsInterop; }
    }

    /// <summary>
    /// Determines if the entity is mapped i.e. recieves some mapping translation.
    /// </summary> 
    public override bool IsMapped
    {
      get { return mobjPrimativeDOMType.IsMapped; }
    }

    /// <summary>
    /// Determines if the entity is MissingType i.e data about non existing CLR type or member.
    /// </summary>
    public override bool IsMissing
    {
      get { return mobjPrimativeDOMType.IsMissing; }
    }

    /// <summary>
    /// Determines if the entity is Null.
    /// </summary>
    public override bool IsNull
    {
      get { return mobjPrimativeDOMType.IsNull; }
    }

    /// <summary>
    /// Determines if the entity is reportable i.e. not a namespace.
    /// </summary>
    public override bool IsReportable
    {
      get { return mobjPrimativeDOMType.IsReportable; }
    }

    /// <summary>
    /// Determines if the entity is a Source member.
    /// </summary>
    public override bool IsSource
    {
      get { return mobjPrimativeDOMType.IsSource; }
    }

    #endregion DOMEntity Implementation

    #region DOMElement Implementation

    /// <summary>
    /// Determines whether the type is a code element.
    /// </summary>
    public override bool IsCode
    {
      get { return mobjPrimativeDOMType.IsCode; }
    }

    /// <summary>
    /// Gets the <see cref="DOMElement"/> that aggregates the entity.
    /// </summary>
    public override DOMType OwnerElement
    {
      get { return mobjPrimativeDOMType.OwnerElement; }
    }

    /// <summary>
    /// Returns a string that represents the current type.
    /// </summary>
    public override string ToDisplayString(bool blnDisplayOwner)
    {
      return mobjPrimativeDOMType.ToDisplayString(blnDisplayOwner);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
      return mobjPrimativeDOMType.ToString();
    }

    #endregion

    #region DOMType Generic Members

    /// <summary>
    /// Substitutes the elements of an array of types for the type parameters of the current generic type definition, and returns a value indicating the constructed type that results.
    /// </summary>
    /// <param name="arrTypeArguments">An array of value containing the types to be substituted for the type parameters of the current generic type definition.</param>
    public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
    {
      // No generic type is ever built from a constant value type; callers must handle null.
      return null;
    }

    /// <summary>
    /// Returns a value indicating whether the current CLR object represents a generic type definition, from which other generic types can be constructed.
    /// </summary>
    public override bool IsGenericTypeDefinition
    {
      get
      {
        return mobjPrimativeDOMType.IsGenericTypeDefinition;
      }
    }

    /// <summary>
    /// Determines whether the type is a generic parameter.
    /// </summary>
    public override bool IsGenericParameter
    {
      // A constant value always has a concrete type, so it is never treated as generic here.
      get { return false; }
    }

    /// <summary>
    /// Determines whether the type is a generic type.
    /// </summary>
    public override bool IsGenericType
    {
      get { return false; }
    }

    #endregion DOMType Generic Members

    #region DOMType Scope Members

    /// <summary>
    /// Determines whether the type is public.
    /// </summary>
    public override bool IsPublic
    {
      get { return mobjPrimativeDOMType.IsPublic; }
    }

    /// <summary>
    /// Determines whether the type is private.
    /// </summary>
    public override bool IsPrivate
    {
      get { return mobjPrimativeDOMType.IsPrivate; }
    }

    /// <summary>
    /// Determines whether the type is protected.
    /// </summary>
    public override bool IsProtected
    {
      get { return mobjPrimativeDOMType.IsProtected; }
    }

    /// <summary>
    /// Determines whether the type is internal.
    /// </summary>
    public override bool IsInternal
    {
      get { return mobjPrimativeDOMType.IsInternal; }
    }

    /// <summary>
    /// Determines whether the type is protected internal.
    /// </summary>
    public override bool IsProtectedInternal
    {
      get { return mobjPrimativeDOMType.IsProtectedInternal; }
    }

    #endregion DOMType Scope Members

    #endregion Public Methods

    #region Static Managment Methods

    /// <summary>
    /// Returns a mapped primative type.
    /// </summary>
    /// <param name="objMappings">The <see cref="DOMMappings"/>.</param>
    /// <param name="objPrimitiveValue">The direct primate value or null for <see cref="DOMType.NullType"/>.</param>
    public static DOMType GetPrimativeType(DOMMappings objMappings, object objPrimitiveValue)
    {
      // Check if we have real primitive value
      if (objPrimitiveValue != null)
      {
        // Get the primative type
        DOMType objPrimativeDOMType = objMappings.GetType(objPrimitiveValue.GetType().FullName, null);
        // A value whose runtime type is not in the mappings cannot be wrapped, so this fails with
        // an exception.
        if (objPrimativeDOMType != null)
        {
          // A new wrapper is built on each call, keeping each constant value with its own type.
          return new DOMPrimativeType(objPrimativeDOMType, objPrimitiveValue);
        }
        throw new ArgumentOutOfRangeException("The primative value could not be resolved.");
      }

      // Return null type
      return objMappings.NullType;
    }

    #endregion Static Managment Methods
  }
}
