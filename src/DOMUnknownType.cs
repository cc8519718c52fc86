/*
 * Placeholder type for references that cannot be resolved. It names itself "[Unknown]", is public,
 * and reports false for every kind flag such as class, enum, interface or array. Member and enum
 * queries return empty arrays, except the single-item lookups, which return null. BaseType and
 * Assembly are the only members that go to Mappings. IsAssignableFrom accepts any type, and
 * MakeGenericType returns the same instance, so an unknown type stays unknown through generic
 * instantiation.
 */
using Gizmox.SoldeLia.Migration.Common;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMUnknownType : DOMType
	{
		public DOMUnknownType( DOMMappings objMappings ) : base( objMappings )
		{
		}
		
		public override bool IsNull
		{
			get { return false; }
		}

		public override bool IsCOM
		{
			get { return false; }
		}

		public override IEnumerable<string> GetEnumNames()
		{
			// Enum queries return empty results instead of throwing, even though IsEnum is false.
			return new string[0];
		}

		public override DOMMethod GetDeledateMethod()
		{
			
			// Returns null; callers must check for it before use.
			return null;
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
			// Name and FullName use the bracketed "[Unknown]", while ToDisplayString returns
			// "Unknown" without brackets.
			get { return "[Unknown]"; }
		}

		public override string FullName
		{
			get { return "[Unknown]"; }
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
			get
			{
				// Looks up System.Object through Mappings on each read; the base type cannot be
				// changed, so the setter throws.
				return Mappings.GetType(typeof(System.Object));
			}
			set
			{
				throw new NotSupportedException();
			}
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
			// The assembly is resolved by Mappings for this instance rather than stored here.
			get { return Mappings.GetAssembly(this); }
		}

		public override DOMMethod[] GetConstructors()
		{
			return new DOMMethod[0];
		}

		public override DOMMethod[] GetConstructors( BindingFlags enmBindingFlags )
		{
			return new DOMMethod[0];
		}

		public override DOMMethod[] GetMethods( BindingFlags enmBindingFlags )
		{
			return new DOMMethod[0];
		}

		public override DOMMethod GetMethod( string strMethodName )
		{
			// Single-item lookups such as this one and GetEvent return null, while the plural
			// lookups return empty arrays.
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

		public override DOMEvent GetEvent( string strEventName )
		{
			return null;
		}

		public override DOMField[] GetFields( BindingFlags enmBindingFlags )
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
			// Returns true for any argument, null included, since it is never read, so
			// assignability checks against an unknown type always pass.
			return true;
		}

		public override System.Array GetEnumValues()
		{
			return new object[0];
		}

		public override string GetEnumValueName( object objEnumValue )
		{
			return string.Empty;
		}

		public override DOMProperty[] GetProperties( BindingFlags enmBindingFlags )
		{
			return new DOMProperty[0];
		}

		public override DOMEvent[] GetEvents()
		{
			return new DOMEvent[0];
		}

		public override DOMEvent[] GetEvents( BindingFlags enmBindingFlags )
		{
			return new DOMEvent[0];
		}

		public override string ToDisplayString( bool blnDisplayOwner )
		{
			return "Unknown";
		}

		public override DOMType MakeGenericType( DOMType[] arrTypeArguments )
		{
			// Ignores the type arguments and returns this same instance.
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
			get{ return false; }
		}

		public override bool IsPublic
		{
			// Public is the only access flag that is true; private, protected, internal and
			// protected internal are all false.
			get { return true;; }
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
			get { return false;; }
		}

		public override bool IsProtectedInternal
		{
			get { return false; }
		}
	}
}
