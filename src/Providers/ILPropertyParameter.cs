using System;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Represents an index parameter read from an IL property definition
	/// </summary>
	internal class ILPropertyParameter : DOMPropertyParameter
	{
		/// <summary>
		/// The parameter
		/// </summary>
		private readonly Mono.Cecil.ParameterDefinition mobjParameter;

		/// <summary>
		/// Caches the type
		/// </summary>
		private DOMType mobjParameterType;

		/// <summary>
		/// Constructor taking the owning property and the parameter.
		/// </summary>
		internal ILPropertyParameter(ILProperty objProperty, Mono.Cecil.ParameterDefinition objParameter) : base(objProperty)
		{
			mobjParameter = objParameter;
		}

		public override string Name
		{
			get { return this.mobjParameter.Name; }
		}

		public override DOMType ParameterType
		{
			get
			{
				if (mobjParameterType == null)
				{
					mobjParameterType = Mappings.GetType(mobjParameter.ParameterType, this);
				}
				return mobjParameterType;
			}
		}

		public override DOMType MemberElementType
		{
			get { return this.ParameterType; }
		}

		public override bool IsParamArray
		{
			get
			{
				foreach (Mono.Cecil.CustomAttribute objAttribute in this.mobjParameter.CustomAttributes)
				{
					if (objAttribute.AttributeType.FullName == "System.ParamArrayAttribute")
					{
						return true;
					}
				}
				return false;
			}
		}

		public override object Instance
		{
			get { return this.mobjParameter; }
		}

		/// <summary>
		/// Not supported, as for IL method parameters.
		/// </summary>
		public override DOMPropertyParameter MakeGenericParameter(DOMType objType)
		{
			throw new NotSupportedException();
		}
	}
}
