using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Defines a class representing DOM Member
	/// </summary>
	internal abstract class DOMField : DOMMember
	{
		private readonly DOMType mobjDeclaringType;
		private string mstrFullName;

		/// <summary>
		/// Initializes a new instance of the <see cref="DOMField"/> class.
		/// </summary>
		/// <param name="objDeclaringType">Type of the owner.</param>
		public DOMField(DOMType objDeclaringType) : base(objDeclaringType.Mappings) 
		{
			if (objDeclaringType == null)
			{
				throw new ArgumentNullException("objDeclaringType");
			}
			mobjDeclaringType = objDeclaringType;
		}

		public abstract bool IsPrivate { get; }

		public abstract bool IsPublic { get;  }

		public abstract bool IsStatic { get; }

		public abstract bool IsFamily { get; }

		public abstract DOMType FieldType { get; set; }

		public override bool IsAssignable
		{
			// Every field reports as assignable, whatever its modifiers.
			get{ return true; }
		}

		public override string FullName
		{
			get
			{
				if (mstrFullName == null)
				{
					// Built once and cached, in the form "Owner::Name:FieldType", for example
					// "Ns.Form1::button1:System.String". A later change to FieldType does not
					// update it.
					mstrFullName = string.Format("{0}::{1}:{2}", DeclaringType.FullName, Name, FieldType.FullName);
				}
				return mstrFullName;
			}
		}

		public override DOMType OwnerElement
		{
			get { return DeclaringType; }
		}

		public override bool IsField
		{
			get{ return true; }
		}

		public override DOMType DeclaringType
		{
			get { return mobjDeclaringType; }
		}

		/// <summary>
		/// Gets the type of the dom.
		/// </summary>
		/// <param name="blnDisplayOwner">if set to <c>true</c> [BLN display owner].</param>
		/// <returns></returns>
		public override string ToDisplayString(bool blnDisplayOwner)
		{
			string strOwnerName = string.Empty;
			if (blnDisplayOwner)
			{
				strOwnerName = string.Format("{0}.", ToDisplayTypeString(DeclaringType));
			}
			// Gives "name : type", prefixed by "owner." when blnDisplayOwner is true.
			return string.Format("{0}{1} : {2}", strOwnerName, ToDisplayNameString(), ToDisplayTypeString(FieldType));
		}

		public override bool IsReportable
		{
			get { return true; }
		}

		private string ToDisplayNameString()
		{
			return Name;
		}
	}
}
