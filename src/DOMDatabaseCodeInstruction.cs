/*
 * Represents a stored code instruction that keeps the ids of its target and member references and
 * an integer kind. Each reference is looked up through Database on first access and then cached.
 * Parameters live in a list that is created on first use. For instructions loaded from the
 * database, that list is filled once from Database. For new instructions, it starts empty and
 * grows through CreateParameter.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// A code instruction stored in the database.
	/// </summary>
	internal class DOMDatabaseCodeInstruction : DOMDatabaseCodeElement
	{
		private readonly long mlngTargetReferenceId;

		private readonly long mlngMemberReferenceId;

		private DOMDatabaseCodeReference mobjMemberReference;

		private DOMDatabaseCodeReference mobjTargetReference;

		/// <summary>
		/// kind of instruction
		/// </summary>
		private readonly int mintInstructionKindId;

		private List<DOMDatabaseCodeParameter> mobjParameterList;

		/// <summary>
		/// Whether the instruction was loaded from the database.
		/// </summary>
		private readonly bool mblnLoadedFromDB;

		/// <summary>
		/// ctor
		/// </summary>
		internal DOMDatabaseCodeInstruction(DOMDatabaseCode objCode, long lngInstructionId, long lngTargetReferenceId,
			long lngMemberReferenceId, int intInstructionKind, bool blnLoadedFromDB) : base(lngInstructionId, objCode)
		{
			mlngMemberReferenceId = lngMemberReferenceId;
			mlngTargetReferenceId = lngTargetReferenceId;
			mintInstructionKindId = intInstructionKind;
			mblnLoadedFromDB = blnLoadedFromDB;
		}

		public long MemberReferenceId
		{
			get { return mlngMemberReferenceId; }
		}

		public DOMDatabaseCodeReference MemberReference
		{
			get
			{
				if (mobjMemberReference == null)
				{
					// The result is cached once resolved. If the lookup returns null, the next
					// access tries again.
					mobjMemberReference = Database.GetDatabaseCodeReference(mlngMemberReferenceId);
				}
				return mobjMemberReference;
			}
		}

		public long TargetReferenceId
		{
			get { return mlngTargetReferenceId; }
		}

		public DOMDatabaseCodeReference TargetReference
		{
			get
			{
				if (mobjTargetReference == null)
				{
					mobjTargetReference = Database.GetDatabaseCodeReference(mlngTargetReferenceId);
				}
				return mobjTargetReference;
			}
		}

		public override DOMDatabaseEntityKind Kind
		{
			get { return DOMDatabaseEntityKind.CodeInstuction; }
		}

		/// <summary>
		/// the raw integer kind
		/// </summary>
		public int InstructionKindId
		{
			get { return mintInstructionKindId; }
		}

		public DOMDatabaseCodeInstructionType InstructionKind
		{
			// The cast has no range check, so an id with no matching enum member still yields a
			// value.
			get { return (DOMDatabaseCodeInstructionType) mintInstructionKindId; }
		}

		internal DOMDatabaseCodeParameter CreateParameter(DOMDatabaseCodeReference objCodeReference)
		{
			// Only instructions built in memory accept new parameters. Stored ones throw
			// NotSupportedException, so their list stays exactly what was loaded.
			if (!mblnLoadedFromDB)
			{
				DOMDatabaseCodeParameter objParameter = Database.CreateDatabaseInstructionParameter(this,
					objCodeReference);
				ParameterList.Add(objParameter);
				return objParameter;
			}
			throw new NotSupportedException("Cannot add parameters to stored instructions.");
		}

		private List<DOMDatabaseCodeParameter> ParameterList
		{
			get
			{
				if (mobjParameterList == null)
				{
					mobjParameterList = new List<DOMDatabaseCodeParameter>();
					// New instructions skip the load, so their list starts empty.
					if (mblnLoadedFromDB)
					{
						LoadParameters();
					}
				}
				return mobjParameterList;
			}
		}

		private void LoadParameters()
		{
			mobjParameterList.AddRange(Database.GetDatabaseCodeInstructionParameters(this));
		}

		public DOMDatabaseCodeParameter[] Parameters
		{
			// Returns a copy, so callers cannot change the cached list.
			get { return ParameterList.ToArray(); }
		}
	}
}
