using System;
using System.Reflection;
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// A member for a type representing a <see cref="System.Reflection.EventInfo"/>.
	/// </summary>
	internal class CLREvent : DOMEvent
	{

		#region Fields

		/// <summary>
		/// The instance.
		/// </summary>
		private readonly EventInfo mobjEvent;

		/// <summary>
		/// The full name.
		/// </summary>
		private string mstrFullName;

		/// <summary>
		/// The add method.
		/// </summary>
		private readonly MethodInfo mobjAddMethod;

		/// <summary>
		/// DOM type.
		/// </summary>
		private readonly CLRType mobjType;

		#endregion Fields
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CLREvent"/> class.
		/// </summary>
		/// <param name="objType">DOM type.</param>
		/// <param name="objEvent">The event.</param>
		public CLREvent(CLRType objType, EventInfo objEvent) : base(objType.Mappings)
		{
			// The event is checked before use; objType is dereferenced in the base call, so a null
			// type fails earlier with a different exception.
			if (objEvent == null)
			{
				throw new ArgumentNullException("objEvent");
			}
			this.mobjEvent = objEvent;
			this.mobjType = objType;
			// The add accessor is kept whether public or not; the visibility flags are read from it.
			this.mobjAddMethod = this.mobjEvent.GetAddMethod(true);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets an instance of this object.
		/// </summary>
		/// <value></value>
		public override object Instance
		{
			get
			{
				return this.mobjEvent;
			}
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return this.mobjEvent.Name;
			}
		}

		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value></value>
		public override string FullName
		{
			get
			{
				if (this.mstrFullName == null)
				{
					// Built once as "DeclaringType::Name", e.g. "Form1::Load", and cached.
					this.mstrFullName = string.Format("{0}::{1}", this.DeclaringType.FullName, this.Name);
				}
				return this.mstrFullName;
			}
		}

		/// <summary>
		/// Gets the event handler type.
		/// </summary>
		/// <value>The type of the event handler.</value>
		public override DOMType EventHandlerType
		{
			get
			{
				return CLRType.GetType(this.Mappings, this.mobjEvent.EventHandlerType);
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets the declaring type.
		/// </summary>
		/// <value>The type of the dclaring.</value>
		public override DOMType DeclaringType
		{
			get
			{
				return CLRType.GetType(this.Mappings, this.mobjEvent.DeclaringType);
			}
		}
		
		#endregion Properties

		#region Methods
		
		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return mobjEvent.GetHashCode();
		}

		/// <summary>
		/// Gets the add method.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetAddMethod()
		{
			// Like the constructor, this passes true so non-public accessors are also found.
			MethodBase objMethod = this.mobjEvent.GetAddMethod(true);
			if (objMethod != null)
			{
				// Returns null if the owning type does not map the accessor to a DOMMethod.
				return this.mobjType.GetMember(objMethod) as DOMMethod;
			}
			return null;
		}

		/// <summary>
		/// Gets the remove method.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetRemoveMethod()
		{
			MethodBase objMethod = this.mobjEvent.GetRemoveMethod(true);
			if (objMethod != null)
			{
				return this.mobjType.GetMember(objMethod) as DOMMethod;
			}
			return null;
		}

		/// <summary>
		/// Gets the raise method.
		/// </summary>
		/// <returns></returns>
		public override DOMMethod GetRaiseMethod()
		{
			MethodBase objMethod = this.mobjEvent.GetRaiseMethod(true);
			if (objMethod != null)
			{
				return this.mobjType.GetMember(objMethod) as DOMMethod;
			}
			return null;
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return this.mobjEvent.ToString();
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is family.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is family; otherwise, <c>false</c>.
		/// </value>
		public override bool IsFamily
		{
			get
			{
				// Visibility is taken from the add accessor, since an event has no access flags of
				// its own.
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsFamily;
			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is private.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is private; otherwise, <c>false</c>.
		/// </value>
		public override bool IsPrivate
		{
			get
			{
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsPrivate;
			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is static.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is static; otherwise, <c>false</c>.
		/// </value>
		public override bool IsStatic
		{
			get
			{
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsStatic;
			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is public.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is public; otherwise, <c>false</c>.
		/// </value>
		public override bool IsPublic
		{
			get
			{
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsPublic;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is protected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is protected; otherwise, <c>false</c>.
		/// </value>
		public override bool IsProtected
		{
			get
			{
				// Same test as IsFamily, so IsProtected and IsFamily always agree.
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsFamily;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is internal.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is internal; otherwise, <c>false</c>.
		/// </value>
		public override bool IsInternal
		{
			get
			{
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsAssembly;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is protected internal.
		/// </summary>
		public override bool IsProtectedInternal
		{
			get
			{
				// IsFamilyOrAssembly is the metadata flag behind protected internal.
				return (this.mobjAddMethod != null) && this.mobjAddMethod.IsFamilyOrAssembly;
			}
		}

		/// <summary>
		/// Gets the code file.
		/// </summary>
		/// <value>The code file.</value>
		public override string CodeFile
		{
			get
			{
				return this.DeclaringType.CodeFile;
			}
		}

		#endregion Methods
	}
}
