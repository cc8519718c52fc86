/*
 * Holds one generic type argument requirement for a method query item: the required database type
 * and a flag to ignore it. In display it shows as "Argument" with the type name, or "[NotSet]"
 * when no type is set. Equals compares type, display text and flag.
 */
#region Imports...

using System.Data.SQLite;
using System.Drawing.Design;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseMethodTypeArgumentQuery : DOMDatabaseQueryElement
	{
		#region C'Tor/D'Tor...

		public DOMDatabaseMethodTypeArgumentQuery( DOMDatabaseQuery objDatabaseQuery ) : base( objDatabaseQuery )
		{
		}
		#endregion

		#region C'Tor/D'Tor...

		/// <summary>
		/// Used by DOMDatabaseMethodQueryItem.AddArgument to build an element already bound to a
		/// resolved type.
		/// </summary>
		internal DOMDatabaseMethodTypeArgumentQuery( DOMDatabaseQuery objDatabaseQuery , DOMDatabaseType objArgumentType ) : base( objDatabaseQuery )
		{
			mobjArgumentType = objArgumentType;
		}

		#endregion

		#region Properties...

		[Description("The required argument type.")]
		[Category("1) Signiture")]
		public DOMDatabaseType ArgumentType
		{
			get
			{
				return mobjArgumentType;
			}
			set
			{
				mobjArgumentType = value;
			}
		}

		protected override string DisplayName
		{
			get
			{
				return "Argument";
			}
		}

		protected override string DisplayValue
		{
			get
			{
				// A null type shows as "[NotSet]" instead of throwing.
				if( mobjArgumentType != null )
				{
					return mobjArgumentType.Name;
				}
				return "[NotSet]";
			}
		}

		public bool IgnoreArgumentType
		{
			get
			{
				return mblnIgnoreArgumentType;
			}
			set
			{
				mblnIgnoreArgumentType = value;
			}
		}

		#endregion

		#region Methods...

		public override bool Equals( object obj )
		{
			DOMDatabaseMethodTypeArgumentQuery objArgumentQuery = obj as DOMDatabaseMethodTypeArgumentQuery;
			// DisplayValue follows ArgumentType, so two items that both have a null type both show
			// "[NotSet]" and, with equal flags, compare equal.
			if( ( objArgumentQuery != null ) &&
				( ArgumentType == objArgumentQuery.ArgumentType ) &&
				( DisplayName == objArgumentQuery.DisplayName ) &&
				( DisplayValue == objArgumentQuery.DisplayValue ) &&
				( IgnoreArgumentType == objArgumentQuery.IgnoreArgumentType ))
			{
				return true;
			}
			return false;
		}

		#endregion

		#region Members...

		private DOMDatabaseType mobjArgumentType = null;
		private bool mblnIgnoreArgumentType = false;

		#endregion
	}
}
