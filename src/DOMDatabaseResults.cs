using System.Collections;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Holds the domain results upon query site.
    /// </summary>
    internal class DOMDatabaseResults : IEnumerable<DOMDatabaseTypeResults>
    {
        /// <summary>
        /// When null, no type results are filtered out of enumeration.
        /// </summary>
        private IDOMDatabaseResultsFilter mobjResultsFilter;
        private readonly List<DOMDatabaseGroupResults> mobjGroups = new List<DOMDatabaseGroupResults>();
        /// <summary>
        /// Keyed by type Id, so a type matched by several groups gets one results entry that
        /// tallies every group.
        /// </summary>
        private readonly Dictionary<long, DOMDatabaseTypeResults> mobjTypes = new Dictionary<long, DOMDatabaseTypeResults>();

        /// <summary>
        /// ctor.
        /// </summary>
        internal DOMDatabaseResults()
        {
        }

        /// <summary>
        /// Gets the groups.
        /// </summary>
        public IEnumerable<DOMDatabaseGroupResults> Groups
        {
            get { return mobjGroups; }
        }


        /// <summary>
        /// Gets or sets the filter
        /// </summary>
        public IDOMDatabaseResultsFilter Filter
        {
            get { return mobjResultsFilter; }
            set { mobjResultsFilter = value; }
        }

        /// <summary>
        /// Returns the iterator for Results
        /// </summary>
        /// <returns></returns>
        IEnumerator<DOMDatabaseTypeResults> IEnumerable<DOMDatabaseTypeResults>.GetEnumerator()
        {
            // Enumeration yields only unfiltered type results, in dictionary order; the filter is
            // consulted on each move, so changing it mid-enumeration affects the remaining items.
            return new DOMDatabaseResultsEnumerator(this, mobjTypes.Values.GetEnumerator());
        }

        /// <summary>
        /// Returns the iterator for Results
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new DOMDatabaseResultsEnumerator(this, mobjTypes.Values.GetEnumerator());
        }

        /// <summary>
        /// Adds a group of query results.
        /// </summary>
        /// <param name="objGroup"></param>
        internal void AddGroup(DOMDatabaseGroupResults objGroup)
        {
            // New types are first brought up to date against all earlier groups, so every entry
            // has one tally per group before the new group is registered below.
            foreach (DOMDatabaseType objType in objGroup)
            {
                DOMDatabaseTypeResults objTypeResults = null;
                if (!mobjTypes.TryGetValue(objType.Id, out objTypeResults))
                {
                    // A type first seen in the third group gets the first two groups registered
                    // here, typically as non-matching, then the third below as matching.
                    mobjTypes[objType.Id] = objTypeResults = new DOMDatabaseTypeResults(objType);
                    foreach (DOMDatabaseGroupResults objPrevGroups in mobjGroups)
                    {
                        objTypeResults.RegisterResultGroup(objPrevGroups);
                    }
                }
            }
            // This covers types from earlier groups too, so each existing entry records the new
            // group as matching or not.
            foreach (DOMDatabaseTypeResults objTypeResult in mobjTypes.Values)
            {
                objTypeResult.RegisterResultGroup(objGroup);
            }
            // Added last so the back-fill loop above does not register the new group twice for
            // newly created entries.
            mobjGroups.Add(objGroup);
        }

        /// <summary>
        /// Indicates if the current query item is within the groups
        /// </summary>
        /// <param name="objQueryItem">The object query item to search for.</param>
        /// <returns>True if contained</returns>
        internal bool Contains(DOMDatabaseQueryItem objQueryItem)
        {
            return GetGroupByQueryItem(objQueryItem) != null;
        }

        /// <summary>
        /// Indicates if the current query item is within the groups
        /// </summary>
        /// <param name="objQueryItem">The object query item to search for.</param>
        /// <returns>True if contained</returns>
        internal DOMDatabaseGroupResults GetGroupByQueryItem(DOMDatabaseQueryItem objQueryItem)
        {
            foreach (DOMDatabaseGroupResults objGroup in Groups)
            {
                // The first group whose query item equals the argument wins; a null argument
                // matches a group whose query item is null.
                if (object.Equals(objGroup.QueryItem, objQueryItem))
                {
                    return objGroup;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks if results are filtered in.
        /// </summary>
        /// <param name="objTypeResults">The type results.</param>
        /// <returns>True if filtered</returns>
        internal bool IsFiltered(DOMDatabaseTypeResults objTypeResults)
        {
            return (mobjResultsFilter != null) && mobjResultsFilter.IsTypeResultsFiltered(objTypeResults);
        }

        /// <summary>
        /// Checks if types is inheriting and if so associates the inherited groups.
        /// </summary>
        internal void BindTypeGroups()
        {
            // Every ordered pair of distinct entries is tried, so n types cost n*(n-1) Bind calls.
            // Bind makes the source inherit from the target when the source's type inherits the
            // target's type. Call this after all groups are added, since Bind copies only the
            // target's matches at that moment.
            foreach (DOMDatabaseTypeResults objTypeSource in mobjTypes.Values)
            {
                foreach (DOMDatabaseTypeResults objTypeTarget in mobjTypes.Values)
                {
                    if (objTypeSource != objTypeTarget)
                    {
                        objTypeSource.Bind(objTypeTarget);
                    }
                }
            }
        }

        /// <summary>
        /// Represents a simple enumerator that filtered out filtered results.
        /// </summary>
        private class DOMDatabaseResultsEnumerator : IEnumerator<DOMDatabaseTypeResults>
        {
            private readonly DOMDatabaseResults mobjResults;
            private readonly IEnumerator<DOMDatabaseTypeResults> mobjResultsEnumerator;

            /// <summary>
            /// ctor.
            /// </summary>
            /// <param name="objResults">The results</param>
            /// <param name="objResultsEnumerator">The underlying results enumerator</param>
            public DOMDatabaseResultsEnumerator(DOMDatabaseResults objResults, IEnumerator<DOMDatabaseTypeResults> objResultsEnumerator)
            {
                mobjResults = objResults;
                mobjResultsEnumerator = objResultsEnumerator;
            }

            /// <summary>
            /// Gets the current item
            /// </summary>
            public DOMDatabaseTypeResults Current
            {
                get { return mobjResultsEnumerator.Current; }
            }

            /// <summary>
            /// Disposing the enumerator
            /// </summary>
            void System.IDisposable.Dispose()
            {
                mobjResultsEnumerator.Dispose();
            }

            /// <summary>
            /// Gets the current item
            /// </summary>
            object System.Collections.IEnumerator.Current
            {
                get { return mobjResultsEnumerator.Current; }
            }

            /// <summary>
            /// Moves to next object
            /// </summary>
            /// <returns>True if moved successfully</returns>
            bool System.Collections.IEnumerator.MoveNext()
            {
                // Skips filtered entries; returns false once the underlying enumerator is
                // exhausted.
                while (mobjResultsEnumerator.MoveNext())
                {
                    if (!mobjResults.IsFiltered(mobjResultsEnumerator.Current))
                    {
                        return true;
                    }
                }
                return false;

            }

            /// <summary>
            /// Resets the enumerator
            /// </summary>
            void System.Collections.IEnumerator.Reset()
            {
                mobjResultsEnumerator.Reset();
            }
        }
    }
}
