using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// An abstract class of an collection of records that wraps the results of DB query
    /// </summary>
    abstract class DOMDatabaseRecords : IDisposable, IEnumerable
    {
        #region Fields

        /// <summary>
        /// An injected database object for this records
        /// </summary>
        private readonly DOMDatabase mobjDatabase;

        /// <summary>
        /// The records enumerator
        /// </summary>
        private readonly DOMDatabaseRecordsEnumerator mobjEnumerator;
        #endregion Fields

        #region Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DOMDatabaseRecords class.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objReader">The reader.</param>
        protected DOMDatabaseRecords(DOMDatabase objDatabase, IDataReader objReader)
            : this(objDatabase, objReader, string.Empty)
        {

        }

        /// <summary>
        /// Initializes a new instance of the DOMDatabaseRecords class.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objReader">The reader.</param>
        /// <param name="strColumnPrefix">The column prefix.</param>
        protected DOMDatabaseRecords(DOMDatabase objDatabase, IDataReader objReader, string strColumnPrefix)
        {
            // The enumerator is created before Initialize so it exists for any use during that
            // call. Initialize is virtual and runs before derived constructors, so overrides may
            // read only the reader.
            mobjDatabase = objDatabase;
            mobjEnumerator = new DOMDatabaseRecordsEnumerator(this, objReader);
            Initialize(objReader, strColumnPrefix);
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="objReader">The db reader.</param>
        /// <param name="strColumnPrefix">The column prefix.</param>
        protected virtual void Initialize(IDataReader objReader, string strColumnPrefix)
        {

        }

        #endregion Constructors

        #endregion Methods

        #region Properties

        #region Database

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>The database.</value>
        protected DOMDatabase Database
        {
            get { return mobjDatabase; }
        }

        #endregion Database
        #endregion Properties

        #region IDisposable Implementation

        /// <summary>
        /// implementation of IDisposable.Dispose()
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)mobjEnumerator).Dispose();
        }

        #endregion IDisposable Implementation

        #region IEnumerable Implementation

        /// <summary>
        /// Usigd to Implementation of IEnumerable.GetEnumerator() returns the Enumerator
        /// </summary>
        /// <returns>The Enumerator</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Always returns the same one-pass enumerator. A second foreach continues from where
            // the first stopped, and Reset is not supported.
            return mobjEnumerator;
        }

        #endregion IEnumerable Implementation

        #region Private Class DOMDatabaseRecordsEnumerator

        /// <summary>
        /// An enumerator object for the underlying objects
        /// </summary>
        private class DOMDatabaseRecordsEnumerator : IEnumerator, IDisposable
        {
            #region Fields

            /// <summary>
            /// Holds the current record
            /// </summary>
            private object mobjCurrentRecord;

            /// <summary>
            /// The database reader to be underliened
            /// </summary>
            private readonly IDataReader mobjReader;

            /// <summary>
            /// The entity records
            /// </summary>
            private readonly DOMDatabaseRecords mobjRecords;
            #endregion Fields

            #region Methods

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the DOMDatabaseRecordsEnumerator class.
            /// </summary>
            /// <param name="objRecords">The records.</param>
            /// <param name="objReader">The reader.</param>
            public DOMDatabaseRecordsEnumerator(DOMDatabaseRecords objRecords, IDataReader objReader)
            {
                mobjReader = objReader;
                mobjRecords = objRecords;
            }

            #endregion Constructors

            #endregion Methods

            #region Properties

            /// <summary>
            /// Gets the current.
            /// </summary>
            /// <value>The current.</value>
            object IEnumerator.Current
            {
                get
                {
                    if (mobjCurrentRecord == null)
                    {
                        // The record is built on first access to Current and cached, so repeated
                        // reads within one row return the same object.
                        mobjCurrentRecord = mobjRecords.CreateCurrentRecord(mobjReader);
                    }
                    return mobjCurrentRecord;
                }
            }
            #endregion Properties
            #region IEnumerator Implementation

            /// <summary>
            /// Implementation of IEnumerator.MoveNext() - advances the underlayed reader
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                // Clears the cached record before advancing, so the next Current builds from the
                // new row.
                mobjCurrentRecord = null;
                return mobjReader.Read();
            }

            /// <summary>
            /// Not Supported
            /// </summary>
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }
            #endregion IEnumerator Implementation

            #region IDisposable Implementation

            /// <summary>
            /// Implementation of IDisposable.Dispose() - releasing the underlayed reader
            /// </summary>
            void IDisposable.Dispose()
            {
                // Disposing the enumerator closes the reader, so the records object cannot be
                // enumerated after Dispose.
                mobjReader.Dispose();
            }

            #endregion IDisposable Implementation
        }

        #endregion Private Class DOMDatabaseRecordsEnumerator

        #region CreateCurrentRecord

        /// <summary>
        /// Creates the current record to be returned by enumerator.
        /// </summary>
        /// <param name="mobjReader">The db reader to be used.</param>
        /// <returns>An instance of the current record.</returns>
        protected abstract object CreateCurrentRecord(IDataReader mobjReader);

        #endregion CreateCurrentRecord
    }
}
