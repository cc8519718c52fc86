/*
 * Holds one generic argument of a stored method as a type id. On first read it resolves the id to
 * a DOMDatabaseType through the database and keeps the result.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
    #region DOMDatabaseMethodArgument
    internal class DOMDatabaseMethodArgument
    {
        #region Initialization
        internal DOMDatabaseMethodArgument(DOMDatabase objDatabase, DOMDatabaseMethod objMethod, long lngArgumentTypeId)
        {
            mobjDatabase = objDatabase;
            mobjMethod = objMethod;
            mlngArgumentTypeId = lngArgumentTypeId;
        }
        #endregion

        #region Properties

        public long ArgumentTypeId
        {
            get
            {
                return mlngArgumentTypeId;
            }
        }

        public DOMDatabaseType ArgumentType
        {
            get
            {
                if (mobjArgumentType == null)
                {
                    // A null result is not kept, so the next read queries the database again.
                    mobjArgumentType = mobjDatabase.GetDatabaseType(mlngArgumentTypeId);
                }
                return mobjArgumentType;
            }
        }
        
        /// <summary>
        /// The owning method, set at construction.
        /// </summary>
        public DOMDatabaseMethod Method
        {
            get
            {
                return mobjMethod;
            }
        }
        
        #endregion

        #region Members
        private readonly long mlngArgumentTypeId;
        private DOMDatabaseType mobjArgumentType;
        private DOMDatabaseMethod mobjMethod;
        private readonly DOMDatabase mobjDatabase;
        #endregion
    }
    #endregion
}
