using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// A method or constructor of a type representing a <see cref="System.Reflection.MethodBase"/>.
	/// </summary>
	internal class CLRMethod : DOMMethod
	{
		#region Fields

		/// <summary>
		/// The reflected method or constructor.
		/// </summary>
		private readonly MethodBase mobjMethod;

		/// <summary>
		/// The resolved return type.
		/// </summary>
		private DOMType mobjReturnType;

		/// <summary>
		/// The resolved parameters.
		/// </summary>
		private DOMParameter[] marrParameters;

		/// <summary>
		/// The resolved generic arguments.
		/// </summary>
		private DOMType[] marrGenericArguments;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CLRMethod"/> class.
		/// </summary>
		/// <param name="objType">The declaring type.</param>
		/// <param name="objMethod">The method.</param>
		internal CLRMethod(CLRType objType, MethodBase objMethod)
			: base(objType, null)
		{
			this.mobjMethod = objMethod;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the reflected method.
		/// </summary>
		public override object Instance
		{
			get { return this.mobjMethod; }
		}

		/// <summary>
		/// Gets the method name.
		/// </summary>
		public override string Name
		{
			get { return this.mobjMethod.Name; }
		}

		/// <summary>
		/// A flag indicating if this method is public
		/// </summary>
		public override bool IsPublic
		{
			get { return this.mobjMethod.IsPublic; }
		}

		/// <summary>
		/// A flag indicating if this method is protected
		/// </summary>
		public override bool IsProtected
		{
			get { return this.mobjMethod.IsFamily; }
		}

		/// <summary>
		/// A flag indicating if this method is private
		/// </summary>
		public override bool IsPrivate
		{
			get { return this.mobjMethod.IsPrivate; }
		}

		/// <summary>
		/// A flag indicating if this method in internal
		/// </summary>
		public override bool IsInternal
		{
			get { return this.mobjMethod.IsAssembly; }
		}

		/// <summary>
		/// A flag indicating if this method is protected internal
		/// </summary>
		public override bool IsProtectedInternal
		{
			get { return this.mobjMethod.IsFamilyOrAssembly; }
		}

		/// <summary>
		/// A flag indicating this method is generic
		/// </summary>
		public override bool IsGeneric
		{
			// True for generic method definitions as well as constructed ones.
			get { return this.mobjMethod.IsGenericMethod; }
		}

		/// <summary>
		/// A flag indicating if this method is virtual
		/// </summary>
		public override bool IsVirtual
		{
			get { return this.mobjMethod.IsVirtual; }
		}

		/// <summary>
		/// An override takes its slot from a base definition other than itself.
		/// </summary>
		public override bool IsOverride
		{
			get
			{
				MethodInfo objMethodInfo = this.mobjMethod as MethodInfo;
				return objMethodInfo != null && objMethodInfo.GetBaseDefinition() != objMethodInfo;
			}
		}

		/// <summary>
		/// A flag indicating if this method is family
		/// </summary>
		public override bool IsFamily
		{
			get { return this.mobjMethod.IsFamily; }
		}

		/// <summary>
		/// A flag indicating if this method is a constructor
		/// </summary>
		public override bool IsConstructor
		{
			get { return this.mobjMethod.IsConstructor; }
		}

		/// <summary>
		/// A flag indicating if this method has a special name
		/// </summary>
		public override bool IsSpecialName
		{
			get { return this.mobjMethod.IsSpecialName; }
		}

		/// <summary>
		/// A flag indicating if this method contains dllimport data
		/// </summary>
		public override bool IsDllImport
		{
			get { return (this.mobjMethod.Attributes & MethodAttributes.PinvokeImpl) != 0; }
		}

		/// <summary>
		/// A flag indicating if this method is abstract
		/// </summary>
		public override bool IsAbstract
		{
			get { return this.mobjMethod.IsAbstract; }
		}

		/// <summary>
		/// A flag indicating if this method is sealed
		/// </summary>
		public override bool IsSealed
		{
			get { return this.mobjMethod.IsFinal; }
		}

		/// <summary>
		/// A flag indicating if this method is static
		/// </summary>
		public override bool IsStatic
		{
			get { return this.mobjMethod.IsStatic; }
		}

		/// <summary>
		/// Gets the method's return type
		/// </summary>
		public override DOMType ReturnType
		{
			get
			{
				if (this.mobjReturnType == null)
				{
					// A constructor has no return type of its own and is reported as void.
					MethodInfo objMethodInfo = this.mobjMethod as MethodInfo;
					this.mobjReturnType = this.Mappings.GetType(objMethodInfo != null ? objMethodInfo.ReturnType : typeof(void), this);
				}
				return this.mobjReturnType;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Gets the method's parameters
		/// </summary>
		/// <returns></returns>
		public override DOMParameter[] GetParameters()
		{
			if (this.marrParameters == null)
			{
				List<DOMParameter> objParameters = new List<DOMParameter>();
				foreach (ParameterInfo objParameter in this.mobjMethod.GetParameters())
				{
					objParameters.Add(new CLRParameter(this, objParameter));
				}
				this.marrParameters = objParameters.ToArray();
			}
			return this.marrParameters;
		}

		/// <summary>
		/// Gets the method's generic arguments, empty if it is not generic
		/// </summary>
		/// <returns></returns>
		public override DOMType[] GetGenericArguments()
		{
			if (this.marrGenericArguments == null)
			{
				List<DOMType> objArguments = new List<DOMType>();
				// Constructors throw on GetGenericArguments, so only generic methods are asked.
				if (this.mobjMethod.IsGenericMethod)
				{
					foreach (Type objArgument in this.mobjMethod.GetGenericArguments())
					{
						DOMType objDOMArgument = this.Mappings.GetType(objArgument, this);
						if (objDOMArgument != null)
						{
							objArguments.Add(objDOMArgument);
						}
					}
				}
				this.marrGenericArguments = objArguments.ToArray();
			}
			return this.marrGenericArguments;
		}

		/// <summary>
		/// Gets the overrided method or null if not
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetOverridedMethod()
		{
			MethodInfo objMethodInfo = this.mobjMethod as MethodInfo;
			if (objMethodInfo != null)
			{
				// For an override, GetBaseDefinition returns the method on the first type that
				// declared the slot; otherwise it returns the method itself.
				MethodInfo objBaseDefinition = objMethodInfo.GetBaseDefinition();
				if (objBaseDefinition != null && objBaseDefinition != objMethodInfo)
				{
					CLRType objBaseType = CLRType.GetType(this.Mappings, objBaseDefinition.DeclaringType) as CLRType;
					if (objBaseType != null)
					{
						return objBaseType.GetMember(objBaseDefinition) as DOMMethod;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the method's code
		/// </summary>
		/// <returns></returns>
		public override DOMCode GetCode()
		{
			// Abstract, extern and runtime-implemented methods have no body and give null code.
			if (this.mobjMethod.GetMethodBody() != null)
			{
				return new CLRCode(this.Mappings, this);
			}
			return null;
		}

		#endregion Methods
	}
}
