using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	#region Using

	#endregion Using

	/// <summary>
	/// Represents a method code element.
	/// </summary>
	internal class DOMDatabaseCode : DOMDatabaseEntity, IEnumerable<DOMDatabaseCodeInstruction>
	{
		#region Fields

		/// <summary>
		/// The declaring method.
		/// </summary>
		private readonly DOMDatabaseMethod mobjMethod;

		/// <summary>
		/// Collection of instructions
		/// </summary>
		private List<DOMDatabaseCodeInstruction> mobjInstructions;

		/// <summary>
		/// Indicates if this object is created from an element coming from Database or created by a mapping process.
		/// </summary>
		private readonly bool mblnLoadedFromDB;

		/// <summary>
		/// The database identifier
		/// </summary>
		private readonly long mlngCodeId = -1L;

		/// <summary>
		/// Empty instruction list.
		/// </summary>
		private static List<DOMDatabaseCodeInstruction> mobjEmptyInstructionList = new List<DOMDatabaseCodeInstruction>();

		#endregion Fields

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DOMDatabaseCode"/> class.
		/// </summary>
		/// <param name="lngCodeId">The database id.</param>
		/// <param name="objMethod">The object method.</param>
		/// <param name="blnLoadedFromDB">Indicates if this object is created from an element coming from Database or created by a mapping process.</param>
		internal DOMDatabaseCode(long lngCodeId, DOMDatabaseMethod objMethod, bool blnLoadedFromDB) : base(DOMDatabaseStatus.Loaded)
		{
			// The method is stored before the id because Id, DeclaringType and Database all read
			// through it; a null method makes DeclaringType and Database throw on first use.
			this.mobjMethod = objMethod;
			this.mlngCodeId = lngCodeId;
			// When true, instructions come only from the database on first access and
			// CreateInstruction refuses to add more.
			this.mblnLoadedFromDB = blnLoadedFromDB;
		}

		#endregion Constructors

		#region DOMDatabaseElement Members

		/// <summary>
		/// Gets the database identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public override long Id
		{
			get
			{
				return this.mlngCodeId;
			}
		}

		/// <summary>
		/// Gets the declaring type.
		/// </summary>
		/// <value>The declaring type.</value>
		public override DOMDatabaseType DeclaringType
		{
			get
			{
				return this.mobjMethod.DeclaringType;
			}
		}

		/// <summary>
		/// Gets the database.
		/// </summary>
		/// <value>The database.</value>
		public override DOMDatabase Database
		{
			get
			{
				return this.mobjMethod.Database;
			}
		}

		#endregion DOMDatabaseElement Members
				
		#region Properties

		/// <summary>
		/// Gets the DOM method.
		/// </summary>
		/// <value>The DOM method.</value>
		public DOMDatabaseMethod Method
		{
			get
			{
				return this.mobjMethod;
			}
		}

        /// <summary>
        /// Indicates if the entity is implied.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is implied; otherwise, <c>false</c>.
        /// </value>
        [System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override bool IsImplied
        {
			get
			{
				// Not implemented
				throw new NotSupportedException();
			}
        }

        /// <summary>
        /// Indicates if the entity is missing.
        /// </summary>
        /// <value><c>true</c> if this instance is missing; otherwise, <c>false</c>.</value>
        [System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override bool IsMissing
		{
			get
			{
				// Not implemented
				throw new NotSupportedException();
			}
        }

        /// <summary>
        /// Gets the entity kind.
        /// </summary>
        /// <value></value>
        public override DOMDatabaseEntityKind Kind
        {
            get
            {
                return DOMDatabaseEntityKind.Code;
            }
        }

        #endregion Properties

        #region IEnumerable Members

        /// <summary>
		/// Gets an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator<DOMDatabaseCodeInstruction> IEnumerable<DOMDatabaseCodeInstruction>.GetEnumerator()
		{
			return this.InstructionList.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.InstructionList.GetEnumerator();
		}

		#endregion IEnumerable Members

		#region Methods
			
		/// <summary>
		/// Creates and holds new database instruction with no tails and heads.
		/// </summary>
		/// <param name="objTargetReference">The target reference.</param>
		/// <param name="objMemberReference">The member reference.</param>
		/// <param name="enmInstructionKind">Kind of the instruction.</param>
		/// <returns>Instuction holder.</returns>
		internal DOMDatabaseCodeInstruction CreateInstruction(DOMDatabaseCodeReference objTargetReference, DOMDatabaseCodeReference objMemberReference, DOMDatabaseCodeInstructionType enmInstructionKind)
		{
			// Code read back from the database is fixed; only code built by a mapping process may
			// gain instructions.
			if (!this.mblnLoadedFromDB)
			{
				// The database creates the instruction first, so the local list holds only
				// instructions the database already knows about.
				DOMDatabaseCodeInstruction objDatabaseCodeInstruction = this.Database.CreateDatabaseInstruction(this, objTargetReference, objMemberReference, enmInstructionKind);
				// Reading InstructionList here creates the list on first use; for mapped code it
				// stays empty until this call adds to it.
				this.InstructionList.Add(objDatabaseCodeInstruction);
				return objDatabaseCodeInstruction;
			}
			throw new NotSupportedException("Cannot add instructions to stored code.");
		}

        /// <summary>
		/// Gets the instructions.
		/// </summary>
		/// <value>The instructions.</value>
		public List<DOMDatabaseCodeInstruction> InstructionList
		{
			get
			{
				// The list is built lazily, so stored code does not hit the database until
				// something enumerates or adds.
				if (this.mobjInstructions == null)
				{
					this.mobjInstructions = new List<DOMDatabaseCodeInstruction>();
					// The empty list is assigned before loading, so a re-entrant read during
					// LoadInstructions sees a list rather than starting a second load.
					if (this.mblnLoadedFromDB)
					{
						this.LoadInstructions();
					}
				}
				return this.mobjInstructions;
			}
		}

		/// <summary>
		/// Loads the instructions.
		/// </summary>
		private void LoadInstructions()
		{
			// Relies on mobjInstructions already being set by InstructionList; calling this first
			// would throw on a null list.
			this.mobjInstructions.AddRange(this.Database.GetDatabaseCodeInstructions(this));
		}
		#endregion Methods
	}
}
