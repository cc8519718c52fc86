using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
  /// An abstract representation of a CLR or source code object of type 'Property'.
	/// </summary>
	internal abstract class DOMProperty : DOMMember
	{
    #region Private Members members

    #region Cached Properties

    /// <summary>
    /// The cached full name value.
    /// </summary>
    private string mstrFullName = null;

    /// <summary>
    /// The property this property is overriding or null.
    /// </summary>
    private DOMProperty mobjOverridedProperty = null;

    /// <summary>
    /// The method members cached colelction.
    /// </summary>
    private DOMMethod[] marrMemberMethods = null;

    #endregion Cached Properties

    #endregion Private Members

    /// <summary>
    /// Gets if is the property has a public or internal get method.
    /// </summary>
    public abstract bool CanRead { get; }

    /// <summary>
    /// Gets if is the property has a public or internal set method.
    /// </summary>
    public abstract bool CanWrite { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DOMProperty"/> class.
    /// </summary> 
    public DOMProperty(DOMMappings objMappings) : base(objMappings)
    { }

    #region Public Methods

    /// <summary>
    /// Determines whether the member value is a type or some other decleration which is not a value.
    /// </summary>
    public override bool IsProperty
    {
      get { return true; }
    }

    /// <summary>
    /// Gets the <see cref="DOMType"/> of the property.
    /// </summary>
    public abstract DOMType PropertyType { get; set; }

    /// <summary>
    /// Determines whether the property is protected.
    /// </summary>
    public abstract bool IsProtected { get; }

    /// <summary>
    /// Determines whether the property is private.
    /// </summary>
    public abstract bool IsPrivate { get; }

    /// <summary>
    /// Gets the set method of the property or null.
    /// </summary>
    public abstract DOMMethod Setter { get; }

      /// <summary>
    /// Gets the set method of the property or null if the set method is not available.
    /// </summary>
    public DOMMethod GetSetMethod()
    {
        return this.Setter;
    }

    #region Cached Methods

    /// <summary>
    /// Determines whether the property is isSealed.
    /// </summary>
    public abstract bool IsSealed { get; }

    /// <summary>
    /// Determines whether the property is abstract.
    /// </summary>
    public abstract bool IsAbstract { get; }

    /// <summary>
    /// Determines whether the property is virtual.
    /// </summary>
    public abstract bool IsVirtual { get; }

    /// <summary>
    /// Gets the get method of the property or null.
    /// </summary>
    public abstract DOMMethod Getter { get; }

    /// <summary>
    /// Gets the get method of the property or null if the get method is not available.
    /// </summary>
    public DOMMethod GetGetMethod()
    {
        return this.Getter;
    }

    #endregion Cached Methods

    /// <summary>
    /// Gets the property that is overrided by this property or null.
    /// </summary>
    public abstract DOMProperty GetOverridedProperty();

		/// <summary>
    /// Gets all the methods of the property.
		/// </summary>
		public DOMMethod[] GetMethods()
		{
      // Create a new collection
      List<DOMMethod> objCollection = new List<DOMMethod>();

      // Get the method handle
      DOMMethod objDOMMethod = null;

      // Try to get the get method
      objDOMMethod = GetGetMethod();
			// A property with only a setter yields a one element array holding the setter.
			if (objDOMMethod != null)
			{
        objCollection.Add(objDOMMethod);
      }

      // Try to get the set method
      objDOMMethod = GetSetMethod();
      if (objDOMMethod != null)
      {
        objCollection.Add(objDOMMethod);
      }

      // The getter comes first here; the member method list below puts the setter first.
      return objCollection.ToArray();
		}

    /// <summary>
    /// Gets the method member collection.
    /// </summary>
    public override DOMMethod[] GetMemberMethods()
    {
      // The array is built once and then reused, so later changes to Getter or Setter are not
      // seen.
      if (marrMemberMethods == null)
      {
        // Create a new collection
        List<DOMMethod> objCollection = new List<DOMMethod>();

        // Get the method handle
        DOMMethod objDOMMethod;

        // Try to get the set method
        objDOMMethod = Setter;
        if (objDOMMethod != null)
        {
          objCollection.Add(objDOMMethod);
        }

        // Try to get the get method
        objDOMMethod = Getter;
        if (objDOMMethod != null)
        {
          objCollection.Add(objDOMMethod);
        }

        // An empty array is cached when neither accessor exists, so this is not rebuilt on each
        // call.
        marrMemberMethods = objCollection.ToArray();
      }

      return marrMemberMethods;
    }

    /// <summary>
    /// Gets the fully qualified name of a <see cref="DOMProperty"/>.
    /// </summary>
    public override string FullName
    {
      get 
      {
        // The name is cached on first read, so declaring type, name and property type must be
        // settled by then.
        if (mstrFullName == null)
        {
          // For a property Text of type System.String on type A.B the name is
          // "A.B::Text:System.String".
          mstrFullName = String.Format("{0}::{1}:{2}", DeclaringType.FullName, Name, PropertyType.FullName);
        }

        return mstrFullName;
      }
    }

    /// <summary>
    /// Gets an indication if a value can be assigned to this member.
    /// </summary>
    public override bool IsAssignable
    {
      // A property counts as assignable exactly when it has a write accessor.
      get { return CanWrite; }
    }

    /// <summary>
    /// Gets the <see cref="DOMElement"/> that aggregates the property.
    /// </summary>
    public override DOMType OwnerElement
    {
      get { return DeclaringType; }
    }

    /// <summary>
    /// Gets an indication if entity is reportable i.e. not a namespace.
    /// </summary>
    public override bool IsReportable
    {
      get { return true; }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToDisplayString(bool blnDisplayOwner)
    {
			string strDisplayOwner = String.Empty;
			if (blnDisplayOwner)
			{
				// The owner prefix ends with a dot, giving forms such as "Owner.Name : Type".
				strDisplayOwner = String.Format("{0}.", DOMElement.ToDisplayTypeString(DeclaringType));
			}

			return String.Format("{0}{1} : {2}", strDisplayOwner, ToDisplayNameString(), DOMElement.ToDisplayTypeString(this.PropertyType));
    }

    /// <summary>
		/// Gets the member that is overrided by this member or null.
		/// </summary>
    public override DOMMember OverridedMember
    {
      // A null result is not remembered, so a failed lookup is tried again on every read.
      get
      {
        // If is override but the value is not yet cached try to get it
        if (this.IsOverride && mobjOverridedProperty == null)
        {
          // Try to get the overrided property
          mobjOverridedProperty = GetOverridedProperty();
        }

        return mobjOverridedProperty;
      }
    }

    /// <summary>
    /// Gets the display form of the <see cref="DOMProperty"/> (for user display).
    /// </summary>
    private string ToDisplayNameString()
    {
      return Name;
    }

    #endregion

    /// <summary>
    /// Returns the index parameters associated with a property.
    /// </summary>
    /// <returns>A <see cref="DOMPropertyParameter"/> instance</returns>
    public virtual DOMPropertyParameter[] GetIndexParameters()
		{
			// The base class reports no index parameters; indexed properties must override this.
			return new DOMPropertyParameter[0];
		}
  }
}
