using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	#region Using

	#endregion Using

	/// <summary>
	/// Represents a variable code element.
	/// </summary>
	internal class DOMVariable : DOMMemberElement
	{
		#region Fields

		/// <summary>
		/// The declaring parent method.
		/// </summary>
		private readonly DOMMethod mobjVariableMethod;

		/// <summary>
		/// The variable name.
		/// </summary>
		private readonly string mstrVariableName;

		/// <summary>
		/// The variable type.
		/// </summary>
		private readonly DOMType mobjVariableType;

		/// <summary>
		/// The full name.
		/// </summary>
		private string mstrFullName;
		
		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DOMVariable"/> class.
		/// </summary>
		/// <param name="objVariableMethod">The variable method.</param>
		/// <param name="strVariableName">Name of the variable.</param>
		/// <param name="objVariableType">Type of the variable.</param>
		public DOMVariable(DOMMethod objVariableMethod, string strVariableName, DOMType objVariableType) : base(objVariableMethod)
		{
			this.mobjVariableMethod = objVariableMethod;
			this.mstrVariableName = strVariableName;
			// The type is wrapped so it refers back to this variable; VariableType returns the
			// wrapper, not the type passed in.
			this.mobjVariableType = new DOMVariableReturnType(this, objVariableType);
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value>The full name.</value>
		public override string FullName
		{
			get
			{
				if (this.mstrFullName == null)
				{
					// Built once as "Method::Variable" from the method's full name and cached.
					this.mstrFullName = string.Format("{0}::{1}", this.mobjVariableMethod.FullName, this.mstrVariableName);
				}
				return this.mstrFullName;
			}
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value></value>
		public override object Instance
		{
			get
			{
				// A variable has no reflected object behind it, so Instance is always null.
				return null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is assignable.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is assignable; otherwise, <c>false</c>.
		/// </value>
		public override bool IsAssignable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the name of the variable.
		/// </summary>
		/// <value>The name of the variable.</value>
		public string Name
		{
			get
			{
				return this.mstrVariableName;
			}
		}
		
		/// <summary>
		/// Gets the type of the variable.
		/// </summary>
		/// <value>The type of the variable.</value>
		public DOMType VariableType
		{
			get
			{
				return this.mobjVariableType;
			}
		}

		/// <summary>
		/// Gets the type of the member element.
		/// </summary>
		public override DOMType MemberElementType
		{
			get
			{
				return this.VariableType;
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Converts to displaystring.
		/// </summary>
		/// <param name="blnDisplayOwner">if set to <c>true</c> [BLN display owner].</param>
		/// <returns></returns>
		public override string ToDisplayString(bool blnDisplayOwner)
		{
			// Formats as "method::name : type", e.g. "Form1.Load::i : int", with the owner shown
			// as the flag chooses.
			return string.Format("{0}::{1} : {2}", this.mobjVariableMethod.ToDisplayString(blnDisplayOwner), this.mstrVariableName, DOMElement.ToDisplayTypeString(this.mobjVariableType));
		}
		
		#endregion Methods

		#region IDOMSourceCode Members

		/// <summary>
		/// Gets the owner element.
		/// </summary>
		/// <value>The owner element.</value>
		public override DOMType OwnerElement
		{
			get
			{
				// The owner is the type declaring the method, and all source positions come from
				// the method, not the variable itself.
				return this.mobjVariableMethod.DeclaringType;
			}
		}

		/// <summary>
		/// Gets the code col.
		/// </summary>
		/// <value>The code col.</value>
		public override int CodeColumn
		{
			get
			{
				return this.mobjVariableMethod.CodeColumn;
			}
		}


		/// <summary>
		/// Gets the name of the code file.
		/// </summary>
		/// <value>The name of the code file.</value>
		public override string CodeFile
		{
			get
			{
				return this.mobjVariableMethod.CodeFile;
			}
		}

		/// <summary>
		/// Gets the code line.
		/// </summary>
		/// <value>The code line.</value>
		public override int CodeLine
		{
			get
			{
				return this.mobjVariableMethod.CodeLine;
			}
		}
		#endregion

	}
}
