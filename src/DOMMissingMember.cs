/*
 * Represents a class member that the type model could not resolve. It keeps only the declaring
 * type, name, optional type arguments and a static flag given at construction. Its member type is
 * either passed in or built lazily from the declaring type's namespace and name, then wrapped so
 * it points back to this member. The full name is cached on first read and drives the hash code.
 * Virtual token and full-name methods let derived members change the names this class builds.
 */
#region Imports

using System;
using System.Text;
using Mono.Cecil;

#endregion Imports

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMissingMember : DOMMember
	{
		private readonly DOMType mobjDeclaringType;
		private readonly string mstrMemberName;
		private string mstrFullName;
		private DOMType mobjMemberType;
		private readonly DOMType[] marrTypeArguments;
		private readonly bool mblnIsStatic;

		public DOMMissingMember(DOMType objDeclaringType, string strMemberName, DOMType objMemberType, DOMType[] arrTypeArguments)
			: this(objDeclaringType, strMemberName, objMemberType, arrTypeArguments, false)
		{
		}

		/// <summary>
		/// The declaring type must not be null, because its Mappings are passed to the base
		/// constructor before any field is set.
		/// </summary>
		public DOMMissingMember(DOMType objDeclaringType, string strMemberName, DOMType objMemberType, DOMType[] arrTypeArguments, bool blnIsStatic)
				: base(objDeclaringType.Mappings)
		{
			this.mobjDeclaringType = objDeclaringType;
			this.mstrMemberName = strMemberName;
			this.mobjMemberType = objMemberType;
			this.marrTypeArguments = arrTypeArguments;
			this.mblnIsStatic = blnIsStatic;
		}

		public override object Instance
		{
			get { return null; }
		}

		public override bool IsMissingMember
		{
			get { return true; }
		}

		public override DOMType DeclaringType
		{
			get { return this.mobjDeclaringType; }
		}

		public DOMType[] TypeArguments
		{
			get { return marrTypeArguments; }
		}

		public DOMType[] GetGenericArguments()
		{
			return this.marrTypeArguments;
		}

		public DOMType MemberType
		{
			get
			{
				// A member type given to the constructor is returned unchanged; otherwise a name
				// is built. Example: declaring type Form1 in namespace App and member Foo.Bar give
				// ?:Form1_MissingMember_Foo.Bar, normalized to App.?:Form1_MissingMember_Foo~Bar.
				// If the lookup returns null, the field stays null and the lookup runs again on
				// the next read.
				if (this.mobjMemberType == null)
				{
					//We use a tilda in member names so it will not tear them appart as a compound types
					this.mobjMemberType = Mappings.GetMissingType(NormalizeMemberTypeName(string.Format("?:{0}_{1}_{2}{3}", mobjDeclaringType.Name, GetMemberTypeToken(), mstrMemberName, GetMemberArgumentsToken())), this.DeclaringType);

					if (this.mobjMemberType != null)
					{
						//Wraps the type so we have the information about the method it relates
						this.mobjMemberType = new DOMMissingMemberReturnType(this, this.mobjMemberType);
					}
				}
				return this.mobjMemberType;
			}
		}

		private string NormalizeMemberTypeName(string strMemberName)
		{
			// The dot replacement covers the whole composed name, including the declaring type's
			// name, so only the namespace keeps its dots.
			return string.Format("{0}.{1}", this.mobjDeclaringType.Namespace, strMemberName.Replace(".", "~"));
		}

		protected virtual string GetMemberArgumentsToken()
		{
			return @"";
		}

		protected virtual string GetMemberTypeToken()
		{
			return @"MissingMember";
		}

		public override string Name
		{
			get { return this.mstrMemberName; }
		}

		public override string FullName
		{
			get
			{
				// Computed once and reused, for example App.Form1::Foo; GetHashCode relies on this
				// value.
				if (this.mstrFullName == null)
				{
					this.mstrFullName = GetFullName();
				}
				return this.mstrFullName;
			}
		}

		protected virtual string GetFullName()
		{
			return this.mobjDeclaringType.FullName + @"::" + this.mstrMemberName;
		}

		public override DOMType OwnerElement
		{
			get { return this.mobjDeclaringType; }
		}

		public override bool IsMissing
		{
			get { return true; }
		}

		public override bool IsAssignable
		{
			get { return true; }
		}
		
		public bool IsStatic
		{
			get { return this.mblnIsStatic; }
		}

		public override int GetHashCode()
		{
			return this.FullName.GetHashCode();
		}

		public override string ToDisplayString(bool blnDisplayOwner)
		{
			string strOwnerString = string.Empty;
			if (blnDisplayOwner) strOwnerString = string.Format("{0}.", ToDisplayTypeString(this.DeclaringType));

			return string.Format("{0}{1}{2} : {3}", strOwnerString, ToDisplayNameString(), this.ToDispalyTypeArguments(), ToDisplayTypeString(this.MemberType));
		}

		protected string ToDispalyTypeArguments()
		{
			//Display the generic arguments
			if ((this.marrTypeArguments != null) && (this.marrTypeArguments.Length > 0))
			{
				//Get type argument string type
				StringBuilder objBuilder = new StringBuilder();
				bool blnFirstArg = true;
				objBuilder.Append(@"<");
				// Null type arguments are shown as ?, so a list whose second argument is missing
				// displays as <int, ?> when the first renders as int.
				foreach (DOMType objTypeArgument in this.TypeArguments)
				{
					if (!blnFirstArg) objBuilder.Append(@", ");
					if (objTypeArgument != null) objBuilder.Append(DOMElement.ToDisplayTypeString(objTypeArgument));
					else objBuilder.Append(@"?");
					blnFirstArg = false;
				}
				objBuilder.Append(@">");
				return objBuilder.ToString();
			}
			return string.Empty;
		}

		private string ToDisplayNameString()
		{
			return this.Name;
		}
	}
}
