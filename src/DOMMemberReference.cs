using System.Text;

namespace Gizmox.SoldeLia.Migration.Common
{
  /// <summary>
  /// Holds reference information for finding a member in a <see cref="DOMCode"/>.
  /// </summary>
  internal class DOMMemberReference
  {
    #region Private Members

    /// <summary>
    /// The represented member name.
    /// </summary>
    private readonly string mstrName;

    /// <summary>
    /// The <see cref="DOMMember"/> represneted by the instance and its method/constructor parameters.
    /// </summary>
    private readonly DOMType[] marrParameters;

    /// <summary>
    /// The <see cref="DOMMember"/> represneted by the instance and its method/member type arguments.
    /// </summary>
    private readonly DOMType[] marrTypeArguments;

    /// <summary>
    /// Holds the string key for the separation of type scope.
    /// </summary>
    private readonly string mstrHashKey;

    /// <summary>
    /// Holds the <see cref="DOMType"/> that calls this member
    /// </summary>
    private readonly DOMType mobjCaller;

    /// <summary>
    /// The context this search is requested from.
    /// </summary>
    private readonly DOMElement mobjContext;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new instance of <see cref="DOMMemberReference"/>.
    /// </summary>
    public DOMMemberReference(string strName, DOMElement objContext, DOMType[] arrParameters, DOMType[] arrTypeArguments, DOMType objCaller)
    {
      // All values are stored as given; the arrays are neither copied nor checked.
      mstrName = strName;
      mobjContext = objContext;
      marrParameters = arrParameters;
      marrTypeArguments = arrTypeArguments;
      mobjCaller = objCaller;

      // Create new string builder
      StringBuilder objStringBuilder = new StringBuilder();
      // The key holds the name and parameter types only; type arguments, caller and context do not
      // affect it.
      objStringBuilder.Append(strName);
      if (arrParameters != null)
      {
        foreach (DOMType objDOMType in arrParameters)
        {
          // Each parameter adds "~" then its full name, so Foo(int, unknown) gives
          // "Foo~System.Int32~?".
          objStringBuilder.Append("~");
          if (objDOMType != null)
          {
            objStringBuilder.Append(objDOMType.FullName);
          }
          else
          {
            // An unresolved parameter type is written as "?" so it still takes up its position in
            // the key.
            objStringBuilder.Append("?");
          }
        }
      }
      // Build hash key
      mstrHashKey = objStringBuilder.ToString();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the represented member parameters.
    /// </summary>
    public DOMType[] Parmaters
    {
      get { return marrParameters; }
    }

    /// <summary>
    /// Gets the represented member type arguments.
    /// </summary>
    public DOMType[] TypeArguments
    {
      get { return marrTypeArguments; }
    }

    /// <summary>
    /// Gets the context this search is requested from.
    /// </summary>
    public DOMElement Context
    {
      get { return mobjContext; }
    }

    /// <summary>
    /// Gets a flag indicating if the member reference has typing arguments.
    /// </summary>
    public bool HasTypeArguments 
    {
      // Both null and empty type argument arrays mean no type arguments.
      get { return (marrTypeArguments != null && marrTypeArguments.Length > 0); }
    }

    /// <summary>
    /// Gets the member name.
    /// </summary>
    public string MemberName
    {
      get { return mstrName; }
    }

    /// <summary>
    /// Gets the member hash key.
    /// </summary>
    public string HashKey
    {
      get { return mstrHashKey; }
    }

    /// <summary>
    /// Gets the <see cref="DOMType"/> calling this member.
    /// </summary>
    public DOMType Caller
    {
      get { return mobjCaller; }
    }

    #endregion
  }
}
