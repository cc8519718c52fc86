using System.Collections.Generic;
using System.Linq;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Holds the type results.
    /// </summary>
    internal class DOMDatabaseTypeResults
    {
        private readonly DOMDatabaseType mobjDatabaseType;
        private readonly List<DOMDatabaseQueryItem> mobjValidQueryItems = new List<DOMDatabaseQueryItem>();
        private readonly List<DOMDatabaseQueryItem> mobjInvalidQueryItems = new List<DOMDatabaseQueryItem>();
        private readonly List<DOMDatabaseQueryItem> mobjInheritedValidQueryItems = new List<DOMDatabaseQueryItem>();
        private readonly List<DOMDatabaseTypeResults> mobjInheritedResults = new List<DOMDatabaseTypeResults>();

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="objDatabaseType">The database type</param>
        internal DOMDatabaseTypeResults(DOMDatabaseType objDatabaseType)
        {
            mobjDatabaseType = objDatabaseType;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public DOMDatabaseType Type
        {
            get { return mobjDatabaseType; }
        }


        /// <summary>
        /// Gets the total count of query items.
        /// </summary>
        public int TotalQueryItemsCount
        {
            // Own valid and invalid tallies only; inherited matches are excluded, so this equals
            // the number of groups registered.
            get { return mobjInvalidQueryItems.Count + mobjValidQueryItems.Count; }
        }

        /// <summary>
        /// Gets the count of the valid query items.
        /// </summary>
        public int ValidItemsCount
        {
            // Counts inherited matches on top of own ones. Inherited items are only taken from
            // items already in the invalid list, so with 3 groups, 1 own match and 1 inherited,
            // this gives 2 of 3 without double counting.
            get { return mobjValidQueryItems.Count + mobjInheritedValidQueryItems.Count; }
        }

        /// <summary>
        /// Gets the valid query item.
        /// </summary>
        public DOMDatabaseQueryItem[] ValidItems
        {
            get { return mobjValidQueryItems.ToArray(); }
        }

        /// <summary>
        /// Gets the all inherited valid query item defined in the super types.
        /// </summary>
        public DOMDatabaseQueryItem[] InheritedValidItems
        {
            get { return mobjInheritedValidQueryItems.ToArray(); }
        }

        /// <summary>
        /// Gets the query item that indicates invalid results .
        /// </summary>
        public DOMDatabaseQueryItem[] InvalidItems
        {
            get { return mobjInvalidQueryItems.ToArray(); }
        }

        /// <summary>
        /// Gets the invalid query item from the corresponding groups
        /// </summary>
        public DOMDatabaseQueryItem[] ActualInvalidItems
        {
            // Invalid items with those covered by an inherited match removed, i.e. queries that
            // fail both on the type itself and on its bases.
            get
            {
                List<DOMDatabaseQueryItem> objInvalidQueryItems = new List<DOMDatabaseQueryItem>();
                foreach (DOMDatabaseQueryItem objInvalidQueryItem in mobjInvalidQueryItems)
                {
                    if (!mobjInheritedValidQueryItems.Contains(objInvalidQueryItem))
                    {
                        objInvalidQueryItems.Add(objInvalidQueryItem);
                    }
                }
                return objInvalidQueryItems.ToArray();
            }
        }

        /// <summary>
        /// Get the resultsa of the inherited type
        /// </summary>
        public DOMDatabaseTypeResults[] InheritedTypeResults
        {
            get { return mobjInheritedResults.ToArray(); }
        }

        /// <summary>
        /// Registers the query to the set of resources that are either valid on invalid for the current type
        /// </summary>
        /// <param name="objGroup">The group.</param>
        public void RegisterResultGroup(DOMDatabaseGroupResults objGroup)
        {
            // Each call adds exactly one entry to either the valid or the invalid list, so calling
            // it twice with one group counts that group twice.
            if (objGroup.Contains(mobjDatabaseType))
            {
                mobjValidQueryItems.Add(objGroup.QueryItem);
            }
            else
            {
                mobjInvalidQueryItems.Add(objGroup.QueryItem);
            }
        }

        /// <summary>
        /// Bind a types.
        /// </summary>
        internal void Bind(DOMDatabaseTypeResults objSourceTypeResults)
        {
            // The argument is the base type's results; this instance is the derived one.
            if (IsInheriting(objSourceTypeResults))
            {
                if (!mobjInheritedResults.Contains(objSourceTypeResults))
                {
                    mobjInheritedResults.Add(objSourceTypeResults);
                }
                // Only the base's own matches are taken, not what it inherited itself, so matches
                // pass down just one level per Bind call.
                foreach (DOMDatabaseQueryItem objValidItem in objSourceTypeResults.mobjValidQueryItems)
                {
                    // An inherited match needs an inheritable query that this type failed on its
                    // own, and is recorded once, even when several bases supply it.
                    if (objValidItem.IsInheritable
                        && mobjInvalidQueryItems.Contains(objValidItem)
                        && !mobjInheritedValidQueryItems.Contains(objValidItem))
                    {
                        mobjInheritedValidQueryItems.Add(objValidItem);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if types is inheriting and if so associates the inherited groups.
        /// </summary>
        private bool IsInheriting(DOMDatabaseTypeResults objSourceTypeResults)
        {
            // A null argument is treated as not inheriting.
            return (objSourceTypeResults != null) && mobjDatabaseType.IsInheriting(objSourceTypeResults.Type);
        }

        /// <summary>
        /// Describes this results.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example "TypeName(2/3)": valid count, including inherited, over own total.
            return string.Format("{0}({1}/{2})", Type.ToString(), ValidItemsCount, TotalQueryItemsCount);
        }
    }
}
