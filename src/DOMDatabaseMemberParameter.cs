using System;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a member parameter
    /// </summary>
    class DOMDatabaseMemberParameter : DOMDatabaseEntity
    {
        #region Fields
        
        /// <summary>
        /// The id
        /// </summary>
        private readonly long mlngId;
        
        /// <summary>
        /// The name id
        /// </summary>
        private readonly long mlngNameId;
        
        /// <summary>
        /// The parameter type id
        /// </summary>
        private readonly long mlngParameterTypeId;
        
        /// <summary>
        /// The name
        /// </summary>
        private string mstrName;

        /// <summary>
        /// The parameter type cache object
        /// </summary>
        private DOMDatabaseType mobjParameterType;

        /// <summary>
        /// Parent member
        /// </summary>
        private DOMDatabaseMember mobjMember;
        
        /// <summary>
        /// The database
        /// </summary>
        private readonly DOMDatabase mobjDatabase;

        #endregion Fields

        #region Methods
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DOMDatabaseMemberParameter class.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="lngId">The id.</param>
        /// <param name="objMember">The member.</param>
        /// <param name="lngNameId">The name id.</param>
        /// <param name="lngParameterTypeId">The parameter type id.</param>
        internal DOMDatabaseMemberParameter(DOMDatabase objDatabase, long lngId, DOMDatabaseMember objMember, long lngNameId, long lngParameterTypeId)
            : base(DOMDatabaseStatus.Loaded) //Always created, so loaded
        {
            mobjDatabase = objDatabase;
            mlngId = lngId;
            mobjMember = objMember;
            mlngNameId = lngNameId;
            mlngParameterTypeId = lngParameterTypeId;
            
        }

        #endregion Constructors

        #endregion Methods

        #region Properties

        #region Database
        
        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>The database.</value>
        public override DOMDatabase Database
        {
            get
            {
                return mobjDatabase;
            }
        }

        #endregion Database

        #region ReferenceType

        /// <summary>
        /// Gets the type of the reference.
        /// </summary>
        /// <value>The type of the reference.</value>
        public override DOMDatabaseCodeReferenceType ReferenceType
        {
            get
            {
                return DOMDatabaseCodeReferenceType.Parameter;
            }
        }

        #endregion ReferenceType

        #region ParameterTypeId
        /// <summary>
        /// Gets the parameter type id.
        /// </summary>
        /// <value>The parameter type id.</value>
        public long ParameterTypeId
        {
            get
            {
                return mlngParameterTypeId;
            }
        }

        #endregion

        #region ParameterType

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public DOMDatabaseType ParameterType
        {
            get
            {
                if(mobjParameterType == null)
                {
                    mobjParameterType = mobjDatabase.GetDatabaseType(mlngParameterTypeId);
                }
                return mobjParameterType;
            }
        }

        #endregion ParameterType

        #region NameId

        /// <summary>
        /// Gets the name id.
        /// </summary>
        /// <value>The name id.</value>
        public long NameId
        {
            get { return mlngNameId; }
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
                    mstrName = mobjDatabase.GetDatabaseName(mlngNameId);
                }
                return mstrName;
            }
        }

        #endregion Name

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

        #region Id

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public override long Id
        {
            get { return mlngId; }
        }

        #endregion Id

        #region DeclaringType

        /// <summary>
        /// Gets the declaring type.
        /// </summary>
        /// <value>The declaring type.</value>
        public override DOMDatabaseType DeclaringType
        {
            get 
            {
                // Fails with a NullReferenceException when the parameter was built without a
                // member.
                return mobjMember.DeclaringType;
            }
        }

        #endregion DeclaringType

        #region Kind

        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>The kind.</value>
        public override DOMDatabaseEntityKind Kind
        {
            get
            {
                return DOMDatabaseEntityKind.Parameter;
            }
        }
        #endregion Kind

        #region ToString
        
        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            // Calls ParameterType.ToString(), so a type that cannot be resolved prints as an empty
            // value.
            return string.Format("{0} : {1}", Name, ParameterType);
        }
        #endregion ToString

        #endregion Properties
    }
}
