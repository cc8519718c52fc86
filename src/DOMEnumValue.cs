/*
 * Presents one named value of an enum as a read-only property of the enum type. Its property type
 * and declaring type are both the enum type, it has no getter or setter methods, and it can be
 * read but not written. Name and FullName are formatted on every read as the owner and the value
 * joined by a dot, for example Colors.Red and App.Colors.Red.
 */
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
  internal class DOMEnumValue : DOMProperty
  {
    private readonly DOMType mobjDeclaringType;
    private readonly string mstrEnumName;
    /// <summary>
    /// Marks a value that was not found on the enum. IsMissing returns this flag directly instead
    /// of asking the declaring type.
    /// </summary>
    private readonly bool mblnIsMissing;

    public DOMEnumValue(DOMType objDeclaringType, string strEnumName, bool blnIsMissing)
      : base(objDeclaringType.Mappings)
    {
      mobjDeclaringType = objDeclaringType;
      mstrEnumName = strEnumName;
      mblnIsMissing = blnIsMissing;
    }

    public override string Name
    {
      get
      {
        return String.Format("{0}.{1}", mobjDeclaringType.Name, mstrEnumName);
      }
    }

    public override object Instance
    {
      get
      {
        return null;
      }
    }

    public override bool IsMissing
    {
      get
      {
        return mblnIsMissing;
      }
    }

    public string FullName
    {
      get
      {
        return String.Format("{0}.{1}", mobjDeclaringType.FullName, mstrEnumName);
      }
    }

    public override string ToString()
    {
      return this.FullName;
    }

    public override DOMType PropertyType
    {
      get
      {
        return mobjDeclaringType;
      }
      // The type of an enum value is fixed to its enum, so assignment throws
      // NotSupportedException.
      set
      {
        throw new NotSupportedException();
      }
    }

    public override DOMType DeclaringType
    {
      get
      {
        return mobjDeclaringType;
      }
    }

    public override bool IsProtected
    {
      get
      {
        return false;
      }
    }

    public override bool IsPrivate
    {
      get
      {
        return false;
      }
    }

    public override DOMMethod Setter
    {
      get
      {
        return null;
      }
    }

    public override DOMMethod Getter
    {
      get
      {
        return null;
      }
    }

    public override bool CanRead
    {
      get
      {
        return true;
      }
    }

    public override bool CanWrite
    {
      get
      {
        return false;
      }
    }

    public override DOMProperty GetOverridedProperty()
    {
      return null;
    }

    public override bool IsSealed
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public override bool IsAbstract
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public override bool IsVirtual
    {
      get
      {
        throw new NotImplementedException();
      }
    }
  }
}
