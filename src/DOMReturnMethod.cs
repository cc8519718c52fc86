using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents the return method. A DOM return method represents a method a given type but in the 
	/// declaring context is of the wrapping method.
	/// </summary>
	internal class DOMReturnMethod : DOMMethod
	{
		#region Member Fields

		/// <summary>
		/// Same pattern as the return event: members pass through to the wrapped method except the
		/// owner, the scope type and the override lookup.
		/// </summary>
		private DOMMethod mobjReturnMethod;
		private DOMType mobjReturnType;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMReturnMethod class.
		/// </summary>
		/// <param name="objReturnType">A DOMType object holding the method return type.</param>
		/// <param name="objReturnMethod">A DOMMethod object holding the method origin.</param>
		internal DOMReturnMethod(DOMType objReturnType, DOMMethod objReturnMethod)
			: base(objReturnType,objReturnMethod.OwnerMember)
		{
			// The base constructor gets the return type and the wrapped method's owner member, so
			// base code sees the wrapping context.
			this.mobjReturnType = objReturnType;
			this.mobjReturnMethod = objReturnMethod;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the element's code column.
		/// </summary>
		public override Int32 CodeColumn
		{
			get
			{
				return this.mobjReturnMethod.CodeColumn;
			}
		}

		/// <summary>
		/// Gets the element's code file name.
		/// </summary>
		public override String CodeFile
		{
			get
			{
				return this.mobjReturnMethod.CodeFile;
			}
		}

		/// <summary>
		/// Gets the element's instance.
		/// </summary>
		public override Object Instance
		{
			get
			{
				return this.mobjReturnMethod.Instance;
			}
		}

		/// <summary>
		/// Gets the element's code line.
		/// </summary>
		public override Int32 CodeLine
		{
			get
			{
				return this.mobjReturnMethod.CodeLine;
			}
		}

		/// <summary>
		/// Gets a new array holding all the elements parameters.
		/// </summary>
		/// <returns>A new array holding all the elements parameters.</returns>
		public override DOMParameter[] GetParameters()
		{
			return this.mobjReturnMethod.GetParameters();
		}

		/// <summary>
		/// Gets a value indicating if the element is implied.
		/// </summary>
		public override Boolean IsImplied
		{
			get
			{
				return this.mobjReturnMethod.IsImplied;
			}
		}

		/// <summary>
		/// Gets the element's mapping solution.
		/// </summary>
		public override DOMMappingSolution MappingSolution
		{
			get
			{
				return this.mobjReturnMethod.MappingSolution;
			}
		}

		/// <summary>
		/// Gets a value indicating if the element is mapped.
		/// </summary>
		public override Boolean IsMapped
		{
			get
			{
				return this.mobjReturnMethod.IsMapped;
			}
		}

		/// <summary>
		/// Gets a value indicating if the element is missing.
		/// </summary>
		public override Boolean IsMissing
		{
			get
			{
				return this.mobjReturnMethod.IsMissing;
			}
		}

		/// <summary>
		/// Gets the method's full name.
		/// </summary>
		public override String FullName
		{
			get
			{
				return this.mobjReturnMethod.FullName;
			}
		}

		/// <summary>
		/// Process member search.
		/// </summary>
		/// <param name="objMemberReference">A DOMMemberReference object representition a member reference.</param>
		/// <returns>A DOMResults object holding search results.</returns>
		protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			return ((IDOMCodeContext)this.mobjReturnMethod).GetMember(objMemberReference);
		}

		/// <summary>
		/// Process missing method search. Returns false if not handled.
		/// </summary>
		/// <param name="strMemberName">A string holding the name of the missing member.</param>
		/// <param name="arrTypeArguments">An array of DOMType objects representing type arguments of the missing member.</param>
		/// <returns>A DOMMissingMember object representing the missing member.</returns>
		protected override DOMMissingMember GetContextMissingMember(String strMemberName, DOMType[] arrTypeArguments)
		{
			return ((IDOMCodeContext)this.mobjReturnMethod).GetMissingMember(strMemberName,arrTypeArguments);
		}

		/// <summary>
		/// Process missing method search. Returns false if not handled.
		/// </summary>
		/// <param name="strMethodName">A string holding the name of the missing method.</param>
		/// <param name="arrTypeArguments">An array of DOMType objects representing type arguments of the missing method.</param>
		/// <param name="arrParameters">An array of DOMType objects representing parameters of the missing method.</param>
		/// <returns>A DOMMissingMember representing the missing member.</returns>
		protected override DOMMissingMember GetContextMissingMethod(String strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
		{
			return ((IDOMCodeContext)this.mobjReturnMethod).GetMissingMethod(strMethodName,arrParameters,arrTypeArguments);
		}

		/// <summary>
		/// Gets the scope type of the method.
		/// </summary>
		/// <returns>A DOMType object representing the methods's scope type.</returns>
		protected override DOMType GetContextScopeType()
		{
			return this.mobjReturnType;
		}

		/// <summary>
		/// Process type search.
		/// </summary>
		/// <param name="objTypeReference">A DOMTypeReference object representition a type reference.</param>
		/// <returns>A DOMResults object holding search results.</returns>
		protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return ((IDOMCodeContext)this.mobjReturnMethod).GetType(objTypeReference);
		}

		/// <summary>
		/// Gets a String representing the method.
		/// </summary>
		/// <param name="blnDisplayOwner">A Boolean indicating if to display the owner.</param>
		/// <returns>A String representing the method.</returns>
		public override String ToDisplayString(Boolean blnDisplayOwner)
		{
			return this.mobjReturnMethod.ToDisplayString(blnDisplayOwner);
		}

		/// <summary>
		/// Gets a Boolean value indicating if the element should be reported.
		/// </summary>
		public override Boolean IsReportable
		{
			get
			{
				return this.mobjReturnMethod.IsReportable;
			}
		}

		/// <summary>
		/// Serves as a hash function for a particular type. GetHashCode is suitable for use in 
		/// hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override Int32 GetHashCode()
		{
			// Uses the wrapped method's hash code, so the wrapper and the method it wraps hash
			// alike.
			return this.mobjReturnMethod.GetHashCode();
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns>A String that represents the current Object.</returns>
		public override String ToString()
		{
			return this.mobjReturnMethod.ToString();
		}

		/// <summary>
		/// Gets the method declaring type.
		/// </summary>
		public override DOMType DeclaringType
		{
			get
			{
				return this.mobjReturnMethod.DeclaringType;
			}
		}

		/// <summary>
		/// Gets the method owner type.
		/// </summary>
		public override DOMType OwnerElement
		{
			get
			{
				// This is the return type and not the wrapped method's owner, so calls are
				// resolved in the wrapping context.
				return this.mobjReturnType;
			}
		}

		/// <summary>
		/// Gets the method overrided method.
		/// </summary>
		public override DOMMethod GetOverridedMethod()
		{
			// Get declaring type.
			DOMType objDeclaringType = this.DeclaringType;
			// Searches the base type of the wrapped method's declaring type, not of the return
			// type; returns null when there is no declaring or base type.
			if (objDeclaringType != null)
			{
				// Get declaring type base type.
				DOMType objDeclaringBaseType = objDeclaringType.BaseType;
				if (objDeclaringBaseType != null)
					return objDeclaringBaseType.GetOverridedMethod(this);
			}
			return null;
		}

		/// <summary>
		/// Gets the method name.
		/// </summary>
		/// <returns>A string holding the method name.</returns>
		public override String Name
		{
			get
			{
				return this.mobjReturnMethod.Name;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current method family member is Public type.
		/// </summary>
		public override Boolean IsPublic
		{
			get
			{
				return this.mobjReturnMethod.IsPublic;
			}
		}

		/// <summary>
		/// Gets the method type parameters.
		/// </summary>
		/// <returns>An array of DOMType objects holding the method generic parameters.</returns>
		public override DOMType[] GetGenericArguments()
		{
			return this.mobjReturnMethod.GetGenericArguments();
		}

		/// <summary>
		/// Gets a method representning a generic method declaration from a generic method declaration.
		/// </summary>
		/// <param name="arrTypeArguments">An array of DOMType objects holding the type arguments.</param>
		/// <returns>A DOMMethod object holding the generic method declaration.</returns>
		public override DOMMethod MakeGenericMethod(DOMType[] arrTypeArguments)
		{
			// The result is the wrapped method's generic method and is not wrapped again, so the
			// return-type context is lost.
			return this.mobjReturnMethod.MakeGenericMethod(arrTypeArguments);
		}

		/// <summary>
		/// Gets a value indicating if the current method family member is Protected type.
		/// </summary>
		public override Boolean IsProtected
		{
			get
			{
				return this.mobjReturnMethod.IsProtected;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is generic.
		/// </summary>
		public override Boolean IsGeneric
		{
			get
			{
				return this.mobjReturnMethod.IsGeneric;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current method family member is Private type.
		/// </summary>
		public override Boolean IsPrivate
		{
			get
			{
				return this.mobjReturnMethod.IsPrivate;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current method family member is Internal type.
		/// </summary>
		public override Boolean IsInternal
		{
			get
			{
				return this.mobjReturnMethod.IsInternal;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current method family member is Protected Internal type.
		/// </summary>
		public override Boolean IsProtectedInternal
		{
			get
			{
				return this.mobjReturnMethod.IsProtectedInternal;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is overridable by derived classes.
		/// </summary>
		public override Boolean IsVirtual
		{
			get
			{
				return this.mobjReturnMethod.IsVirtual;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method belongs to a Family.
		/// </summary>
		public override Boolean IsFamily
		{
			get
			{
				return this.mobjReturnMethod.IsFamily;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is abstract and must be overridden by derivation.
		/// </summary>
		public override Boolean IsAbstract
		{
			get
			{
				return this.mobjReturnMethod.IsAbstract;
			}
		}
		/// <summary>
		/// Gets a value indicating if the method is final and cannot be overridden by derivation.
		/// </summary>
		public override Boolean IsSealed
		{
			get
			{
				return this.mobjReturnMethod.IsSealed;
			}
		}

		/// <summary>
		/// Gets or sets the method return type.
		/// </summary>
		/// <returns>A DOMType object holding the method return parameter.</returns>
		public override DOMType ReturnType
		{
			get
			{
				return this.mobjReturnMethod.ReturnType;
			}
			set
			{
				// Writes through to the wrapped method, so the change is seen everywhere that
				// method is used.
				this.mobjReturnMethod.ReturnType = value;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is a constructor.
		/// </summary>
		public override Boolean IsConstructor
		{
			get
			{
				return this.mobjReturnMethod.IsConstructor;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is a property method.
		/// </summary>
		public override Boolean IsProperty
		{
			get
			{
				return this.mobjReturnMethod.IsProperty;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is an event method.
		/// </summary>
		public override Boolean IsEvent
		{
			get
			{
				return this.mobjReturnMethod.IsEvent;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method has special name.
		/// </summary>
		public override Boolean IsSpecialName
		{
			get
			{
				return this.mobjReturnMethod.IsSpecialName;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is declared PInvoke and is implemented in unmanaged code.
		/// </summary>
		public override Boolean IsDllImport
		{
			get
			{
				return this.mobjReturnMethod.IsDllImport;
			}
		}

		/// <summary>
		/// Gets a value indicating if the method is defined on the type rather than on instances of the type.
		/// </summary>
		public override Boolean IsStatic
		{
			get
			{
				return this.mobjReturnMethod.IsStatic;
			}
		}

		#endregion

	}
}
