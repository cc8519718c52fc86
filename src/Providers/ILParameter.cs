using System.Diagnostics.CodeAnalysis;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Represents a parameter read from an IL method definition
	/// </summary>
	internal class ILParameter : DOMParameter
	{

		#region Private Members

		/// <summary>
		/// The parameter
		/// </summary>
		private readonly Mono.Cecil.ParameterDefinition mobjParameter;

		/// <summary>
		/// Caches out type
		/// </summary>
		private DOMType mobjParameterType;

		/// <summary>
		/// Caches param array flag
		/// </summary>
		private bool? mblnIsParamArray = null;
		#endregion

		#region Construction

		/// <summary>
		/// Constructor taking GL and owning method.
		/// </summary>
		/// <param name="objMethod">The method wrapper</param>
		/// <param name="objParameter">The parameter</param>
		internal ILParameter(ILMethod objMethod, Mono.Cecil.ParameterDefinition objParameter) :
			base(objMethod)
		{
			// The Cecil definition is the single source for the name, type and attributes. It is
			// returned as Instance.
			mobjParameter = objParameter;
		}
		#endregion

		#region Properties

		#region Name

		/// <summary>
		/// Gets the name of the parameter
		/// </summary>
		public override string Name
		{
			get
			{
				//Return cecil name
				return this.mobjParameter.Name;
			}
		}

		#endregion

		#region ParameterType

		/// <summary>
		/// Gets/sets the parameter type.
		/// Note: Setting a parameter type after it has been set (it cannot be changed) will cause 
		/// an invalid operation exception to be thrown.
		/// </summary>
		public override DOMType ParameterType
		{
			//Get the parameter the type
			get
			{
				//Validate type
				if (mobjParameterType == null)
				{
					//Set the type
					mobjParameterType = Mappings.GetType(mobjParameter.ParameterType, this);
				}
				// If the mappings resolve the type to null, the lookup is repeated on each read,
				// and callers such as IsOut will dereference null.
				return mobjParameterType;
			}
			// The type always comes from the Cecil definition, so it cannot be set.
			set
			{
				//NA
				throw new System.NotSupportedException();
			}
		}

		#endregion

		#region IsOut

		/// <summary>
		/// Gets a boolean value indicating if the paramaeter is an Out parameter
		/// </summary>
		public override bool IsOut
		{
			get
			{
				// IsOut is read from Cecil's own out flag on the parameter definition.
				return this.mobjParameter.IsOut;
			}
		}

		#endregion

		#region IsIn

		/// <summary>
		/// Gets a boolean value indicating if the parameter is an In parameter
		/// </summary>
		public override bool IsIn
		{
			get
			{
				// A by-ref type reports IsIn. This holds for ref and out parameters alike.
				return this.ParameterType.IsByRef;
			}
		}

		#endregion

		#region IsParamArray

		/// <summary>
		/// Gets if this parameter is an open ended param array parameter
		/// </summary>
		public override bool IsParamArray
		{
			get
			{
				//Lazy load
				if (mblnIsParamArray == null)
				{
					//Start out with false
					bool blnResult = false;

					//Iterate through the parameter attributes
					foreach (Mono.Cecil.CustomAttribute objAttribute in this.mobjParameter.CustomAttributes)
					{
						//Check for the param array attribute
						if (objAttribute.AttributeType.FullName == "System.ParamArrayAttribute")
						{
							// The attribute is matched by its full name. A single match is enough,
							// and the result is cached for later reads.
							blnResult = true;
							break;
						}
					}
					mblnIsParamArray = blnResult;
				}
				return (bool)mblnIsParamArray;
			}
		}

		#endregion

		#region MakeGenericParameter

		/// <summary>
		/// Accepts a generic argument representing a collection of parameters 
		/// which originally accept the generic parameter type. In this case all we
		/// need to do is convert the param type to an open stream (no more params types
		/// are required.
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		public override DOMParameter MakeGenericParameter(DOMType objType)
		{
			//NA
			throw new System.NotSupportedException();
		}
		#endregion

		#region MemberElementType

		/// <summary>
		/// Gets the return type of the member element
		/// </summary>
		public override DOMType MemberElementType
		{
			get
			{
				//Redirect to return type
				return this.ParameterType;
			}
		}
		#endregion

		#region Instance

		/// <summary>
		/// Gets the underlying cecil parameter
		/// </summary>
		public override object Instance
		{
			get
			{
				return mobjParameter;
			}
		}

		#endregion
		#endregion
	}
}
