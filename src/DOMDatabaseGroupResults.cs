using System.Collections;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a result of query group
    /// </summary>
    internal class DOMDatabaseGroupResults : IEnumerable<DOMDatabaseType>
    {
        private readonly DOMDatabaseQueryItem mobjQueryItem;
        /// <summary>
        /// A list, not a set: the same type can appear more than once, for example when AddElement
        /// is called for several elements of one declaring type.
        /// </summary>
        private readonly List<DOMDatabaseType> mobjTypes = new List<DOMDatabaseType>();

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="objQueryItem">The query group.</param>
        internal DOMDatabaseGroupResults(DOMDatabaseQueryItem objQueryItem)
        {
            mobjQueryItem = objQueryItem;
        }

        /// <summary>
        /// Appends the group with the types.
        /// </summary>
        /// <param name="objType">The type.</param>
        internal void AddType(DOMDatabaseType objType)
        {
            mobjTypes.Add(objType);
        }

        /// <summary>
        /// Appends the group with the element.
        /// </summary>
        /// <param name="objElement">The element.</param>
        internal void AddElement(DOMDatabaseEntity objElement)
        {
            // Records the element's declaring type, so element-level matches count as matches for
            // that type.
            mobjTypes.Add(objElement.DeclaringType);
        }

        /// <summary>
        /// Adds the result group.
        /// </summary>
        /// <param name="objGroupResults">The group result.</param>
        internal void AddGroup(DOMDatabaseGroupResults objGroupResults)
        {
            // Copies the other group's types only as they are now; types added to it later are not
            // picked up.
            foreach (DOMDatabaseType objResultType in objGroupResults)
            {
                mobjTypes.Add(objResultType);
            }
        }

        /// <summary>
        /// Gets the query item.
        /// </summary>
        public DOMDatabaseQueryItem QueryItem
        {
            get { return mobjQueryItem; }
        }

        /// <summary>
        /// Gets the sub types
        /// </summary>
        /// <returns></returns>
        IEnumerator<DOMDatabaseType> IEnumerable<DOMDatabaseType>.GetEnumerator()
        {
            return mobjTypes.GetEnumerator();
        }

        /// <summary>
        /// Gets the query types types.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return mobjTypes.GetEnumerator();
        }
    }
}
