using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represents a DOM Code instruction. A DOM Code instruction is the placeholder for 
	/// a code element from the original language within a DOM code instruction collection.
	/// </summary>
	internal class DOMCodeInstruction : DOMEntity
	{
		#region Member Fields

		/// <summary>
		/// Arguments and parameters are never null; the constructor puts empty arrays in place of
		/// null so callers can loop without checks.
		/// </summary>
		private readonly DOMEntity[] marrArguments;
		private readonly DOMEntity[] marrParameters;
		private readonly DOMCodeInstructionType menmType;
		private readonly DOMEntity mobjEntity;
		/// <summary>
		/// The main constructor leaves this at 1; only the reference-count constructor sets another
		/// value.
		/// </summary>
		private readonly Int32 mintReferenceCount = 1;
		private readonly Int32 mintLine = -1;
		private readonly Int32 mintColumn = -1;
		/// <summary>
		/// Filled on the first read of Errors and kept after that, so the checks run once for each
		/// instruction.
		/// </summary>
		private DOMCodeError[] mobjErrors = null;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMCodeInstruction class.
		/// </summary>
		/// <param name="objMappings">A DOMMappings object holding mappings information.</param>
		/// <param name="enmType">A DOMCodeInstructionType object representing an instruction type.</param>
		/// <param name="objEntity">A DOMEntity object representing the instruction entity.</param>
		/// <param name="intReferenceCount">A Int32 holding the reference count.</param>
		public DOMCodeInstruction(DOMMappings objMappings, DOMCodeInstructionType enmType, DOMEntity objEntity, Int32 intReferenceCount)
			: this(objMappings,enmType,objEntity,null,null,-1,-1)
		{ 
			// Set after the chained constructor has run, so it replaces the default of 1; that
			// constructor also leaves line and column at -1.
			this.mintReferenceCount = intReferenceCount;
		}

		/// <summary>
		/// Creates a new instance of the DOMCodeInstruction class.
		/// </summary>
		/// <param name="objMappings">A DOMMappings object holding mappings information.</param>
		/// <param name="enmType">A DOMCodeInstructionType object representing an instruction type.</param>
		/// <param name="objEntity">A DOMEntity object representing the instruction entity.</param>
		/// <param name="arrParameters">An array of DOMEntity objects representing the instruction parameters.</param>
		public DOMCodeInstruction(DOMMappings objMappings, DOMCodeInstructionType enmType, DOMEntity objEntity, DOMEntity[] arrParameters, Int32 intLine, Int32 intColumn)
			: this(objMappings,enmType,objEntity,arrParameters,null,intLine,intColumn)
		{ 
		
		}

		/// <summary>
		/// Creates a new instance of the DOMCodeInstruction class.
		/// </summary>
		/// <param name="objMappings">A DOMMappings object holding mappings information.</param>
		/// <param name="enmType">A DOMCodeInstructionType object representing an instruction type.</param>
		/// <param name="objEntity">A DOMEntity object representing the instruction entity.</param>
		/// <param name="arrParameters">An array of DOMEntity objects representing the instruction parameters.</param>
		/// <param name="arrArguments">An array of DOMEntity objects representing the instruction arguments.</param>
		public DOMCodeInstruction(DOMMappings objMappings, DOMCodeInstructionType enmType, DOMEntity objEntity, DOMEntity[] arrParameters, DOMEntity[] arrArguments, Int32 intLine, Int32 intColumn)
			: base(objMappings)
		{
			this.menmType = enmType;
			this.mobjEntity = objEntity;
			this.marrArguments = arrArguments;
			if (this.marrArguments == null)
				this.marrArguments = new DOMEntity[] {};
			this.marrParameters = arrParameters;
			if (this.marrParameters == null)
				this.marrParameters = new DOMEntity[] {};
			this.mintLine = intLine;
			this.mintColumn = intColumn;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the instruction arguments.
		/// </summary>
		public DOMEntity[] Arguments
		{
			get
			{
				return this.marrArguments;
			}
		}

		/// <summary>
		/// Gets the instruction errors.
		/// </summary>
		public DOMCodeError[] Errors
		{
			get
			{
				// Check for null.
				if (this.mobjErrors == null)
				{
					// Initialize the error collection.
					List<DOMCodeError> objErrors = new List<DOMCodeError>();

					// Load errors.
					this.LoadErrors(objErrors);

					// Copy errors.
					this.mobjErrors = objErrors.ToArray();
				}
				// Return errors.
				return this.mobjErrors;
			}
		}

		/// <summary>
		/// Fills the list with a missing-member error, then adds assignment checks for Assign or a
		/// cast check for Cast; other instruction types get only the missing-member check.
		/// </summary>
		private void LoadErrors(List<DOMCodeError> objErrors)
		{
			// Get entity as element.
			DOMElement objEntityAsElement = DOMElement.GetElementFromElement(this.mobjEntity);

			// Get entity as missing member.
			DOMMissingMember objEntityAsMissingMember = objEntityAsElement as DOMMissingMember;
			// A missing member can also fail the checks below, so one instruction can report more
			// than one error.
			if (objEntityAsMissingMember != null)
				objErrors.Add(new DOMCodeError(DOMErrorType.MissingMemberError,String.Format("Missing '{0}' member.",objEntityAsMissingMember.FullName),this.Line,this.Column));

			// Check type for assignment.
			if (this.Type == DOMCodeInstructionType.Assign)
			{
				// Get entity as element.
				DOMElement objEntityElement = objEntityAsElement;
				if ((objEntityElement != null) && (!objEntityElement.IsAssignable))
					objErrors.Add(new DOMCodeError(DOMErrorType.AssignmentError,String.Format("Member expression '{0}' is not assignable.",objEntityElement.FullName),this.Line,this.Column));

				// Get types.
				DOMType objElementType = DOMType.GetTypeFromElement(this.mobjEntity);
				// The value type comes from the parameters; a missing source type is skipped so
				// that a missing member is not reported twice.
				DOMType objArgumentType = DOMType.GetTypeFromElements(this.marrParameters);
				if ((objElementType != null) && (objArgumentType != null) && (!objArgumentType.IsMissing) && (!objElementType.IsAssignableFrom(objArgumentType)))
					objErrors.Add(new DOMCodeError(DOMErrorType.AssignmentError,String.Format("Type '{0}' is not assignable from type '{1}'.",objElementType.FullName,objArgumentType.FullName),this.Line,this.Column));
			}
			// Check type for cast.
			else if (this.Type == DOMCodeInstructionType.Cast)
			{
				// Get types.
				DOMType objType = DOMType.GetTypeFromElement(this.mobjEntity);
				// Unlike the assignment check, this one does not skip missing source types.
				DOMType objCastFromType = DOMType.GetTypeFromElements(this.marrParameters);
				if ((objType != null) && (objCastFromType != null) && (!objCastFromType.CanCastTo(objType)))
					objErrors.Add(new DOMCodeError(DOMErrorType.CastError,String.Format("Type '{0}' is not castable to type '{1}'.",objCastFromType.FullName,objType.FullName),this.Line,this.Column));
			}			
		}

		/// <summary>
		/// Gets the instruction parameters.
		/// </summary>
		public DOMEntity[] Parameters
		{
			get
			{
				return this.marrParameters;
			}
		}

		/// <summary>
		/// Gets the instruction type.
		/// </summary>
		public DOMCodeInstructionType Type
		{
			get
			{
				return this.menmType;
			}
		}

		/// <summary>
		/// Gets the instruction's entity.
		/// </summary>
		public DOMEntity Entity
		{
			get
			{
				return this.mobjEntity;
			}
		}

		/// <summary>
		/// Gets the instruction's reference count.
		/// </summary>
		public Int32 ReferenceCount
		{
			get
			{
				return this.mintReferenceCount;
			}
		}

		/// <summary>
		/// Gets the instruction's line.
		/// </summary>
		public Int32 Line
		{
			get
			{
				return this.mintLine;
			}
		}

		/// <summary>
		/// Gets the instruction's column.
		/// </summary>
		public Int32 Column
		{
			get
			{
				return this.mintColumn;
			}
		}

		#endregion
	}
}
