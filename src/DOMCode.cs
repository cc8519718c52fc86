using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Defines a class that holds code.
	/// </summary>
	internal abstract class DOMCode : DOMEntity, IEnumerable<DOMCodeInstruction>
	{
		/// <summary>
		/// Instructions, variables, errors and the line count are read lazily by ReadCode on first
		/// access to any of them.
		/// </summary>
		private readonly DOMMethod mobjMethod;
		private bool mblnIsCodeLoaded;
		private bool mblnModalDialogInstructionFound;
		private bool mblnIsModalDialogProblematicCode;
		private int mintLineOfCodes;

		public abstract bool IsSource { get; }

		private readonly List<DOMCodeInstruction> mobjReferences = new List<DOMCodeInstruction>();
		private readonly List<DOMCodeVariable> mobjVariables = new List<DOMCodeVariable>();
		private readonly List<DOMCodeError> mobjErrors = new List<DOMCodeError>();

		/// <summary>
		/// Initializes a new instance of the <see cref="DOMCode"/> class.
		/// </summary>
		/// <param name="objMappings">The mappings.</param>
		/// <param name="objMethod">The method to read the code from.</param>
		protected DOMCode(DOMMappings objMappings, DOMMethod objMethod) : base(objMappings)
		{
			mobjMethod = objMethod;
		}

		/// <summary>
		/// Ensures the code is loaded.
		/// </summary>
		private void EnsureCodeLoaded()
		{
			if (!mblnIsCodeLoaded)
			{
				// The flag is set before ReadCode runs, so a nested access during reading does not
				// recurse. If ReadCode throws, it is not run again and the line count stays 0.
				mblnIsCodeLoaded = true;
				mintLineOfCodes = ReadCode();
			}
		}

		/// <summary>
		/// Gets the line of codes.
		/// </summary>
		public int LineOfCodes
		{
			get
			{
				EnsureCodeLoaded();
				return mintLineOfCodes;
			}
		}

		/// <summary>
		/// Reads the code.
		/// </summary>
		/// <returns></returns>
		protected virtual int ReadCode()
		{
			// The base reads nothing, so a subclass that does not override this reports 0 lines
			// and empty lists.
			return 0;
		}

		/// <summary>
		/// Adds the specified code instrction to the list.
		/// </summary>
		/// <param name="objReference">The code instruction.</param>
		protected void Add(DOMCodeInstruction objReference)
		{
			// Marks the code problematic once any instruction is added after a modal dialog call.
			// Example: [A, ShowModal, B] is problematic, [A, ShowModal] is not, and [ShowModal,
			// ShowModal] is not, because a second modal call takes the first branch.
			DOMMethod objMethod = objReference.Entity as DOMMethod;
			if (objMethod != null && objMethod.IsShowModalDialog)
			{
				mblnModalDialogInstructionFound = true;
			}
			else if (mblnModalDialogInstructionFound)
			{
				mblnIsModalDialogProblematicCode = true;
			}

			mobjReferences.Add(objReference);
		}

		/// <summary>
		/// Adds the specified code variable to the list.
		/// </summary>
		/// <param name="objVariable">The code variable.</param>
		protected void Add(DOMCodeVariable objVariable)
		{
			mobjVariables.Add(objVariable);
		}

		/// <summary>
		/// Adds the specified code error to the list.
		/// </summary>
		/// <param name="objError">The code error.</param>
		protected void Add(DOMCodeError objError)
		{
			mobjErrors.Add(objError);
		}

		/// <summary>
		/// Gets a value indicating whether this instance is modal dialog problematic code.
		/// </summary>
		public bool IsModalDialogProblematicCode
		{
			get
			{
				this.EnsureCodeLoaded();
				return mblnIsModalDialogProblematicCode;
			}
		}

		/// <summary>
		/// Gets the errors.
		/// </summary>
		/// <value>The errors.</value>
		public DOMCodeError[] Errors
		{
			get
			{
				this.EnsureCodeLoaded();
				// Returns a copy, so callers cannot change the internal list.
				return mobjErrors.ToArray();
			}
		}

		/// <summary>
		/// Gets the variables.
		/// </summary>
		/// <value>The variables.</value>
		public DOMCodeVariable[] Variables
		{
			get
			{
				this.EnsureCodeLoaded();
				return mobjVariables.ToArray();
			}
		}

		IEnumerator<DOMCodeInstruction> IEnumerable<DOMCodeInstruction>.GetEnumerator()
		{
			EnsureCodeLoaded();
			return mobjReferences.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			EnsureCodeLoaded();
			return mobjReferences.GetEnumerator();
		}
	}
}
