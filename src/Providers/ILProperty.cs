using System;
using Mono.Cecil;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Represents a DOM IL property. 
	/// </summary>
	internal class ILProperty : DOMProperty
	{
		#region Member Fields

		/// <summary>
		/// The getter, setter, type and any-method values start out null and are filled on first
		/// use from the Cecil definition.
		/// </summary>
		private readonly PropertyDefinition mobjProperty;
		private readonly ILType mobjDeclaringType;
		/// <summary>
		/// Resolved on first read through the mappings with this property as context; null results
		/// are not cached, so they are resolved again next time.
		/// </summary>
		private DOMType mobjPropertyType = null;
		private DOMMethod mobjSetterMethod = null;
		private DOMMethod mobjGetterMethod = null;
		private DOMMethod mobjAnyMethod = null;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the ILProperty class.
		/// </summary>
		/// <param name="objType">A ILType object representing the outer type that holds the current property.</param>
		/// <param name="objProperty">A PropertyDefinition object representing the .Net property declaration in CIL.</param>
		internal ILProperty(ILType objType, PropertyDefinition objProperty): base(objType.Mappings)
		{
			this.mobjDeclaringType = objType;
			this.mobjProperty = objProperty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the name of the property.
		/// </summary>
		public override String Name
		{
			get
			{
				return this.mobjProperty.Name;
			}
		}

		/// <summary>
		/// Gets the value indicating whether the current property has a get method.
		/// </summary>
		public override Boolean CanRead
		{
			get
			{
				return (this.Getter != null);
			}
		}

		/// <summary>
		/// Gets the value indicating whether the current property has a set method.
		/// </summary>
		public override Boolean CanWrite
		{
			get
			{
				return (this.Setter != null);
			}
		}

		/// <summary>
		/// Gets or sets the type of the property declaration.
		/// </summary>
		public override DOMType PropertyType
		{
			get
			{
				if (this.mobjPropertyType == null)
				{
					this.mobjPropertyType = this.Mappings.GetType(this.mobjProperty.PropertyType,this);
				}
				return this.mobjPropertyType;
			}
			set
			{
				// The type always comes from the IL definition, so it cannot be set.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets a value indicating if the property is protected. 
		/// </summary>
		public override Boolean IsProtected
		{
			get
			{
				// Get any method.
				DOMMethod objAnyMethod = this.GetAnyMethod();

				// Return false if missing.
				if (objAnyMethod == null)
					return false;

				// Return is protected.
				return objAnyMethod.IsProtected;
			}
		}

		/// <summary>
		/// Gets a value indicating if the property is private. 
		/// </summary>
		public override Boolean IsPrivate
		{
			get
			{
				// Get any method.
				DOMMethod objAnyMethod = this.GetAnyMethod();

				// Return false if missing.
				if (objAnyMethod == null)
					return false;

				// Return is private.
				return objAnyMethod.IsPrivate;
			}
		}

		/// <summary>
		/// Gets the DOMMethod object defining the set method of the property.
		/// </summary>
		public override DOMMethod Setter
		{
			get 
			{
				// A property with no set method leaves this null, and it is checked again on every
				// read.
				if (this.mobjSetterMethod == null)
				{
					// SetMethod getter.
					MethodDefinition objSetMethod = this.mobjProperty.SetMethod;

					// Check if exist.
					if (objSetMethod != null)
					{
						// Create the setter method.
						this.mobjSetterMethod = new ILMethod(this,objSetMethod);
					}
				}
				// Return setter method.
				return this.mobjSetterMethod;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is final. 
		/// </summary>
		public override Boolean IsSealed
		{
			get
			{
				// Get any method.
				DOMMethod objAnyMethod = this.GetAnyMethod();

				// Return false if missing.
				if (objAnyMethod == null)
					return false;

				// Return is final.
				return objAnyMethod.IsSealed;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is abstract. 
		/// </summary>
		public override Boolean IsAbstract
		{
			get
			{
				// Get any method.
				DOMMethod objAnyMethod = this.GetAnyMethod();

				// Return false if missing.
				if (objAnyMethod == null)
					return false;

				// Return is abstract.
				return objAnyMethod.IsAbstract;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is overridable by derived classes. 
		/// </summary>
		public override Boolean IsVirtual
		{
			get
			{
				// Get any method.
				DOMMethod objAnyMethod = this.GetAnyMethod();

				// Return false if missing.
				if (objAnyMethod == null)
					return false;

				// Return is virtual.
				return objAnyMethod.IsVirtual;
			}
		}

		/// <summary>
		/// Gets the get method of the property.
		/// </summary>
		public override DOMMethod Getter
		{
			get 
			{
				if (this.mobjGetterMethod == null)
				{
					// GetMethod getter.
					MethodDefinition objGetMethod = this.mobjProperty.GetMethod;

					// Check if exist.
					if (objGetMethod != null)
					{
						// Create the getter method.
						this.mobjGetterMethod = new ILMethod(this,objGetMethod);
					}
				}
				// Return getter method.
				return this.mobjGetterMethod;
			}
		}

		/// <summary>
		/// Gets the DOMType object from which this object was obtained.
		/// </summary>
		public override DOMType DeclaringType
		{
			get
			{
				return this.mobjDeclaringType;
			}
		}

		/// <summary>
		/// Gets the property's clr instance.
		/// </summary>
		public override Object Instance
		{
			get
			{
				return this.mobjProperty;
			}
		}

		/// <summary>
		/// Gets the any method of the property.
		/// </summary>
		/// <returns>IL method.</returns>
		private DOMMethod GetAnyMethod()
		{
			// Update?
			if (this.mobjAnyMethod == null)
			{
				// Is get included?
				DOMMethod objGetterMethod = this.Getter;
				// The getter is preferred, so a property with both accessors takes its modifiers
				// from the get method.
				if (objGetterMethod != null)
				{
					this.mobjAnyMethod = objGetterMethod;
				}
			}

			// Update?
			if (this.mobjAnyMethod == null)
			{
				// Is set included?
				DOMMethod objSetterMethod = this.Setter;
				if (objSetterMethod != null)
				{
					this.mobjAnyMethod = objSetterMethod;
				}
			}
			// Null only when the property has neither accessor; the modifier properties then
			// return false.
			return this.mobjAnyMethod;
		}

		/// <summary>
		/// Returns the index parameters of an indexed property.
		/// </summary>
		public override DOMPropertyParameter[] GetIndexParameters()
		{
			DOMPropertyParameter[] arrParameters = new DOMPropertyParameter[this.mobjProperty.Parameters.Count];
			for (int intIndex = 0; intIndex < arrParameters.Length; intIndex++)
			{
				arrParameters[intIndex] = new ILPropertyParameter(this, this.mobjProperty.Parameters[intIndex]);
			}
			return arrParameters;
		}

		/// <summary>
		/// Gets the overrided property or null if not
		/// </summary>
		public override DOMProperty GetOverridedProperty()
		{
			// IL properties never report IsOverride, so there is none, as for IL methods.
			return null;
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns>A String that represents the current Object.</returns>
		public override String ToString()
		{
			return this.mobjProperty.ToString();
		}

		#endregion
	}
}
