namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a method or a property argument
    /// </summary>
    class DOMDatabaseMemberArgument
    {
        #region Fields
        
        /// <summary>
        /// The argument type id
        /// </summary>
        private readonly long mlngArgumentTypeId;

        /// <summary>
        /// The argument type object cache
        /// </summary>
        private DOMDatabaseType mobjArgumentType;

        /// <summary>
        /// The parent member cache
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
        /// Initializes a new instance of the DOMDatabaseMemberArgument class.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objMember">The member.</param>
        /// <param name="lngArgumentTypeId">The argument type id.</param>
        internal DOMDatabaseMemberArgument(DOMDatabase objDatabase, DOMDatabaseMember objMember, long lngArgumentTypeId)
        {
            mobjDatabase = objDatabase;
            mobjMember = objMember;
            mlngArgumentTypeId = lngArgumentTypeId;
        }

        #endregion Constructors

        #endregion Methods

        #region Properties

        #region ArgumentTypeId

        /// <summary>
        /// Gets the argument type id.
        /// </summary>
        /// <value>The argument type id.</value>
        public long ArgumentTypeId
        {
            get
            {
                return mlngArgumentTypeId;
            }
        }

        #endregion ArgumentTypeId

        #region ArgumentType

        /// <summary>
        /// Gets the type of the argument.
        /// </summary>
        /// <value>The type of the argument.</value>
        public DOMDatabaseType ArgumentType
        {
            get
            {
                if (mobjArgumentType == null)
                {
                    // A null result is not cached, so each read retries the lookup.
                    mobjArgumentType = mobjDatabase.GetDatabaseType(mlngArgumentTypeId);
                }
                return mobjArgumentType;
            }
        }

        #endregion ArgumentType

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

        #endregion Properties

        
    }
}
