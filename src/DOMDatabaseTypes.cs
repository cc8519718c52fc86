/*
 * Turns rows from a data reader into DOMDatabaseType records. Initialize looks up the column
 * ordinals once, and CreateCurrentRecord then builds one type per row using those positions.
 */
using System.Data.SQLite;

namespace Gizmox.SoldeLia.Migration.Common
{
    internal class DOMDatabaseTypes : DOMDatabaseRecords
    {
        /// <summary>
        /// Column positions are cached in Initialize so each row is read by index rather than by
        /// name.
        /// </summary>
        private int mintIdOrdinal;
        private int mintNameIdOrdinal;
        private int mintNamespaceIdOrdinal;
        private int mintArgumentsOrdinal;
        private int mintBaseTypeOrdinal;
        private int mintAssemblyTypeOrdinal;
        private int mintElementTypeOrdinal;
        private int mintDeclaringTypeOrdinal;
        private int mintModifierOrdinal;
        private int mintKindOrdinal;

        /// <summary>
        /// Public class constructor
        /// </summary>
        internal DOMDatabaseTypes(DOMDatabase objDatabase, System.Data.IDataReader objReader)
            : base(objDatabase, objReader)
        {
        }
        /// <summary>
        /// Initializes the list
        /// </summary>
        protected override void Initialize(System.Data.IDataReader objReader, string strColumnPrefix)
        {
            // The base initialization runs first, then every expected column is located;
            // GetOrdinal throws IndexOutOfRangeException if a column is absent.
            base.Initialize(objReader, strColumnPrefix);
            mintIdOrdinal = objReader.GetOrdinal("Id");
            // The Name and Namespace columns hold ids into the name table; the type resolves them
            // to text later.
            mintNameIdOrdinal = objReader.GetOrdinal("Name");
            mintNamespaceIdOrdinal = objReader.GetOrdinal("Namespace");
            mintArgumentsOrdinal = objReader.GetOrdinal("Arguments");
            mintBaseTypeOrdinal = objReader.GetOrdinal("Base");
            mintAssemblyTypeOrdinal = objReader.GetOrdinal("Assembly");
            mintElementTypeOrdinal = objReader.GetOrdinal("ElementType");
            mintDeclaringTypeOrdinal = objReader.GetOrdinal("DeclaringType");
            mintKindOrdinal = objReader.GetOrdinal("Kind");
            mintModifierOrdinal = objReader.GetOrdinal("Modifier");
        }
        /// <summary>
        /// Create the current record
        /// </summary>
        protected override object CreateCurrentRecord(System.Data.IDataReader objReader)
        {
            // Records are marked Loaded and loaded-from-DB, so their members and methods are
            // fetched on demand. Arguments and Kind are read as 16-bit values, Modifier as 64-bit,
            // and the other ids as 32-bit values widened to long.
            return new DOMDatabaseType(Database, DOMDatabaseStatus.Loaded,
                        objReader.GetInt32(mintIdOrdinal),
                        objReader.GetInt32(mintNameIdOrdinal),
                        objReader.GetInt32(mintNamespaceIdOrdinal),
                        objReader.GetInt32(mintBaseTypeOrdinal),
                        objReader.GetInt16(mintArgumentsOrdinal),
                        objReader.GetInt32(mintAssemblyTypeOrdinal),
                        objReader.GetInt32(mintElementTypeOrdinal),
                        objReader.GetInt32(mintDeclaringTypeOrdinal),
                        objReader.GetInt16(mintKindOrdinal),
                        objReader.GetInt64(mintModifierOrdinal),
                        true);
        }
    }
}
