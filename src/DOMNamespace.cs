using System;

namespace Gizmox.SoldeLia.Migration.Common
{
  /// <summary>
  /// Represents a namespace defined as part of the entity hierarchy.
  /// </summary>
  internal class DOMNamespace : DOMElement
  {
    #region Private Members
    
    /// <summary>
    /// The cached full name value.
    /// </summary>
    private readonly string mstrFullName;

    #endregion

    #region Constructors

    /// <summary>
    /// The full name is stored as given; child names are built by adding a dot and the child name.
    /// </summary>
    public DOMNamespace(DOMMappings objMappings, string strFullName)
      : base(objMappings)
    {
      mstrFullName = strFullName;
    }

    #endregion
    
    #region Public Methods

    #region DOMEntity Members

    /// <summary>
    /// Gets the underlying instance object.
    /// </summary>
    public override object Instance
    {
      // A namespace has no underlying reflected object.
      get { return null; }
    }

    /// <summary>
    /// Gets the fully qualified name of a namespace.
    /// </summary>
    public override string FullName
    {
      get { return mstrFullName; }
    }

    /// <summary>
    /// Gets the <see cref="DOMElement"/> that aggregates the entity.
    /// </summary>
    public override DOMType OwnerElement
    {
      // A namespace has no owning type.
      get { return null; }
    }

    #endregion

    #region DOMNamespace Members

    /// <summary>
    /// Gets a namespace by its name.
    /// </summary>
    /// <param name="strNamespaceName">The name of the namespace.</param>
    public DOMNamespace GetNamespace(string strNamespaceName)
    {
      // Return the full name due the multi assembly namespace
      return this.Mappings.GetNamespace(String.Format("{0}.{1}", mstrFullName, strNamespaceName));
    }

    /// <summary>
    /// Gets a type by its name.
    /// </summary>
    /// <param name="strTypeName">The name of the type.</param>
    public DOMType GetType(string strTypeName, DOMElement objContext)
    {
      // A type that is not found gives null rather than a missing type.
      return GetType(strTypeName, objContext, false);
    }

    
    /// <summary>
    /// Gets a type by its name.
    /// </summary>
    /// <param name="strTypeName">The name of the type.</param>
    /// <param name="blnReturnMissingType">true if a missing type should be returned instead of null.</param>
    public DOMType GetType(string strTypeName, DOMElement objContext, bool blnReturnMissingType)
    {
      // Build the type full name
      string MissingDOMTypeFullName = String.Format("{0}.{1}", mstrFullName, strTypeName);
      // The lookup goes through the mappings by full name, so types of this namespace from any
      // assembly are found.
      DOMType objDOMType = this.Mappings.GetType(MissingDOMTypeFullName, objContext);
      if (objDOMType == null)
      {
        if (blnReturnMissingType)
        {
          // The missing type is requested only when the caller asks for it; otherwise null is
          // returned.
          objDOMType = this.Mappings.GetMissingType(MissingDOMTypeFullName, objContext);
        }
      }

      return objDOMType;
    }

    #endregion

    #region Abstract Members Implementations

    protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
    {
      // Get the requested member name
      string strMemberName = objMemberReference.MemberName;

      // Now try to get the namespace
      DOMNamespace objDOMNamespace = GetNamespace(strMemberName);
      // A namespace of the same name wins over a type with that name.
      if (objDOMNamespace != null)
      {
        return objDOMNamespace;
      }

      // Now try to get the type
      DOMType objDOMType = GetType(strMemberName, objMemberReference.Context);
      if (objDOMType != null)
      {
        return objDOMType;
      }

      return null;
    }

    protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
    {
      DOMType objDOMType = GetType(objTypeReference.TypeName, objTypeReference.Context);
      if (objDOMType != null)
      {
        return objDOMType;
      }

      return null;
    }

    /// <summary>
    /// Gets the context current scope type.
    /// </summary>
    protected override DOMType GetContextScopeType()
    {
      // A namespace is not a type, so there is no scope type.
      return null;
    }

    /// <summary>
    /// Determines if the element is reportable.
    /// </summary> 
    public override bool IsReportable
    {
      // Namespaces are left out of reports.
      get { return false; }
    }

    #endregion

    #endregion
  }
}
