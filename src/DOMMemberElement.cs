using System.Diagnostics.CodeAnalysis;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents a dom element that is a part of a member - such as parameter or return element
	/// </summary>
	internal abstract class DOMMemberElement : DOMElement
	{

		#region Private Members

		/// <summary>
		/// Once citing the containing member element
		/// </summary>
		private readonly DOMMember mobjMember;

		#endregion

		#region Construction
		/// <summary>
		/// Constructor taking owning member element
		/// </summary>
		/// <param name="objMember"></param>
		public DOMMemberElement(DOMMember objMember) : base(objMember.Mappings)
		{
			//Set member
			mobjMember = objMember;

		}
		
		#endregion

		#region Properties

		#region Member
		/// <summary>
		/// Gets the member element
		/// </summary>
		public DOMMember Member
		{
			// Set once at construction and never null afterwards, because the constructor
			// dereferences it to get the mappings.
			get
			{
				return mobjMember;
			}
		}
		#endregion

		#region MemberElementType
		/// <summary>
		/// Gets the return type of the member element
		/// </summary>
		public abstract DOMType MemberElementType
		{
			get;
		}
		#endregion

		#endregion

		#region Methods

		#region Generic Arguments

		/// <summary>
		/// Gets a type argument in current context by name
		/// </summary>
		/// <param name="strArgumentName"></param>
		/// <returns></returns>
		public override DOMType GetContextTypeArgumentByName(string strArgumentName)
		{
			//Redirect to containing member
			return mobjMember.GetContextTypeArgumentByName(strArgumentName);
		}
		#endregion
		#endregion

		#region Element Source/Code/CommonProperties

		/// <summary>
		/// Gets a boolean value indicating if this type is a source type
		/// </summary>
		public override bool IsSource
		{
			get
			{
				// Source and code flags always follow the owning member. IsCommon is not forwarded
				// and stays false unless a subclass overrides it.
				return mobjMember.IsSource;
			}
		}

		/// <summary>
		/// Gets a boolean value indicating if this type is a code type
		/// </summary>
		public override bool IsCode
		{
			get
			{
				return mobjMember.IsCode;
			}
		}

		#endregion

		#region Global Properties
		/// <summary>
		/// Gets a global property value by name
		/// </summary>
		/// <param name="strProperty">The property to look for</param>
		/// <returns></returns>
		public override string GetGlobalProperty(string strProperty)
		{
			//Redirect to containing member
			return mobjMember.GetGlobalProperty(strProperty);
		}
		#endregion
	}
}
