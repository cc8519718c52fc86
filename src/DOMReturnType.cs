using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// A virtual DOM type that wraps around a DOM type, represents a return type of a element invocation.
	/// </summary>
	internal class DOMReturnType : DOMType
    {
        #region Members

        /// <summary>
        /// Holds the return element.
        /// </summary>
        private readonly DOMType mobjReturnType;

        /// <summary>
        /// Holds the returning element.
        /// </summary>
        private readonly DOMElement mobjReturningElement;

        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a new <see cref="DOMReturnType"/>.
        /// </summary>
        /// <param name="objReturningElement">Specifies the returning element.</param>
        /// <param name="objReturnElement">Specifies the return element.</param>
        protected DOMReturnType(DOMElement objReturningElement, DOMType objReturnType) : base(objReturningElement.Mappings)
        {
            //Check parameters.
            if (objReturningElement == null)
            {
                // Note that the base constructor has already read objReturningElement.Mappings by
                // the time this check runs.
                throw new ArgumentNullException("objReturningElement");
            }

            //Check parameters.
            if (objReturnType == null)
            {
                throw new ArgumentNullException("objReturnType");
            }

            // Both references are fixed at construction. The wrapper keeps the returning element
            // for code locations and the return type for everything else.
            mobjReturningElement = objReturningElement;
            mobjReturnType = objReturnType;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the namespace of the type declaration.
        /// </summary>
        public override string Namespace
        {
            get
            {
                // Almost every member below forwards to the wrapped type, so a return type
                // describes the same type as the value it returns.
                return mobjReturnType.Namespace;
            }
        }

        /// <summary>
        /// Indicates if this type is a COM.
        /// </summary>
        public override bool IsCOM
        {
            get
            {
                return mobjReturnType.IsCOM;
            }
        }

        /// <summary>
        /// Holds the solution in which the mapping should be resolved.
        /// </summary>
        public override DOMMappingSolution MappingSolution
        {
            get
            {
                return mobjReturnType.MappingSolution;
            }
        }
        
        /// <summary>
        /// Gets a DOM method of a delegate type by its type.
        /// </summary>
        public override DOMMethod GetDeledateMethod()
        {
            return mobjReturnType.GetDeledateMethod();
        }

        /// <summary>
        /// Gets enum names of enum type.
        /// </summary>
        public override IEnumerable<string> GetEnumNames()
        {
            return mobjReturnType.GetEnumNames();
        }

        /// <summary>
        /// Gets details regarding the COM information relevant for to a COM type.
        /// </summary>
        public override DOMTypeComInfo COMInfo
        {
            get
            {
                return mobjReturnType.COMInfo;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the value of an instance.
        /// </summary>
        public override object Instance
        {
            get
            {
                return mobjReturnType.Instance;
            }
        }

        /// <summary>
        /// Indicates if this instance is a return type.
        /// </summary>
        public override bool IsReturnType
        {
            // Always true for this wrapper. GetReturnElementType is how callers get back to the
            // unwrapped type.
            get
            {
                //This is a return type.
                return true;
            }
        }

        /// <summary>
        /// If this type is a return type, returns the actual type of the return type, otherwise returns this type.
        /// </summary>
        public override DOMType GetReturnElementType()
        {
            // Returns the wrapped type itself, not another wrapper, so one call fully unwraps a
            // single level.
            return mobjReturnType;
        }

        /// <summary>
        /// Gets the member entity by object instance.
        /// </summary>
        /// <param name="objInstance">Specifies the instance.</param>
        /// <returns>A common member entity that represent the instance.</returns>
        public override DOMEntity GetMemberEntityFromInstance(object objInstance)
        {
            return mobjReturnType.GetMemberEntityFromInstance(objInstance);
        }

        /// <summary>
        /// Gets a value indicating whether the type is passed by reference.
        /// </summary>
        public override bool IsByRef
        {
            get
            {
                return mobjReturnType.IsByRef;
            }
        }
                
        /// <summary>
        /// Gets all the generic arguments.
        /// </summary>
        public override DOMType[] GetGenericArguments()
        {
            return mobjReturnType.GetGenericArguments();
        }
        #endregion

        #region Public members

        /// <summary>
        /// Gets a value indicating whether a class is defined as nested and assigned a private, family-only, or assembly-only access modifier.
        /// </summary>
        public override bool IsNestedPrivate
        {
            get
            {
                return mobjReturnType.IsNestedPrivate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a class is defined as nested and assigned a family-only, or family or assembly access modifier.
        /// </summary>
        public override bool IsNestedProtected
        {
            get
            {
                return mobjReturnType.IsNestedProtected;
            }
        }
        
        /// <summary>
        /// Returns the type name.
        /// </summary>
        public override string Name
        {
            get
            {
                return mobjReturnType.Name;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a class is nested.
        /// </summary>
        public override bool IsNested
        {
            get
            {
                return mobjReturnType.IsNested;
            }
        }

        /// <summary>
        /// Indicates if this type is an enumeration.
        /// </summary>
        public override bool IsEnum
        {
            get
            {
                return mobjReturnType.IsEnum;
            }
        }

        /// <summary>
        /// Indicates if this type is an class (and not interface).
        /// </summary>
        public override bool IsClass
        {
            get
            {
                return mobjReturnType.IsClass;
            }
        }

        /// <summary>
        /// Indicates wheter this type is a value type.
        /// </summary>
        public override bool IsValueType
        {
            get
            {
                return mobjReturnType.IsValueType;
            }
        }
        
        /// <summary>
        /// Gets the non wrapper decleraing type or null if it native.
        /// </summary>
        public override DOMType DeclaringType
        {
            get
            {
                return mobjReturnType.DeclaringType;
            }
        }

        /// <summary>
        /// Indicates if this type is void type.
        /// </summary>
        public override bool IsVoid
        {
            get
            {
                return mobjReturnType.IsVoid;
            }
        }

        /// <summary>
		/// Gets or sets the base type for this expression.
		/// </summary>
		public override DOMType BaseType
		{
			get
			{
                return mobjReturnType.BaseType;
			}
			set
			{
                // The setter writes through to the wrapped type, so changing it through this
                // wrapper also changes the shared underlying type.
                mobjReturnType.BaseType = value;
			}
		}

        /// <summary>
        /// Indicates if this type is an interface.
        /// </summary>
        public override bool IsInterface
        {
            get
            {
                return mobjReturnType.IsInterface;
            }
        }

        /// <summary>
        /// Indicates if this type is an delegate (and not interface).
        /// </summary>
        public override bool IsDelegate
        {
            get
            {
                return mobjReturnType.IsDelegate;
            }
        }

        /// <summary>
		/// Holds whether this type is an array.
		/// </summary>
        public override bool IsArray
		{
			get
			{
                return mobjReturnType.IsArray;
			}
		}

		/// <summary>
		/// Returns the assembly this type is declared in.
		/// </summary>
        public override DOMAssembly Assembly
		{
			get
			{
                return mobjReturnType.Assembly;
			}
		}

        /// <summary>
        /// Gets the default construtor if exists, otherwise null.
        /// </summary>
        /// <returns>Either null or the default constructor</returns>
        public override DOMMethod[] GetConstructors()
        {
            return mobjReturnType.GetConstructors();
        }

        /// <summary>
        /// Gets all constructors.
        /// </summary>
        public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
        {
            return mobjReturnType.GetConstructors(enmBindingFlags);
        }

        /// <summary>
        /// Gets members that match BindingFlags.
        /// </summary>
        /// <param name="enmBindingFlags"></param>
        /// <returns></returns>
        public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
        {
            return mobjReturnType.GetMethods(enmBindingFlags);
        }

        /// <summary>
        /// Gets method by specified name.
        /// </summary>
        public override DOMMethod GetMethod(string strMethodName)
        {
            return mobjReturnType.GetMethod(strMethodName);
        }

        /// <summary>
        /// Gets the type this type is an element of.
        /// </summary>
        public override DOMType GetElementType()
        {
            return mobjReturnType.GetElementType();
        }

        /// <summary>
        /// Gets all the interfaces.
        /// </summary>
        /// <returns></returns>
        public override DOMType[] GetInterfaces()
        {
            return mobjReturnType.GetInterfaces();
        }

        /// <summary>
		/// Returns the event for this type.
		/// </summary>
		public override DOMEvent GetEvent(string strEventName)
		{
            return mobjReturnType.GetEvent(strEventName);
        }

        /// <summary>
        /// Gets fields that match BindingFlags.
        /// </summary>
        /// <param name="enmBindingFlags"></param>
        /// <returns></returns>
        public override DOMField[] GetFields(BindingFlags enmBindingFlags)
        {
            return mobjReturnType.GetFields(enmBindingFlags);
        }

        /// <summary>
        /// Gets all nested types.
        /// </summary>
        public override DOMType[] GetNestedTypes()
        {
            return mobjReturnType.GetNestedTypes();
        }

        /// <summary>
        /// Gets all properties.
        /// </summary>
        public override DOMProperty[] GetProperties()
        {
            return mobjReturnType.GetProperties();
        }

        /// <summary>
        /// Determines if a type if assignable from the specified type.
        /// </summary>
        public override bool IsAssignableFrom(DOMType objDOMType)
        {
            return this.mobjReturnType.IsAssignableFrom(objDOMType);
        }

        /// <summary>
        /// Gets enum values.
        /// </summary>
        public override Array GetEnumValues()
        {
            return mobjReturnType.GetEnumValues();
        }

        /// <summary>
        /// Gets enum value name.
        /// </summary>
        public override string GetEnumValueName(object objEnumValue)
        {
            return mobjReturnType.GetEnumValueName(objEnumValue);
        }

        /// <summary>
        /// Gets properties that match BindingFlags.
        /// </summary>
        public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
        {
            return mobjReturnType.GetProperties(enmBindingFlags);
        }

        /// <summary>
        /// Gets all events.
        /// </summary>
        public override DOMEvent[] GetEvents()
        {
            return mobjReturnType.GetEvents();
        }

        /// <summary>
        /// Gets events that match BindingFlags.
        /// </summary>
        public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
        {
            return mobjReturnType.GetEvents(enmBindingFlags);
        }
        #endregion

        #region Context Methods

        /// <summary>
        /// Gets the full name for the type.
        /// </summary>
        public override string FullName
        {
            get
            {
                // FullName is the wrapped type's, so a name-keyed lookup cannot tell the wrapper
                // from the type it wraps.
                return mobjReturnType.FullName;
            }
        }

        /// <summary>
        /// Gets the specified member declared in the context of this type.
        /// </summary>
        protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
        {
            //Get return type context.
            DOMElement objElement = (DOMElement)((IDOMCodeContext)this.mobjReturnType).GetMember(objMemberReference);

            //Check if element is a method.
            DOMMethod objMethod = objElement as DOMMethod;
            // Members found on the wrapped type are rewrapped, so a chained access keeps its
            // return-type context. A null lookup result passes through unchanged.
            if (objMethod != null)
            {
                //Return a wrapped method.
                objElement = new DOMReturnMethod(this, objMethod);
            }

            //Check if element is a property.
            DOMProperty objProperty = objElement as DOMProperty;
            if (objProperty != null)
            {
                //Return a wrapped property.
                objElement = new DOMReturnProperty(this, objProperty);
            }

            //Check if element is an event.
            DOMEvent objEvent = objElement as DOMEvent;
            if (objEvent != null)
            {
                //Return a wrapped event.
                objElement = new DOMReturnEvent(this, objEvent);
            }
            
            //Check if element is a field.
            DOMField objField = objElement as DOMField;
            if (objField != null)
            {
                //Return a wrapped field.
                objElement = new DOMReturnField(this, objField);
            }

            //Retype results.
            return objElement;
        }

        /// <summary>
        /// Gets a value indicating scope type into the current context.
        /// </summary>
        protected override DOMType GetContextScopeType()
        {
            // The wrapped type must implement IDOMCodeContext. Otherwise this cast throws
            // InvalidCastException.
            return ((IDOMCodeContext)this.mobjReturnType).ScopeType;
        }

        /// <summary>
        /// Gets the specified type declared or used in the context of this type.
        /// </summary>
        protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
        {
            // Type lookups are not rewrapped, unlike member lookups, because a type reference
            // carries no return context.
            return ((IDOMCodeContext)this.mobjReturnType).GetType(objTypeReference);
        }
        #endregion

        #region Code Details

        /// <summary>
        /// Column reference in source code.
        /// </summary>
        public override int CodeColumn
        {
            get
            {
                // Code positions come from the returning element, so diagnostics point at the call
                // site rather than at the type declaration.
                return mobjReturningElement.CodeColumn;
            }
        }

        /// <summary>
        /// Code file reference in source code.
        /// </summary>
        public override string CodeFile
        {
            get
            {
                return mobjReturningElement.CodeFile;
            }
        }

        /// <summary>
        /// Line reference in source code.
        /// </summary>
        public override int CodeLine
        {
            get
            {
                return mobjReturningElement.CodeLine;
            }
        }
        #endregion

        #region CanCastTo
        /// <summary>
        /// Holds a value indicating if we can cast from a type to another type.
        /// </summary>
        /// <returns>True only if can cast from source type to destination type.</returns>
        public override bool CanCastTo(DOMType objDOMCastToType)
        {
            return mobjReturnType.CanCastTo(objDOMCastToType);
        }
        #endregion

        #region Hash Code
        /// <summary>
        /// The hash matches the wrapped type's, so the wrapper and the type it wraps fall into the
        /// same hash bucket. Equals is not overridden here.
        /// </summary>
        public override int GetHashCode()
        {
            return mobjReturnType.GetHashCode();
        }
        #endregion

        #region Class Flags

        /// <summary>
		/// Indicates if this type is marked as ActiveX.
		/// </summary>
		public override bool IsActiveX
		{
			get
			{
				return mobjReturnType.IsActiveX;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as common.
		/// </summary>
		public override bool IsCommon
		{
			get
			{
                return mobjReturnType.IsCommon;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Implied.
		/// </summary>
		public override bool IsImplied
		{
			get
			{
                return mobjReturnType.IsImplied;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as interop.
		/// </summary>
		public override bool IsInterop
		{
			get
			{
                return mobjReturnType.IsInterop;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Mapped.
		/// </summary>
		public override bool IsMapped
		{
			get
			{
                return mobjReturnType.IsMapped;
			}
		}

        /// <summary>
        /// Indicates if this type is marked as 'missing'.
        /// </summary>
        public override bool IsMissing
        {
            get
            {
                return mobjReturnType.IsMissing;
            }
        }

		/// <summary>
		/// Indicates if this type is marked as Null.
		/// </summary>
		public override bool IsNull
		{
			get
			{
                return mobjReturnType.IsNull;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Reportable.
		/// </summary>
		public override bool IsReportable
		{
			get
			{
                return mobjReturnType.IsReportable;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as Source.
		/// </summary>
		public override bool IsSource
		{
			get
			{
                return mobjReturnType.IsSource;
			}
		}

		/// <summary>
		/// Indicates if this type is marked as inside code boundaries.
		/// </summary>
		public override bool IsCode
		{
			get
			{
				return this.mobjReturnType.IsCode;
			}
		}

		/// <summary>
		/// Gets the owner element.
		/// </summary>
		public override DOMType OwnerElement
		{
			get
			{
				return this.mobjReturnType.OwnerElement;
            }
        }
        #endregion

        #region Virtual Implemntation
        /// <summary>
        /// Call this debugger friendly method to get a nice display string that describes the type and original type.
        /// </summary>
        /// <param name="blnDisplayOwner">Determines whether to include the type's owner name.</param>
        /// <returns></returns>
        public override string ToDisplayString(bool blnDisplayOwner)
        {
            // Display text is the wrapped type's, so a return type looks the same as its type when
            // debugging.
            return mobjReturnType.ToDisplayString(blnDisplayOwner);
        }

        /// <summary>
        /// Returns a string the represents this instance object.
        /// </summary>
        public override string ToString()
        {
            return mobjReturnType.ToString();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the returning element.
        /// </summary>
        public DOMElement ReturningElement
        {
            get
            {
                return mobjReturningElement;
            }
        }

        /// <summary>
        /// Gets the return type.
        /// </summary>
        public DOMType ReturnType
        {
            get
            {
                return mobjReturnType;
            }
        }
        #endregion

        /// <summary>
        /// Creates a new generic type.
        /// </summary>
        /// <param name="arrTypeArguments">Type arguments for new generic type.</param>
        /// <returns>A new generic type.</returns>
        public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
        {
            //Make return type.
            DOMType objType = mobjReturnType.MakeGenericType(arrTypeArguments);

            //Check that we managed to build a generic return value.
            if (objType != null)
            {
                // The generic result is rewrapped with the same returning element so that it
                // remains a return type. It is null when the wrapped type cannot build one.
                return new DOMReturnType(mobjReturningElement, objType);
            }
            
            //No type could be built.
            return null;
        }

        /// <summary>
        /// Indicates if this type is a generic type definition.
        /// </summary>
        public override bool IsGenericTypeDefinition
        {
            get
            {
                return mobjReturnType.IsGenericTypeDefinition;
            }
        }
        
        /// <summary>
		/// Indicates if a type is a generic parameter.
		/// </summary>
		public override bool IsGenericParameter
		{
			get
			{
                return mobjReturnType.IsGenericParameter;
			}
		}
        
        /// <summary>
		/// Indicates if a type is generic.
		/// </summary>
		public override bool IsGenericType
		{
			get
			{
                return mobjReturnType.IsGenericType;
			}
		}
        
        
		/// <summary>
		/// Indicate if a type is public.
		/// </summary>
		public override bool IsPublic
		{
			get
			{
				return this.mobjReturnType.IsPublic;
			}
		}
		
		/// <summary>
		/// Indicate if a type is private.
		/// </summary>
		public override bool IsPrivate
		{
			get
			{
				return this.mobjReturnType.IsPrivate;
			}
		}

        /// <summary>
        /// Indicate if a type is a pointer.
        /// </summary>
        public override bool IsPointer
        {
            get
            {
                return this.mobjReturnType.IsPointer;
            }
        }

        /// <summary>
        /// Indicate if a type is a nullable.
        /// </summary>
        public override bool IsNullable
        {
            get
            {
                return this.mobjReturnType.IsNullable;
            }
        }

		/// <summary>
		/// Indicate if a type is protected.
		/// </summary>
		public override bool IsProtected
		{
			get
			{
				return this.mobjReturnType.IsProtected;
			}
		}
		
		/// <summary>
		/// Indicate if a type is internal.
		/// </summary>
		public override bool IsInternal
		{
			get
			{
				return this.mobjReturnType.IsInternal;
			}
		}
		
		/// <summary>
		/// Indicate if a type is protected internal.
		/// </summary>
		public override bool IsProtectedInternal
		{
			get
			{
				return this.mobjReturnType.IsProtectedInternal;
			}
		}
	}
}
