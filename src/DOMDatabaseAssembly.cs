using System;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a database assembly.
    /// </summary>
    internal class DOMDatabaseAssembly
    {
        /// <summary>
        /// Ids come from the database records; the name is stored only as an id and is looked up on
        /// each read.
        /// </summary>
        private readonly long mlngId;
        private readonly long mlngNameId;
        private readonly DOMDatabase mobjDatabase;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DOMDatabaseAssembly" /> class.
        /// </summary>
        /// <param name="objDatabase">The database object.</param>
        /// <param name="lngId">The assembly identifier.</param>
        /// <param name="lngNameId">The assembly name identifier.</param>
        internal DOMDatabaseAssembly(DOMDatabase objDatabase, long lngId, long lngNameId)
        {
            mobjDatabase = objDatabase;
            mlngId = lngId;
            mlngNameId = lngNameId;
        }

        /// <summary>
        /// Gets the assembly identifier.
        /// </summary>
        /// <value>The assembly identifier.</value>
        public long Id
        {
            get { return mlngId; }
        }

        /// <summary>
        /// Gets the assembly name.
        /// </summary>
        /// <value>The assembly name.</value>
        public string Name
        {
            // Every read goes to the database by name id; nothing here caches the result.
            get { return mobjDatabase.GetDatabaseName(mlngNameId); }
        }

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>The database.</value>
        public DOMDatabase Database
        {
            get { return mobjDatabase; }
        }

        /// <summary>
        /// Gets the types in the assembly.
        /// </summary>
        /// <value>The types.</value>
        public DOMDatabaseType[] Types
        {
            // A fresh query runs on each access, so callers that loop should keep the result
            // rather than read the property again.
            get { return mobjDatabase.GetDatabaseTypes(this); }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The 64-bit id is truncated to 32 bits, so ids that differ only in their upper bits
            // share a hash code.
            return (int)mlngId;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Display text depends on a database lookup, so it fails if the database cannot
            // resolve the name id.
            return Name;
        }
    }
}
