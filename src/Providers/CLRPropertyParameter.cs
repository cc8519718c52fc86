using System;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// An index parameter of a property representing a <see cref="System.Reflection.ParameterInfo"/>.
	/// </summary>
	internal class CLRPropertyParameter : DOMPropertyParameter
	{
		/// <summary>
		/// The instance.
		/// </summary>
		private readonly ParameterInfo mobjParameter;

		/// <summary>
		/// Initializes a new instance of the <see cref="CLRPropertyParameter"/> class.
		/// </summary>
		public CLRPropertyParameter(DOMProperty objProperty, ParameterInfo objParameter) : base(objProperty)
		{
			this.mobjParameter = objParameter;
		}

		public override string Name
		{
			get { return this.mobjParameter.Name; }
		}

		public override DOMType ParameterType
		{
			get { return Mappings.GetType(this.mobjParameter.ParameterType, this); }
		}

		public override DOMType MemberElementType
		{
			get { return this.ParameterType; }
		}

		public override bool IsParamArray
		{
			get { return Attribute.IsDefined(this.mobjParameter, typeof(ParamArrayAttribute)); }
		}

		public override object Instance
		{
			get { return this.mobjParameter; }
		}

		/// <summary>
		/// Not supported, as for reflected method parameters.
		/// </summary>
		public override DOMPropertyParameter MakeGenericParameter(DOMType objType)
		{
			throw new NotSupportedException();
		}
	}
}
