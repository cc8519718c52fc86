using System;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a DOM database entity - member or a type
    /// </summary>
    abstract class DOMDatabaseEntity
    {
        #region Fields
        
        /// <summary>
        /// The database status field
        /// </summary>
        private DOMDatabaseStatus menmDatabaseStatus;
        
        /// <summary>
        /// The cached reference that represnt this entity usage ratio across code
        /// </summary>
        private DOMDatabaseCodeReference mobjReference;

        /// <summary>
        /// A cached version of the solution for this entity
        /// </summary>
        private DOMDatabaseCodeSolution mobjSolution;

        #endregion Fields

        #region Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DOMDatabaseEntity class.
        /// </summary>
        /// <param name="enmDatabaseStatus">The enm database status.</param>
        protected DOMDatabaseEntity(DOMDatabaseStatus enmDatabaseStatus)
        {
            // The status is only stored here; it is never read back to decide how the other
            // members behave.
            menmDatabaseStatus = enmDatabaseStatus;
        }


        #endregion Constructors

        #endregion Methods

        #region Properties

        #region DatabaseStatus

        /// <summary>
        /// Gets the database status.
        /// </summary>
        /// <value>The database status.</value>
        public DOMDatabaseStatus DatabaseStatus
        {
            // The setter lets the owner mark the entity with a new status after construction.
            get { return menmDatabaseStatus; }
            set { menmDatabaseStatus = value; }
        }

        #endregion DatabaseStatus

        #region Id
        
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public abstract long Id
        {
            // Together with Kind, Id forms the hash code, so it must not change once the entity is
            // placed in a hashed collection.
            get;
        }

        #endregion Id

        #region IsMissing

        /// <summary>
        /// Gets a value indicating whether this instance is missing.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is missing; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsMissing
        {
            get
            {
                // Base entities are never missing; a subclass that stores modifier flags overrides
                // this.
                return false;
            }
        }

        #endregion IsMissing

        #region IsCode

        /// <summary>
        /// Gets a value indicating whether this instance is code operators.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is code operators; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsCode
        {
            get
            {
                // Base entities report false; members derive this from their modifier flags.
                return false;
            }
        }

        #endregion IsCode

        #region Solution

        /// <summary>
        /// Loaded lazily and cached; a null result from the database is not cached, so each read
        /// retries the lookup until a solution exists.
        /// </summary>
        public DOMDatabaseCodeSolution Solution
        {
            get
            {
                if (mobjSolution == null)
                {
                    // Database must return a usable object here, because every derived entity
                    // resolves its database in its own way.
                    mobjSolution = Database.GetDatabaseCodeSolution(this);
                }
                return mobjSolution;
            }
        }

        /// <summary>
        /// Sets solution for this entity, to avoid database extra roundtrip
        /// </summary>
        /// <param name="strSolution">The Resolution content.</param>
        /// <param name="intComplexity">The Resolution Complexity.</param>
        internal void SetSolution(string strSolution,int intComplexity)
        {
            // Replaces any cached solution, so a later read of Solution does not query the
            // database again.
            mobjSolution = Database.CreateDatabaseCodeSolution(this,strSolution, intComplexity);
        }

        #endregion Solution

        #region IsSource

        /// <summary>
        /// Gets a value indicating whether this instance is source operators.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is source operators; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsSource
        {
            get
            {
                return false;
            }
        }

        #endregion IsSource

        #region IsCommon

        /// <summary>
        /// Gets a value indicating whether this instance is common.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is common; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsCommon
        {
            get
            {
                return false;
            }
        }

        #endregion IsCommon

        #region Modifier

        /// <summary>
        /// Gets the modifier.
        /// </summary>
        /// <value>The modifier.</value>
        public virtual DOMDatabaseModifiers Modifier
        {
            get
            {
                // The base entity has no flags, so every flag test built on Modifier is false
                // unless a subclass overrides it.
                return DOMDatabaseModifiers.None;
            }
        }

        /// <summary>
        /// Adds the modifiers to this entity.
        /// </summary>
        /// <param name="enmModifiers">The modifiers.</param>
        public virtual void AddModifiers(DOMDatabaseModifiers enmModifiers)
        {
        }

        #endregion Modifier

        #region IsDirectCodeAccessed

        /// <summary>
        /// Gets a value indicating whether this instance is using the code directly instead using the virtual asseembly WScript.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is direct code accessed; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsDirectCodeAccessed
        {
            get
            {
                // All bits of the flag must be set, not just any one of them, for this to report
                // true.
                return ((Modifier & DOMDatabaseModifiers.IsDirectCodeAccess) == DOMDatabaseModifiers.IsDirectCodeAccess);
            }
        }

        #endregion IsDirectCodeAccessed

        #region IsMapped
        
        /// <summary>
        /// Gets a value indicating whether this instance is mapped.
        /// </summary>
        /// <value><c>true</c> if this instance is mapped; otherwise, <c>false</c>.</value>
        public virtual bool IsMapped
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IsFileEntity

        /// <summary>
        /// Gets a value indicating whether this instance is a file entity (an installation)
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is file entity; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsFileEntity
        {
            get
            {
                // This is a bit test on Modifier, so it stays false for entities that keep the
                // default None.
                return ((Modifier & DOMDatabaseModifiers.IsFileEntity) == DOMDatabaseModifiers.IsFileEntity);
            }
        }

        #endregion IsFileEntity

        #region IsRegistyEntity

        /// <summary>
        /// Gets a value indicating whether this instance is a registy entity.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is registy entity; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsRegistyEntity
        {
            get
            {
                // This is a bit test on Modifier, so it stays false for entities that keep the
                // default None.
                return ((Modifier & DOMDatabaseModifiers.IsRegistyEntity) == DOMDatabaseModifiers.IsRegistyEntity);
            }
        }

        #endregion IsRegistyEntity

        #region ReferencingCodes

        /// <summary>
        /// Gets the referencing code instructions.
        /// </summary>
        /// <value>The referencing codes.</value>
        public virtual DOMDatabaseCodeReferenceRecord[] ReferencingCodes
        {
            get
            {
                // Read once into a local, so the lazy lookup runs at most once per call.
                DOMDatabaseCodeReference objReference = Reference;
                if (objReference != null)
                {
                    return objReference.ReferencingCodes;
                }
                // A null reference yields an empty array, never null, so callers can enumerate the
                // result without a check.
                return new DOMDatabaseCodeReferenceRecord[0];
            }
        }

        #endregion ReferencingCodes

        #region ReferencingEntities

        /// <summary>
        /// Gets the referencing entities.
        /// </summary>
        /// <value>The referencing entities.</value>
        public virtual DOMDatabaseEntityRefernceRecord[] ReferencingEntities
        {
            get
            {
                DOMDatabaseCodeReference objReference = Reference;
                if (objReference != null)
                {
                    return objReference.ReferencingEntities;
                }
                // An empty array stands in for a null reference, so callers never receive null.
                return new DOMDatabaseEntityRefernceRecord[0];
            }
        }

        #endregion ReferencingEntities

        #region ReferencedCodes

        /// <summary>
        /// Gets the referenced codes that this entity using.
        /// </summary>
        /// <value>The referenced codes.</value>
        public virtual DOMDatabaseCodeReferenceRecord[] ReferencedCodes
        {
            get
            {
                DOMDatabaseCodeReference objReference = Reference;
                if (objReference != null)
                {
                    return objReference.ReferencedCodes;
                }
                // An empty array stands in for a null reference, so callers never receive null.
                return new DOMDatabaseCodeReferenceRecord[0];
            }
        }

        #endregion ReferencedCodes

        #region ReferencedEntities

        /// <summary>
        /// Gets the referenced entities.
        /// </summary>
        /// <value>The referenced entities.</value>
        public virtual DOMDatabaseEntityRefernceRecord[] ReferencedEntities
        {
            get
            {
                DOMDatabaseCodeReference objReference = Reference;
                if (objReference != null)
                {
                    return objReference.ReferencedEntities;
                }
                // An empty array stands in for a null reference, so callers never receive null.
                return new DOMDatabaseEntityRefernceRecord[0];
            }
        }

        /// <summary>
        /// Adds the referenced entity.
        /// </summary>
        /// <param name="objReferencedEntity">The referenced entity.</param>
        internal virtual void AddReferencedEntity(DOMDatabaseEntity objReferencedEntity)
        {
            // A null entity is ignored silently.
            if (objReferencedEntity != null)
            {
                DOMDatabaseType objDatabaseType = objReferencedEntity as DOMDatabaseType;
                if (objDatabaseType != null)
                {
                    // A type that has an element type is recorded through that element type
                    // instead of itself. A type that is its own element type would recurse
                    // forever, so it falls through to be recorded directly.
                    DOMDatabaseType objElementType = objDatabaseType.ElementType;
                    if ((objElementType != null) && (objElementType != objDatabaseType))
                    {
                        AddReferencedEntity(objElementType);
                        // Returning here means the wrapping type itself is not recorded, only the
                        // element type reached at the end of the chain.
                        return;
                    }

                }
                // The referenced entity's own Reference may be null; that null is passed on
                // unchanged to AddReferencedCode.
                AddReferencedCode(objReferencedEntity.Reference);
            }
        }

        /// <summary>
        /// Adds the referenced code.
        /// </summary>
        /// <param name="objReferencedCode">The referenced code.</param>
        internal virtual void AddReferencedCode(DOMDatabaseCodeReference objReferencedCode)
        {
            DOMDatabaseCodeReference objReference = Reference;
            // With no reference row for this entity, the link is dropped without an error.
            if (objReference != null)
            {
                objReference.AddReferencedCode(objReferencedCode);
            }
        }

        #endregion ReferencedCodes

        #region IsMissingReference

        /// <summary>
        /// Gets a value indicating whether this instance is missing reference.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is missing reference; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsMissingReference
        {
            get
            {
                return false;
            }
        }

        #endregion IsMissingReference

        #region IsImplied

        /// <summary>
        /// Gets a value indicating whether this instance is implied.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is implied; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsImplied
        {
            get
            {
                return false;
            }
        }

        #endregion IsImplied

        #region IsOverride

        /// <summary>
        /// Gets a value indicating whether this instance is an override member.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is override; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsOverride
        {
            get
            {
                return false;
            }
        }

        #endregion IsOverride

        #region GetHashCode

        public override int GetHashCode()
        {
            // The id is truncated to 32 bits, so ids that differ only in their high bits collide.
            // XOR with the kind separates members and parameters that share an id. Equals is not
            // overridden, so equality stays by reference.
            return (int)Id ^ (int)Kind;
        }
        #endregion GetHashCode

        #region Kind

        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>The kind.</value>
        public abstract DOMDatabaseEntityKind Kind
        {
            get;
        }

        #endregion Kind

        #region DeclaringType

        /// <summary>
        /// Gets the declaring type.
        /// </summary>
        /// <value>The declaring type.</value>
        public abstract DOMDatabaseType DeclaringType
        {
            get;
        }

        #endregion DeclaringType

        #region ReferenceType

        /// <summary>
        /// Gets the type of the reference.
        /// </summary>
        /// <value>The type of the reference.</value>
        public virtual DOMDatabaseCodeReferenceType ReferenceType
        {
            get
            {
                // Subclasses override this to declare whether they are a member, a parameter or a
                // variable.
                return DOMDatabaseCodeReferenceType.Unkonwn;
            }
        }

        #endregion ReferenceType

        #region Methods

        #region CreateError
        
        /// <summary>
        /// Creates a new error record.
        /// </summary>
        /// <param name="objInstruction">The obj instruction.</param>
        /// <param name="enmErrorType">Type of the ENM error.</param>
        /// <param name="strError">The STR error.</param>
        /// <param name="intLine">The int line.</param>
        /// <param name="intColumn">The int column.</param>
        /// <returns></returns>
        public DOMDatabaseCodeError CreateError(DOMDatabaseCodeInstruction objInstruction, DOMErrorType enmErrorType, string strError, int intLine, int intColumn)
        {
            DOMDatabaseCodeReference objReference = Reference;
            if (objReference != null)
            {
                // An error can only be attached through the entity's reference row.
                return Database.CreateDatabaseError(objReference, objInstruction, enmErrorType, strError, intLine, intColumn);
            }
            // Without a reference row no error is created, and null is returned; callers must
            // handle that.
            return null;
        }

        #endregion CreateError

        #region Errors


        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>The errors.</value>
        public DOMDatabaseCodeError[] Errors
        {
            get
            {
                // Not cached, so each read queries the database again.
                return Database.GetDatabaseErrors(this);
            }
        }

        #endregion Errors

        #region Database

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>The database.</value>
        public abstract DOMDatabase Database
        {
            get;
        }

        #endregion Database
        
        #region Reference

        /// <summary>
        /// Gets this entity refenece object.
        /// </summary>
        /// <value>The reference.</value>
        public DOMDatabaseCodeReference Reference
        {
            get
            {
                if (mobjReference == null)
                {
                    // The lookup result is cached; a null is not cached, so the lookup is retried
                    // on each read.
                    mobjReference = Database.GetDatabaseCodeReference(this);
                }
                return mobjReference;
            }
        }
        #endregion

        #endregion Methods

        #endregion Properties
    }
}
