using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Embeds a DOM database query object. This object is used as a CIL search filter. 
	/// A query is a container object for a collection of query terms.
	/// </summary>
	internal class DOMDatabaseQuery : IDOMDatabaseQueryElement
	{
		#region Member Fields

		/// <summary>
		/// Fixed at construction and checked for null, so every Add method can turn its arguments
		/// into database types.
		/// </summary>
		private readonly DOMDatabase mobjDatabase;
		/// <summary>
		/// Items are kept in the order they are added; the query just holds them and SearchTypes
		/// evaluates them.
		/// </summary>
		private List<DOMDatabaseQueryItem> mobjItems = new List<DOMDatabaseQueryItem>();
		private Object mobjTag = null;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMDatabaseQuery class.
		/// </summary>
		/// <param name="objDatabse">A DOMDatabase object representing the database being queried.</param>
		internal DOMDatabaseQuery(DOMDatabase objDatabse)
		{
			// Check for null.
			if (objDatabse == null)
				throw new ArgumentNullException("objDatabase","Must send a database.");

			// Updated database.
			this.mobjDatabase = objDatabse;
		}

		/// <summary>
		/// Shows the query editor.
		/// </summary>
		public void ShowEditor()
		{
			// Opens a modal editor over this same query, so changes are made to this instance.
			DOMDatabaseQueryEditor objEditor = new DOMDatabaseQueryEditor(this.Database,this);
			objEditor.ShowDialog();
		}

		/// <summary>
		/// Executes the search query against the database and returns a results collection.
		/// </summary>
		/// <returns>
		/// A DOMDatabaseResults object holding the search results. The returned collection 
		/// can include any type element returned by the database.
		/// </returns>
		public DOMDatabaseResults Execute()
		{
			// Search types.
			return this.mobjDatabase.SearchTypes(this);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the collection of query items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		public List<DOMDatabaseQueryItem> QueryItems
		{
			get
			{
				return this.mobjItems;
			}
		}

		/// <summary>
		/// Gets a reference of the queried database.
		/// </summary>
		public DOMDatabase Database
		{
			get
			{
				return this.mobjDatabase;
			}
		}

		/// <summary>
		/// Gets or sets a user defined data for the element.
		/// </summary>
		[Browsable(false)]
		public Object Tag
		{
			get
			{
				return this.mobjTag;
			}
			set
			{
				this.mobjTag = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a new query requiring the result to be castable to type provided.
		/// </summary>
		/// <param name="objCastToType">An object that can be converted to a DOMDatabaseType representing the type to be queried.</param>
		/// <returns>A __DOMDatabaseCastQueryItem__ object added by the method to the query.</returns>
		public DOMDatabaseCastQueryItem AddCanCastTo(Object objCastToType)
		{
			DOMDatabaseCastQueryItem objNewCastQueryItem = new DOMDatabaseCastQueryItem(this,this.mobjDatabase.GetDatabaseTypeFromObject(objCastToType));
			this.QueryItems.Add(objNewCastQueryItem);
			return objNewCastQueryItem;
		}

		/// <summary>
		/// Adds a new query requireing the result provide a constructor match the type arguments provided.
		/// </summary>
		/// <param name="objTypeArguments">An array of objects that can be converted to DOMDatabaseType containing semantic types.</param>
		/// <returns>A __DOMDatabaseTypeArgumentsQueryItem__ object added by the method to the query.</returns>
		/// <remarks>
		/// Use this query to __search for generic types which accept the number and type of different entries provided__.
		/// </remarks>
		public DOMDatabaseTypeArgumentsQueryItem AddCanCreateWithTypeArguments(params Object[] objTypeArguments)
		{
			DOMDatabaseTypeArgumentsQueryItem objNewTypeArgumentsQueryItem = new DOMDatabaseTypeArgumentsQueryItem(this,this.mobjDatabase.GetDatabaseTypesFromObjects(objTypeArguments));
			this.QueryItems.Add(objNewTypeArgumentsQueryItem);
			return objNewTypeArgumentsQueryItem;
		}

		/// <summary>
		/// Adds a new query requiring that the result be assignable from the type provided.
		/// </summary>
		/// <param name="objAssignableFromType">An object that can be converted to a DOMDatabaseType holding the resolved type.</param>
		/// <returns>A new DOMDatabaseQueryItem added by the method to the query.</returns>
		/// <remarks>
		/// Use this query to __search for types which are compatible for assignment of an instance of a given type.__
		/// </remarks>
		public DOMDatabaseAssignableFromQueryItem AddAssignableFrom(Object objAssignableFromType)
		{
			DOMDatabaseAssignableFromQueryItem objNewAssignableFromQuery = new DOMDatabaseAssignableFromQueryItem(this,this.mobjDatabase.GetDatabaseTypeFromObject(objAssignableFromType));
			this.QueryItems.Add(objNewAssignableFromQuery);
			return objNewAssignableFromQuery;
		}

		/// <summary>
		/// Adds a new query requiring that the CIL who match the query includes a event declaration matching the search criteria.
		/// </summary>
		/// <param name="objName">A string containing the name of the event which will be added as a query.</param>
		/// <param name="strEventHandlerType">A string containing the event handle type which will be added as a query.</param>
		/// <returns>A new DOMDatabaseQueryItem added by the method to the query.</returns>
		public DOMDatabaseEventQueryItem AddHasEvent(DOMDatabaseQueryName objName, String strEventHandlerType)
		{
			// The cast to Object picks the overload that takes an object, so the call does not
			// come back to this method.
			return this.AddHasEvent(objName, (Object)this.mobjDatabase.GetDatabaseType(strEventHandlerType));
		}

		/// <summary>
		/// Adds a new query requiring that the CIL that matches the query also has the specified namespace and name.
		/// </summary>
		/// <param name="objNamespace">A string containing the namespace part of the query which will be added by the method to the query.</param>
		/// <param name="objName">A string containing the name part of the query which will be added by the method to the query.</param>
		/// <returns>A new DOMDatabaseTypeNameQueryItem added by the method to the query.</returns>
		public DOMDatabaseTypeNameQueryItem AddIsNamed(DOMDatabaseQueryName objNamespace, DOMDatabaseQueryName objName)
		{
			DOMDatabaseTypeNameQueryItem objNewNameQueryItem = new DOMDatabaseTypeNameQueryItem(this);
			objNewNameQueryItem.Name = objName;
			objNewNameQueryItem.Namespace = objNamespace;
			this.QueryItems.Add(objNewNameQueryItem);
			return objNewNameQueryItem;
		}

		/// <summary>
		/// Adds a new query requiring that the CIL which matches the query also has a suitable event declaration.
		/// </summary>		
		/// <param name="objName">An object that can be converted to a DOMDatabaseQueryName containing the name of the event which will be added by the method to the query.</param>
		/// <param name="objEventHandlerType">An object that can be converted to a DOMDatabaseType. This will be added by the method to the query as the event handler type.</param>
		/// <returns>A new DOMDatabaseEventQueryItem added by the method to the query.</returns>
		public DOMDatabaseEventQueryItem AddHasEvent(DOMDatabaseQueryName objName, Object objEventHandlerType)
		{
			DOMDatabaseEventQueryItem objNewEventQueryItem = new DOMDatabaseEventQueryItem(this,objName,this.mobjDatabase.GetDatabaseTypeFromObject(objEventHandlerType));
			this.QueryItems.Add(objNewEventQueryItem);
			return objNewEventQueryItem;
		}

		/// <summary>
		/// Adds a new query which requires a match with a CIL type which has a given member of a provided access type.
		/// </summary>
		/// <param name="objName">An object that can be converted to a DOMDatabaseQueryName which will be added as the member name.</param>
		/// <param name="objMemberType">An object that can be converted to a DOMDatabaseType which will be added as the member type.</param>
		/// <param name="blnCanRead">A Boolean value indicating the desired access type of the property to query for.</param>
		/// <param name="blnCanWrite">A Boolean value indicating the desired access type of the property to query for.</param>
		/// <returns>A new DOMDatabaseMemberQueryItem added by the method to the query.</returns>
		public DOMDatabaseMemberQueryItem AddHasMember(DOMDatabaseQueryName objName, Object objMemberType, Boolean blnCanRead, Boolean blnCanWrite)
		{
			DOMDatabaseMemberQueryItem objNewMemberQueryItem = new DOMDatabaseMemberQueryItem(this,objName,this.mobjDatabase.GetDatabaseTypeFromObject(objMemberType),blnCanRead,blnCanWrite);
			this.QueryItems.Add(objNewMemberQueryItem);
			return objNewMemberQueryItem;
		}

		/// <summary>
		/// Adds a new query which requires a match with a CIL type which has a read-only indexer.
		/// </summary>
		/// <param name="objIndexerType">An object that can be converted to a DOMDatabaseType representing the semantic type of the indexer found on a matched CIL type.</param>
		/// <param name="arrParams">An array of objects that can be converted to DOMDatabaseType representing the indexer parameters types.</param>
		/// <returns>A DOMDatabaseIndexerMemberQueryItem added by the method to the query.</returns>
		public DOMDatabaseIndexerMemberQueryItem AddHasReadOnlyIndexer(Object objIndexerType, params Object[] arrParams)
		{
			return this.AddHasIndexerInternal(objIndexerType, true, false, arrParams);
		}

		/// <summary>
		/// Adds a new query which requires a match with a CIL type which has a write-only indexer.
		/// </summary>
		/// <param name="objIndexerType">An object that can be converted to a DOMDatabaseType representing the semantic type of the indexer found on a matched CIL type.</param>
		/// <param name="arrParams">An array of objects that can be converted to DOMDatabaseType representing the indexer parameters types.</param>
		/// <returns>A DOMDatabaseIndexerMemberQueryItem added by the method to the query.</returns>
		public DOMDatabaseIndexerMemberQueryItem AddHasWriteOnlyIndexer(Object objIndexerType, params Object[] arrParams)
		{
			return this.AddHasIndexerInternal(objIndexerType, false, true, arrParams);
		}

		/// <summary>
		/// Adds a new query which requires a match with a CIL type which has a read/write indexer.
		/// </summary>
		/// <param name="objIndexerType">An object that can be converted to a DOMDatabaseType representing the semantic type of the indexer found on a matched CIL type.</param>
		/// <param name="arrParams">An array of objects that can be converted to DOMDatabaseType representing the indexer parameters types.</param>
		/// <returns>A DOMDatabaseIndexerMemberQueryItem added by the method to the query.</returns>
		public DOMDatabaseIndexerMemberQueryItem AddHasIndexer(Object objIndexerType, params Object[] arrParams)
		{
			return this.AddHasIndexerInternal(objIndexerType, true, true, arrParams);
		}

		/// <summary>
		/// Read-only, write-only and read/write indexer queries differ only in the two flags; all
		/// of them use the name ".indexer".
		/// </summary>
		private DOMDatabaseIndexerMemberQueryItem AddHasIndexerInternal(Object objIndexerType, Boolean blnCanRead, Boolean blnCanWrite, Object[] arrParams)
		{
			DOMDatabaseIndexerMemberQueryItem objNewIndexerMemberQueryItem = new DOMDatabaseIndexerMemberQueryItem(this,".indexer",this.mobjDatabase.GetDatabaseTypeFromObject(objIndexerType),blnCanRead,blnCanWrite);
			DOMDatabaseType[] arrParameterTypes = this.mobjDatabase.GetDatabaseTypesFromObjects(arrParams);
			// Parameter query items are added in the order the arguments were given, so the order
			// matters.
			foreach (DOMDatabaseType objParameterType in arrParameterTypes)
			{
				objNewIndexerMemberQueryItem.Parameters.Add(new DOMDatabaseIndexerParameterQuery(this,objParameterType));
			}
			this.QueryItems.Add(objNewIndexerMemberQueryItem);
			return objNewIndexerMemberQueryItem;
		}

		/// <summary>
		/// Adds a new query which requires a match with a CIL type which has a constructor matching a set of parameter entries.
		/// </summary>
		/// <param name="arrParameters">An array of objects that can be converted to DOMDatabaseMethodParameterModifierQuery representing the parameters of the constructor.</param>
		public void AddHasConstructor(params Object[] arrParameters)
		{
			// Constructors are searched as methods named ".ctor"; the created item is not
			// returned.
			this.AddHasMethod(".ctor", arrParameters);
		}

		/// <summary>
		/// Adds a new query which requires a match with a CIL type which has a method matching a set of query entries.
		/// </summary>
		/// <param name="objName">An object that can be converted to a DOMDatabaseQueryName which will be added as the method name.</param>
		/// <param name="arrParameters">An array of objects that can be converted to DOMDatabaseMethodParameterModifierQuery representing the parameters of the method.</param>
		/// <returns>A new DOMDatabaseMethodQueryItem added by the method to the query.</returns>
		public DOMDatabaseMethodQueryItem AddHasMethod(DOMDatabaseQueryName objName, params Object[] arrParameters)
		{
			DOMDatabaseMethodQueryItem objNewMethodQueryItem = new DOMDatabaseMethodQueryItem(this,objName);
			DOMDatabaseMethodParameterQuery[] arrParameterQueries = GetMethodParametersFromObjects(arrParameters);
			foreach (DOMDatabaseMethodParameterQuery objParameterQuery in arrParameterQueries)
			{
				objNewMethodQueryItem.Parameters.Add(objParameterQuery);
			}
			this.QueryItems.Add(objNewMethodQueryItem);
			return objNewMethodQueryItem;
		}

		/// <summary>
		/// Get method parameters from an array of objects.
		/// </summary>
		/// <param name="arrParameters">An array of objects that can be converted to DOMDatabaseMethodParameterModifierQuery representing the parameters of the method.</param>
		private DOMDatabaseMethodParameterQuery[] GetMethodParametersFromObjects(Object[] arrParameters)
		{
			List<DOMDatabaseMethodParameterQuery> objParameterQueries = new List<DOMDatabaseMethodParameterQuery>();
			// A null array here throws; with params, no arguments gives an empty array and so no
			// parameter constraints.
			foreach (Object objParameter in arrParameters)
			{
				objParameterQueries.Add(GetMethodParameterFromObject(objParameter));
			}
			return objParameterQueries.ToArray();
		}

		/// <summary>
		/// Get method parameter from an object.
		/// </summary>
		/// <param name="objParameter">An object that can be converted to DOMDatabaseMethodParameterModifierQuery representing the parameter of the method.</param>
		private DOMDatabaseMethodParameterQuery GetMethodParameterFromObject(Object objParameter)
		{
			// A string argument starting with "!" marks a by-ref parameter: "!Int32" searches
			// Int32 as a by-ref parameter.
			String strParameter = objParameter as String;
			if (strParameter != null)
			{

				// Check if ByRef.
				Boolean blnByRef = strParameter.StartsWith("!");

				// Check if by ref.
				if (blnByRef)
					strParameter = strParameter.TrimStart(new char[] { '!' });

				// Return a method parameter query.
				return new DOMDatabaseMethodParameterQuery(this,this.mobjDatabase.GetDatabaseType(strParameter),blnByRef);
			}
			else
			{
				// Return a method parameter query.
				return new DOMDatabaseMethodParameterQuery(this,this.mobjDatabase.GetDatabaseTypeFromObject(objParameter));
			}
		}
		#endregion

		#region IDOMDatabaseQueryElement Members

		/// <summary>
		/// Always true, to tell the query apart from its items when elements are handled through
		/// the interface.
		/// </summary>
		Boolean IDOMDatabaseQueryElement.IsQuery
		{
			get 
			{
				return true;
			}
		}

		#endregion
	}
}
