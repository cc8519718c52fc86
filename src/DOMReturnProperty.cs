/*
 * Wraps a declared property as seen through a given return type. Nearly every member forwards to
 * the wrapped property. OwnerElement and the code-context scope type report the return type
 * instead. Context lookups for members, missing members, missing methods and types are forwarded
 * by casting the wrapped property to IDOMCodeContext. The PropertyType setter writes to the
 * wrapped property. GetOverridedProperty, IsSealed, IsAbstract and IsVirtual throw
 * NotSupportedException.
 */
using Gizmox.SoldeLia.Migration.Common;
using System;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMReturnProperty : DOMProperty
	{
		private DOMProperty mobjReturnProperty;
		private DOMType mobjReturnType;

		/// <summary>
		/// The return type's Mappings are read here, so objReturnType must be non-null.
		/// </summary>
		internal DOMReturnProperty(DOMType objReturnType, DOMProperty objReturnProperty) : base( objReturnType.Mappings )
		{
			mobjReturnType = objReturnType;
			mobjReturnProperty = objReturnProperty;
		}

		public override bool IsAssignable
		{
			get { return mobjReturnProperty.IsAssignable; }
		}

		public override object Instance
		{
			get { return mobjReturnProperty.Instance; }
		}

		public override DOMMappingSolution MappingSolution
		{
			get { return mobjReturnProperty.MappingSolution; }
		}

		public override int CodeColumn
		{
			get { return mobjReturnProperty.CodeColumn; }
		}

		public override string CodeFile
		{
			get { return mobjReturnProperty.CodeFile; }
		}

		public override int CodeLine
		{
			get { return mobjReturnProperty.CodeLine; }
		}

		public override DOMPropertyParameter[] GetIndexParameters()
		{
			return mobjReturnProperty.GetIndexParameters();
		}

		public override bool IsImplied
		{
			get { return mobjReturnProperty.IsImplied; }
		}

		public override bool IsMapped
		{
			get { return mobjReturnProperty.IsMapped; }
		}

		public override bool IsMissing
		{
			get { return mobjReturnProperty.IsMissing; }
		}

		public override string FullName
		{
			get { return mobjReturnProperty.FullName; }
		}

		protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			// The explicit cast throws InvalidCastException if the wrapped property does not
			// implement IDOMCodeContext; the same holds for the other forwarded lookups.
			return ((IDOMCodeContext)mobjReturnProperty).GetMember(objMemberReference);
		}

		protected override DOMMissingMember GetContextMissingMember(string strMemberName , DOMType[] arrTypeArguments )
		{
			return ((IDOMCodeContext)mobjReturnProperty).GetMissingMember(strMemberName, arrTypeArguments);
		}

		protected override DOMMissingMember GetContextMissingMethod(string strMethodName , DOMType[] arrParameters , DOMType[] arrTypeArguments )
		{
			return ((IDOMCodeContext)mobjReturnProperty).GetMissingMethod(strMethodName, arrParameters, arrTypeArguments);
		}

		protected override DOMType GetContextScopeType()
		{
			// Unlike the other context lookups, scope resolves to the return type, which is what
			// sets this wrapper apart from the property it wraps.
			return mobjReturnType;
		}

		protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return ((IDOMCodeContext)mobjReturnProperty).GetType(objTypeReference);
		}

		public override string ToDisplayString(bool blnDisplayOwner)
		{
			return mobjReturnProperty.ToDisplayString(blnDisplayOwner);
		}

		public override bool IsReportable
		{
			get { return mobjReturnProperty.IsReportable; }
		}

		public override int GetHashCode()
		{
			// Hashes like the wrapped property; Equals is not overridden in this class.
			return mobjReturnProperty.GetHashCode();
		}

		public override string ToString()
		{
            return mobjReturnProperty.ToString();
		}
	
		public override string Name
		{
			get { return mobjReturnProperty.Name; }
		}

		public override DOMType PropertyType
		{
			get
			{
				return mobjReturnProperty.PropertyType;
			}
			set
			{
				// Writes through to the wrapped property, so the change is seen by every other
				// holder of that property.
				mobjReturnProperty.PropertyType = value;
			}
		}

		public override DOMType DeclaringType
		{
			get
			{
				return mobjReturnProperty.DeclaringType;
			}
		}

		public override DOMType OwnerElement
		{
			// OwnerElement is the return type, while DeclaringType still reports the wrapped
			// property's declaring type.
			get { return mobjReturnType; ; }
		}

		public DOMProperty DeclaredProperty
		{
			get { return mobjReturnProperty; }
		}

		public override bool IsProtected
		{
			get { return mobjReturnProperty.IsProtected; }
		}

		public override bool IsPrivate
		{
			get { return mobjReturnProperty.IsPrivate; }
		}

		public override DOMMethod Setter
		{
			get { return mobjReturnProperty.Setter; }
		}

		public override DOMMethod Getter
		{
			get { return mobjReturnProperty.Getter; }
		}

		public override bool CanRead
		{
			get { return mobjReturnProperty.CanRead; }
		}

		public override bool CanWrite
		{
			get { return mobjReturnProperty.CanWrite; }
		}

		/// <summary>
		/// Override and modifier questions are not answered by this wrapper; callers have to ask
		/// DeclaredProperty instead.
		/// </summary>
		public override DOMProperty GetOverridedProperty()
		{
			throw new NotSupportedException();
		}

		public override bool IsSealed
		{
			get { throw new NotSupportedException(); }
		}

		public override bool IsAbstract
		{
			get { throw new NotSupportedException(); }
		}

		public override bool IsVirtual
		{
			get { throw new NotSupportedException(); }
		}
	}
}
