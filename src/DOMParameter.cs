using System.Diagnostics.CodeAnalysis;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents a parameter
	/// </summary>
	internal abstract class DOMParameter : DOMMemberElement
	{

		#region Private Members
		
		/// <summary>
		/// Cache the owning method
		/// </summary>
		private readonly DOMMethod mobjMethod;

		/// <summary>
		/// Caches the name of the parameter
		/// </summary>
		private string mstrFullName;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor taking GL and owning method.
		/// </summary>
		/// <param name="objMethod"></param>
		public DOMParameter(DOMMethod objMethod) :
			base(objMethod)
		{

			//Set method
			mobjMethod = objMethod;
		}
		#endregion

		#region Properties

		#region Name

		/// <summary>
		/// Gets the name of the parameter
		/// </summary>
		public abstract string Name
		{
			get;
		}

		#endregion

		#region ParameterType

		/// <summary>
		/// Gets/sets the parameter type.
		/// Note: Setting a parameter type after it has been set (it cannot be changed) will cause 
		/// an invalid operation exception to be thrown.
		/// </summary>
		public abstract DOMType ParameterType
		{
			//Get the parameter the type
			get;
			// Implementations may refuse to set the type. ILParameter always throws
			// NotSupportedException.
			set;
		}

		#endregion

		#region IsOut

		/// <summary>
		/// Gets a boolean value indicating if the paramaeter is an Out parameter
		/// </summary>
		public abstract bool IsOut
		{
			get;
		}

		#endregion

		#region IsIn

		/// <summary>
		/// Gets a boolean value indicating if the parameter is an In parameter
		/// </summary>
		public abstract bool IsIn
		{
			get;
		}

		#endregion

		#region IsParamArray
		/// <summary>
		/// Gets if this parameter is an open ended param array parameter
		/// </summary>
		public abstract bool IsParamArray
		{
			get;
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
		public abstract DOMParameter MakeGenericParameter(DOMType objType);
		#endregion

		#endregion

		#region Element Code/Source/Common

		/// <summary>
		/// Indicates that the member can be assigned to
		/// </summary>
		public override bool IsAssignable
		{
			get
			{
				// Parameters are always assignable, unlike the DOMElement default of false.
				return true;
			}
		}

		#endregion

		#region FullName

		/// <summary>
		/// Gets the parameter type's full name.
		/// </summary>
		public override string FullName
		{
			get
			{
				// The name is built once from the method name, the parameter name and the type
				// name. For example, a method "M" with parameter "x" of type "T" gives
				// "M::p[x]:T". Changing any of these later does not update the cached value.
				if (mstrFullName == null)
				{
					// The first read resolves ParameterType, so the mappings must be able to
					// resolve the type by then.
					mstrFullName = string.Format("{0}::p[{1}]:{2}", mobjMethod.FullName, Name, ParameterType.FullName);
				}
				return mstrFullName;
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// Gets a refernece to the owning method
		/// </summary>
		public DOMMethod Method
		{
			get
			{
				return mobjMethod;
			}
		}

		#endregion

		#region OwnerElement
		/// <summary>
		/// Gets the owning element containing the member, which is the containing member's declaring type
		/// </summary>
		public override DOMType OwnerElement
		{
			// The owner is the declaring type of the method, not the method itself.
			get
			{
				//Return the containing member's declaring type.
				return this.Method.DeclaringType;
			}
		}
		#endregion
	}
}
