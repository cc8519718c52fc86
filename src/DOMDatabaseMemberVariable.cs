using System;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A member local variable
    /// </summary>
    class DOMDatabaseMemberVariable : DOMDatabaseEntity
    {
        #region Fields

        /// <summary>
        /// The parent member
        /// </summary>
        private readonly DOMDatabaseMember mobjMember;

        /// <summary>
        /// The id
        /// </summary>
        private readonly long mlngId;

        /// <summary>
        /// The name id
        /// </summary>
        private readonly long mlngNameId;

        /// <summary>
        /// The type id
        /// </summary>
        private readonly long mlngTypeId;

        /// <summary>
        /// The name
        /// </summary>
        private string mstrName;

        /// <summary>
        /// The variable type object cache
        /// </summary>
        private DOMDatabaseType mobjType;
        #endregion Fields

        #region Methods
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DOMDatbaseMemberVariable class.
        /// </summary>
        /// <param name="objMember">The member.</param>
        /// <param name="lngId">The id.</param>
        /// <param name="lngNameId">The name id.</param>
        /// <param name="lngTypeId">The type id.</param>
        internal DOMDatabaseMemberVariable(DOMDatabaseMember objMember, long lngId, long lngNameId, long lngTypeId)
            : base(DOMDatabaseStatus.Loaded) //Always loaded because always created
        {
            // The variable has no database reference of its own; it gets its database through the
            // member, so the member must not be null.
            mobjMember = objMember;
            mlngId = lngId;
            mlngNameId = lngNameId;
            mlngTypeId = lngTypeId;
        }

        #endregion Constructors

        #endregion Methods

        #region Properties

        #region ReferenceType

        /// <summary>
        /// Gets the type of the reference.
        /// </summary>
        /// <value>The type of the reference.</value>
        public override DOMDatabaseCodeReferenceType ReferenceType
        {
            get
            {
                return DOMDatabaseCodeReferenceType.Variable;
            }
        }

        #endregion ReferenceType


        #region Kind

        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>The kind.</value>
        public override DOMDatabaseEntityKind Kind
        {
            get
            {
                return DOMDatabaseEntityKind.MemberVariable;
            }
        }

        #endregion Kind

        #region DeclaringType

        /// <summary>
        /// Gets the declaring type.
        /// </summary>
        /// <value>The declaring type.</value>
        public override DOMDatabaseType DeclaringType
        {
            get
            {
                return mobjMember.DeclaringType;
            }
        }

        #endregion DeclaringType

        #region Id

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public override long Id
        {
            get
            {
                return mlngId;
            }
        }

        #endregion Id

        #region TypeId

        /// <summary>
        /// Gets the type id.
        /// </summary>
        /// <value>The type id.</value>
        public long TypeId
        {
            get { return mlngTypeId; }
        }

        #endregion

        #region Database

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>The database.</value>
        public override DOMDatabase Database
        {
            get
            {
                // A variable built without a member fails here and in every lazy property that
                // depends on this one.
                return mobjMember.Database;
            }
        }

        #endregion Database

        #region Member

        /// <summary>
        /// Gets the member.
        /// </summary>
        /// <value>The member.</value>
        public DOMDatabaseMember Member
        {
            get
            {
                return mobjMember;
            }
        }

        #endregion Member

        #region Type

        /// <summary>
        /// Gets the type of the variable.
        /// </summary>
        /// <value>The type of the variable.</value>
        public DOMDatabaseType Type
        {
            get
            {
                if (mobjType == null)
                {
                    // A null result is not cached, so each read retries the lookup.
                    mobjType = Database.GetDatabaseType(mlngTypeId);
                }
                return mobjType;
            }
        }

        #endregion Type

        #region NameId

        /// <summary>
        /// Gets the name id.
        /// </summary>
        /// <value>The name id.</value>
        public long NameId
        {
            get
            {
                return mlngNameId;
            }
        }

        #endregion NameId

        #region Name

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                if (mstrName == null)
                {
                    mstrName = Database.GetDatabaseName(mlngNameId);
                }
                return mstrName;
            }
        }

        #endregion Name

        #endregion Properties
    }
}
