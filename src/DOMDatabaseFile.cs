/*
 * Represents one source-file record of a DOMDatabase by its id, name id and folder id, and
 * resolves the name, folder and types through that database when they are first read. Name, Folder
 * and FullName are kept in fields once a non-null value is found, so later reads reuse it. Types
 * is not kept and asks the database again on every read.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
    #region DOMDatabaseFile
	internal class DOMDatabaseFile
	{
        #region Initialization
        internal DOMDatabaseFile(DOMDatabase objDatabase, long lngId, long lngNameId, long lngFolderId)
        {
            mobjDatabase = objDatabase;
            mlngId = lngId;
            mlngNameId = lngNameId;
            mlngFolderId = lngFolderId;
        }
        #endregion
        #region Properties
        
        public DOMDatabase Database
        {
            get
            {
                return mobjDatabase;
            }
        }

        public long FolderId
        {
            get
            {
                return mlngFolderId;
            }
        }

        public DOMDatabaseFolder Folder
        {
            get
            {
                // A folder id of -1 means the file has no folder, so no lookup is made. If the
                // lookup returns null, the field stays null and the next read tries again.
                if (mobjFolder == null && mlngFolderId != -1)
                {
                    mobjFolder = mobjDatabase.GetDatabaseFolder(mlngFolderId);
                }
                return mobjFolder;
            }
        }

        public long NameId
        {
            get
            {
                return mlngNameId;
            }
        }

        public string Name
        {
            get
            {
                // Fetched once; a null result leaves the field empty, so the next read asks the
                // database again.
                if (mstrName == null)
                {
                    mstrName = mobjDatabase.GetDatabaseName(mlngNameId);    
                }
                return mstrName;
            }
        }

        public long Id
        {
            get
            {
                return mlngId;
            }
        }

        public string FullName
        {
            get
            {
                if (mstrFullName == null)
                {
                    DOMDatabaseFolder objFolder = Folder;
                    if (objFolder != null)
                    {
                        // The folder's full name and the file name are joined with no separator
                        // added, so a folder FullName of "src/" and a Name of "a.cs" give
                        // "src/a.cs".
                        mstrFullName = string.Format("{0}{1}", objFolder.FullName, Name);
                    }
                    else
                    {
                        // A file without a folder uses its bare name as its full name.
                        mstrFullName = Name;
                    }
                }
                return mstrFullName;
            }
        }
        #endregion

        #region Methods

        public override string ToString()
        {
            return FullName;
        }
        
        public DOMDatabaseType[] Types
        {
            get
            {
                return mobjDatabase.GetDatabaseTypes(this);
            }
        }
        #endregion

        #region Members
        private readonly DOMDatabase mobjDatabase;
        private readonly long mlngId;
        private readonly long mlngNameId;
        private readonly long mlngFolderId;
        private string mstrName;
        private string mstrFullName;
        private DOMDatabaseFolder mobjFolder;
        #endregion
    }
    #endregion
}
