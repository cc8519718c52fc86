/*
 * Represents the type of a null value inside the DOM type model, as a DOMType whose members are
 * almost all fixed answers. Lookups such as GetMethods, GetFields, GetProperties, GetEvents,
 * GetInterfaces and GetConstructors return new empty arrays, and single-item lookups such as
 * GetMethod or GetEvent return null. Kind flags like IsClass, IsValueType, IsInterface and IsEnum
 * are false. The notable exceptions are IsNull and IsPublic, which are true, IsAssignableFrom,
 * which accepts any type, and Assembly, which is looked up through the mappings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Defines a class to hold a null type.
	/// </summary>
	internal class DOMNullType : DOMType
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DOMNullType"/> class.
		/// </summary>
		/// <param name="objMappings">The mappings.</param>
		public DOMNullType(DOMMappings objMappings) : base(objMappings) {}

		#endregion Constructor
		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance is null.
		/// </summary>
		public override bool IsNull
		{
			// This is the only kind flag set to true, since IsClass, IsValueType, IsInterface,
			// IsEnum, IsArray and the others below all return false.
			get { return true; }
		}

		#endregion Properties
		#region Methods

		/// <summary>
		/// Gets the deledate method.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetDeledateMethod()
		{
			return null;
		}

		/// <summary>
		/// Gets the enum names.
		/// </summary>
		/// <returns></returns>
		public override IEnumerable<string> GetEnumNames()
		{
			// A new empty array is returned instead of null, so callers can enumerate the result
			// without checking for null.
			return new string[0];
		}

		#endregion Methods
		#region Properties - Overrides

		public override bool IsCOM
		{
			get { return false; }
		}

		public override DOMTypeComInfo COMInfo
		{
			get { return null; }
		}

		public override object Instance
		{
			get { return null; }
		}

		public override bool IsByRef
		{
			get { return false; }
		}

		public override string Namespace
		{
			get { return string.Empty; }
		}

		public override bool IsNestedPrivate
		{
			get { return false; }
		}

		public override bool IsReportable
		{
			get { return false; }
		}

		public override bool IsNestedProtected
		{
			get { return false; }
		}

		public override string Name
		{
			// Name and FullName share the bracketed text "[null]", while ToDisplayString gives the
			// bare "null".
			get { return "[null]"; }
		}

		public override string FullName
		{
			get { return "[null]"; }
		}

		public override bool IsNested
		{
			get { return false; }
		}

		public override bool IsInterop
		{
			get { return false; }
		}

		public override bool IsEnum
		{
			get { return false; }
		}

		public override bool IsClass
		{
			get { return false; }
		}

		public override bool IsValueType
		{
			get { return false; }
		}

		public override DOMType DeclaringType
		{
			get { return null; }
		}

		public override bool IsVoid
		{
			get { return false; }
		}

		public override DOMType BaseType
		{
			get { return null; }
			// The base type is fixed at null, so assigning one throws NotSupportedException.
			set { throw new NotSupportedException(); }
		}

		public override bool IsInterface
		{
			get { return false; }
		}

		public override bool IsDelegate
		{
			get { return false; }
		}

		public override bool IsArray
		{
			get { return false; }
		}

		public override DOMAssembly Assembly
		{
			// The assembly is not stored on this instance; each read asks the mappings for it,
			// passing this type.
			get { return this.Mappings.GetAssembly(this); }
		}

		#endregion Properties - Overrides
		#region Methods - Overrides

		public override DOMMethod[] GetConstructors()
		{
			return new DOMMethod[0];
		}

		public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
		{
			return new DOMMethod[0];
		}

		public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
		{
			return new DOMMethod[0];
		}

		public override DOMMethod GetMethod(string strMethodName)
		{
			return null;
		}

		public override DOMType GetElementType()
		{
			return null;
		}

		public override DOMType[] GetInterfaces()
		{
			return new DOMType[0];
		}

		public override DOMEvent GetEvent(string strEventName)
		{
			return null;
		}

		public override DOMField[] GetFields(BindingFlags enmBindingFlags)
		{
			return new DOMField[0];
		}

		public override DOMType[] GetNestedTypes()
		{
			return new DOMType[0];
		}

		public override DOMProperty[] GetProperties()
		{
			return new DOMProperty[0];
		}

		public override bool IsAssignableFrom(DOMType objDOMType)
		{
			// Returns true for every argument without looking at it, so a null type counts as
			// assignable from any type.
			return true;
		}

		public override Array GetEnumValues()
		{
			// An empty object array satisfies the Array return type, so callers get zero values
			// instead of null.
			return new object[0];
		}

		public override string GetEnumValueName(object objEnumValue)
		{
			return string.Empty;
		}

		public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
		{
			return new DOMProperty[0];
		}

		public override DOMEvent[] GetEvents()
		{
			return new DOMEvent[0];
		}

		public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
		{
			return new DOMEvent[0];
		}

		public override string ToDisplayString(bool blnDisplayOwner)
		{
			// The blnDisplayOwner flag is ignored because DeclaringType is always null and there
			// is no owner to show.
			return "null";
		}

		#endregion Methods - Overrides
		#region Methods - Generic

		public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
		{
			// The type arguments are ignored and the same instance is returned, so applying two
			// type arguments still yields this null type.
			return this;
		}

		public override bool IsGenericTypeDefinition
		{
			get { return false; }
		}

		public override DOMType[] GetGenericArguments()
		{
			return new DOMType[0];
		}

		public override bool IsGenericParameter
		{
			get { return false; }
		}

		public override bool IsGenericType
		{
			get { return false; }
		}

		#endregion
		
		/// <summary>
		/// This is the only accessibility flag that is true; private, protected, internal and
		/// protected internal are all false.
		/// </summary>
		public override bool IsPublic
		{
			get { return true; }
		}
		
		public override bool IsPrivate
		{
			get { return false; }
		}
		
		public override bool IsProtected
		{
			get { return false; }
		}
		
		public override bool IsInternal
		{
			get { return false; }
		}
		
		public override bool IsProtectedInternal
		{
			get { return false; }
		}
	}
}
