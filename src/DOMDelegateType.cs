/*
 * Wraps one DOMMethod so it can be handled as a DOMType that stands for a delegate. Identity comes
 * from the wrapped method: Name is the method's full name, Namespace is the declaring type's full
 * name, and FullName adds a "[d]" suffix. Visibility and Instance forward to the method, and
 * Assembly comes from the method's declaring type. The kind flags (IsClass, IsEnum, IsArray,
 * IsInterface and the rest) are false and IsDelegate is true. Member and enum queries return empty
 * arrays or null, and BaseType reads the shared delegate type from Mappings.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	class DOMDelegateType : DOMType 
	{
		#region C'Tor
		/// <summary>
		/// The base call reads objDOMMethod.Mappings, so a null method throws
		/// NullReferenceException before the field is set.
		/// </summary>
		internal DOMDelegateType(DOMMethod objDOMMethod) :
			base(objDOMMethod.Mappings)
		{
			this.mobjDOMMethod = objDOMMethod;
		}
		#endregion C'Tor

		/// <summary>
		/// Returns null, so callers asking for a generic form must check for null.
		/// </summary>
		public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
		{
			return null;
		}

		public override bool IsCOM
		{
			get { return false; }
		}

		public override IEnumerable<string> GetEnumNames()
		{
			return new string[0];
		}

		public override DOMTypeComInfo COMInfo
		{
			get{ return null;}
		}

		#region Instance
		/// <summary>
		/// Exposes the wrapped method's Instance, so this type has no underlying object of its own.
		/// </summary>
		public override object Instance
		{ 
			get{return this.mobjDOMMethod.Instance;}
		}
		#endregion Instance

		#region GetDeledateMethodMethod
		public override DOMMethod GetDeledateMethod()
		{
			return this.mobjDOMMethod;
		}
		#endregion GetDeledateMethodMethod

		#region IsGenericTypeDefinition
		public override bool IsGenericTypeDefinition
		{ 
			get{return false;}
		}
		#endregion IsGenericTypeDefinition
		#region IsByRef
		public override bool IsByRef
		{ 
			get { return false; }
		}
		#endregion IsByRef

		#region Namespace
		public override string Namespace
		{ 
			get
			{
				// The declaring type's full name is used as the namespace: if the declaring type's
				// FullName is "A.B", Namespace is "A.B".
				return this.mobjDOMMethod.DeclaringType.FullName;
			}
		}
		#endregion Namespace
		#region Name
		public override string Name
		{ 
			get
			{
				return this.mobjDOMMethod.FullName;
			}
		}
		#endregion Name

		#region IsNested
		public override bool IsNested
		{ 
			get{return false;}
		}
		#endregion IsNested
		#region IsEnum
		public override bool IsEnum
		{ 
			get{return false;}
		}
		#endregion IsEnum
		#region IsClass
		public override bool IsClass
		{ 
			get{return false;}
		}
		#endregion IsClass
		#region IsValueType
		public override bool IsValueType
		{ 
			get { return false; }
		}
		#endregion IsValueType
		
		#region DeclaringType
		public override DOMType DeclaringType
		{ 
			get
			{
				// Goes through the method's DeclaringType, as Namespace and Assembly also do.
				return this.mobjDOMMethod.DeclaringType;
			}
		}
		#endregion DeclaringType
		
		#region IsVoid
		public override bool IsVoid
		{ 
			get{return false;}
		}
		#endregion IsVoid
		#region IsNestedPrivate
		public override bool IsNestedPrivate 
		{
			get { return false;}
		}
		#endregion IsNestedPrivate
		#region IsNestedProtected
		public override bool IsNestedProtected
		{
			get { return false; }
		}
		#endregion IsNestedProtected
		#region BaseType
		public override DOMType BaseType
		{ 
			get
			{
				// Every delegate wrapper reports the same base type, the delegate type held by the
				// shared mappings; assigning a base type throws.
				return Mappings.DelegateType;
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		#endregion BaseType

		#region IsInterface
		public override bool IsInterface
		{ 
			get{return false;}
		}
		#endregion IsInterface
		
		#region IsDelegate
		public override bool IsDelegate
		{ 
			get
			{
				return true;
			}
		}

		#endregion IsDelegate
		#region IsArray
		public override bool IsArray
		{ 
			get{return false;}
		}
		#endregion IsArray
		#region Assembly
		public override DOMAssembly Assembly
		{ 
			// Resolved through the declaring type, so a method whose DeclaringType is null makes
			// this getter throw.
			get{return this.mobjDOMMethod.DeclaringType.Assembly;}
		}
		#endregion Assembly
		#region GetConstructors
		public override DOMMethod[] GetConstructors()
		{
			return new DOMMethod[0];
		}

		public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
		{
			return new DOMMethod[0];
		}
		#endregion GetConstructors
		#region GetMethods
		public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
		{
			return new DOMMethod[0];
		}
		public override DOMMethod GetMethod(string strMethodName)
		{
			return null;
		}
		#endregion GetMethods
		#region GetElementType
		public override DOMType GetElementType()
		{
			return null;
		}
		#endregion GetElementType
		#region GetInterfaces
		public override DOMType[] GetInterfaces()
		{
			return new DOMType[0];
		}
		#endregion GetInterfaces
		#region GetEvent
		public override DOMEvent GetEvent(string strEventName)
		{
			return null;
		}
		#endregion GetEvent
		#region GetFields
		public override DOMField[] GetFields(BindingFlags enmBindingFlags)
		{
			return new DOMField[0];
		}
		#endregion GetFields
		#region GetNestedTypes
		public override DOMType[] GetNestedTypes()
		{
			return new DOMType[0];
		}
		#endregion GetNestedTypes
		#region GetProperties
		public override DOMProperty[] GetProperties()
		{
			return new DOMProperty[0];
		}
		#endregion GetProperties
		#region IsAssignableFrom
		public override bool IsAssignableFrom(DOMType objDOMType)
		{
			// Assignability is decided only by name: a null argument or a non-delegate gives
			// false, and two wrappers whose FullName strings match are assignable to each other
			// even if they are different objects.
			return objDOMType != null && objDOMType.IsDelegate && objDOMType.FullName == this.FullName;
		}
		#endregion IsAssignableFrom
		
		#region GetEnumValues
		public override System.Array GetEnumValues()
		{
			// An empty object array is returned as System.Array, so callers get a zero-length
			// array and never null.
			return new object[0];
		}
		#endregion GetEnumValues
		#region GetEnumValueName
		public override string GetEnumValueName(object objEnumValue)
		{
			return null;
		}
		#endregion GetEnumValueName
		#region GetProperties
		public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
		{
			return new DOMProperty[0];
		}
		#endregion GetProperties
		#region GetEvents
		public override DOMEvent[] GetEvents()
		{
			return new DOMEvent[0];
		}
		public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
		{
			return new DOMEvent[0];
		}
		#endregion GetEvents
		#region GetGenericAtguments
		public override DOMType[] GetGenericArguments()
		{
			return new DOMType[0];
		}
		#endregion GetGenericAtguments
		#region FullName
		public override string FullName
		{ 
			get
			{
				// For a method whose FullName is "X.Y.M", this yields "X.Y.M[d]", so the
				// delegate's name never matches the method's own full name string.
				return string.Format("{0}[d]", this.mobjDOMMethod.FullName);
			}
		}
		#endregion FullName

		#region IsGenericParameter
		public override bool IsGenericParameter
		{ 
			get { return false; }
		}
		#endregion IsGenericParameter
		#region IsGenericType
		public override bool IsGenericType
		{ 
			get
			{ 
				return false;
			}
		}
		#endregion IsGenericType
		#region IsPublic
		public override bool IsPublic
		{ 
			get
			{
				// Each access flag reads the wrapped method at call time, so the delegate has the
				// same visibility as that method.
				return this.mobjDOMMethod.IsPublic;
			}
		}
		#endregion IsPublic
		#region IsPrivate
		public override bool IsPrivate
		{ 
			get
			{
				return this.mobjDOMMethod.IsPrivate;
			}
		}
		#endregion IsPrivate
		#region IsProtected
		public override bool IsProtected
		{ 
			get
			{
				return this.mobjDOMMethod.IsProtected;
			}
		}
		#endregion IsProtected
		#region IsInternal
		public override bool IsInternal
		{ 
			get
			{
				return this.mobjDOMMethod.IsInternal;
			}
		}
		#endregion IsInternal
		#region IsProtectedInternal
		public override bool IsProtectedInternal
		{ 
			get
			{
				return this.mobjDOMMethod.IsProtectedInternal;
			}
		}
		#endregion IsProtectedInternal

		#region Fields
		/// <summary>
		/// Set once in the constructor. Every derived value reads it on demand, so nothing here is
		/// cached.
		/// </summary>
		private readonly DOMMethod mobjDOMMethod;
		#endregion Fields
	}
}
