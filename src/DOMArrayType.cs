/*
 * Models an array whose elements are another DOM type. Questions about identity, such as
 * namespace, assembly, accessibility, COM, mapping and source flags, go to the element type.
 * Member lookups (constructors, methods, fields, properties, events, interfaces) and code-context
 * resolution go to the shared array type taken from the element's Mappings. The kind flags are
 * fixed: every instance reports itself as an array and a class, and never as an enum, interface,
 * delegate, value type, void, nested or generic type. Name and FullName are the element's names
 * followed by "[]" and are cached on first read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Summary description for DOMArrayType.
	/// </summary>
	internal class DOMArrayType : DOMType
	{
		#region Data Members

		/// <summary>
		/// The type whose array this is. GetElementType returns it, and most flags are read from
		/// it.
		/// </summary>
		private readonly DOMType mobjElementType;
		/// <summary>
		/// The shared array type of the Mappings. It supplies members, interfaces, the base type
		/// and context lookups for every array type built on the same Mappings.
		/// </summary>
		private readonly DOMType mobjArrayType;
		/// <summary>
		/// Caches for Name and FullName. They stay null until first read, and after that later
		/// changes to the element's names are not picked up.
		/// </summary>
		private string mstrName;
		private string mstrFullName;

		#endregion
		
		#region C' Tor(s)
		
		/// <summary>
		/// The C' tor 
		/// </summary>
		internal DOMArrayType(DOMType objElementType) : base(objElementType.Mappings)
		{
		  // Init source array type object
			mobjElementType = objElementType;
			// The array type is read from the same Mappings that the base constructor received, so
			// flags and member lookups come from one mapping set; a null element type fails in the
			// base call before this body runs.
			mobjArrayType = Mappings.ArrayType;
		}
		
		#endregion

		#region Public

		public override string Namespace
		{
			get
			{
				return mobjElementType.Namespace;
			}
		}		

    public override bool IsCOM
    {
      get
      {
        return mobjElementType.IsCOM;
      }
    }

    /// <summary>
    /// Arrays are not enums, so every enum query returns an empty result instead of throwing. This
    /// covers the names here and the values and value names further down.
    /// </summary>
    public override IEnumerable<string> GetEnumNames()
    {
      return new string[0];
    }

    public override DOMTypeComInfo COMInfo
    {
      get
      {
        return mobjElementType.COMInfo;
      }
    }

    public override DOMMethod GetDeledateMethod()
    {
      return mobjElementType.GetDeledateMethod();
    }

    public override object Instance
    {
      get
      {
        return mobjElementType.Instance;
      }
    }

    public override bool IsByRef
    {
      get
      {
        return false;
      }
    }

    public override bool IsNestedPrivate
    {
      get
      {
        return mobjElementType.IsNestedPrivate;
      }
    }

    public override bool IsNestedProtected
    {
      get
      {
        return mobjElementType.IsNestedProtected;
      }
    }

    public override string Name
    {
      get
      {
        // Built once. An element named Int32 gives Int32[], and an array of that array gives
        // Int32[][] because the inner Name already carries its own suffix.
        if (mstrName == null)
        {
          mstrName = String.Format("{0}[]", mobjElementType.Name);
        }
        return mstrName;
      }
    }

    public override string FullName
    {
      get
      {
        // Same scheme as Name, applied to the element's FullName; for example System.String gives
        // System.String[]. ToString returns this value.
        if (mstrFullName == null)
        {
          mstrFullName = String.Format("{0}[]", mobjElementType.FullName);
        }
        return mstrFullName;
      }
    }

    public override bool IsNested
    {
      get
      {
        return false;
      }
    }

    public override bool IsCommon
    {
      get
      {
        return mobjElementType.IsCommon;
      }
    }

    public override bool IsImplied
    {
      get
      {
        return mobjElementType.IsImplied;
      }
    }

    public override bool IsActiveX
    {
      get
      {
        return mobjElementType.IsActiveX;
      }
    }

    public override bool IsMapped
    {
      get
      {
        return mobjElementType.IsMapped;
      }
    }

    public override bool IsMissing
    {
      get
      {
        return mobjElementType.IsMissing;
      }
    }

    public override bool IsSource
    {
      get
      {
        return mobjElementType.IsSource;
      }
    }

    public override DOMMappingSolution MappingSolution
    {
      get
      {
        return mobjElementType.MappingSolution;
      }
    }

    public override bool IsCode
    {
      get
      {
        return mobjElementType.IsCode;
      }
    }

    /// <summary>
    /// Code-context lookups go through the array type's IDOMCodeContext implementation; the cast
    /// throws InvalidCastException if that type does not implement the interface.
    /// </summary>
    protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
    {
      return ((IDOMCodeContext)mobjArrayType).GetMember(objMemberReference);
    }

    protected override DOMType GetContextScopeType()
    {
      return ((IDOMCodeContext)mobjArrayType).ScopeType;
    }

    protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
    {
      return ((IDOMCodeContext)mobjArrayType).GetType(objTypeReference);
    }

    public override bool IsInterop
    {
      get
      {
        return mobjElementType.IsInterop;
      }
    }

    public override bool IsEnum
    {
      get
      {
        return false;
      }
    }

    public override bool IsClass
    {
      get
      {
        return true;
      }
    }

    public override bool IsValueType
    {
      get
      {
        return false;
      }
    }

    public override DOMType DeclaringType
    {
      get
      {
        return null;
      }
    }

    public override bool IsVoid
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// The base type is always the shared array type. It cannot be replaced, so the setter throws
    /// NotSupportedException.
    /// </summary>
    public override DOMType BaseType
    {
      get
      {
        return mobjArrayType;
      }
      set
      {
        throw new NotSupportedException();
      }
    }
    public override bool IsInterface
    {
      get
      {
        return false;
      }
    }

    public override bool IsDelegate
    {
      get
      {
        return false;
      }
    }

    public override bool IsArray
    {
      get
      {
        return true;
      }
    }

    public override DOMAssembly Assembly
    {
      get
      {
        return mobjElementType.Assembly;
      }
    }

    /// <summary>
    /// Constructors, methods, interfaces, events, fields and properties all come from the shared
    /// array type, so two array types on the same Mappings report the same members whatever their
    /// element type.
    /// </summary>
    public override DOMMethod[] GetConstructors()
    {
      return mobjArrayType.GetConstructors();
    }

    public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
    {
      return mobjArrayType.GetConstructors(enmBindingFlags);
    }

    public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
    {
      return mobjArrayType.GetMethods(enmBindingFlags);
    }

    public override DOMMethod GetMethod(string strMethodName)
    {
      return mobjArrayType.GetMethod(strMethodName);
    }

    public override DOMType GetElementType()
    {
      return mobjElementType;
    }

    public override DOMType[] GetInterfaces()
    {
      return mobjArrayType.GetInterfaces();
    }

    public override DOMEvent GetEvent(string strEventName)
    {
      return mobjArrayType.GetEvent(strEventName);
    }

    public override DOMField[] GetFields(BindingFlags enmBindingFlags)
    {
      return mobjArrayType.GetFields(enmBindingFlags);
    }

    /// <summary>
    /// Arrays have no nested types, so an empty array is returned.
    /// </summary>
    public override DOMType[] GetNestedTypes()
    {
      return new DOMType[0];
    }

    public override DOMProperty[] GetProperties()
    {
      return mobjArrayType.GetProperties();
    }

    /// <summary>
    /// A null argument gives false, and a type whose IsNull is set is always accepted. Another
    /// array is accepted when this element type accepts its element type, and this recurses for
    /// jagged arrays: string[][] into object[][] asks object[] about string[], then object about
    /// string. Any other type gives false.
    /// </summary>
    public override bool IsAssignableFrom(DOMType objDOMType)
    {
      if (objDOMType != null)
      {
        if (objDOMType.IsNull)
        {
          return true;
        }
        if (objDOMType.IsArray)
        {
          return mobjElementType.IsAssignableFrom(objDOMType.GetElementType());
        }
      }
      return false;
    }

    public override Array GetEnumValues()
    {
      return new object[0];
    }

    public override string GetEnumValueName(object objEnumValue)
    {
      return string.Empty;
    }

    public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
    {
      return mobjArrayType.GetProperties(enmBindingFlags);
    }

    public override DOMEvent[] GetEvents()
    {
      return mobjArrayType.GetEvents();
    }

    public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
    {
      return mobjArrayType.GetEvents(enmBindingFlags);
    }

    public override string ToString()
    {
      return FullName;
    }

    /// <summary>
    /// Arrays are never generic here: they have no generic arguments, and MakeGenericType returns
    /// null whatever is passed.
    /// </summary>
    public override DOMType[] GetGenericArguments()
    {
      return new DOMType[0];
    }

    public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
    {
      return null;
    }

    public override bool IsGenericTypeDefinition
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Unlike the other generic flags, this one follows the element, so an array of a generic
    /// parameter T reports true.
    /// </summary>
    public override bool IsGenericParameter
    {
      get
      {
        return mobjElementType.IsGenericParameter;
      }
    }

    public override bool IsGenericType
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Accessibility flags mirror the element type, so T[] is only as visible as T.
    /// </summary>
    public override bool IsPublic
    {
      get
      {
        return mobjElementType.IsPublic;
      }
    }

    public override bool IsPrivate
    {
      get
      {
        return mobjElementType.IsPrivate;
      }
    }

    public override bool IsProtected
    {
      get
      {
        return mobjElementType.IsProtected;
      }
    }

    public override bool IsInternal
    {
      get
      {
        return mobjElementType.IsInternal;
      }
    }

    public override bool IsProtectedInternal
    {
      get
      {
        return mobjElementType.IsProtectedInternal;
      }
    }

  #endregion
  }
}
