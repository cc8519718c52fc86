/*
 * Represents one folder in a tree stored by a DOMDatabase, identified by numeric ids for itself,
 * its name and its parent. Parent, subfolders, files and name are fetched from the database on
 * first access and cached in fields, so later reads do not query again. GetOrCreateFile and
 * GetOrCreateFolder search the cached lists by name, ask the database to create a missing entry
 * and append it to the cached array. FullName joins the names from the root down, each followed by
 * a slash.
 */
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseFolder
  {
    #region Members

    private readonly DOMDatabase mobjDatabase;
    private readonly long mlngId;
    private readonly long mlngNameId;
    /// <summary>
    /// A value of -1 means the folder has no parent, and Parent then stays null.
    /// </summary>
    private readonly long mlngParentId;
    private DOMDatabaseFolder mobjParent;
    private DOMDatabaseFolder[] marrFolders;
    private DOMDatabaseFile[] marrFiles;
    private string mstrName;
    private string mstrFullName;

    #endregion

    #region Ctor

    internal DOMDatabaseFolder(DOMDatabase objDatabase, Int64 lngId, Int64 lngNameId, Int64 lngParentId)
    {
      mlngId = lngId;
      mlngNameId = lngNameId;
      mlngParentId = lngParentId;
      mobjDatabase = objDatabase;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the DOMDatabase refernece to which this folder belong
    /// </summary>
    public DOMDatabase Database
    {
      get
      {
        return mobjDatabase;
      }
    }

    /// <summary>
    /// Gets the parent folder identification
    /// </summary>
    public Int64 ParentId
    {
      get
      {
        return mlngParentId;
      }
    }

    /// <summary>
    /// Gets the parent folder
    /// </summary>
    public DOMDatabaseFolder Parent
    {
      get
      {
        // Looked up once. If the database returns null for a real id, the field stays null and the
        // lookup repeats on the next read.
        if ((mobjParent == null) && (mlngParentId != -1))
        {
          mobjParent = mobjDatabase.GetDatabaseFolder(this.mlngParentId);
        }
        return mobjParent;
      }
    }

    /// <summary>
    /// Gets array of sub folders
    /// </summary>
    public DOMDatabaseFolder[] Folders
    {
      get
      {

        if (marrFolders == null)
        {
          marrFolders = mobjDatabase.GetDatabaseFolders(this.mlngId);
        }
        return marrFolders;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets or creates new file
    /// </summary>
    public DOMDatabaseFile GetOrCreateFile(string strName)
    {
      // Reading Files first loads the cached list, so the copy below extends the database contents
      // and not an empty array. Names match ignoring case under the invariant culture, so "Lib"
      // finds "lib".
      foreach (DOMDatabaseFile objFile in this.Files)
      {
        if (String.Equals(objFile.Name, strName, StringComparison.InvariantCultureIgnoreCase))
        {
          return objFile;
        }
      }

      // A null result from the database ends in a plain Exception. Otherwise the new file is
      // appended by copying into an array one longer, so 3 files become 4 with the new one last,
      // and that array replaces the cache instead of reloading it.
      DOMDatabaseFile objRetFile = mobjDatabase.CreateDatabaseFile(this, strName);
      if (objRetFile != null)
      {
        DOMDatabaseFile[] arrFilesCopy = new DOMDatabaseFile[this.Files.Length + 1];
        this.Files.CopyTo(arrFilesCopy, 0);
        arrFilesCopy[arrFilesCopy.Length - 1] = objRetFile;
        marrFiles = arrFilesCopy;
        return objRetFile;
      }
      throw new Exception("Failed to get or create file");
    }

    /// <summary>
    /// Gets or creates new folder
    /// </summary>
    public DOMDatabaseFolder GetOrCreateFolder(string strName)
    {
      foreach (DOMDatabaseFolder objFolder in this.Folders)
      {
        if (String.Equals(objFolder.Name, strName, StringComparison.InvariantCultureIgnoreCase))
        {
          return objFolder;
        }
      }

      // Same pattern as GetOrCreateFile, applied to the cached subfolder array.
      DOMDatabaseFolder objNewFolder = mobjDatabase.CreateDatabaseFolder(this, strName);
      if (objNewFolder != null)
      {
        DOMDatabaseFolder[] arrFoldersCopy = new DOMDatabaseFolder[this.Folders.Length + 1];
        this.Folders.CopyTo(arrFoldersCopy, 0);
        arrFoldersCopy[arrFoldersCopy.Length - 1] = objNewFolder;
        marrFolders = arrFoldersCopy;
        return objNewFolder;
      }
      throw new Exception("Failed to get or create folder");
    }

    /// <summary>
    /// Gets array of files
    /// </summary>
    public DOMDatabaseFile[] Files
    {
      get
      {
        if (marrFiles == null)
        {
          marrFiles = mobjDatabase.GetDatabaseFiles(this.mlngId);
        }
        return marrFiles;
      }
    }

    /// <summary>
    /// Gets name identification
    /// </summary>
    public Int64 NameId
    {
      get
      {
        return mlngNameId;
      }
    }

    /// <summary>
    /// Gets folder name
    /// </summary>
    public string Name
    {
      get
      {
        if (mstrName == null)
        {
          mstrName = mobjDatabase.GetDatabaseName(mlngNameId);
        }
        return mstrName;
      }
    }

    /// <summary>
    /// Gets identification
    /// </summary>
    public Int64 Id
    {
      get
      {
        return mlngId;
      }
    }

    /// <summary>
    /// Gets the folder full name
    /// </summary>
    public string FullName
    {
      get
      {
        if (mstrFullName == null)
        {
          // Built recursively: a root named Src gives "Src/", and its child Lib gives "Src/Lib/".
          // Each level caches its own result.
          DOMDatabaseFolder objParent = this.Parent;
          if (objParent != null)
          {
            mstrFullName = String.Format("{0}{1}/", objParent.FullName, this.Name);
          }
          else
          {
            mstrFullName = String.Format("{0}/", this.Name);
          }
        }
        return mstrFullName;
      }
    }

    /// <summary>
    /// Gets string representation of this object
    /// </summary>
    public override string ToString()
    {
      return FullName;
    }

    #endregion

  }
}
