using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	#region Using

	#endregion Using
	
	/// <summary>
	/// Represents a DOM Nullable element.
	/// </summary>
	internal class DOMNullableType : DOMType
	{
		#region Fields

		/// <summary>
		/// The element type.
		/// </summary>
		private readonly DOMType mobjElementType;

		/// <summary>
		/// The name.
		/// </summary>
		private string mstrName;

		/// <summary>
		/// The full name.
		/// </summary>
		private string mstrFullName;
		
		#endregion Fields

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DOMNullableType"/> class.
		/// </summary>
		/// <param name="objElementType">Type of the obj element.</param>
		internal DOMNullableType(DOMType objElementType) : base(objElementType.Mappings)
		{
			// Almost every member forwards to this element type, so it must not be null; the base
			// call already reads its Mappings.
			this.mobjElementType = objElementType;
		}

		#endregion Constructors

		#region Properties
		
		/// <summary>
		/// Gets the namespace.
		/// </summary>
		/// <value>The namespace.</value>
		public override string Namespace
		{
			get
			{
				return this.mobjElementType.Namespace;
			}
		}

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
				return this.mobjElementType.IsCOM;
			}
		}

		/// <summary>
		/// Gets the enum names.
		/// </summary>
		/// <returns></returns>
		public override IEnumerable<string> GetEnumNames()
		{
			// Returns an empty list even when the element type is an enum, unlike GetEnumValues,
			// which forwards.
			return new string[0];
		}
		
		/// <summary>
		/// Gets the deledate method.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetDeledateMethod()
		{
			return this.mobjElementType.GetDeledateMethod();
		}

		/// <summary>
		/// Gets the COM info.
		/// </summary>
		/// <value>The COM info.</value>
		public override DOMTypeComInfo COMInfo
		{
			get
			{
				return this.mobjElementType.COMInfo;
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
				return this.mobjElementType.IsNestedPrivate;
			}
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value></value>
		public override object Instance
		{
			get
			{
				return this.mobjElementType.Instance;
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
				return this.mobjElementType.IsNestedProtected;
			}
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				if (this.mstrName == null)
				{
					// The short name gets a trailing "?", e.g. "Int32?", as does the full name;
					// both are cached on first read.
					this.mstrName = string.Format("{0}?", this.mobjElementType.Name);
				}
				return this.mstrName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is pointer.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is pointer; otherwise, <c>false</c>.
		/// </value>
		public override bool IsPointer
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value></value>
		public override string FullName
		{
			get
			{
				if (this.mstrFullName == null)
				{
					// Built once, e.g. "System.Int32" becomes "System.Int32?".
					this.mstrFullName = string.Format("{0}?", this.mobjElementType.FullName);
				}
				return this.mstrFullName;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is nested.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is nested; otherwise, <c>false</c>.
		/// </value>
		public override bool IsNested
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is common.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is common; otherwise, <c>false</c>.
		/// </value>
		public override bool IsCommon
		{
			get
			{
				return this.mobjElementType.IsCommon;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is implied.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is implied; otherwise, <c>false</c>.
		/// </value>
		public override bool IsImplied
		{
			get
			{
				return this.mobjElementType.IsImplied;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is active X.
		/// </summary>
		/// <value><c>true</c> if this instance is active X; otherwise, <c>false</c>.</value>
		public override bool IsActiveX
		{
			get
			{
				return this.mobjElementType.IsActiveX;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is mapped.
		/// </summary>
		/// <value><c>true</c> if this instance is mapped; otherwise, <c>false</c>.</value>
		public override bool IsMapped
		{
			get
			{
				return this.mobjElementType.IsMapped;
			}
		}

		public override bool IsMissing
		{
			get
			{
				return this.mobjElementType.IsMissing;
			}
		}

		public override bool IsSource
		{
			get
			{
				return this.mobjElementType.IsSource;
			}
		}

		public override DOMMappingSolution MappingSolution
		{
			get
			{
				return this.mobjElementType.MappingSolution;
			}
		}

		public override bool IsCode
		{
			get
			{
				return this.mobjElementType.IsCode;
			}
		}

		protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			// Member and type lookups in code context are passed to the element type, which must
			// implement IDOMCodeContext or the cast throws.
			return ((IDOMCodeContext)this.mobjElementType).GetMember(objMemberReference);
		}

		protected override DOMType GetContextScopeType()
		{
			return ((IDOMCodeContext)this.mobjElementType).ScopeType;
		}

		protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return ((IDOMCodeContext)this.mobjElementType).GetType(objTypeReference);
		}

		/// <summary>
		/// Gets a value indicating whether this instance is interop.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is interop; otherwise, <c>false</c>.
		/// </value>
		public override bool IsInterop
		{
			get
			{
				return this.mobjElementType.IsInterop;
			}

		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is enum.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is enum; otherwise, <c>false</c>.
		/// </value>
		public override bool IsEnum
		{
			get
			{
				return this.mobjElementType.IsEnum;
			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is class.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is class; otherwise, <c>false</c>.
		/// </value>
		public override bool IsClass
		{
			get
			{
				return this.mobjElementType.IsClass;
			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is value type.
		/// </summary>
		/// <value><c>true</c> if this instance is value type; otherwise, <c>false</c>.</value>
		public override bool IsValueType
		{
			get
			{
				return this.mobjElementType.IsValueType;
			}
		}

		/// <summary>
		/// Gets the type of the dclaring.
		/// </summary>
		/// <value>The type of the dclaring.</value>
		public override DOMType DeclaringType
		{
			get
			{
				return this.mobjElementType.DeclaringType;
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
				return this.mobjElementType.IsVoid;
			}
		}

		/// <summary>
		/// Gets or sets the type of the base.
		/// </summary>
		/// <value>The type of the base.</value>
		public override DOMType BaseType
		{
			get
			{
				// The element type is reported as the base type, and setting it changes the
				// element type's base, not this wrapper.
				return this.mobjElementType;
			}
			set
			{
				this.mobjElementType.BaseType = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is interface.
		/// </summary>
		/// <value><c>true</c> if this instance is interface; otherwise, <c>false</c>.</value>
		public override bool IsInterface
		{
			get
			{
				return this.mobjElementType.IsInterface;
			}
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
				return this.mobjElementType.IsDelegate;
			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is array.
		/// </summary>
		/// <value><c>true</c> if this instance is array; otherwise, <c>false</c>.</value>
		public override bool IsArray
		{
			get
			{
				// A nullable wrapper is never an array.
				return false;
			}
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
				return true;
			}

		}

		/// <summary>
		/// Gets the assembly.
		/// </summary>
		/// <value>The assembly or null if this type doesn't declare one.</value>
		public override DOMAssembly Assembly
		{
			get
			{
				return this.mobjElementType.Assembly;
			}
		}


		
		#endregion Properties

		#region Methods

		/// <summary>
		/// Gets the constructors.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod[] GetConstructors()
		{
			return this.mobjElementType.GetConstructors();
		}

		/// <summary>
		/// Gets the constructors.
		/// </summary>
		/// <param name="enmBindingFlags">The binding flags.</param>
		/// <returns></returns>
		public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetConstructors(enmBindingFlags);
		}

		/// <summary>
		/// Gets the methods.
		/// </summary>
		/// <param name="enmBindingFlags">The binding flags.</param>
		/// <returns></returns>
		public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetMethods(enmBindingFlags);
		}

		/// <summary>
		/// Gets the method in the type.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetMethod(string strMethodName)
		{
			return this.mobjElementType.GetMethod(strMethodName);
		}

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <returns></returns>
		public override DOMType GetElementType()
		{
			return this.mobjElementType;
		}

		/// <summary>
		/// Gets the interfaces.
		/// </summary>
		/// <returns></returns>
		public override DOMType[] GetInterfaces()
		{
			return this.mobjElementType.GetInterfaces();
		}

		/// <summary>
		/// Gets the events.
		/// </summary>
		/// <returns></returns>
		public override DOMEvent GetEvent(string strEventName)
		{
			return this.mobjElementType.GetEvent(strEventName);
		}

		/// <summary>
		/// Gets the fields.
		/// </summary>
		/// <returns></returns>
		public override DOMField[] GetFields(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetFields(enmBindingFlags);
		}

		/// <summary>
		/// Gets the nested types.
		/// </summary>
		/// <returns></returns>
		public override DOMType[] GetNestedTypes()
		{
			// Returns no nested types although most other member queries forward to the element
			// type.
			return new DOMType[0];
		}

		/// <summary>
		/// Gets the properties.
		/// </summary>
		/// <returns></returns>
		public override DOMProperty[] GetProperties()
		{
			return this.mobjElementType.GetProperties();
		}

		/// <summary>
		/// Determines whether the specified DOM info is assignable from current instance.
		/// </summary>
		/// <param name="objDOMType">Type of the obj DOM.</param>
		/// <returns>
		/// 	<c>true</c> if the specified obj DOM is assignable; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsAssignableFrom(DOMType objDOMType)
		{
			// A null type is never assignable.
			if (objDOMType != null)
			{
				// A nullable source is unwrapped first, so "int?" accepts both "int" and another
				// "int?" through the element type's own rules.
				if (objDOMType.IsNullable)
				{
					return this.mobjElementType.IsAssignableFrom(objDOMType.GetElementType());
				}
				return this.mobjElementType.IsAssignableFrom(objDOMType);
			}
			return false;
		}

		/// <summary>
		/// Gets the enum values.
		/// </summary>
		/// <returns></returns>
		public override Array GetEnumValues()
		{
			return this.mobjElementType.GetEnumValues();
		}

		/// <summary>
		/// Gets the name of the enum value.
		/// </summary>
		/// <param name="objEnumValue">The enum value.</param>
		/// <returns></returns>
		public override string GetEnumValueName(object objEnumValue)
		{
			return this.mobjElementType.GetEnumValueName(objEnumValue);
		}

		/// <summary>
		/// Gets the properties.
		/// </summary>
		/// <param name="enmBindingFlags">The binding flags.</param>
		/// <returns></returns>
		public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetProperties(enmBindingFlags);
		}

		/// <summary>
		/// Gets the events.
		/// </summary>
		/// <returns></returns>
		public override DOMEvent[] GetEvents()
		{
			return this.mobjElementType.GetEvents();
		}

		/// <summary>
		/// Gets the events.
		/// </summary>
		/// <param name="enmBindingFlags">The binding flags.</param>
		/// <returns></returns>
		public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetEvents(enmBindingFlags);
		}
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// Prints the "?" form, e.g. "System.Int32?".
			return this.FullName;
		}

		/// <summary>
		/// Gets the generic arguments.
		/// </summary>
		/// <returns></returns>
		public override DOMType[] GetGenericArguments()
		{
			return this.mobjElementType.GetGenericArguments();
		}
		
		/// <summary>
		/// Makes the generic type.
		/// </summary>
		/// <param name="arrTypeArguments">Type arguments.</param>
		/// <returns></returns>
		public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
		{
			return this.mobjElementType.MakeGenericType(arrTypeArguments);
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
				return this.mobjElementType.IsGenericTypeDefinition;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is generic parameter.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is generic parameter; otherwise, <c>false</c>.
		/// </value>
		public override bool IsGenericParameter
		{
			get
			{
				return this.mobjElementType.IsGenericParameter;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is generic type.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is generic type; otherwise, <c>false</c>.
		/// </value>
		public override bool IsGenericType
		{
			get
			{
				return this.mobjElementType.IsGenericType;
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
				return this.mobjElementType.IsPublic;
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
				return this.mobjElementType.IsPrivate;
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
			get
			{
				return this.mobjElementType.IsProtected;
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
			get
			{
				return this.mobjElementType.IsInternal;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is protected internal.
		/// </summary>
		public override bool IsProtectedInternal
		{
			get
			{
				return this.mobjElementType.IsProtectedInternal;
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
				// A nullable wrapper is never by reference.
				return false;
			}
		}
		
		#endregion Methods
	}
}
