using System.Data;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A collection of database assemblies.
    /// </summary>
    internal class DOMDatabaseAssemblies : DOMDatabaseRecords
    {
        /// <summary>
        /// Column ordinals are resolved once per reader in Initialize, then reused for every row.
        /// </summary>
        private int mintIdOrdinal;
        private int mintNameIdOrdinal;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DOMDatabaseAssemblies" /> class.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objReader">The reader containing the records.</param>
        internal DOMDatabaseAssemblies(DOMDatabase objDatabase, IDataReader objReader)
            : base(objDatabase, objReader)
        {
        }

        /// <summary>
        /// Initializes the specified data reader.
        /// </summary>
        /// <param name="objReader">The reader.</param>
        /// <param name="strColumnPrefix">The column prefix.</param>
        protected override void Initialize(IDataReader objReader, string strColumnPrefix)
        {
            // Base initialization runs first, before this class reads its own ordinals.
            base.Initialize(objReader, strColumnPrefix);

            mintIdOrdinal = objReader.GetOrdinal(strColumnPrefix + "Id");
            // The "Name" column holds the name identifier, not the text, and it is passed as the
            // name id.
            mintNameIdOrdinal = objReader.GetOrdinal(strColumnPrefix + "Name");
        }

        /// <summary>
        /// Creates the current record of the data reader.
        /// </summary>
        /// <param name="objReader">The reader.</param>
        /// <returns>The current record.</returns>
        protected override object CreateCurrentRecord(IDataReader objReader)
        {
            // Both columns are read as 32-bit integers and then widened to the long fields.
            return new DOMDatabaseAssembly(Database, objReader.GetInt32(mintIdOrdinal), objReader.GetInt32(mintNameIdOrdinal));
        }
    }
}
