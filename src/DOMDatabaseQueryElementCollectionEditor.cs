using System;
using System.ComponentModel.Design;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Implements a database query element collection editor.
	/// </summary>
	internal class DOMDatabaseQueryElementCollectionEditor : CollectionEditor
	{
		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMDatabaseQueryElementCollectionEditor.
		/// </summary>
		/// <param name="objType">A type object representing the semantic type of the collection this editor modifies value for.</param>
		public DOMDatabaseQueryElementCollectionEditor(Type objType)
			: base(objType)
		{
		
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates a new instance of the specific collection item type specified by the user.
		/// </summary>
		/// <param name="itemType">The type of collection item to create.</param>
		/// <returns>A new instance of the collection type specified by the user.</returns>
		protected override Object CreateInstance(Type itemType)
		{
			// Get query.
			DOMDatabaseQueryElement objDatabaseQueryElement = Context.Instance as DOMDatabaseQueryElement;

			// Check if query.
			if (objDatabaseQueryElement != null)
				return Activator.CreateInstance(itemType,new object[] { objDatabaseQueryElement.Query });

			// Use base method.
			return base.CreateInstance(itemType);		
		}

		#endregion
	}
}
