using System;
using System.Reflection;
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// A parameter of a method representing a <see cref="System.Reflection.ParameterInfo"/>.
	/// </summary>
	internal class CLRParameter : DOMParameter
	{
		#region Fields

		/// <summary>
		/// The instance.
		/// </summary>
		private readonly ParameterInfo mobjParameter;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CLRParameter"/> class.
		/// </summary>
		/// <param name="objMethod">The method.</param>
		/// <param name="objParameter">The parameter.</param>
		public CLRParameter(DOMMethod objMethod, ParameterInfo objParameter) : base(objMethod)
		{
			// The wrapped parameter is required because every property reads through it.
			if (objParameter == null)
			{
				throw new ArgumentNullException("objParameter");
			}
			this.mobjParameter = objParameter;
		}
		
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the parameter name.
		/// </summary>
		/// <value>The parameter name.</value>
		public override string Name
		{
			get
			{
				return this.mobjParameter.Name;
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
				return this.mobjParameter;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is param array.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is param array; otherwise, <c>false</c>.
		/// </value>
		public override bool IsParamArray
		{
			get
			{
				// A params array is marked by ParamArrayAttribute on the parameter, not by its
				// type.
				return Attribute.IsDefined(this.mobjParameter, typeof(ParamArrayAttribute));
			}
		}

		/// <summary>
		/// Gets the type of the parameter.
		/// </summary>
		/// <value>The type of the parameter.</value>
		public override DOMType ParameterType
		{
			get
			{
				// The DOM type is mapped on every read, not cached; the type is fixed by the
				// reflected parameter, so the setter refuses changes.
				return Mappings.GetType(this.mobjParameter.ParameterType, this);
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets the type of the member element.
		/// </summary>
		/// <value>
		/// The type of the member element.
		/// </value>
		public override DOMType MemberElementType
		{
			get
			{
				return this.ParameterType;
			}
		}
		
		#endregion Properties

		#region Methods

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hashes by the reflected parameter so wrappers around the same ParameterInfo hash
			// alike.
			return this.mobjParameter.GetHashCode();
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return this.mobjParameter.ToString();
		}
		
		/// <summary>
		/// Gets a value indicating whether this parameter is declared OUT only.
		/// </summary>
		/// <value><c>true</c> if this parameter is declared OUT only; otherwise, <c>false</c>.</value>
		public override bool IsOut
		{
			get
			{
				return this.mobjParameter.IsOut;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this parameter is declared IN and OUT (can be used for both input and output).
		/// </summary>
		/// <value><c>true</c> if this parameter is declared IN and OUT (can be used for both input and output); otherwise, <c>false</c>.</value>
		public override bool IsIn
		{
			get
			{
				return this.mobjParameter.IsIn;
			}
		}
		

		/// <summary>
		/// Not supported for reflected parameters, as for IL parameters.
		/// </summary>
		public override DOMParameter MakeGenericParameter(DOMType objType)
		{
			throw new NotSupportedException();
		}

		#endregion Methods
	}
}
