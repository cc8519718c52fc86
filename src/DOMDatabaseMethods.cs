/*
 * Reads method records from the SQLite database. As a record set, it turns each reader row into a
 * DOMDatabaseMethod, using column positions found once per reader. Its static loaders fill the
 * parameter, argument and variable lists of methods that already exist. Each loader takes a
 * dictionary keyed by method id, queries one table for all those ids in a single statement, and
 * hands each row to its owning method through LoadParameter, LoadArgument or LoadVariable. The
 * single-method entry points wrap one method in such a dictionary, and LoadDatabaseMethods runs
 * the parameter and argument loaders in turn for a whole batch.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Gizmox.SoldeLia.Migration.Common
{
    #region DOMDatabaseMethods
    internal class DOMDatabaseMethods : DOMDatabaseRecords
    {
        #region Initialization
        internal DOMDatabaseMethods(DOMDatabase objDatabase, IDataReader objReader)
            : base(objDatabase, objReader)
        {
        }

        internal DOMDatabaseMethods(DOMDatabase objDatabase, IDataReader objReader, string strColumnPrefix)
            : base(objDatabase, objReader, strColumnPrefix)
        {
        }

        /// <summary>
        /// Each column name is the prefix plus a fixed suffix, so a prefix of "M" looks up "MId",
        /// "MName" and so on. GetOrdinal throws when a column is absent, so the query must select
        /// all twelve.
        /// </summary>
        protected override void Initialize(IDataReader objReader, string strColumnPrefix)
        {
            base.Initialize(objReader, strColumnPrefix);
            mintIdOrdinal = objReader.GetOrdinal(string.Format("{0}Id", strColumnPrefix));
            mintNameIdOrdinal = objReader.GetOrdinal(string.Format("{0}Name", strColumnPrefix));
            mintTypeIdOrdinal = objReader.GetOrdinal(string.Format("{0}Type", strColumnPrefix));
            mintMemberTypeIdOrdinal = objReader.GetOrdinal(string.Format("{0}MemberType", strColumnPrefix));
            mintArgumentsOrdinal = objReader.GetOrdinal(string.Format("{0}Arguments", strColumnPrefix));
            mintParametersOrdinal = objReader.GetOrdinal(string.Format("{0}Parameters", strColumnPrefix));
            mintModifierOrdinal = objReader.GetOrdinal(string.Format("{0}Modifier", strColumnPrefix));
            mintMemberOrdinal = objReader.GetOrdinal(string.Format("{0}Member", strColumnPrefix));
            mintMemberFileIdOrdinal = objReader.GetOrdinal(string.Format("{0}FileId", strColumnPrefix));
            mintMemberFileLineOrdinal = objReader.GetOrdinal(string.Format("{0}FileLine", strColumnPrefix));
            mintMemberCodeIdOrdinal = objReader.GetOrdinal(string.Format("{0}CodeId", strColumnPrefix));
            mintOverridedMemberIdOrdinal = objReader.GetOrdinal(string.Format("{0}OverridedMember", strColumnPrefix));
        }

        protected override object CreateCurrentRecord(IDataReader objReader)
        {
            // Ids are read as 32-bit values and counts as 16-bit values, then widened to the
            // constructor's types. Status Loaded and the final true mark the record as loaded from
            // the database, which turns on the lazy list loading in DOMDatabaseMethod.
            DOMDatabaseMethod objRecord = new DOMDatabaseMethod(Database, DOMDatabaseStatus.Loaded, objReader.GetInt32(mintIdOrdinal), objReader.GetInt32(mintNameIdOrdinal), objReader.GetInt32(mintTypeIdOrdinal), objReader.GetInt32(mintMemberTypeIdOrdinal), objReader.GetInt16(mintArgumentsOrdinal), objReader.GetInt16(mintParametersOrdinal), objReader.GetInt64(mintModifierOrdinal), objReader.GetInt32(mintMemberOrdinal), objReader.GetInt32(mintMemberFileIdOrdinal), objReader.GetInt32(mintMemberFileLineOrdinal), objReader.GetInt32(mintMemberCodeIdOrdinal), objReader.GetInt32(mintOverridedMemberIdOrdinal), true);
            return objRecord;
        }
        #endregion

        #region Methods
        internal static void LoadDatabaseMethod(DOMDatabaseMethod objDatabaseMethod)
        {
            // A null method is ignored. Wrapping one method in a dictionary keyed by its id lets
            // the batch loaders serve a single method.
            if (objDatabaseMethod != null)
            {
                Dictionary<long, DOMDatabaseMethod> objMethodList = new Dictionary<long, DOMDatabaseMethod>();
                objMethodList[objDatabaseMethod.Id] = objDatabaseMethod;
                LoadDatabaseMethods(objDatabaseMethod.Database, objMethodList);
            }
        }

        internal static void LoadDatabaseMemberVariables(DOMDatabaseMethod objDatabaseMethod)
        {
            if (objDatabaseMethod != null)
            {
                Dictionary<long, DOMDatabaseMethod> objMethodList = new Dictionary<long, DOMDatabaseMethod>();
                objMethodList[objDatabaseMethod.Id] = objDatabaseMethod;
                LoadDatabaseMemberVariables(objDatabaseMethod.Database, objMethodList);
            }
        }

        private static void LoadDatabaseMemberVariables(DOMDatabase objDatabase, Dictionary<long, DOMDatabaseMethod> objMethodList)
        {
            // An empty dictionary issues no query. Rows whose Member is not in the dictionary are
            // skipped. The query has no ORDER BY, so variables arrive in whatever order SQLite
            // returns them.
            if (objMethodList.Count > 0)
            {
                SQLiteCommand objCommand = objDatabase.CreateCommand();
                StringBuilder objSqlCommand = new StringBuilder();
                objSqlCommand.Append("SELECT ");
                objSqlCommand.Append("[Id],[Member],[Name],[Type] ");
                // GetSearchIds formats the ids into the IN list as text; they are not passed as
                // command parameters.
                objSqlCommand.AppendFormat("FROM [MemberVariables] WHERE [Member] in ({0}) ", objDatabase.GetSearchIds(objMethodList.Keys.ToArray()));
                objCommand.CommandText = objSqlCommand.ToString();
                using (IDataReader objReader = objDatabase.GetReader(objCommand))
                {
                    int intIdOrdinal = objReader.GetOrdinal("Id");
                    int intNameIdOrdinal = objReader.GetOrdinal("Name");
                    int intMemberIdOrdinal = objReader.GetOrdinal("Member");
                    int intTypeIdOrdinal = objReader.GetOrdinal("Type");
                    while (objReader.Read())
                    {
                        DOMDatabaseMethod objMethod = null;
                        if (objMethodList.TryGetValue(objReader.GetInt64(intMemberIdOrdinal), out objMethod) == true)
                        {
                            objMethod.LoadVariable(new DOMDatabaseMemberVariable(objMethod, objReader.GetInt64(intIdOrdinal), objReader.GetInt64(intNameIdOrdinal), objReader.GetInt64(intTypeIdOrdinal)));
                        }
                    }
                }
            }
        }
        
        internal static void LoadDatabaseMethods(DOMDatabase objDatabase, Dictionary<long, DOMDatabaseMethod> objMethodList)
        {
            // Parameters are loaded first and arguments second, each with its own query over the
            // same ids.
            LoadDatabaseMethodParameters(objDatabase, objMethodList);
            LoadDatabaseMethodArguments(objDatabase, objMethodList);
        }

        private static void LoadDatabaseMethodArguments(DOMDatabase objDatabase, Dictionary<long, DOMDatabaseMethod> objMethodList)
        {
            if (objMethodList.Count > 0)
            {
                SQLiteCommand objCommand = objDatabase.CreateCommand();
                StringBuilder objSqlCommand = new StringBuilder();
                objSqlCommand.Append("SELECT ");
                objSqlCommand.Append("[Argument],[Member] ");
                // ORDER BY [Index] makes LoadArgument append arguments in position order, which
                // the index-by-index comparison in DOMDatabaseMethod.IsMatch depends on.
                objSqlCommand.AppendFormat("FROM [MemberArguments] WHERE [Member] in ({0}) ORDER BY [Index] ASC", objDatabase.GetSearchIds(objMethodList.Keys.ToArray()));
                objCommand.CommandText = objSqlCommand.ToString();
                using (IDataReader objReader = objDatabase.GetReader(objCommand))
                {
                    int intArgumentIdOrdinal = objReader.GetOrdinal("Argument");
                    int intMemberIdOrdinal = objReader.GetOrdinal("Member");
                    while (objReader.Read())
                    {
                        DOMDatabaseMethod objMethod = null;
                        if (objMethodList.TryGetValue(objReader.GetInt64(intMemberIdOrdinal), out objMethod) == true)
                        {
                            // The row's Argument column becomes the argument's type id.
                            objMethod.LoadArgument(new DOMDatabaseMethodArgument(objDatabase, objMethod, objReader.GetInt64(intArgumentIdOrdinal)));
                        }
                    }
                }
            }
        }

        private static void LoadDatabaseMethodParameters(DOMDatabase objDatabase, Dictionary<long, DOMDatabaseMethod> objMethodList)
        {
            if (objMethodList.Count > 0)
            {
                SQLiteCommand objCommand = objDatabase.CreateCommand();
                StringBuilder objSqlCommand = new StringBuilder();
                objSqlCommand.Append("SELECT ");
                objSqlCommand.Append("[Id], [Member], [Name], [Index], ");
                objSqlCommand.Append("[ParameterType], [IsParamArray], [IsGeneric] ");
                // Uses the same batching and ordering as the argument loader. The Index column
                // only sets the order and is not read.
                objSqlCommand.AppendFormat("FROM [MemberParameters] WHERE [Member] in ({0}) ORDER BY [Index] ASC", objDatabase.GetSearchIds(objMethodList.Keys.ToArray()));
                objCommand.CommandText = objSqlCommand.ToString();
                using (IDataReader objReader = objDatabase.GetReader(objCommand))
                {
                    int intIdOrdinal = objReader.GetOrdinal("Id");
                    int intNameIdOrdinal = objReader.GetOrdinal("Name");
                    int intMemberIdOrdinal = objReader.GetOrdinal("Member");
                    int intParameterTypeIdOrdinal = objReader.GetOrdinal("ParameterType");
                    int intIsParamArrayOrdinal = objReader.GetOrdinal("IsParamArray");
                    int intIsGenericOrdinal = objReader.GetOrdinal("IsGeneric");
                    while (objReader.Read())
                    {
                        DOMDatabaseMethod objMethod = null;
                        if (objMethodList.TryGetValue(objReader.GetInt64(intMemberIdOrdinal), out objMethod) == true)
                        {
                            // Each row becomes a DOMDatabaseMethodParameter carrying its id, name
                            // id and type id, and the two flags read with GetBoolean.
                            objMethod.LoadParameter(new DOMDatabaseMethodParameter(objDatabase, objReader.GetInt64(intIdOrdinal), objMethod, objReader.GetInt64(intNameIdOrdinal), objReader.GetInt64(intParameterTypeIdOrdinal), objReader.GetBoolean(intIsParamArrayOrdinal), objReader.GetBoolean(intIsGenericOrdinal)));
                        }
                    }
                }
            }
        }
        #endregion

        #region Columns Ordinal
        /// <summary>
        /// Column positions set by Initialize and reused for every row in CreateCurrentRecord.
        /// </summary>
        private int mintIdOrdinal;
        private int mintNameIdOrdinal;
        private int mintTypeIdOrdinal;
        private int mintMemberTypeIdOrdinal;
        private int mintArgumentsOrdinal;
        private int mintParametersOrdinal;
        private int mintModifierOrdinal;
        private int mintMemberOrdinal;
        private int mintMemberFileIdOrdinal;
        private int mintMemberFileLineOrdinal;
        private int mintMemberCodeIdOrdinal;
        private int mintOverridedMemberIdOrdinal;
        #endregion
    }
    #endregion
}
