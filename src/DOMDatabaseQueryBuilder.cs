/*
 * Pairs a DOMDatabase with one query created from it at construction, and exposes both read-only.
 */
#region Imports


#endregion

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseQueryBuilder
	{
		#region Fields
		
        /// <summary>
        /// Holds the query owner DOM database
        /// </summary>
        private readonly DOMDatabase mobjDOMDatabase;

        /// <summary>
        /// Holds the target DOMQuery
        /// </summary>
        private readonly DOMDatabaseQuery mobjDOMQuery;
		
		#endregion Fields
		
		#region C'Tor/D'Tor
		
		internal DOMDatabaseQueryBuilder(DOMDatabase objDOMDatabase)
        {
			this.mobjDOMDatabase = objDOMDatabase;
			// CreateQuery runs only here, so every read of Query returns the same query object for
			// the builder's lifetime.
			this.mobjDOMQuery = objDOMDatabase.CreateQuery();
        }
		
		#endregion C'Tor/D'Tor
		
		#region Properties
		
		public DOMDatabase Database 
		{
			get
			{
				return this.mobjDOMDatabase;
			}
		}
		
		public DOMDatabaseQuery Query 
		{
			get
			{
				return this.mobjDOMQuery;
			}
		}
		
		#endregion Properties
	}
}
