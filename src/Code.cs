using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	#region Delegates

	internal delegate void DOMDatabaseLogHandler(object sender, DOMDatabaseLogEventArgs args);
	#endregion

	#region Enums

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMCodeLanguage
	{
		VBNET,
		CSharp,
		Other,
		Unknown
	}



	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMSolutionComplexity
	{
		Unknown,
		Trivial,
		VeryLow,
		Low,
		Medium,
		High
	}
	#endregion


	#region DOMCodeInstruction

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMCodeInstructionType
	{
		Invoke,
		Reference,
		Create,
		Assign,
		Evaluate,
		Expose,
		Return,
		Inherit,
		Implement,
		Cast,
		Declare,
		AttachEvent,
		DetachEvent,
		Unknown
	}
	#endregion


	#region DOMError

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMErrorType
	{
		/// <summary>
		/// Values are explicit, so reordering keeps stored numbers stable, but renaming still
		/// breaks stored strings.
		/// </summary>
		UnknownError = 0,
		MissingTypeError = 1,
		MissingMemberError = 2,
		SystaxError = 3,
		CastError = 4,
		AssignmentError = 5
	}
	#endregion

	#region Code Contexts

	/// <summary>
	/// Lookup surface a code element uses to resolve the types and members it refers to; ScopeType
	/// is the type whose code is being resolved.
	/// </summary>
	internal interface IDOMCodeContext
	{
		DOMResults GetMember(DOMMemberReference objMemberReference);

		/// <summary>
		/// Returns a placeholder for a member that could not be resolved, so analysis can go on and
		/// record it instead of failing.
		/// </summary>
		DOMMissingMember GetMissingMember(string strMemberName, DOMType[] arrTypeArguments);

		/// <summary>
		/// Parameter types take part here so that overloads with the same name get separate
		/// placeholders.
		/// </summary>
		DOMMissingMember GetMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments);

		DOMResults GetType(DOMTypeReference objTypeReference);

		DOMType ScopeType
		{
			get;
		}
	}

	/// <summary>
	/// Narrower than IDOMCodeContext: it resolves types and members but cannot produce placeholders
	/// for missing ones.
	/// </summary>
	internal interface IDOMCodeScope
	{
		DOMResults GetType(DOMTypeReference objTypeReference);

		DOMResults GetMember(DOMMemberReference objMemberReference);

		DOMType ScopeType
		{
			get;
		}
	}

	#endregion



	#region Database Code

	/// <summary>
	/// Unlike DOMCodeInstructionType, this enum lacks the string-storage note, and its order
	/// differs, so the two cannot be cast into each other by value.
	/// </summary>
	internal enum DOMDatabaseCodeInstructionType
	{
		Unknown,
		Evaluate,
		Invoke,
		Assign,
		Cast,
		Reference,
		Declare
	}

	internal enum DOMDatabaseCodeReferenceType
	{
		Type,
		Member,
		Variable,
		Parameter,
		Unkonwn
	}

	#endregion

}
