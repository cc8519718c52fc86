/*
 * Stands for a generic argument, such as a type parameter, in one of two states. Built by the
 * internal constructor, it is unbound: Name and ToString give the argument name, and Namespace is
 * "*". IsGenericParameter and IsPublic are true, the other flags are false, array queries return
 * empty arrays and single lookups return null. MakeTypeArgument creates a separate bound instance
 * with the same mappings and argument name, which forwards every property and method to the bound
 * type. The unbound instance is left unchanged, so both can be used side by side.
 */
#region Imports

using System;

using Mono.Cecil;
using System.Reflection;
using System.Collections.Generic;

using System.Collections;

#endregion

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A type that returns upon a generic argument such as "!0" or "[T]"
    /// </summary>
    internal class DOMGenericArgumentType : DOMType
    {
        #region Fields

        /// <summary>
        /// Hold the GenericArgument type name
        /// </summary>
        private readonly string mstrArgumentName;

        /// <summary>
        /// Holds an internal full name value.
        /// </summary>
        private string mstrFullName;

		/// <summary>
		/// Null for an unbound argument. It is set only by the private constructor that
		/// MakeTypeArgument uses, and is never changed afterwards.
		/// </summary>
		private readonly DOMType mobjArgumentType = null;

        #endregion Fields

        #region C'Tor/D'Tor

        /// <summary>
        /// Initializes a new instance of the <see cref="DOMGenericArgumentType"/> class.
        /// </summary>
        /// <param name="objMappings">The mappings.</param>
        /// <param name="strArgumentName">Name of the argument.</param>
        internal DOMGenericArgumentType(DOMMappings objMappings, string strArgumentName)
            : base(objMappings)
        {
            // Leaves the bound type null, so this instance stays unbound for its whole life.
            this.mstrArgumentName = strArgumentName;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="DOMGenericArgumentType"/> class.
		/// </summary>
		/// <param name="objMappings">The mappings.</param>
		/// <param name="strArgumentName">Name of the argument.</param>
		/// <param name="objArgumentType">The argument type.</param>
		private DOMGenericArgumentType(DOMMappings objMappings, string strArgumentName, DOMType objArgumentType)
			 : base(objMappings)
		{
			this.mstrArgumentName = strArgumentName;
			this.mobjArgumentType = objArgumentType;
		}

        #endregion //C'Tor/D'Tor

        #region Properties

		public override object Instance
		{
			get 
			{
				// Single-value lookups forward to the bound type and give null when unbound.
				if (mobjArgumentType != null)
				{
					return mobjArgumentType.Instance;
				}
				
				return null;
			}
		}

		public override bool IsCOM
		{
			get
			{
				// Flag properties forward to the bound type and are false when unbound. The same
				// pattern holds for the flags further down.
				return ((mobjArgumentType != null) && (mobjArgumentType.IsCOM));
			}
		}
		
		public override IEnumerable<string> GetEnumNames()
		{
			if (mobjArgumentType != null)
			{
				return mobjArgumentType.GetEnumNames();
			}

			// Unbound arguments report no enum names. The result is an empty array, never null.
			return new string[0];
		}
		
		public override DOMTypeComInfo COMInfo
		{
			get
			{
				if (mobjArgumentType != null)
				{
					return mobjArgumentType.COMInfo;
				}

				return null;
			}
		}

		public override DOMMethod GetDeledateMethod()
		{
			if (mobjArgumentType != null)
			{
				return mobjArgumentType.GetDeledateMethod();
			}
			
			return null;
		}

		/// <summary>
		/// mobjArgumentType is readonly, so binding creates a new instance. For example, an unbound
		/// "T" bound to Int32 yields a second object whose Name and FullName come from Int32, while
		/// its ArgumentName stays "T".
		/// </summary>
		internal DOMGenericArgumentType MakeTypeArgument(DOMType objTypeArgument)
		{
			return new DOMGenericArgumentType(this.Mappings, this.mstrArgumentName, objTypeArgument);
		}

        public override string Namespace
        {
            get
            {
				if (mobjArgumentType != null)
				{
					return mobjArgumentType.Namespace;
				}
			
				// "*" marks the namespace of an unbound argument.
				return "*";
            }
        }

        public override string Name
        {
            get
            {
				if (mobjArgumentType != null)
				{
					return mobjArgumentType.Name;
				}

                // When unbound, the display name is the argument name itself.
                return this.mstrArgumentName;
            }
        }

        /// <summary>
        /// Gets the "GenericArgument" name of the type (such as "!0" or "[T]" etc.
        /// </summary>
        /// <value>The type name.</value>
        public string ArgumentName
        {
            get
            {
                return this.mstrArgumentName;
            }
        }

		public DOMType ArgumentType
		{
			get 
			{
				return this.mobjArgumentType;
			}
		}
		
        public override bool IsNested
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsNested));
            }
        }

        public override bool IsByRef
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsByRef));
            }
        }

        public override bool IsEnum
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsEnum));
            }
        }

        public override bool IsClass
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsClass));
            }
        }

        public override bool IsValueType
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsValueType));
            }
        }

        public override DOMType DeclaringType
        {
            get
            {
				if (mobjArgumentType != null)
				{
					return mobjArgumentType.DeclaringType;
				}
			
				return null;
            }
        }

        public override bool IsVoid
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsVoid));
            }
        }

        public override DOMType BaseType
        {
            get
            {
                if (this.mobjArgumentType != null)
                {
                    return mobjArgumentType.BaseType;
                }

                return null;
            }
            // Setting this through a bound argument changes the bound DOMType object itself. When
            // unbound, there is no type to set it on, so NotSupportedException is thrown.
            set
            {
                if (this.mobjArgumentType != null)
                {
                    this.mobjArgumentType.BaseType = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public override bool IsInterface
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsInterface));
            }
        }

        public override bool IsDelegate
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsDelegate));
            }
        }

        public override bool IsArray
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsArray));
            }
        }

        public override DOMAssembly Assembly
        {
            get
            {
                if (this.mobjArgumentType != null)
                {
                    return this.mobjArgumentType.Assembly;
                }

                return null;
            }
        }
		
        #endregion Properties

        #region Methods

        public override DOMMethod[] GetConstructors()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetConstructors();
            }

            // Unbound lookups that return arrays give empty arrays, so callers can enumerate them
            // without a null check.
            return new DOMMethod[0];
        }		

        public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetConstructors(enmBindingFlags);
            }

            return new DOMMethod[0];
        }		

        public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetMethods(enmBindingFlags);
            }

            return new DOMMethod[0];
        }		

        public override DOMMethod GetMethod(string strMethodName)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetMethod(strMethodName);
            }

            return null;
        }		

        public override DOMType GetElementType()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetElementType();
            }

            return null;
        }		

        public override DOMType[] GetInterfaces()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetInterfaces();
            }

            return new DOMType[0];
        }

        public override DOMEvent GetEvent(string strEventName)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetEvent(strEventName);
            }

            return null;
        }		

        public override DOMField[] GetFields(BindingFlags enmBindingFlags)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetFields(enmBindingFlags);
            }

            return new DOMField[0];
        }		

        public override DOMType[] GetNestedTypes()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetNestedTypes();
            }

            return new DOMType[0];
        }

        public override DOMProperty[] GetProperties()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetProperties();
            }

            return new DOMProperty[0];
        }

        public override bool IsAssignableFrom(DOMType objDOMType)
        {
            // When unbound, nothing is assignable to it, and the argument is not examined.
            return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsAssignableFrom(objDOMType)));
        }

        public override Array GetEnumValues()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetEnumValues();
            }

            // An empty object[] serves as the enum values array when unbound.
            return new object[0];
        }

        public override string GetEnumValueName(object objEnumValue)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetEnumValueName(objEnumValue);
            }

            // When unbound, every enum value maps to an empty name.
            return string.Empty;
        }

        public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetProperties(enmBindingFlags);
            }

            return new DOMProperty[0];
        }		

        public override DOMEvent[] GetEvents()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetEvents();
            }

            return new DOMEvent[0];
        }

        public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.GetEvents(enmBindingFlags);
            }

            return new DOMEvent[0];
        }

        /// <summary>
        /// Full XML DOM type name
        /// </summary>
        /// <example>TypeEntity[System:Int32]</example>
        /// <value></value>
        public override string FullName
        {
            get
            {
                // Bound full names come from the bound type on every read and are not cached in
                // mstrFullName.
                if (this.mobjArgumentType != null)
                {
                    return this.mobjArgumentType.FullName;
                }
                else
                {
                    // Built once per instance and then cached, using a new GUID in "P" format
                    // (parenthesized and hyphen-separated). Two unbound arguments both named T
                    // therefore still get different full names.
                    if (this.mstrFullName == null)
                    {
                        this.mstrFullName = string.Format("?:{0}_{1}", this.mstrArgumentName, Guid.NewGuid().ToString("P"));
                    }

                    return this.mstrFullName;
                }
            }
        }

        public override bool IsMissing
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsMissing));
            }
        }

        public override bool IsReportable
        {
            get
            {
                return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsReportable));
            }
        }

        public override string ToDisplayString(bool blnDisplayOwner)
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.ToDisplayString(blnDisplayOwner);
            }

            // When unbound, the owner flag is ignored and only the argument name is shown.
            return this.mstrArgumentName;
        }

        public override string ToString()
        {
            if (this.mobjArgumentType != null)
            {
                return this.mobjArgumentType.ToString();
            }

            return this.mstrArgumentName;
        }

		public override DOMType[] GetGenericArguments()
		{
			if (this.mobjArgumentType != null)
			{
				return this.mobjArgumentType.GetGenericArguments();
			}
			
			// When unbound, the argument has no generic arguments of its own, so an empty array is
			// returned.
			return new DOMType[0];
		}
		
		
		public override bool IsNestedPrivate
		{
			get 
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsNestedPrivate));
			}
		}

		public override bool IsNestedProtected
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsNestedProtected));
			}
		}
		
		public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
		{
			if (this.mobjArgumentType != null)
			{
				return this.mobjArgumentType.MakeGenericType(arrTypeArguments);
			}
			
			// When unbound, the placeholder itself is returned and the type arguments are ignored.
			return this;
		}
		
		public override bool IsGenericTypeDefinition
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsGenericTypeDefinition));
			}
		}
		
		public override bool IsGenericParameter
		{
			get 
			{
				// Unbound counts as a generic parameter. Once bound, the answer comes from the
				// bound type, so an argument bound to Int32 reports whatever Int32's DOMType
				// reports.
				return ((this.mobjArgumentType == null) || (this.mobjArgumentType.IsGenericParameter));
			}
		}
		
		public override bool IsGenericType
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsGenericType));
			}
		}

		public override bool IsPublic
		{
			get
			{
				// Unbound counts as public, while IsPrivate, IsProtected, IsInternal and
				// IsProtectedInternal below all report false.
				return ((this.mobjArgumentType == null) || (this.mobjArgumentType.IsPublic));
			}
		}

		public override bool IsPrivate
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsPrivate));
			}
		}

		public override bool IsProtected
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsProtected));
			}
		}

		public override bool IsInternal
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsInternal));
			}
		}

		public override bool IsProtectedInternal
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsProtectedInternal));
			}
		}

		public override bool IsActiveX
		{
			get
			{
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsActiveX));
			}
		}

		public override bool IsMapped
		{
			get
			{
				// A bound argument follows the bound type's mapped status. An unbound one is never
				// mapped.
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsMapped));
			}
		}

		public override bool IsCommon
		{
			get
			{
				// The common flag works the same way: it follows the bound type when there is one,
				// and is false otherwise.
				return ((this.mobjArgumentType != null) && (this.mobjArgumentType.IsCommon));
			}
		}

        #endregion Methods
    }
}
