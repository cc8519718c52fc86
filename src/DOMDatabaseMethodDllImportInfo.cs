namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A DLL import info.
    /// </summary>
    internal class DOMDatabaseMethodDllImportInfo
    {
        /// <summary>
        /// Entry point identifier.
        /// </summary>
        private readonly long mlngEntryPointId;
        /// <summary>
        /// Module identifier.
        /// </summary>
        private readonly long mlngModuleId;
        /// <summary>
        /// This method.
        /// </summary>
        private readonly DOMDatabaseMethod mobjMethod;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DOMDatabaseMethodDllImportInfo" /> class.
        /// </summary>
        /// <param name="objMethod">This method.</param>
        /// <param name="lngEntryPointId">Entry point identifier.</param>
        /// <param name="lngModuleId">Module identifier.</param>
        internal DOMDatabaseMethodDllImportInfo(DOMDatabaseMethod objMethod, long lngEntryPointId, long lngModuleId)
        {
            // The database is reached through the method, so the method must not be null when the
            // names are read.
            mobjMethod = objMethod;
            mlngModuleId = lngModuleId;
            mlngEntryPointId = lngEntryPointId;
        }

        /// <summary>
        /// Gets the entry point identifier.
        /// </summary>
        /// <value>The entry point Id.</value>
        public long EntryPointId
        {
            get { return mlngEntryPointId; }
        }

        /// <summary>
        /// Gets the entry point name.
        /// </summary>
        /// <value>The entry point.</value>
        public string EntryPoint
        {
            // The entry point name is looked up in the database on every read, by its name id.
            get { return Database.GetDatabaseName(mlngEntryPointId); }
        }

        /// <summary>
        /// Gets the method.
        /// </summary>
        public DOMDatabaseMethod Method
        {
            get { return mobjMethod; }
        }

        /// <summary>
        /// Gets the module identifier.
        /// </summary>
        /// <value>The module identifier.</value>
        public long ModuleId
        {
            get { return mlngModuleId; }
        }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <value>The module.</value>
        public string Module
        {
            // The module name is also looked up in the database on every read; it is not cached.
            get { return Database.GetDatabaseName(mlngModuleId); }
        }
        /// <summary>
        /// Gets the database.
        /// </summary>
        public DOMDatabase Database
        {
            get { return mobjMethod.Database; }
        }
    }
}
