/*
 * Represents one code reference loaded from a DOMDatabase, holding the ids of a type, member,
 * parameter and variable. The most specific id that is not -1 decides the reference kind. Entity,
 * ToString, IsImplied, IsMissing and DeclaringType resolve that kind through the owning
 * DOMDatabase on every read, so only the ids and two dependency arrays are held here.
 * AddReferencedCode stores a dependency edge in the database and clears the cached arrays on both
 * ends, which ReferencingCodes and ReferencedCodes then reload lazily. ReferencedEntities and
 * ReferencingEntities turn those arrays into entity and count pairs.
 */
#region Imports

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;

#endregion Imports

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a code referrence to a type, a member or variable.
    /// </summary>
    internal class DOMDatabaseCodeReference : DOMDatabaseEntity
    {
        #region Fields

        /// <summary>
        /// Holds the database code reference belongs to
        /// </summary>
        private readonly DOMDatabase mobjDatabase = null;

        /// <summary>
        /// Holds the current code reference id
        /// </summary>
        private readonly long mlngCodeReferenceId = -1;

        /// <summary>
        /// Holds the type id
        /// </summary>
        private readonly long mlngTypeId;

        /// <summary>
        /// Holds the member id
        /// </summary>
        private readonly long mlngMemberId;

        /// <summary>
        /// Holds the reference parameter
        /// </summary>
        private readonly long mlngParamterId;

        /// <summary>
        /// Holds the reference variable
        /// </summary>
        private readonly long mlngVariableId;

        /// <summary>
        /// Holds the current reference type
        /// </summary>
        private readonly DOMDatabaseCodeReferenceType menmType;

        /// <summary>
        /// Holds the cached referencing codes
        /// </summary>
        private DOMDatabaseCodeReferenceRecord[] marrReferencingCodes;

        /// <summary>
        /// Holds the cached referenced codes
        /// </summary>
        private DOMDatabaseCodeReferenceRecord[] marrReferencedCodes;

        #endregion Fields

        #region C'Tor/D'Tor

        /// <summary>
        /// Takes ids as stored in the database, with -1 for an absent one. Varibale and Parameter
        /// pass the type and member ids along with their own id, so those ids locate the owner of a
        /// variable or parameter.
        /// </summary>
        internal DOMDatabaseCodeReference(DOMDatabase objDatabase, long lngCodeReferenceId, long lngTypeId, long lngMemberId, long lngParamterId, long lngVariableId)
            : base(DOMDatabaseStatus.Loaded)
        {
            this.mobjDatabase = objDatabase;
            this.mlngCodeReferenceId = lngCodeReferenceId;
            this.mlngTypeId = lngTypeId;
            this.mlngVariableId = lngVariableId;
            this.mlngParamterId = lngParamterId;
            this.mlngMemberId = lngMemberId;

            // The kind comes from the first id that is not -1, checked in the order parameter,
            // variable, member, type. For example, type 5, member 7, variable -1 and parameter -1
            // give Member, and setting parameter 2 turns it into Parameter. All four at -1 give
            // Unkonwn.
            if (this.mlngParamterId != -1)
            {
                this.menmType = DOMDatabaseCodeReferenceType.Parameter;
            }
            else if (this.mlngVariableId != -1)
            {
                this.menmType = DOMDatabaseCodeReferenceType.Variable;
            }
            else if (this.mlngMemberId != -1)
            {
                this.menmType = DOMDatabaseCodeReferenceType.Member;
            }
            else if (this.mlngTypeId != -1)
            {
                this.menmType = DOMDatabaseCodeReferenceType.Type;
            }
            else
            {
                this.menmType = DOMDatabaseCodeReferenceType.Unkonwn;
            }
        }

        #endregion C'Tor/D'Tor

        #region Properties

        /// <summary>
        /// The kind is constant for every instance, whatever the reference kind is.
        /// </summary>
        public override DOMDatabaseEntityKind Kind
        {
            get
            {
                return DOMDatabaseEntityKind.CodeReference;
            }
        }

        public override DOMDatabaseCodeReferenceType ReferenceType 
        {
            get
            {
                return this.menmType;
            }
        }

        /// <summary>
        /// Returns the id that decided the kind. For type 5 with member 7 this is 7, not 5. Unkonwn
        /// yields -1.
        /// </summary>
        public long EntityId
        {
            get
            {
                switch (this.menmType)
                {
                    case DOMDatabaseCodeReferenceType.Type:
                        return this.mlngTypeId;

                    case DOMDatabaseCodeReferenceType.Member:
                        return this.mlngMemberId;

                    case DOMDatabaseCodeReferenceType.Variable:
                        return this.mlngVariableId;

                    case DOMDatabaseCodeReferenceType.Parameter:
                        return this.mlngParamterId;

                    default:
                        return -1;
                }
            }
        }

        public DOMDatabaseEntity Entity
        {
            get
            {
                // Each branch queries the database again with no caching, so repeated reads of
                // Entity repeat the lookup. An Unkonwn kind or a lookup that finds nothing yields
                // null.
                switch (this.menmType)
                {
                    case DOMDatabaseCodeReferenceType.Type:
                        return this.Type;

                    case DOMDatabaseCodeReferenceType.Member:
                        return this.Member;

                    case DOMDatabaseCodeReferenceType.Variable:
                        return this.Varibale;

                    case DOMDatabaseCodeReferenceType.Parameter:
                        return this.Parameter;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// True only when the target resolves and has the IsCode modifier flag set. An unresolved
        /// target counts as not code.
        /// </summary>
        public override bool IsCode
        {
            get
            {
                DOMDatabaseEntity objEntity = this.Entity;
                return objEntity != null && (objEntity.Modifier & DOMDatabaseModifiers.IsCode) == DOMDatabaseModifiers.IsCode;
            }
        }

        /// <summary>
        /// Gets the database item Id
        /// </summary>
        /// <value></value>
        public override long Id
        {
            get
            {
                return this.mlngCodeReferenceId;
            }
        }

        /// <summary>
        /// Gets the ID of the referenced variable
        /// </summary>
        public long VariableId
        {
            get
            {
                return this.mlngVariableId;
            }
        }

        /// <summary>
        /// Gets the referenced variable
        /// </summary>
        public DOMDatabaseMemberVariable Varibale
        {
            get
            {
                if (this.mlngVariableId != -1)
                {
                    // The variable is located under its owning type and member, so all three ids
                    // take part in the lookup.
                    return this.Database.GetDatabaseMemberVariable(this.mlngTypeId, this.mlngMemberId, this.mlngVariableId);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ID of the referenced Parameter.
        /// </summary>
        public long ParamterId
        {
            get
            {
                return this.mlngParamterId;
            }
        }

        /// <summary>
        /// Adds a referenced code
        /// </summary>
        /// <param name="objReferencedCode"></param>
        internal override void AddReferencedCode(DOMDatabaseCodeReference objReferencedCode)
        {
            // A null argument is ignored, with no change to the caches or the database.
            if (objReferencedCode != null)
            {
                DOMDatabaseMethod objMethod = objReferencedCode.Entity as DOMDatabaseMethod;
                // When the referenced target is the ReadValue method of
                // System.Windows.Forms.Binding, an event log entry is written. If that throws, a
                // second entry with the member id is tried, and a failure of that one is swallowed
                // so the rest of the method still runs.
                if ((objMethod != null)
                    && (objMethod.DeclaringType.Name == "Binding")
                    && (objMethod.DeclaringType.Namespace == "System.Windows.Forms")
                    && (objMethod.Name == "ReadValue"))
                {
                    try
                    {
                        EventLog.WriteEntry("ddddd", string.Format("aaa:{0}", this.Entity.ToString()));
                    }
                    catch (Exception)
                    {
                        try
                        {
                            EventLog.WriteEntry("ddddd:error", string.Format("aaa:{0}", this.MemberId));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                //Invalidating cache
                this.marrReferencedCodes = null;
                // A new edge from this reference to the other changes only this one's referenced
                // list and the other's referencing list. Clearing both makes the next
                // ReferencedCodes or ReferencingCodes read reload from the database instead of
                // returning an array that lacks the new edge.
                objReferencedCode.marrReferencingCodes = null;

                // The database stores the edge, and the arrays cleared above are reloaded from it
                // on their next access.
                this.Database.CreateDatabaseCodeDependency(this, objReferencedCode);

                // When this reference's own target is code, the referenced target gets the
                // IsDirectCodeAccess flag. If this target does not resolve, IsCode is false and no
                // flag is added.
                if (this.IsCode)
                {
                    DOMDatabaseEntity objEntity = objReferencedCode.Entity;
                    if (objEntity != null)
                    {
                        objEntity.AddModifiers(DOMDatabaseModifiers.IsDirectCodeAccess);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the method references
        /// </summary>
        /// <value></value>
        public override DOMDatabaseCodeReferenceRecord[] ReferencingCodes
        {
            get
            {
                // Loaded once and reused until another reference calls AddReferencedCode with this
                // one as its argument, which clears the array.
                if (this.marrReferencingCodes == null)
                {
                    this.marrReferencingCodes = this.Database.GetReferencingCodeReferences(this);
                }

                return this.marrReferencingCodes;
            }
        }

        /// <summary>
        /// Gets the code refences referenced by the current code reference
        /// </summary>
        /// <value></value>
        public override DOMDatabaseCodeReferenceRecord[] ReferencedCodes
        {
            get
            {
                // Loaded once and reused until AddReferencedCode is called on this reference.
                if (this.marrReferencedCodes == null)
                {
                    this.marrReferencedCodes = this.Database.GetReferencedCodeReferences(this);
                }

                return this.marrReferencedCodes;
            }
        }

        /// <summary>
        /// Gets the referenced entities, including the reference count
        /// </summary>
        public override DOMDatabaseEntityRefernceRecord[] ReferencedEntities
        {
            get
            {
                // Adds one pair per record, in record order. Records whose reference or target
                // entity does not resolve are left out, so the result can be shorter than
                // ReferencedCodes. No merging by entity happens here: two records that resolve to
                // one entity give two pairs.
                List<DOMDatabaseEntityRefernceRecord> lstReferencedEntitiesGrouped = new List<DOMDatabaseEntityRefernceRecord>();
                foreach (DOMDatabaseCodeReferenceRecord objReferencedCode in this.ReferencedCodes)
                {
                    DOMDatabaseCodeReference objReferenceObject = objReferencedCode.Reference;
                    if (objReferenceObject != null)
                    {
                        DOMDatabaseEntity objEntity = objReferenceObject.Entity;
                        if (objEntity != null)
                        {
                            lstReferencedEntitiesGrouped.Add(new DOMDatabaseEntityRefernceRecord(objEntity, objReferencedCode.ReferenceCount));
                        }
                    }
                }

                return lstReferencedEntitiesGrouped.ToArray();
            }
        }

        /// <summary>
        /// Gets the referencing entities, including the reference count
        /// </summary>
        public override DOMDatabaseEntityRefernceRecord[] ReferencingEntities
        {
            get
            {
                // Mirrors ReferencedEntities over ReferencingCodes, with the same skipping of
                // unresolved records and the same per-record count.
                List<DOMDatabaseEntityRefernceRecord> lstReferencedEntitiesGrouped = new List<DOMDatabaseEntityRefernceRecord>();
                foreach (DOMDatabaseCodeReferenceRecord objReferencingCode in this.ReferencingCodes)
                {
                    DOMDatabaseCodeReference objReferenceObject = objReferencingCode.Reference;
                    if (objReferenceObject != null)
                    {
                        DOMDatabaseEntity objEntity = objReferenceObject.Entity;
                        if (objEntity != null)
                        {
                            lstReferencedEntitiesGrouped.Add(new DOMDatabaseEntityRefernceRecord(objEntity, objReferencingCode.ReferenceCount));
                        }
                    }
                }

                return lstReferencedEntitiesGrouped.ToArray();
            }
        }

        /// <summary>
        /// Gets  the Parameter context
        /// </summary>
        /// <value>The Parameter.</value>
        public DOMDatabaseMemberParameter Parameter
        {
            get
            {
                // Returns null for a non-parameter reference without querying the database.
                // Otherwise the lookup also uses the owning type and member ids.
                if (this.mlngParamterId != -1)
                {
                    return this.Database.GetDatabaseMemberParameter(this.mlngTypeId, this.mlngMemberId, this.mlngParamterId);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ID of the referneced member.
        /// </summary>
        /// <value>The member id.</value>
        public long MemberId
        {
            get
            {
                return this.mlngMemberId;
            }
        }

        /// <summary>
        /// Gets the referenced member
        /// </summary>
        /// <value>The member.</value>
        public DOMDatabaseMember Member
        {
            get
            {
                // The member lookup is scoped to the type id as well.
                if (this.mlngMemberId != -1)
                {
                    return this.Database.GetDatabaseMember(this.mlngTypeId, this.mlngMemberId);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the type ID of the referenced type.
        /// </summary>
        /// <value>The type ID.</value>
        public long TypeId
        {
            get
            {
                return this.mlngTypeId;
            }
        }

        /// <summary>
        /// Gets the useage type definition 
        /// </summary>
        /// <value></value>
        public DOMDatabaseType Type
        {
            get
            {
                // Not gated on the kind. For member, variable and parameter references this
                // returns the type whose id they carry.
                return Database.GetDatabaseType(this.mlngTypeId);
            }
        }

        /// <summary>
        /// Gets the database item's database.
        /// </summary>
        /// <value></value>
        public override DOMDatabase Database
        {
            get
            {
                return this.mobjDatabase;
            }
        }

        #endregion Properties

        #region Methods

        public override string ToString()
        {
            // Each known kind prints its resolved target. When the target does not resolve, it
            // falls back to a bracketed placeholder naming the kind.
            DOMDatabaseCodeReferenceType enmReferenceType = this.ReferenceType;
            switch (enmReferenceType)
            {
                case DOMDatabaseCodeReferenceType.Type:
                    DOMDatabaseType objDatabaseType = this.Type;
                    if (objDatabaseType != null)
                    {
                        return objDatabaseType.ToString();
                    }
                    else
                    {
                        return "[Unkonwn Type Reference]";
                    }

                case DOMDatabaseCodeReferenceType.Member:
                    DOMDatabaseMember objDatabaseMember = this.Member;
                    if (objDatabaseMember != null)
                    {
                        return objDatabaseMember.ToString();
                    }
                    else
                    {
                        return "[Unkonwn Member Reference]";
                    }

                case DOMDatabaseCodeReferenceType.Variable:
                    DOMDatabaseMemberVariable objDatabaseVariable = this.Varibale;
                    if (objDatabaseVariable != null)
                    {
                        return objDatabaseVariable.ToString();
                    }
                    else
                    {
                        return "[Unkonwn Varibale Reference]";
                    }                   

                case DOMDatabaseCodeReferenceType.Parameter:
                    DOMDatabaseMemberParameter objDatabaseParameter = this.Parameter;
                    if (objDatabaseParameter != null)
                    {
                        return objDatabaseParameter.ToString();
                    }
                    else
                    {
                        return "[Unkonwn Parameter Reference]";
                    }

                case DOMDatabaseCodeReferenceType.Unkonwn:
                default:
                    return "[Unkonwn Reference]";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsImplied
        {
            get
            {
                // True only when the target resolves and is implied. Unresolved and Unkonwn
                // references count as not implied.
                DOMDatabaseCodeReferenceType enmReferenceType = this.ReferenceType;
                switch (enmReferenceType)
                {
                    case DOMDatabaseCodeReferenceType.Type:
                        DOMDatabaseType objDatabaseType = this.Type;
                        return objDatabaseType != null && objDatabaseType.IsImplied;
                    case DOMDatabaseCodeReferenceType.Member:
                        DOMDatabaseMember objDatabaseMember = this.Member;
                        return objDatabaseMember != null && objDatabaseMember.IsImplied;
                    case DOMDatabaseCodeReferenceType.Variable:
                        DOMDatabaseMemberVariable objDatabaseVariable = this.Varibale;
                        return objDatabaseVariable != null && objDatabaseVariable.IsImplied;
                    case DOMDatabaseCodeReferenceType.Parameter:
                        DOMDatabaseMemberParameter objDatabaseParameter = this.Parameter;
                        return objDatabaseParameter != null && objDatabaseParameter.IsImplied;
                    case DOMDatabaseCodeReferenceType.Unkonwn:
                    default:
                        return false;
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsMissing
        {
            get
            {
                // As with IsImplied, an unresolved target is reported as not missing.
                DOMDatabaseCodeReferenceType enmReferenceType = this.ReferenceType;
                switch (enmReferenceType)
                {
                    case DOMDatabaseCodeReferenceType.Type:
                        DOMDatabaseType objDatabaseType = this.Type;
                        return objDatabaseType != null && objDatabaseType.IsMissing;
                    case DOMDatabaseCodeReferenceType.Member:
                        DOMDatabaseMember objDatabaseMember = this.Member;
                        return objDatabaseMember != null && objDatabaseMember.IsMissing;
                    case DOMDatabaseCodeReferenceType.Variable:
                        DOMDatabaseMemberVariable objDatabaseVariable = this.Varibale;
                        return objDatabaseVariable != null && objDatabaseVariable.IsMissing;
                    case DOMDatabaseCodeReferenceType.Parameter:
                        DOMDatabaseMemberParameter objDatabaseParameter = this.Parameter;
                        return objDatabaseParameter != null && objDatabaseParameter.IsMissing;
                    case DOMDatabaseCodeReferenceType.Unkonwn:
                    default:
                        return false;
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DOMDatabaseType DeclaringType
        {
            get
            {
                // A Type reference returns its own type. Member, variable and parameter references
                // return their target's declaring type, or null when the target does not resolve.
                DOMDatabaseCodeReferenceType enmReferenceType = this.ReferenceType;
                switch (enmReferenceType)
                {
                    case DOMDatabaseCodeReferenceType.Type:
                        return this.Type;

                    case DOMDatabaseCodeReferenceType.Member:
                        DOMDatabaseMember objDatabaseMember = this.Member;
                        if (objDatabaseMember != null)
                        {
                            return objDatabaseMember.DeclaringType;
                        }
                        return null;

                    case DOMDatabaseCodeReferenceType.Variable:
                        DOMDatabaseMemberVariable objDatabaseVariable = this.Varibale;
                        if (objDatabaseVariable != null)
                        {
                            return objDatabaseVariable.DeclaringType;
                        }
                        return null;

                    case DOMDatabaseCodeReferenceType.Parameter:
                        DOMDatabaseMemberParameter objDatabaseParameter = this.Parameter;
                        if (objDatabaseParameter != null)
                        {
                            return objDatabaseParameter.DeclaringType;
                        }
                        return null;

                    case DOMDatabaseCodeReferenceType.Unkonwn:
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The int cast keeps the low 32 bits of the id, so ids 1 and 4294967297 hash alike. Equal
        /// ids always hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.mlngCodeReferenceId;
        }

        #endregion Methods
    }
}
