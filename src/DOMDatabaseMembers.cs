using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A collection of member records that wraps the results of a members DB query
    /// </summary>
    class DOMDatabaseMembers : DOMDatabaseRecords
    {
        #region Fields

        /// <summary>
        /// The id column ordinal
        /// </summary>
        private int mintIdOrdinal;

        /// <summary>
        /// The name id column ordinal
        /// </summary>
        private int mintNameIdOrdinal;

        /// <summary>
        /// The declaring type id column ordinal
        /// </summary>
        private int mintTypeIdOrdinal;

        /// <summary>
        /// The member type id column ordinal
        /// </summary>
        private int mintMemberTypeIdOrdinal;

        /// <summary>
        /// The kind column ordinal
        /// </summary>
        private int mintKindOrdinal;

        /// <summary>
        /// The modifier column ordinal
        /// </summary>
        private int mintModifierOrdinal;

        /// <summary>
        /// The member file id column ordinal
        /// </summary>
        private int mintMemberFileIdOrdinal;

        /// <summary>
        /// The member file line column ordinal
        /// </summary>
        private int mintMemberFileLineOrdinal;

        /// <summary>
        /// The overrided member column ordinal
        /// </summary>
        private int mintOverridedMemberOrdinal;

        #endregion Fields

        #region Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DOMDatabaseMembers class.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objReader">The reader.</param>
        internal DOMDatabaseMembers(DOMDatabase objDatabase, IDataReader objReader)
            : base(objDatabase, objReader)
        {
        }

        /// <summary>
        /// Initializes the column ordinals.
        /// </summary>
        /// <param name="objReader">The db reader.</param>
        /// <param name="strColumnPrefix">The column prefix.</param>
        protected override void Initialize(IDataReader objReader, string strColumnPrefix)
        {
            // The base class runs this from its constructor, before this class's constructor body,
            // so only data from the reader may be used here.
            base.Initialize(objReader, strColumnPrefix);
            mintIdOrdinal = objReader.GetOrdinal("Id");
            // The Name column holds the name id, not the text; the text is resolved later through
            // GetDatabaseName.
            mintNameIdOrdinal = objReader.GetOrdinal("Name");
            mintTypeIdOrdinal = objReader.GetOrdinal("Type");
            mintMemberTypeIdOrdinal = objReader.GetOrdinal("MemberType");
            mintKindOrdinal = objReader.GetOrdinal("Kind");
            mintModifierOrdinal = objReader.GetOrdinal("Modifier");
            mintMemberFileIdOrdinal = objReader.GetOrdinal("FileId");
            mintMemberFileLineOrdinal = objReader.GetOrdinal("FileLine");
            // The OverridedMember column is passed to the member as its virtual member id.
            mintOverridedMemberOrdinal = objReader.GetOrdinal("OverridedMember");
        }

        #endregion Constructors

        #region LoadDatabaseMember

        /// <summary>
        /// Loads the additional data of a single database member.
        /// </summary>
        /// <param name="objDatabaseMember">The database member.</param>
        internal static void LoadDatabaseMember(DOMDatabaseMember objDatabaseMember)
        {
            // A null member is ignored.
            if (objDatabaseMember != null)
            {
                Dictionary<long, DOMDatabaseMember> objMemberList = new Dictionary<long, DOMDatabaseMember>();
                // Wraps the single member in a dictionary so it goes through the same batch path
                // as a group of members.
                objMemberList[objDatabaseMember.Id] = objDatabaseMember;
                LoadDatabaseMembers(objDatabaseMember.Database, objMemberList);
            }
        }

        /// <summary>
        /// Loads the additional data of the database members.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objMemberList">The members by id.</param>
        internal static void LoadDatabaseMembers(DOMDatabase objDatabase, Dictionary<long, DOMDatabaseMember> objMemberList)
        {
            LoadDatabaseMemberParameters(objDatabase, objMemberList);
        }

        /// <summary>
        /// Loads the parameters of the database members.
        /// </summary>
        /// <param name="objDatabase">The database.</param>
        /// <param name="objMemberList">The members by id.</param>
        private static void LoadDatabaseMemberParameters(DOMDatabase objDatabase, Dictionary<long, DOMDatabaseMember> objMemberList)
        {
            // An empty set sends no query, which avoids an empty IN list.
            if (objMemberList.Count > 0)
            {
                SQLiteCommand objCommand = objDatabase.CreateCommand();
                StringBuilder objQuery = new StringBuilder();
                objQuery.Append("SELECT ");
                objQuery.Append("[Id], [Member], [Name], [Index], [ParameterType] ");
                // Ids are put into the SQL text instead of being bound as parameters. Ordering by
                // Index makes each member receive its parameters in declaration order, because
                // LoadParameter appends them.
                objQuery.AppendFormat("FROM [MemberParameters] WHERE [Member] in ({0}) ORDER BY [Index] ASC", objDatabase.GetSearchIds(objMemberList.Keys.ToArray()));
                objCommand.CommandText = objQuery.ToString();

                using (IDataReader objReader = objDatabase.GetReader(objCommand))
                {
                    int intIdOrdinal = objReader.GetOrdinal("Id");
                    int intNameOrdinal = objReader.GetOrdinal("Name");
                    int intMemberOrdinal = objReader.GetOrdinal("Member");
                    int intParameterTypeOrdinal = objReader.GetOrdinal("ParameterType");
                    while (objReader.Read())
                    {
                        DOMDatabaseMember objMember = null;
                        // Rows whose member is not in the requested set are skipped.
                        if (objMemberList.TryGetValue(objReader.GetInt64(intMemberOrdinal), out objMember))
                        {
                            objMember.LoadParameter(new DOMDatabaseMemberParameter(objDatabase, objReader.GetInt64(intIdOrdinal), objMember, objReader.GetInt64(intNameOrdinal), objReader.GetInt64(intParameterTypeOrdinal)));
                        }
                    }
                }
            }
        }

        #endregion LoadDatabaseMember

        #region CreateCurrentRecord

        /// <summary>
        /// Creates the current member record.
        /// </summary>
        /// <param name="objReader">The db reader.</param>
        /// <returns>The member of the current row.</returns>
        protected override object CreateCurrentRecord(IDataReader objReader)
        {
            // The columns are read as Int32 and Int16 and widened, so values outside those ranges,
            // or columns of another type, fail here. The member is marked as loaded from the
            // database, so its methods and parameters are later read from the database too.
            return new DOMDatabaseMember(Database, DOMDatabaseStatus.Loaded,
                objReader.GetInt32(mintIdOrdinal),
                objReader.GetInt32(mintNameIdOrdinal),
                objReader.GetInt32(mintTypeIdOrdinal),
                objReader.GetInt32(mintMemberTypeIdOrdinal),
                objReader.GetInt16(mintKindOrdinal),
                objReader.GetInt64(mintModifierOrdinal),
                objReader.GetInt32(mintMemberFileIdOrdinal),
                objReader.GetInt32(mintMemberFileLineOrdinal),
                objReader.GetInt32(mintOverridedMemberOrdinal),
                true);
        }

        #endregion CreateCurrentRecord

        #endregion Methods
    }
}
