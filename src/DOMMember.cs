namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Defines an abstract class of a type member
	/// </summary>
	internal abstract class DOMMember : DOMElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DOMMember"/> class.
		/// </summary>
		/// <param name="objMappings">The mappings.</param>
		public DOMMember(DOMMappings objMappings) : base(objMappings) {}

		public abstract DOMType DeclaringType { get; }

		public virtual DOMMember OverridedMember
		{
			get { return null; }
		}

		public abstract string Name { get; }

		/// <summary>
		/// Gets the global property.
		/// </summary>
		/// <param name="strProperty">The str property.</param>
		/// <returns></returns>
		public override string GetGlobalProperty(string strProperty)
		{
			// Global properties come from the declaring type; with no declaring type the result is
			// null.
			DOMType objType = DeclaringType;
			if (objType != null)
			{
				return objType.GetGlobalProperty(strProperty);
			}
			return null;
		}

		public virtual bool IsMethod
		{
			get { return false; }
		}

		public virtual bool IsProperty
		{
			get { return false; }
		}

		public virtual bool IsField
		{
			get { return false; }
		}

		public virtual bool IsEvent
		{
			get { return false; }
		}

		public virtual bool IsMissingMember
		{
			get { return false; }
		}

		public virtual bool IsOverride
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the context type argument by name.
		/// </summary>
		/// <param name="strArgumentName">Name of the argument.</param>
		/// <returns></returns>
		public override DOMType GetContextTypeArgumentByName(string strArgumentName)
		{
			DOMType objOwnerType = DeclaringType;
			if (objOwnerType != null)
			{
				return objOwnerType.GetContextTypeArgumentByName(strArgumentName);
			}
			return null;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is source.
		/// </summary>
		public override bool IsSource
		{
			// False when there is no declaring type, as for IsCommon and IsCode.
			get 
			{ 
				DOMType objType = DeclaringType;
				return objType != null && objType.IsSource;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is common.
		/// </summary>
		public override bool IsCommon
		{
			get
			{
				DOMType objType = DeclaringType;
				return objType != null && objType.IsCommon;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is code.
		/// </summary>
		public override bool IsCode
		{
			get
			{
				DOMType objType = DeclaringType;
				return objType != null && objType.IsCode;
			}
		}

		public static DOMMember GetMemberFromElement(DOMElement objElement)
		{
			// For a return type, only its ReturningElement is checked, never the return type
			// itself. A null or unmatched element gives null.
			DOMReturnType objReturnType = objElement as DOMReturnType;
			if (objReturnType != null)
			{
				DOMMember objReturningMember = objReturnType.ReturningElement as DOMMember;
				if (objReturningMember != null)
				{
					return objReturningMember;
				}
				DOMMemberElement objReturningMemberElement = objReturnType.ReturningElement as DOMMemberElement;
				if (objReturningMemberElement != null)
				{
					return objReturningMemberElement.Member;
				}
			}
			else
			{
				DOMMember objMember = objElement as DOMMember;
				if (objMember != null)
				{
					return objMember;
				}
				DOMMemberElement objMemberElement = objElement as DOMMemberElement;
				if (objMemberElement != null)
				{
					return objMemberElement.Member;
				}
			}
			return null;
		}

		public virtual DOMMethod[] GetMemberMethods()
		{
			// Empty by default, never null; derived members may override this.
			return new DOMMethod[0];
		}
	}
}
