/*
 * Describes one method requirement inside a database query: the name, static flag, return type,
 * parameters and generic arguments, plus Ignore flags that mark parts to skip. The Description,
 * Category and Editor attributes lay these out for a property grid, with the two lists edited
 * through a collection editor. The Add helpers resolve types through Database and append new
 * elements bound to this item's Query. Equals compares every signature value, flag, the context
 * and both lists.
 */
#region Imports...

using System;
using System.Data.SQLite;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseMethodQueryItem : DOMDatabaseQueryItem
	{
		#region C'Tor/D'Tor...

		/// <summary>
		/// Leaves Name null; Parameters and Arguments still start as empty lists from their field
		/// initializers.
		/// </summary>
		public DOMDatabaseMethodQueryItem( DOMDatabaseQuery objDatabaseQuery ) : base( objDatabaseQuery )
		{
		}
		#endregion

		#region C'Tor/D'Tor...

		/// <summary>
		/// Sets the name at construction; the public constructor leaves it null, which
		/// DisplayValue and Equals read as "[NotSet]".
		/// </summary>
		internal DOMDatabaseMethodQueryItem( DOMDatabaseQuery objDatabaseQuery , DOMDatabaseQueryName objName ) : base( objDatabaseQuery )
		{
			mobjName = objName;
		}

		#endregion

		#region Properties...

		[Description("The required method declaring method (static / instance).")]
		[Category("1) Signiture")]
		public bool IsStatic
		{
			get
			{
				return mblnIsStatic;
			}
			set
			{
				mblnIsStatic = value;
			}
		}

		[Description("Ignore the required method declaring method (static / instance).")]
		[Category("2) Ignore Settings")]
		public bool IgnoreIsStatic
		{
			get
			{
				return mblnIgnoreIsStatic;
			}
			set
			{
				mblnIgnoreIsStatic = value;
			}
		}

		[Description("Ignore the required method paraemters.")]
		[Category("2) Ignore Settings")]
		public bool IgnoreParameters
		{
			get
			{
				return mblnIgnoreParameters;
			}
			set
			{
				mblnIgnoreParameters = value;
			}
		}

		[Description("Ignore the required method return type.")]
		[Category("2) Ignore Settings")]
		public bool IgnoreReturnType
		{
			get
			{
				return mblnIgnoreReturnType;
			}
			set
			{
				mblnIgnoreReturnType = value;
			}
		}

		[Description("The required method parameters.")]
		[Category("1) Signiture")]
		[Editor( typeof( DOMDatabaseQueryElementCollectionEditor ) , typeof( UITypeEditor ) )]
		public List<DOMDatabaseMethodParameterQuery> Parameters
		{
			get
			{
				// Returns the live list, not a copy, so adding or removing through it changes this
				// item and what Equals compares.
				return mobjParameters;
			}
		}

		[Description("The required method should accept the following generic arguments.")]
		[Category("1) Signiture")]
		[Editor(typeof(DOMDatabaseQueryElementCollectionEditor), typeof(UITypeEditor))]
		public List<DOMDatabaseMethodTypeArgumentQuery> Arguments
		{
			get
			{
				return mobjArguments;
			}
		}

		public void AddArgument( object objArgumentType )
		{
			// Resolves the object to a database type, then appends an argument requirement bound
			// to the same Query as this item.
			Arguments.Add( new DOMDatabaseMethodTypeArgumentQuery( Query , Database.GetDatabaseTypeFromObject( objArgumentType  ) ) );
		}

		public DOMDatabaseMethodParameterQuery AddParameter( string strParameterType )
		{
			// Resolves the name first, then delegates, so both overloads append the same kind of
			// element.
			return AddParameter( Database.GetDatabaseType( strParameterType ) );
		}

		public DOMDatabaseMethodParameterQuery AddParameter( DOMDatabaseType objParameterType )
		{
			DOMDatabaseMethodParameterQuery objParameterQuery = new DOMDatabaseMethodParameterQuery( Query , objParameterType );
			Parameters.Add( objParameterQuery );
			return objParameterQuery;
		}

		public DOMDatabaseMethodParameterQuery AddParameter( string strParameterType , bool blnFindExactParameterType )
		{
			return AddParameter( Database.GetDatabaseType( strParameterType ) , blnFindExactParameterType );
		}

		public DOMDatabaseMethodParameterQuery AddParameter( DOMDatabaseType objParameterType , bool blnFindExactParameterType )
		{
			// The exact-match flag is passed unchanged to the new parameter query; the element is
			// appended and also returned so the caller can set it further.
			DOMDatabaseMethodParameterQuery objParameterQuery = new DOMDatabaseMethodParameterQuery( Query , objParameterType , blnFindExactParameterType );
			Parameters.Add( objParameterQuery );
			return objParameterQuery;
		}

		[Description("The required method return type.")]
		[Category("1) Signiture")]
		public DOMDatabaseType ReturnType
		{
			get
			{
				return mobjReturnType;
			}
			set
			{
				mobjReturnType = value;
			}
		}

		[Description("The required method name.")]
		[Category("1) Signiture")]
		public DOMDatabaseQueryName Name
		{
			get
			{
				return mobjName;
			}
			set
			{
				mobjName = value;
			}
		}

		protected override string DisplayName
		{
			get
			{
				return "Method";
			}
		}

		protected override string DisplayValue
		{
			get
			{
				// Uses DOMDatabaseQueryName's string conversion, the same one Equals uses to
				// compare names.
				return (string)mobjName;
			}
		}

		[Description("Ignore the method parmeters value but not the parameters count.")]
		[Category("2) Ignore Settings")]
		public bool IgnoreParametersType
		{
			get
			{
				return mblnIgnoreParametersType;
			}
			set
			{
				mblnIgnoreParametersType = value;
			}
		}

		[Description("Ignore the method Arguments.")]
		[Category("2) Ignore Settings")]
		public bool IgnoreArguments
		{
			get
			{
				return mblnIgnoreArguments;
			}
			set
			{
				mblnIgnoreArguments = value;
			}
		}

		[Description("Ignore the method Arguments value but not the Arguments count.")]
		[Category("2) Ignore Settings")]
		public bool IgnoreArgumentsType
		{
			get
			{
				return mblnIgnoreArgumentsType;
			}
			set
			{
				mblnIgnoreArgumentsType = value;
			}
		}

		#endregion

		#region Methods...

		public override bool Equals( object objQueryItem )
		{
			DOMDatabaseMethodQueryItem objMethodQueryItem = objQueryItem as DOMDatabaseMethodQueryItem;
			// Conditions short-circuit left to right, so the scalar checks run before the list
			// comparisons. Names compare as strings, ReturnType with the == operator, and Context
			// with Equals, with two null contexts counted as equal. The two lists go through
			// CompareCollection.
			if( ( objMethodQueryItem != null ) && 
				( (string)Name == (string)objMethodQueryItem.Name ) &&
				( ReturnType == objMethodQueryItem.ReturnType ) &&
				( IsStatic == objMethodQueryItem.IsStatic ) &&
				( IgnoreArguments == objMethodQueryItem.IgnoreArguments ) &&
				( IgnoreArgumentsType == objMethodQueryItem.IgnoreArgumentsType ) &&
				( IgnoreIsStatic == objMethodQueryItem.IgnoreIsStatic ) &&
				( IgnoreParameters == objMethodQueryItem.IgnoreParameters ) &&
				( IgnoreParametersType == objMethodQueryItem.IgnoreParametersType ) &&
				( IgnoreReturnType == objMethodQueryItem.IgnoreReturnType ) &&
				( Context == null ? objMethodQueryItem.Context == null : Context.Equals(objMethodQueryItem.Context ) ) &&
				this.CompareCollection<DOMDatabaseMethodTypeArgumentQuery>(Arguments, objMethodQueryItem.Arguments) &&
				this.CompareCollection<DOMDatabaseMethodParameterQuery>( Parameters , objMethodQueryItem.Parameters ) )
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Members...

		/// <summary>
		/// Both lists are created once here and never replaced, since Parameters and Arguments have
		/// no setters.
		/// </summary>
		private List<DOMDatabaseMethodParameterQuery> mobjParameters = new List<DOMDatabaseMethodParameterQuery>();
		private List<DOMDatabaseMethodTypeArgumentQuery> mobjArguments = new List<DOMDatabaseMethodTypeArgumentQuery>();
		/// <summary>
		/// Stays null until ReturnType is set.
		/// </summary>
		private DOMDatabaseType mobjReturnType = null;
		private DOMDatabaseQueryName mobjName;
		/// <summary>
		/// All flags start false, so a new item requires every part of the signature unless a flag
		/// is turned on.
		/// </summary>
		private bool mblnIsStatic = false;
		private bool mblnIgnoreIsStatic = false;
		private bool mblnIgnoreParameters = false;
		private bool mblnIgnoreParametersType = false;
		private bool mblnIgnoreArguments = false;
		private bool mblnIgnoreArgumentsType = false;
		private bool mblnIgnoreReturnType = false;

		#endregion

	}
}
