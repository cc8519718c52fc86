using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
    /// A virtual DOM pointer type.
	/// </summary>
	internal class DOMPointerType : DOMType
	{
		#region Fields
		
        /// <summary>
		/// Holds the type wrapped by this instance.
		/// </summary>
		private readonly DOMType mobjElementType;

		/// <summary>
		/// These cache the derived names on first read, which assumes the element type's names do
		/// not change afterwards.
		/// </summary>
		private string mstrName;
		private string mstrFullName;
		#endregion

		#region Constructor
		/// <summary>
		/// Instantiates a new <see cref="DOMPointerType"/>.
		/// </summary>
		/// <param name="objSourceType">Specifies the element type.</param>
		internal DOMPointerType(DOMType objElementType) : base(objElementType.Mappings)
		{
            // There is no null check. A null element type already fails in the base constructor
            // call when its Mappings is read.
            mobjElementType = objElementType;
        }
		#endregion

		#region Virtual Members	

        /// <summary>
        /// Gets the value of an instance.
        /// </summary>
        public override object Instance
        {
            get
            {
                return this.mobjElementType.Instance;
            }
        }

		/// <summary>
		/// Gets the namespace of the type declaration.
		/// </summary>
		public override string Namespace
		{
			get
			{
				return this.mobjElementType.Namespace;
			}
		}

		/// <summary>
		/// Gets enum names of enum type.
		/// </summary>
		public override IEnumerable<string> GetEnumNames()
		{
			return this.mobjElementType.GetEnumNames();
		}

		/// <summary>
		/// Indicates if this type is a COM.
		/// </summary>
		public override bool IsCOM
		{
			get
			{
				return this.mobjElementType.IsCOM;
			}
		}

		/// <summary>
		/// Gets details regarding the COM information relevant for to a COM type.
		/// </summary>
		public override DOMTypeComInfo COMInfo
		{
			get
			{
				return this.mobjElementType.COMInfo;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a class is defined as nested and assigned a private, family-only, or assembly-only access modifier.
		/// </summary>
		public override bool IsNestedPrivate
		{
			get
			{
				return this.mobjElementType.IsNestedPrivate;
			}
		}

        /// <summary>
        /// Gets a DOM method of a delegate type by its type.
        /// </summary>
        public override DOMMethod GetDeledateMethod()
        {
            return this.mobjElementType.GetDeledateMethod();
        }

		/// <summary>
		/// Gets a value indicating whether a class is defined as nested and assigned a family-only, or family or assembly access modifier.
		/// </summary>
		public override bool IsNestedProtected
		{
			get
			{
				return this.mobjElementType.IsNestedProtected;
			}
		}

		/// <summary>
		/// Returns the type name.
		/// </summary>
		public override string Name
		{
			get
			{
				if (mstrName == null)
				{
					// The pointer name is the element name with a star appended. For example,
					// "Int32" becomes "Int32*".
					mstrName = string.Format("{0}*", this.mobjElementType.Name);
				}
				return mstrName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the type is passed by reference.
		/// </summary>
		public override bool IsByRef
		{
			get
			{
				// A pointer is never treated as by-ref, whatever the element type reports.
				return false;
			}
		}

        /// <summary>
		/// Returns the namespace qualified name of the type.
		/// </summary>
		public override string FullName
		{
			get
			{
				if (mstrFullName == null)
				{
					// For example, "System.Int32" becomes "System.Int32*". A name-keyed lookup of
					// the element type therefore never returns the pointer.
					mstrFullName = string.Format("{0}*", this.mobjElementType.FullName);
				}
				return mstrFullName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a class is nested.
		/// </summary>
		public override bool IsNested
		{
			get
			{
				// A pointer is never nested, even when its element type is nested, while
				// DeclaringType still forwards to the element.
				return false;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as common.
		/// </summary>
		public override bool IsCommon
		{
			get
			{
				return this.mobjElementType.IsCommon;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Implied.
		/// </summary>
		public override bool IsImplied
		{
			get
			{
				return this.mobjElementType.IsImplied;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as ActiveX.
		/// </summary>
		public override bool IsActiveX
		{
			get
			{
				return this.mobjElementType.IsActiveX;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Mapped.
		/// </summary>
		public override bool IsMapped
		{
			get
			{
				return this.mobjElementType.IsMapped;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Missing.
		/// </summary>
		public override bool IsMissing
		{
			get
			{
				return this.mobjElementType.IsMissing;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Source.
		/// </summary>
		public override bool IsSource
		{
			get
			{
				return this.mobjElementType.IsSource;
            }
        }

        /// <summary>
        /// Holds the solution in which the mapping should be resolved.
        /// </summary>
        public override DOMMappingSolution MappingSolution
        {
            get
            {
                return this.mobjElementType.MappingSolution;
            }
        }

		/// <summary>
		/// Indicates if this type is marked as inside code boundaries.
		/// </summary>
		public override bool IsCode
		{
			get
			{
				return this.mobjElementType.IsCode;
			}
		}

		/// <summary>
        /// Gets the specified member declared in the context of this dom type.
		/// </summary>
		protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			return ((IDOMCodeContext)this.mobjElementType).GetMember(objMemberReference);
        }

		/// <summary>
		/// Gets a value indicating scope type into the current context.
		/// </summary>
		protected override DOMType GetContextScopeType()
		{
			return ((IDOMCodeContext)this.mobjElementType).ScopeType;
        }

		/// <summary>
        /// Gets the specified type declared or used in the context of this dom type.
		/// </summary>
		protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return ((IDOMCodeContext)this.mobjElementType).GetType(objTypeReference);
		}

        /// <summary>
        /// Indicates if this type is marked as interop.
        /// </summary>
        public override bool IsInterop
        {
            get
            {
                return this.mobjElementType.IsInterop;
            }
        }

		/// <summary>
		/// Indicates if this type is an enumeration.
		/// </summary>
		public override bool IsEnum
		{
			get
			{
				return this.mobjElementType.IsEnum;
			}
		}

		/// <summary>
		/// Indicates if this type is an class (and not interface).
		/// </summary>
		public override bool IsClass
		{
			get
			{
				return this.mobjElementType.IsClass;
			}
		}

		/// <summary>
		/// Indicates wheter this type is a value type.
		/// </summary>
		public override bool IsValueType
		{
			get
			{
				return this.mobjElementType.IsValueType;
			}
		}

		/// <summary>
		/// Gets the non wrapper decleraing type or null if it native.
		/// </summary>
		public override DOMType DeclaringType
		{
			get
			{
				return this.mobjElementType.DeclaringType;
			}
		}

		/// <summary>
		/// Indicates if this type is void type.
		/// </summary>
		public override bool IsVoid
		{
			get
			{
				return this.mobjElementType.IsVoid;
			}
		}

		/// <summary>
		/// Gets or sets the base type for this expression.
		/// </summary>
		public override DOMType BaseType
		{
			get
			{
				// The getter returns the element type itself as the base, but the setter writes to
				// the element type's own BaseType. A value that is set does not read back here.
				return this.mobjElementType;
			}
			set
			{
				this.mobjElementType.BaseType = value;
			}
		}

		/// <summary>
		/// Indicates if this type is an interface.
		/// </summary>
		public override bool IsInterface
		{
			get
			{
				return this.mobjElementType.IsInterface;
			}
		}

		/// <summary>
		/// Indicates if this type is an delegate (and not interface).
		/// </summary>
		public override bool IsDelegate
		{
			get
			{
				return this.mobjElementType.IsDelegate;
			}
		}

		/// <summary>
		/// Holds whether this type is an array.
		/// </summary>
		public override bool IsArray
		{
			get
			{
				// A pointer is never an array, whatever the element type reports.
				return false;
			}
		}

        /// <summary>
        /// Indicate if a type is a pointer.
        /// </summary>
        public override bool IsPointer
        {
            get
            {
                // Always true for this wrapper, independent of the element type.
                return true;
            }
        }

		/// <summary>
		/// Returns the assembly this type is declared in.
		/// </summary>
		public override DOMAssembly Assembly
		{
			get
			{
				return this.mobjElementType.Assembly;
			}
		}
        
        /// <summary>
		/// Gets the default construtor if exists, otherwise null.
		/// </summary>
		/// <returns>Either null or the default constructor</returns>
		public override DOMMethod[] GetConstructors()
		{
			return this.mobjElementType.GetConstructors();
        }

		/// <summary>
		/// Gets all constructors.
		/// </summary>
		public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetConstructors(enmBindingFlags);
        }

		/// <summary>
		/// Gets members that match BindingFlags.
		/// </summary>
		/// <param name="enmBindingFlags"></param>
		/// <returns></returns>
		public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetMethods(enmBindingFlags);
		}

		/// <summary>
		/// Gets method by specified name.
		/// </summary>
		public override DOMMethod GetMethod(string strMethodName)
		{
			return this.mobjElementType.GetMethod(strMethodName);
		}

        /// <summary>
        /// Gets the type this type is an element of.
        /// </summary>
        public override DOMType GetElementType()
        {
            // Returns the wrapped type directly, which lets pointer-to-pointer comparisons in
            // IsAssignableFrom recurse on element types.
            return this.mobjElementType;
        }

        /// <summary>
        /// Gets all the interfaces.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetInterfaces()
        {
            return this.mobjElementType.GetInterfaces();
        }

		/// <summary>
		/// Returns the event for this type.
		/// </summary>
		public override DOMEvent GetEvent(string strEventName)
		{
			return this.mobjElementType.GetEvent(strEventName);
		}

		/// <summary>
		/// Gets fields that match BindingFlags.
		/// </summary>
		/// <param name="enmBindingFlags"></param>
		/// <returns></returns>
		public override DOMField[] GetFields(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetFields(enmBindingFlags);
		}

		/// <summary>
		/// Gets all nested types.
		/// </summary>
		public override DOMType[] GetNestedTypes()
		{
			// Pointers expose no nested types, even when the element type has some.
			return new DOMType[0];
		}

		/// <summary>
		/// Gets all properties.
		/// </summary>
		public override DOMProperty[] GetProperties()
		{
			return this.mobjElementType.GetProperties();
		}

		/// <summary>
		/// Determines if a type if assignable from the specified type.
		/// </summary>
		public override bool IsAssignableFrom(DOMType objDOMType)
		{
			// Only another pointer qualifies, and the check is then made element to element. For
			// example, T* is assignable from U* exactly when T is assignable from U. Null and
			// non-pointers give false.
			return objDOMType != null && objDOMType.IsPointer && this.mobjElementType.IsAssignableFrom(objDOMType.GetElementType());
        }

		/// <summary>
		/// Gets enum values.
		/// </summary>
		public override Array GetEnumValues()
		{
			return this.mobjElementType.GetEnumValues();
		}

		/// <summary>
		/// Gets enum value name.
		/// </summary>
		public override string GetEnumValueName(object objEnumValue)
		{
			return this.mobjElementType.GetEnumValueName(objEnumValue);
		}

		/// <summary>
		/// Gets properties that match BindingFlags.
		/// </summary>
		public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetProperties(enmBindingFlags);
		}

        /// <summary>
        /// Gets the member entity by object instance.
        /// </summary>
        public override DOMEntity GetMemberEntityFromInstance(object objInstance)
        {
            return this.mobjElementType.GetMemberEntityFromInstance(objInstance);            
        }
		
		/// <summary>
		/// Gets all events.
		/// </summary>
		public override DOMEvent[] GetEvents()
		{
			return this.mobjElementType.GetEvents();
		}

		/// <summary>
		/// Gets events that match BindingFlags.
		/// </summary>
		public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
		{
			return this.mobjElementType.GetEvents(enmBindingFlags);
		}
        
        public override string ToString()
        {
            // ToString shows the starred full name, so a pointer prints as "System.Int32*".
            return this.FullName;
        }
        #endregion

        #region GenericType
        /// <summary>
        /// Gets all the generic arguments.
        /// </summary>
        public override DOMType[] GetGenericArguments()
        {
            return this.mobjElementType.GetGenericArguments();
        }

        /// <summary>
        /// Creates a new generic type.
        /// </summary>
        /// <param name="arrTypeArguments">Type arguments for new generic type.</param>
        /// <returns>A new generic type.</returns>
        public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
        {
            // The result is the element type's generic construction and is not wrapped as a
            // pointer again.
            return this.mobjElementType.MakeGenericType(arrTypeArguments);
        }

        /// <summary>
        /// Indicates if this type is a generic type definition.
        /// </summary>
        public override bool IsGenericTypeDefinition
        {
            get
            {
                return this.mobjElementType.IsGenericTypeDefinition;
            }
        }

        /// <summary>
		/// Indicates if a type is a generic parameter.
		/// </summary>
		public override bool IsGenericParameter
		{
			get
			{
				return this.mobjElementType.IsGenericParameter;
			}
		}

        /// <summary>
		/// Indicates if a type is generic.
		/// </summary>
		public override bool IsGenericType
		{
			get
			{
				return this.mobjElementType.IsGenericType;
			}
		}
        #endregion

        #region Virtual Properties
		/// <summary>
		/// Indicate if a type is public.
		/// </summary>
		public override bool IsPublic
		{
			get
			{
				return this.mobjElementType.IsPublic;
			}
		}
		
		/// <summary>
		/// Indicate if a type is private.
		/// </summary>
		public override bool IsPrivate
		{
			get
			{
				return this.mobjElementType.IsPrivate;
			}
		}

		/// <summary>
		/// Indicate if a type is protected.
		/// </summary>
		public override bool IsProtected
		{
			get
			{
				return this.mobjElementType.IsProtected;
			}
		}
		
		/// <summary>
		/// Indicate if a type is internal.
		/// </summary>
		public override bool IsInternal
		{
			get
			{
				return this.mobjElementType.IsInternal;
			}
		}
		
		/// <summary>
		/// Indicate if a type is protected internal.
		/// </summary>
		public override bool IsProtectedInternal
		{
			get
			{
				return this.mobjElementType.IsProtectedInternal;
			}
		}
        #endregion
    }
}
