using System;
using Mono.Cecil;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Defines the IL field
	/// </summary>
	internal class ILField : DOMField
	{
		private readonly FieldDefinition mobjField;
		private DOMType mobjFieldType;

		/// <summary>
		/// Initializes a new instance of the <see cref="ILField"/> class.
		/// </summary>
		/// <param name="objType">Type of the obj.</param>
		/// <param name="objField">The obj field.</param>
		internal ILField(ILType objType, FieldDefinition objField) : base(objType)
		{
			mobjField = objField;
		}

		public override string Name
		{
			get { return mobjField.Name; }
		}

		public override bool IsPrivate
		{
			get
			{
				return mobjField.IsPrivate;
			}
		}

		public override bool IsPublic
		{
			get { return mobjField.IsPublic; }
		}

		public override bool IsStatic
		{
			get { return mobjField.IsStatic; }
		}

		public override bool IsFamily
		{
			get { return mobjField.IsFamily; }
		}

		public override DOMType FieldType
		{
			get 
			{
				if (mobjFieldType == null)
				{
					// Resolved through the mappings with this field as context, then cached; a
					// null result is resolved again on the next access.
					mobjFieldType = Mappings.GetType(mobjField.FieldType, this);
				}
				return mobjFieldType;
			}
			// The field type comes only from the Cecil definition and cannot be replaced.
			set { throw new NotSupportedException(); }
		}

		public override object Instance
		{
			// Exposes the underlying Cecil FieldDefinition to code that needs the raw metadata.
			get { return mobjField; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Uses Cecil's text for the field rather than ToDisplayString.
			return mobjField.ToString();
		}
	}
}
