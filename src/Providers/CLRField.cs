using System;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
  /// <summary>
  /// A CLR based implementation of <see cref="DOMField"/>.
  /// </summary>
  internal class CLRField : DOMField
  {
    #region Private Members

    /// <summary>
    /// The <see cref="FieldInfo"/> the object is wrapping.
    /// </summary>
    private readonly FieldInfo mobjField;

    /// <summary>
    /// Create a new instance of <see cref="CLRField"/>.
    /// </summary>
    public CLRField(DOMType objDeclaringType, FieldInfo objField)
      : base(objDeclaringType)
    {
      // A null field would make every member of this wrapper fail later, so it is rejected at
      // construction.
      if (objField == null)
      {
        throw new ArgumentNullException("objField");
      }

      mobjField = objField;
    }

    #endregion Private Members

    #region Public Methods

    /// <summary>
    /// Gets the display name of this member.
    /// </summary>
    public override string Name
    {
      get { return mobjField.Name; }
    }

    /// <summary>
    /// Gets the underlying instance object.
    /// </summary>
    public override object Instance
    {
      get { return mobjField; }
    }

    /// <summary>
    /// Gets a flag indicating if this field has a private scope.
    /// </summary>
    public override bool IsPrivate
    {
      get { return mobjField.IsPrivate; }
    }

    /// <summary>
    /// Gets a flag indicating if this field has a protected scope.
    /// </summary>
    public override bool IsFamily
    {
      get { return mobjField.IsFamily; }
    }

    /// <summary>
    /// Gets a flag indicating if this field has a public scope.
    /// </summary>
    public override bool IsPublic
    {
      get { return mobjField.IsPublic; }
    }

    /// <summary>
    /// Gets a flag indicating if this field is static.
    /// </summary>
    public override bool IsStatic
    {
      get { return mobjField.IsStatic; }
    }

    /// <summary>
    /// Gets the <see cref="DOMType"/> of this field.
    /// </summary>
    public override DOMType FieldType
    {
      // The type wrapper is looked up through the mappings on each read rather than cached in this
      // object.
      get { return CLRType.GetType(Mappings, mobjField.FieldType); }
      // The field type comes from reflection, so it cannot be replaced on this wrapper.
      set { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Gets the path to the file which is this field is part of its decleration.
    /// </summary>
    public override string CodeFile
    {
      // Compiled fields have no file of their own, so the declaring type's file is reported.
      get { return this.DeclaringType.CodeFile; }
    }

    /// <see cref="Object.GetHashCode"/>
    public override int GetHashCode()
    {
      // Hashing follows the wrapped field, so two wrappers of the same field hash alike.
      return mobjField.GetHashCode();
    }

    /// <see cref="Object.ToString"/>
    public override string ToString()
    {
      return mobjField.ToString();
    }

    #endregion Public Methods

    /// <summary>
    /// Returns the <see cref="CLRField"/> wrapper for a <see cref="FieldInfo"/> instance
    /// </summary>
    internal static object GetField(DOMType objDeclaringType, FieldInfo objField)
    {
      // A null field yields null instead of the exception the constructor would throw.
      return objField != null ? new CLRField(objDeclaringType, objField) : null;
    }
  }
}
