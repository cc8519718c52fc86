/*
 * Stands in for a method call that could not be resolved, keeping the argument types seen at the
 * call so the call can still be named and shown. A null argument list becomes an empty array at
 * construction, and the constructor without blnIsStatic passes false. The arguments feed three
 * string forms: an underscore-joined token, a parenthesised suffix on the full name, and a display
 * string with owner and member type.
 */
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents a method that could not be resolved.
	/// </summary>
	internal class DOMMissingMethod : DOMMissingMember
	{
		#region Data Members

		private readonly DOMType[] mobjArguments;
		
		#endregion

		#region C' Tor(s)

    public DOMMissingMethod(DOMType objDeclaringType, string strMemberName, DOMType[] objArguments, DOMType objReturnType, DOMType[] arrTypeArguments)
      : this(objDeclaringType, strMemberName, objArguments, objReturnType, arrTypeArguments, false)
    {
    }

		/// <summary>
		/// The C' tor 
		/// </summary>
		public DOMMissingMethod(DOMType objDeclaringType, string strMemberName, DOMType[] objArguments, DOMType objReturnType, DOMType[] arrTypeArguments, bool blnIsStatic) : base(objDeclaringType, strMemberName, objReturnType, arrTypeArguments, blnIsStatic)
		{
			// After this, mobjArguments is never null, so the loops below need no null check on
			// the array itself. GetParameterTypes hands out this same array, not a copy.
			mobjArguments = NormalizeArguments(objArguments);
		}
		
		#endregion
		
		#region Public

    public override bool IsMethod
    {
      get
      {
        return true;
      }
    }

		private DOMType[] NormalizeArguments(DOMType[] objArguments)
		{
			if (objArguments != null)
			{
				return objArguments;
			}
			return new DOMType[0];
		}

		public DOMType[] GetParameterTypes()
		{
			return mobjArguments;
		}

    protected override string GetMemberTypeToken()
    {
      return "MissingMethod";
    }

		protected override string GetMemberArgumentsToken()
		{
			var objBuilder = new System.Text.StringBuilder();
			// Each argument adds an underscore and then its full name, or ? when the type is
			// unknown. So (System.Int32, null) gives _System.Int32_?, and no arguments give an
			// empty string.
			foreach(DOMType objType in mobjArguments)
			{
				objBuilder.Append("_");
				if (objType != null)
				{
					objBuilder.Append(objType.FullName);
				}
				else
				{
					objBuilder.Append("?");
				}
			}
			return objBuilder.ToString();
		}

		protected override string GetFullName()
		{
			return base.GetFullName() + this.GetArgumentsForMemberName();
		}
		
		private string GetArgumentsForMemberName()
		{
			var objBuilder = new System.Text.StringBuilder();
			objBuilder.Append("(");
			bool blnFirst = true;
			foreach (DOMType objArgument in mobjArguments)
			{
				if (!blnFirst)
				{
					objBuilder.Append(", ");
				}
				// An unknown argument adds nothing but still gets its separator, so (System.Int32,
				// null) ends the full name with "(System.Int32, )".
				if (objArgument != null)
				{
					objBuilder.Append(objArgument.FullName);
				}
				blnFirst = false;
			}
			objBuilder.Append(")");			
			return objBuilder.ToString();
		}

    public override string ToDisplayString(bool blnDisplayOwner)
    {
      string strOwner = String.Empty;
      if (blnDisplayOwner)
      {
        strOwner = String.Format("{0}.", ToDisplayTypeString(this.DeclaringType));
      }
      // The result is the optional owner and a dot, then the Name, the ToDispalyTypeArguments text
      // and the parenthesised argument list, then " : " and the member type. Unknown arguments
      // show as ?.
      return String.Format("{0}{1} : {2}", strOwner, this.ToDisplayNameString(), ToDisplayTypeString(this.MemberType));
    }

    private string ToDisplayNameString()
    {
      var objBuilder = new System.Text.StringBuilder();
      objBuilder.Append(this.Name);
      objBuilder.Append(this.ToDispalyTypeArguments());
      objBuilder.Append("(");
      bool blnFirst = true;
      foreach (DOMType objType in mobjArguments)
      {
        if (!blnFirst)
        {
          objBuilder.Append(", ");
        }
        if (objType != null)
        {
          objBuilder.Append(ToDisplayTypeString(objType));
        }
        else
        {
          objBuilder.Append("?");
        }
        blnFirst = false;
      }
      objBuilder.Append(")");
      return objBuilder.ToString();
    }
	
		#endregion

    /// <summary>
    /// A missing method is never reported as assignable.
    /// </summary>
    public override bool IsAssignable
    {
      get
      {
        return false;
      }
    }
  }
}
