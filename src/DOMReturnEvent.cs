using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents the return event. A DOM return event represents an event a given type but in the 
	/// declaring context is of the wrapping event.
	/// </summary>
	internal class DOMReturnEvent : DOMEvent
	{
		#region Member Fields

		/// <summary>
		/// Nearly every member passes through to the wrapped event; only the owner element and the
		/// context scope type use the return type.
		/// </summary>
		private DOMEvent mobjReturnEvent;
		private DOMType mobjReturnType;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMReturnEvent class.
		/// </summary>
		/// <param name="objReturnType">A DOMType object holding the event return type.</param>
		/// <param name="objReturnEvent">A DOMEvent object holding the event origin.</param>
		internal DOMReturnEvent(DOMType objReturnType, DOMEvent objReturnEvent)
			: base(objReturnType.Mappings)
		{
			// The return type gives the owner and scope, and the wrapped event gives everything
			// else.
			this.mobjReturnType = objReturnType;
			this.mobjReturnEvent = objReturnEvent;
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
				// The code position comes from the wrapped event, so errors point at that event's
				// declaration.
				return this.mobjReturnEvent.CodeColumn;
			}
		}

		/// <summary>
		/// Gets the element's mapping solution.
		/// </summary>
		public override DOMMappingSolution MappingSolution
		{
			get
			{
				return this.mobjReturnEvent.MappingSolution;
			}
		}

		/// <summary>
		/// Gets the element's instance.
		/// </summary>
		public override Object Instance
		{
			get
			{
				return this.mobjReturnEvent.Instance;
			}
		}

		/// <summary>
		/// Gets the element's code file name.
		/// </summary>
		public override String CodeFile
		{
			get
			{
				return this.mobjReturnEvent.CodeFile;
			}
		}

		/// <summary>
		/// Gets the wrapped event's add method.
		/// </summary>
		/// <returns>A DOMMethod object representing the event's add method.</returns>
		public override DOMMethod GetAddMethod()
		{
			return this.mobjReturnEvent.GetAddMethod();
		}

		/// <summary>
		/// Gets the wrapped event's raise method.
		/// </summary>
		/// <returns>A DOMMethod object representing the event's raise method.</returns>
		public override DOMMethod GetRaiseMethod()
		{
			return this.mobjReturnEvent.GetRaiseMethod();
		}

		/// <summary>
		/// Gets the wrapped event's removed method.
		/// </summary>
		/// <returns>A DOMMethod object representing the event's remove method.</returns>
		public override DOMMethod GetRemoveMethod()
		{
			return this.mobjReturnEvent.GetRemoveMethod();
		}

		/// <summary>
		/// Gets the element's qualified content path.
		/// </summary>
		public override String CodePath
		{
			get
			{
				return this.mobjReturnEvent.CodePath;
			}
		}

		/// <summary>
		/// Gets the element's code line.
		/// </summary>
		public override Int32 CodeLine
		{
			get
			{
				return this.mobjReturnEvent.CodeLine;
			}
		}

		/// <summary>
		/// Gets a value indicating if the element is implied.
		/// </summary>
		public override Boolean IsImplied
		{
			get
			{
				return this.mobjReturnEvent.IsImplied;
			}
		}

		/// <summary>
		/// Gets a value indicating if the element is mapped.
		/// </summary>
		public override Boolean IsMapped
		{
			get
			{
				return this.mobjReturnEvent.IsMapped;
			}
		}

		/// <summary>
		/// Gets a value indicating if the element is missing.
		/// </summary>
		public override Boolean IsMissing
		{
			get
			{
				return this.mobjReturnEvent.IsMissing;
			}
		}

		/// <summary>
		/// Gets the element's full name.
		/// </summary>
		public override String FullName
		{
			get
			{
				return this.mobjReturnEvent.FullName;
			}
		}

		/// <summary>
		/// Gets the scope type of the event.
		/// </summary>
		/// <returns>A DOMType object representing the event's scope type.</returns>
		protected override DOMType GetContextScopeType()
		{
			return this.mobjReturnType;
		}

		/// <summary>
		/// Process member search.
		/// </summary>
		/// <param name="objMemberReference">A DOMMemberReference object representition a member reference.</param>
		/// <returns>A DOMResults object holding search results.</returns>
		protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			// Member and type lookups go to the wrapped event's own context; only the scope type
			// differs from the wrapped event.
			return ((IDOMCodeContext)this.mobjReturnEvent).GetMember(objMemberReference);
		}

		/// <summary>
		/// Process missing method search. Returns false if not handled.
		/// </summary>
		/// <param name="strMemberName">A string holding the name of the missing member.</param>
		/// <param name="arrTypeArguments">An array of DOMType objects representing type arguments of the missing member.</param>
		/// <returns>A DOMMissingMember object representing the missing member.</returns>
		protected override DOMMissingMember GetContextMissingMember(String strMemberName, DOMType[] arrTypeArguments)
		{
			return ((IDOMCodeContext)this.mobjReturnEvent).GetMissingMember(strMemberName,arrTypeArguments);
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
			return ((IDOMCodeContext)this.mobjReturnEvent).GetMissingMethod(strMethodName,arrParameters,arrTypeArguments);
		}

		/// <summary>
		/// Process type search.
		/// </summary>
		/// <param name="objTypeReference">A DOMTypeReference object representition a type reference.</param>
		/// <returns>A DOMResults object holding search results.</returns>
		protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return ((IDOMCodeContext)this.mobjReturnEvent).GetType(objTypeReference);
		}

		/// <summary>
		/// Gets a String representing the event.
		/// </summary>
		/// <param name="blnDisplayOwner">A Boolean indicating if to display the owner.</param>
		/// <returns>A String representing the event.</returns>
		public override String ToDisplayString(Boolean blnDisplayOwner)
		{
			return this.mobjReturnEvent.ToDisplayString(blnDisplayOwner);
		}		

		/// <summary>
		/// Gets a Boolean value indicating if the element should be reported.
		/// </summary>
		public override Boolean IsReportable
		{
			get
			{
				return this.mobjReturnEvent.IsReportable;
			}
		}

		/// <summary>
		/// Serves as a hash function for a particular type. GetHashCode is suitable for use in 
		/// hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override Int32 GetHashCode()
		{
			// Uses the wrapped event's hash code, so the wrapper and the event it wraps fall into
			// the same hash bucket.
			return this.mobjReturnEvent.GetHashCode();
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns>A String that represents the current Object.</returns>
		public override String ToString()
		{
			return this.mobjReturnEvent.ToString();
		}

		/// <summary>
		/// Gets the event name.
		/// </summary>
		/// <returns>A string holding the event name.</returns>
		public override String Name
		{
			get
			{
				return this.mobjReturnEvent.Name;
			}
		}

		/// <summary>
		/// Gets the event owner type.
		/// </summary>
		public override DOMType OwnerElement
		{
			get
			{
				// This is the return type and not the wrapped event's owner, so the event can be
				// looked at in the wrapping context.
				return this.mobjReturnType;
			}
		}

		/// <summary>
		/// Gets or sets the event handle type.
		/// </summary>
		/// <returns>A DOMType object holding the event handle type.</returns>
		public override DOMType EventHandlerType
		{
			get
			{
				return this.mobjReturnEvent.EventHandlerType;
			}
			set
			{
				// The setter writes through to the wrapped event, so the change is also seen by
				// every other holder of that event.
				this.mobjReturnEvent.EventHandlerType = value;
			}
		}

		/// <summary>
		/// Gets the event declaring type.
		/// </summary>
		public override DOMType DeclaringType
		{
			get
			{
				// The declaring type is still taken from the wrapped event, so it can differ from
				// OwnerElement.
				return this.mobjReturnEvent.DeclaringType;
			}
		}
		/// <summary>
		/// Gets a value indicating if the current event family member is Family type.
		/// </summary>
		public override Boolean IsFamily
		{
			get
			{
				return this.mobjReturnEvent.IsFamily;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current event family member is Private type.
		/// </summary>
		public override Boolean IsPrivate
		{
			get
			{
				return this.mobjReturnEvent.IsPrivate;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current event family member is Static type.
		/// </summary>
		public override Boolean IsStatic
		{
			get
			{
				return this.mobjReturnEvent.IsStatic;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current event family member is Public type.
		/// </summary>
		public override Boolean IsPublic
		{
			get
			{
				return this.mobjReturnEvent.IsPublic;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current event family member is Protected type.
		/// </summary>
		public override Boolean IsProtected
		{
			get
			{
				return this.mobjReturnEvent.IsProtected;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current event family member is Internal type.
		/// </summary>
		public override Boolean IsInternal
		{
			get
			{
				return this.mobjReturnEvent.IsInternal;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current event family member is Protected Internale type.
		/// </summary>
		public override Boolean IsProtectedInternal
		{
			get
			{
				return this.mobjReturnEvent.IsProtectedInternal;
			}
		}

		#endregion
	}
}
