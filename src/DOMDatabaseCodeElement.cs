namespace Gizmox.SoldeLia.Migration.Common
{
  /// <summary>
  /// Represents a code database element.
  /// </summary>
  internal abstract class DOMDatabaseCodeElement : DOMDatabaseEntity
  {
    #region Private Members

    /// <summary>
    /// The <see cref="DOMDatabaseCode"/>.
    /// </summary>
    private readonly DOMDatabaseCode mobjCode;

    /// <summary>
    /// The code element id.
    /// </summary>
    private readonly long mlngCodeElementId = -1;

    #endregion Private Members

    /// <summary>
    /// Creates a new instance of <see cref="DOMDatabaseCodeElement"/>.
    /// </summary>
    protected DOMDatabaseCodeElement(long lngCodeElementId, DOMDatabaseCode objCode)
      : base(DOMDatabaseStatus.Loaded)
    {
      // The element is created already loaded, so its id and owning code are fixed here and never
      // change afterwards.
      mobjCode = objCode;
      mlngCodeElementId = lngCodeElementId;
    }

    /// <summary>
    /// Gets the <see cref="DOMDatabaseCode"/> this item is contained by.
    /// </summary>
    public virtual DOMDatabaseCode Code
    {
      get { return mobjCode; }
    }

    /// <summary>
    /// Gets the <see cref="DOMDatabase"/> this entity is contained by.
    /// </summary>
    public override DOMDatabase Database
    {
      // The database is always taken from the owning code, so an element never holds its own
      // database reference.
      get { return Code.Database; }
    }

    /// <summary>
    /// Gets the <see cref="DOMDatabaseType"/> this type is declared by.
    /// </summary>
    public override DOMDatabaseType DeclaringType
    {
      // The declaring type comes from the owning code, not from the element, so all elements of
      // one code share it.
      get { return mobjCode.DeclaringType; }
    }

    /// <summary>
    /// Gets the entity unique id.
    /// </summary>
    public override long Id
    {
      // The id is the code element id passed in at construction, not an id assigned by the
      // database entity base.
      get { return mlngCodeElementId; }
    }
  }
}
