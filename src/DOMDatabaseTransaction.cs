/*
 * Writes rows about assemblies, types, members, parameters, variables, folders, files, code
 * bodies, instructions, references, dependencies, errors and solutions into SQLite tables, and
 * holds the SQLiteTransaction that Commit commits. Each table or update has a pair of methods. An
 * Ensure method builds the SQL command and its SQLiteParameter objects the first time they are
 * needed and keeps them in fields. A Create or Update method calls that Ensure method, copies its
 * arguments into the cached parameters and executes the command once. Because the same command and
 * parameter objects are reused, each call overwrites the values left by the previous call to that
 * method. Nothing is read back, and every value except the Names text and the error message is a
 * number the caller supplies.
 */
using System;
using System.Data;
using System.Data.SQLite;

using Mono.Cecil;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Built from a database object and an open transaction. It creates no commands until a Create
	/// or Update method first needs one. Commit is the only member that uses the transaction after
	/// construction.
	/// </summary>
	internal class DOMDatabaseTransaction
	{
        /// <summary>
        /// Every command in this class comes from mobjDatabase.CreateCommand. It is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly DOMDatabase mobjDatabase;
        /// <summary>
        /// Used only by Commit; no command in this class refers to it directly.
        /// </summary>
        private readonly SQLiteTransaction mobjDBTransaction;

        /// <summary>
        /// Each command field starts null and is filled by its Ensure method. Its parameter fields
        /// are created in that same block, so they are also null until Ensure has run. That is why
        /// every Create or Update method calls Ensure before assigning any Value.
        /// </summary>
        SQLiteCommand   mobjDBNameInsertCommand;
        SQLiteParameter mobjDBNameInsertNameParameter;
        SQLiteParameter mobjDBNameInsertIdParameter;

        SQLiteCommand   mobjDBTypeInsertCommand;
        SQLiteParameter mobjDBTypeInsertIdParameter;
        SQLiteParameter mobjDBTypeInsertNameParameter;
        SQLiteParameter mobjDBTypeInsertBaseParameter;
        SQLiteParameter mobjDBTypeInsertNamespaceParameter;
        SQLiteParameter mobjDBTypeInsertArgumentsParameter;
        SQLiteParameter mobjDBTypeInsertAssemblyParameter;
        SQLiteParameter mobjDBTypeInsertElementTypeParameter;
        SQLiteParameter mobjDBTypeInsertDeclaringTypeParameter;
        SQLiteParameter mobjDBTypeInsertKindParameter;
        SQLiteParameter mobjDBTypeInsertModifierParameter;

        /// <summary>
        /// Members insert. EnsureMemberInsertCommand builds its parameters together with the
        /// MemberFiles and MemberOverrided commands.
        /// </summary>
        SQLiteCommand   mobjDBMemberInsertCommand;
        SQLiteParameter mobjDBMemberInsertIdParameter;
        SQLiteParameter mobjDBMemberInsertTypeParameter;
        SQLiteParameter mobjDBMemberInsertNameParameter;
        SQLiteParameter mobjDBMemberInsertArgumentsParameter;
        SQLiteParameter mobjDBMemberInsertParametersParameter;
        SQLiteParameter mobjDBMemberInsertMemberTypeParameter;
        SQLiteParameter mobjDBMemberInsertKindParameter;
        SQLiteParameter mobjDBMemberInsertModifierParameter;
        SQLiteParameter mobjDBMemberInsertMemberParameter;

        /// <summary>
        /// MemberFiles insert. CreateDatabaseMember executes it only when the file id is not -1.
        /// </summary>
        SQLiteCommand mobjDBMemberFileInsertCommand;
        SQLiteParameter mobjDBMemberFileInsertMemberIdParameter;
        SQLiteParameter mobjDBMemberFileInsertFileIdParameter;
        SQLiteParameter mobjDBMemberFileInsertFileLineParameter;

        /// <summary>
        /// MemberOverrided insert. CreateDatabaseMember executes it only when the overridden member
        /// id is not -1.
        /// </summary>
        SQLiteCommand   mobjDBVirtualMemberInsertCommand;
        SQLiteParameter mobjDBTypeInsertMemberParameter;
        SQLiteParameter mobjDBTypeInsertVirtualParameter;

        SQLiteCommand   mobjDBMemberParameterInsertCommand;
        SQLiteParameter mobjDBMemberParameterInsertMemberParameter;
        SQLiteParameter mobjDBMemberParameterInsertNameParameter;
        SQLiteParameter mobjDBMemberParameterInsertIdParameter;
        SQLiteParameter mobjDBMemberParameterInsertIndexParameter;
        SQLiteParameter mobjDBMemberParameterInsertTypeParameter;
        SQLiteParameter mobjDBMemberParameterInsertIsParamArrayParameter;
        SQLiteParameter mobjDBMemberParameterInsertIsGenericParameter;

        /// <summary>
        /// Parameters for the MemberArguments insert: one row per argument id, with its position
        /// stored in Index.
        /// </summary>
        SQLiteCommand   mobjDBMemberArgumentInsertCommand;
        SQLiteParameter mobjDBMemberArgumentInsertMemberParameter;
        SQLiteParameter mobjDBMemberArgumentInsertArgumentParameter;
        SQLiteParameter mobjDBMemberArgumentInsertIndexParameter;

        /// <summary>
        /// Parameters for the Assemblies insert. The assembly name is stored as a number in the
        /// Name column.
        /// </summary>
        SQLiteCommand   mobjDBAssemblyInsertCommand;
        SQLiteParameter mobjDBAssemblyInsertNameParameter;
        SQLiteParameter mobjDBAssemblyInsertIdParameter;

        SQLiteCommand   mobjDBTypeInterfaceInsertCommand;
        SQLiteParameter mobjDBTypeInterfaceInsertTypeParameter;
        SQLiteParameter mobjDBTypeInterfaceInsertTypeInterfaceParameter;

        SQLiteCommand   mobjDBTypeArgumentInsertCommand;
        SQLiteParameter mobjDBTypeArgumentInsertTypeParameter;
        SQLiteParameter mobjDBTypeArgumentInsertArgumentParameter;
        SQLiteParameter mobjDBTypeArgumentInsertIndexParameter;

        /// <summary>
        /// Parameters for the Folders insert. Parent holds another folder's id.
        /// </summary>
        SQLiteCommand   mobjDBFolderInsertCommand;
        SQLiteParameter mobjDBFolderInsertNameParameter;
        SQLiteParameter mobjDBFolderInsertIdParameter;
        SQLiteParameter mobjDBFolderInsertParentParameter;

        /// <summary>
        /// Parameters for the Files insert. The Folder column holds a folder id.
        /// </summary>
        SQLiteCommand   mobjDBFileInsertCommand;
        SQLiteParameter mobjDBFileInsertNameParameter;
        SQLiteParameter mobjDBFileInsertIdParameter;
        SQLiteParameter mobjDBFileInsertFolderParameter;

        /// <summary>
        /// Parameters for the TypeFiles insert, which pairs a type id with a file id.
        /// </summary>
        SQLiteCommand   mobjDBFileTypeRelationInsertCommand;
        SQLiteParameter mobjDBFileTypeRelationInsertTypeIdParameter;
        SQLiteParameter mobjDBFileTypeRelationInsertFileIdParameter;

        /// <summary>
        /// Parameters for the MemberVariables insert. All four are declared Int64.
        /// </summary>
        SQLiteCommand mobjDBMemberVariableInsertCommand;
        SQLiteParameter mobjDBMemberVariableInsertNameParameter;
        SQLiteParameter mobjDBMemberVariableInsertIdParameter;
        SQLiteParameter mobjDBMemberVariableInsertMemberParameter;
        SQLiteParameter mobjDBMemberVariableInsertTypeParameter;

        /// <summary>
        /// Parameters for the Codes insert: a code id, its member and a line count.
        /// </summary>
        SQLiteCommand mobjDBMemberCodeInsertCommand;
        SQLiteParameter mobjDBMemberCodeInsertCodeIdParameter;
        SQLiteParameter mobjDBMemberCodeInsertMemberParameter;
        SQLiteParameter mobjDBMemberCodeInsertLinesParameter;

        /// <summary>
        /// Parameters for the CodeReferences insert. Its five columns are all Int64 ids.
        /// </summary>
        SQLiteCommand mobjDBCodeReferenceInsertCommand;
        SQLiteParameter mobjDBCodeReferenceInsertIdParameter;
        SQLiteParameter mobjDBCodeReferenceInsertTypeParameter;
        SQLiteParameter mobjDBCodeReferenceInsertMemberParameter;
        SQLiteParameter mobjDBCodeReferenceInsertParameterParameter;
        SQLiteParameter mobjDBCodeReferenceInsertVariableParameter;


        /// <summary>
        /// Parameters for the CodeInstructions insert. Kind is Int16; the other four are Int64.
        /// </summary>
        SQLiteCommand mobjDBInstructionInsertCommand;
        SQLiteParameter mobjDBInstructionInsertIdParameter;
        SQLiteParameter mobjDBInstructionInsertTargetParameter;
        SQLiteParameter mobjDBInstructionInsertMemberParameter;    
        SQLiteParameter mobjDBInstructionInsertCodeParameter;
        SQLiteParameter mobjDBInstructionInsertKindParameter;


        /// <summary>
        /// Parameters for the CodeParameters insert, which links an instruction id to a reference
        /// id.
        /// </summary>
        SQLiteCommand mobjDBInstructionParameterInsertCommand;
        SQLiteParameter mobjDBInstructionParameterInsertInstructionIdParameter;
        SQLiteParameter mobjDBInstructionParameterInsertReferenceParameter;

        SQLiteCommand mobjDBErrorInsertCommand;
        SQLiteParameter mobjDBErrorInsertCommandIdParameter;
        SQLiteParameter mobjDBErrorInsertCommandTypeParameter;
        SQLiteParameter mobjDBErrorInsertCommandSourceParameter;
        SQLiteParameter mobjDBErrorInsertCommandLineParameter;
        SQLiteParameter mobjDBErrorInsertCommandColumnParameter;
        SQLiteParameter mobjDBErrorInsertCommandMessageParameter;
        SQLiteParameter mobjDBErrorInsertCommandInstructionParameter;

        /// <summary>
        /// Insert half of the CodeDependencies pair. It writes Source and Target but not Count.
        /// </summary>
        SQLiteCommand mobjDBCodeDependencyInsertCommand;
        SQLiteParameter mobjDBCodeDependencyInsertSourceParameter;
        SQLiteParameter mobjDBCodeDependencyInsertTargetParameter;

        /// <summary>
        /// Update half of the CodeDependencies pair. It adds 1 to Count for a given Source and
        /// Target. Its parameters are separate objects from the insert's.
        /// </summary>
        SQLiteCommand mobjDBCodeDependencyUpdateCommand;
        SQLiteParameter mobjDBCodeDependencyUpdateSourceParameter;
        SQLiteParameter mobjDBCodeDependencyUpdateTargetParameter;

        /// <summary>
        /// Parameters for the MemberDllImport insert. Entry point and module arrive as numbers.
        /// </summary>
        SQLiteCommand mobjDBMemberDllImportInsertCommand;
        SQLiteParameter mobjDBMemberDllImportInsertModuleParameter;
        SQLiteParameter mobjDBMemberDllImportInsertEntryPointParameter;
        SQLiteParameter mobjDBMemberDllImportInsertMemberParameter;

        /// <summary>
        /// UPDATE command that replaces the Modifier of one Members row.
        /// </summary>
        SQLiteCommand mobjDBMemberModifersUpdateCommand;
        SQLiteParameter mobjDBMemberModifersModifiersParameter;
        SQLiteParameter mobjDBMemberModifersUpdateMemberIdParameter;

        /// <summary>
        /// UPDATE command that replaces the Modifier of one Types row.
        /// </summary>
        SQLiteCommand mobjDBTypeModifersUpdateCommand;
        SQLiteParameter mobjDBTypeModifersModifiersParameter;
        SQLiteParameter mobjDBTypeModifersUpdateTypeIdParameter;

        /// <summary>
        /// Parameters for the CodeSolutions insert: code id, solution id and an Int32 complexity.
        /// </summary>
        SQLiteCommand mobjDBCodeSolutionInsertCommand;
        SQLiteParameter mobjDBCodeSolutionInsertCodeIdParameter;
        SQLiteParameter mobjDBCodeSolutionInsertSolutionIdParameter;
        SQLiteParameter mobjDBCodeSolutionInsertComplexityParameter;

        /// <summary>
        /// UPDATE command that replaces the Base of one Types row.
        /// </summary>
        SQLiteCommand mobjDBTypeBaseUpdateCommand;
        SQLiteParameter mobjDBTypeBaseBaseParameter;
        SQLiteParameter mobjDBTypeBaseUpdateTypeIdParameter;
 

        #region Construction
        /// <summary>
        /// Only stores its two arguments. No command is built here, so an instance whose Create and
        /// Update methods are never called creates no commands at all.
        /// </summary>
        internal DOMDatabaseTransaction(DOMDatabase objDatabase, SQLiteTransaction objDBTransaction)
        {
            mobjDatabase = objDatabase;
            mobjDBTransaction = objDBTransaction;
        }
        #endregion 


        #region Commit
        /// <summary>
        /// Commits the held transaction. The cached commands and parameters stay in their fields
        /// afterward; no field is cleared or reset.
        /// </summary>
        internal void Commit()
        {
            mobjDBTransaction.Commit();
        }
        #endregion


        #region Name
        private void EnsureNameInsertCommand()
        {
            // After the first call this check is false, so the command and both parameters are
            // created only once per instance and reused by every later CreateDatabaseNameId.
            if (mobjDBNameInsertCommand == null)
            {
                mobjDBNameInsertCommand = mobjDatabase.CreateCommand();
                mobjDBNameInsertCommand.CommandText =
                    "INSERT INTO [Names]([Id],[Name]) " +
                    "VALUES (@Id, @Name);";
                // Parameters are matched to the @Name and @Id placeholders by name. That is why
                // they can be added in an order different from the column list.
                mobjDBNameInsertNameParameter = new SQLiteParameter("@Name", DbType.String);
                mobjDBNameInsertCommand.Parameters.Add(mobjDBNameInsertNameParameter);
                mobjDBNameInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBNameInsertCommand.Parameters.Add(mobjDBNameInsertIdParameter);
            }
        }


        /// <summary>
        /// Writes one Names row pairing the text strName with the caller-chosen id lngNameID; this
        /// method generates no id. Other methods take numeric name arguments such as lngName or
        /// lngNameId rather than text.
        /// </summary>
        internal void CreateDatabaseNameId(string strName, long lngNameID)
        {

            // Must come before the assignments below, because on the first call the parameter
            // fields are still null.
            EnsureNameInsertCommand();

            mobjDBNameInsertNameParameter.Value = strName;
            mobjDBNameInsertIdParameter.Value = lngNameID;
            // Runs once with the values just assigned. The affected-row count it returns is
            // discarded.
            mobjDBNameInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region Type
        /// <summary>
        /// Builds the Types insert once. The SQL lists ten columns and the block adds ten matching
        /// parameters. The add order (Id, Name, Base, Namespace, Assembly, Arguments, and so on)
        /// differs from the column order, which is harmless because binding is by placeholder name.
        /// </summary>
        private void EnsureTypeInsertCommand()
        {
            if (mobjDBTypeInsertCommand == null)
            {
                mobjDBTypeInsertCommand = mobjDatabase.CreateCommand();
                mobjDBTypeInsertCommand.CommandText =
                    "INSERT INTO [Types]([Id],[Name],[Namespace],[Base],[Arguments], [Assembly], [ElementType], [DeclaringType], [Kind], [Modifier]) " +
                    "VALUES (@Id, @Name, @Namespace, @Base, @Arguments,@Assembly, @ElementType, @DeclaringType, @Kind, @Modifier);";

                mobjDBTypeInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertIdParameter);

                // Name, Base and Namespace are declared Int32 and receive ids, not strings.
                mobjDBTypeInsertNameParameter = new SQLiteParameter("@Name", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertNameParameter);

                mobjDBTypeInsertBaseParameter = new SQLiteParameter("@Base", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertBaseParameter);

                mobjDBTypeInsertNamespaceParameter = new SQLiteParameter("@Namespace", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertNamespaceParameter);

                mobjDBTypeInsertAssemblyParameter = new SQLiteParameter("@Assembly", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertAssemblyParameter);

                mobjDBTypeInsertArgumentsParameter = new SQLiteParameter("@Arguments", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertArgumentsParameter);

                mobjDBTypeInsertElementTypeParameter = new SQLiteParameter("@ElementType", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertElementTypeParameter);

                mobjDBTypeInsertDeclaringTypeParameter = new SQLiteParameter("@DeclaringType", DbType.Int32);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertDeclaringTypeParameter);

                // Kind is Int16 and Modifier is Int64. Modifier receives the whole long
                // lngModifier passed to CreateDatabaseType.
                mobjDBTypeInsertKindParameter = new SQLiteParameter("@Kind", DbType.Int16);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertKindParameter);

                mobjDBTypeInsertModifierParameter = new SQLiteParameter("@Modifier", DbType.Int64);
                mobjDBTypeInsertCommand.Parameters.Add(mobjDBTypeInsertModifierParameter);
            }
        }


        /// <summary>
        /// Inserts one Types row. Every reference (name, namespace, base, assembly, element type,
        /// declaring type) is a number supplied by the caller, and this method does not look any of
        /// them up. Base can be replaced later with UpdateDatabaseTypeBase, and Modifier with
        /// UpdateDatabaseTypeModifers.
        /// </summary>
        internal void CreateDatabaseType(long lngNamespace, long lngName, long lngBaseType, int intArguments, long lngTypeID, long lngAssemblyId, long lngElementType, long lngDeclaringType, int intKind, long lngModifier)
        {

            // Creates the command and its ten parameter objects on the first call only; later
            // calls reuse them.
            EnsureTypeInsertCommand();

            // The signature order differs from the column order. For example, lngNamespace is the
            // first argument but fills @Namespace, the third column, and lngTypeID, the fifth
            // argument, fills @Id.
            mobjDBTypeInsertIdParameter.Value = lngTypeID;
            mobjDBTypeInsertNameParameter.Value = lngName;
            mobjDBTypeInsertNamespaceParameter.Value = lngNamespace;
            mobjDBTypeInsertArgumentsParameter.Value = intArguments;
            mobjDBTypeInsertBaseParameter.Value = lngBaseType;
            mobjDBTypeInsertAssemblyParameter.Value = lngAssemblyId;
            mobjDBTypeInsertElementTypeParameter.Value = lngElementType;
            mobjDBTypeInsertDeclaringTypeParameter.Value = lngDeclaringType;
            mobjDBTypeInsertKindParameter.Value = intKind;
            mobjDBTypeInsertModifierParameter.Value = lngModifier;

            // One row per call. Calling it twice with the same lngTypeID attempts two inserts with
            // the same Id.
            mobjDBTypeInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region Member
        /// <summary>
        /// Prepares three commands, each behind its own null check: MemberFiles, Members and
        /// MemberOverrided. CreateDatabaseMember may execute all three in one call, so all three
        /// must exist before it assigns any value.
        /// </summary>
        private void EnsureMemberInsertCommand()
        {
            // This first block tests and builds the MemberFiles command. Each of the three blocks
            // guards only its own command and parameters.
            if (mobjDBMemberFileInsertCommand == null)
            {
                mobjDBMemberFileInsertCommand = mobjDatabase.CreateCommand();
                mobjDBMemberFileInsertCommand.CommandText =
                    "INSERT INTO [MemberFiles]([MemberId],[FileId],[FileLine]) " +
                    "VALUES (@MemberId,@FileId,@FileLine);";

                mobjDBMemberFileInsertMemberIdParameter = new SQLiteParameter("@MemberId", DbType.Int32);
                mobjDBMemberFileInsertCommand.Parameters.Add(mobjDBMemberFileInsertMemberIdParameter);

                mobjDBMemberFileInsertFileIdParameter = new SQLiteParameter("@FileId", DbType.Int32);
                mobjDBMemberFileInsertCommand.Parameters.Add(mobjDBMemberFileInsertFileIdParameter);

                mobjDBMemberFileInsertFileLineParameter = new SQLiteParameter("@FileLine", DbType.Int32);
                mobjDBMemberFileInsertCommand.Parameters.Add(mobjDBMemberFileInsertFileLineParameter);
            } 


            if (mobjDBMemberInsertCommand == null)
            {
                mobjDBMemberInsertCommand = mobjDatabase.CreateCommand();
                // Nine columns. Type and MemberType take two separate ids (lngTypeId and
                // lngMemberTypeId). Member takes lngOwnerMemberId, the id of another member.
                mobjDBMemberInsertCommand.CommandText =
                    "INSERT INTO [Members]([Id],[Name],[Type],[Arguments],[Parameters],[MemberType],[Kind], [Modifier],[Member]) " +
                    "VALUES (@Id, @Name, @Type, @Arguments, @Parameters, @MemberType, @Kind, @Modifier, @Member);";

                mobjDBMemberInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertIdParameter);

                mobjDBMemberInsertNameParameter = new SQLiteParameter("@Name", DbType.Int32);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertNameParameter);

                // Arguments and Parameters are declared Int16 and receive the int values
                // intArguments and intParameters.
                mobjDBMemberInsertArgumentsParameter = new SQLiteParameter("@Arguments", DbType.Int16);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertArgumentsParameter);

                mobjDBMemberInsertParametersParameter = new SQLiteParameter("@Parameters", DbType.Int16);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertParametersParameter);

                mobjDBMemberInsertTypeParameter = new SQLiteParameter("@Type", DbType.Int32);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertTypeParameter);

                mobjDBMemberInsertMemberTypeParameter = new SQLiteParameter("@MemberType", DbType.Int32);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertMemberTypeParameter);

                mobjDBMemberInsertKindParameter = new SQLiteParameter("@Kind", DbType.Int16);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertKindParameter);

                // Modifier is Int64, as in Types. UpdateDatabaseMemberModifers can later replace
                // this value.
                mobjDBMemberInsertModifierParameter = new SQLiteParameter("@Modifier", DbType.Int64);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertModifierParameter);

                mobjDBMemberInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int32);
                mobjDBMemberInsertCommand.Parameters.Add(mobjDBMemberInsertMemberParameter);

            }


            // The third block builds the MemberOverrided command, which links a member to the
            // member it overrides.
            if (mobjDBVirtualMemberInsertCommand == null)
            {
                mobjDBVirtualMemberInsertCommand = mobjDatabase.CreateCommand();
                mobjDBVirtualMemberInsertCommand.CommandText =
                    "INSERT INTO [MemberOverrided]([Member],[OverridedMember]) " +
                    "VALUES (@Member, @OverridedMember);";

                mobjDBTypeInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int32);
                mobjDBVirtualMemberInsertCommand.Parameters.Add(mobjDBTypeInsertMemberParameter);

                mobjDBTypeInsertVirtualParameter = new SQLiteParameter("@OverridedMember", DbType.Int32);
                mobjDBVirtualMemberInsertCommand.Parameters.Add(mobjDBTypeInsertVirtualParameter);
            }
        }
    

        internal void CreateDatabaseMember(long lngMemberId, long lngTypeId, long lngName, long lngMemberTypeId, int intKind, long lngModifier, int intArguments, int intParameters, long lngOwnerMemberId, long lngFileId, int intFileLine, long lngOverridedMethod)
        {

            // Ensures all three commands, even when the call will skip the file and override rows.
            EnsureMemberInsertCommand();

            mobjDBMemberInsertIdParameter.Value = lngMemberId;
            mobjDBMemberInsertNameParameter.Value = lngName;
            mobjDBMemberInsertArgumentsParameter.Value = intArguments;
            mobjDBMemberInsertParametersParameter.Value = intParameters;
            mobjDBMemberInsertTypeParameter.Value = lngTypeId;
            mobjDBMemberInsertMemberTypeParameter.Value = lngMemberTypeId;
            mobjDBMemberInsertKindParameter.Value = intKind;
            mobjDBMemberInsertModifierParameter.Value = lngModifier;
            mobjDBMemberInsertMemberParameter.Value = lngOwnerMemberId;

            // The Members row is written first. The MemberFiles and MemberOverrided rows written
            // after it therefore refer to a member id that already has its Members row.
            mobjDBMemberInsertCommand.ExecuteNonQuery();

            
            // Only -1 is treated as no file. Zero and every other value, including other
            // negatives, produce a MemberFiles row.
            if (lngFileId != -1)
            {
                // MemberId repeats lngMemberId, the same id just written to Members.Id.
                mobjDBMemberFileInsertMemberIdParameter.Value = lngMemberId;
                mobjDBMemberFileInsertFileIdParameter.Value = lngFileId;
                mobjDBMemberFileInsertFileLineParameter.Value = intFileLine;
                mobjDBMemberFileInsertCommand.ExecuteNonQuery();
            }

            // The same -1 rule applies to the overridden member. The row pairs this member
            // (@Member) with lngOverridedMethod (@OverridedMember).
            if (lngOverridedMethod != -1)
            {
                mobjDBTypeInsertMemberParameter.Value = lngMemberId;
                mobjDBTypeInsertVirtualParameter.Value = lngOverridedMethod;
                mobjDBVirtualMemberInsertCommand.ExecuteNonQuery();
            }

        }
        #endregion


        #region MemberParameter
        /// <summary>
        /// Builds the seven-parameter MemberParameters insert once.
        /// </summary>
        private void EnsureMemberParameterInsertCommand()
        {
            if (mobjDBMemberParameterInsertCommand == null)
            {
                mobjDBMemberParameterInsertCommand = mobjDatabase.CreateCommand();
                mobjDBMemberParameterInsertCommand.CommandText =
                    "INSERT INTO [MemberParameters]([Id],[Name],[Member],[Index],[ParameterType],[IsParamArray],[IsGeneric]) " +
                    "VALUES (@Id, @Name, @Member, @Index, @ParameterType, @IsParamArray, @IsGeneric);";

                mobjDBMemberParameterInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertIdParameter);

                mobjDBMemberParameterInsertNameParameter = new SQLiteParameter("@Name", DbType.Int32);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertNameParameter);

                // @Index is Int16, while @Id, @Name, @Member and @ParameterType are Int32.
                mobjDBMemberParameterInsertIndexParameter = new SQLiteParameter("@Index", DbType.Int16);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertIndexParameter);

                mobjDBMemberParameterInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int32);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertMemberParameter);

                mobjDBMemberParameterInsertTypeParameter = new SQLiteParameter("@ParameterType", DbType.Int32);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertTypeParameter);

                mobjDBMemberParameterInsertIsParamArrayParameter = new SQLiteParameter("@IsParamArray", DbType.Boolean);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertIsParamArrayParameter);

                mobjDBMemberParameterInsertIsGenericParameter = new SQLiteParameter("@IsGeneric", DbType.Boolean);
                mobjDBMemberParameterInsertCommand.Parameters.Add(mobjDBMemberParameterInsertIsGenericParameter);
 
            }
        }


        /// <summary>
        /// Inserts one MemberParameters row. lngId is the row id, chosen by the caller. lngMemberId
        /// ties the row to a member, intIndex gives its position, and lngNameId and
        /// lngParameterTypeId are stored as numbers. The two flags go to IsParamArray and
        /// IsGeneric.
        /// </summary>
        internal void CreateDatabaseMemberParameter(long lngId, long lngMemberId, long lngNameId, int intIndex, long lngParameterTypeId, bool blnIsParamArray, bool blnIsGenericParameter)
        {

            EnsureMemberParameterInsertCommand();

            mobjDBMemberParameterInsertIdParameter.Value = lngId;
            mobjDBMemberParameterInsertNameParameter.Value = lngNameId;
            mobjDBMemberParameterInsertMemberParameter.Value = lngMemberId;
            mobjDBMemberParameterInsertIndexParameter.Value = intIndex;
            mobjDBMemberParameterInsertTypeParameter.Value = lngParameterTypeId;
            mobjDBMemberParameterInsertIsParamArrayParameter.Value = blnIsParamArray;
            mobjDBMemberParameterInsertIsGenericParameter.Value = blnIsGenericParameter;

            // One row per parameter. A member with three parameters needs three calls, for example
            // with indexes 0, 1 and 2.
            mobjDBMemberParameterInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region MemberArgument
        /// <summary>
        /// Builds the MemberArguments insert once. The parameters are added as Argument, Index,
        /// Member, while the SQL columns are Argument, Member, Index.
        /// </summary>
        private void EnsureMemberArgumentInsertCommand()
        {
            if (mobjDBMemberArgumentInsertCommand == null)
            {
                mobjDBMemberArgumentInsertCommand = mobjDatabase.CreateCommand();
                mobjDBMemberArgumentInsertCommand.CommandText =
                    "INSERT INTO [MemberArguments]([Argument],[Member],[Index]) " +
                    "VALUES (@Argument, @Member, @Index);";

                mobjDBMemberArgumentInsertArgumentParameter = new SQLiteParameter("@Argument", DbType.Int32);
                mobjDBMemberArgumentInsertCommand.Parameters.Add(mobjDBMemberArgumentInsertArgumentParameter);

                mobjDBMemberArgumentInsertIndexParameter = new SQLiteParameter("@Index", DbType.Int16);
                mobjDBMemberArgumentInsertCommand.Parameters.Add(mobjDBMemberArgumentInsertIndexParameter);

                mobjDBMemberArgumentInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int32);
                mobjDBMemberArgumentInsertCommand.Parameters.Add(mobjDBMemberArgumentInsertMemberParameter);

            }
        }


        /// <summary>
        /// Records one argument of a member: lngArgumentId goes to Argument and intIndex to Index.
        /// The table has no Id column, so rows are identified only by their member, argument and
        /// index values.
        /// </summary>
        internal void CreateDatabaseMemberArgument(long lngMemberId, long lngArgumentId, int intIndex)
        {
            EnsureMemberArgumentInsertCommand();
            mobjDBMemberArgumentInsertArgumentParameter.Value = lngArgumentId;
            mobjDBMemberArgumentInsertMemberParameter.Value = lngMemberId;
            mobjDBMemberArgumentInsertIndexParameter.Value = intIndex;
            mobjDBMemberArgumentInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region Assembly
        /// <summary>
        /// Builds the Assemblies insert once. The name is declared Int32, so it is stored as a
        /// number like every other name reference except in Names itself.
        /// </summary>
        private void EnsureAssemblyInsertCommand()
        {
            if (mobjDBAssemblyInsertCommand == null)
            {
                mobjDBAssemblyInsertCommand = mobjDatabase.CreateCommand();
                mobjDBAssemblyInsertCommand.CommandText =
                    "INSERT INTO [Assemblies]([Id],[Name]) " +
                    "VALUES (@Id, @Name);";
                mobjDBAssemblyInsertNameParameter = new SQLiteParameter("@Name", DbType.Int32);
                mobjDBAssemblyInsertCommand.Parameters.Add(mobjDBAssemblyInsertNameParameter);
                mobjDBAssemblyInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBAssemblyInsertCommand.Parameters.Add(mobjDBAssemblyInsertIdParameter);
            }
        }


        /// <summary>
        /// mlngDBCurrentAssemblyID is written to Id and lngAssemblyNameId to Name. Despite its m
        /// prefix, the first argument is an ordinary parameter, not a field.
        /// </summary>
        internal void CreateDatabaseAssembly(long mlngDBCurrentAssemblyID, long lngAssemblyNameId)
        {
            EnsureAssemblyInsertCommand();

            mobjDBAssemblyInsertNameParameter.Value = lngAssemblyNameId;
            mobjDBAssemblyInsertIdParameter.Value = mlngDBCurrentAssemblyID;
            mobjDBAssemblyInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region TypeInterface
        private void EnsureTypeInterfaceInsertCommand()
        {
            if (mobjDBTypeInterfaceInsertCommand == null)
            {
                mobjDBTypeInterfaceInsertCommand = mobjDatabase.CreateCommand();
                mobjDBTypeInterfaceInsertCommand.CommandText =
                    "INSERT INTO [TypeInterfaces]([Type],[InterfaceType]) " +
                    "VALUES (@Type, @TypeInterface);";

                mobjDBTypeInterfaceInsertTypeParameter = new SQLiteParameter("@Type", DbType.Int32);
                mobjDBTypeInterfaceInsertCommand.Parameters.Add(mobjDBTypeInterfaceInsertTypeParameter);

                mobjDBTypeInterfaceInsertTypeInterfaceParameter = new SQLiteParameter("@TypeInterface", DbType.Int32);
                mobjDBTypeInterfaceInsertCommand.Parameters.Add(mobjDBTypeInterfaceInsertTypeInterfaceParameter);

            }
        }


        /// <summary>
        /// Adds one (Type, InterfaceType) pair. A type that implements several interfaces needs one
        /// call per interface.
        /// </summary>
        internal void CreateDatabaseTypeInterface(long lngTypeId, long lngTypeInterfaceTypeId)
        {
            EnsureTypeInterfaceInsertCommand();
            mobjDBTypeInterfaceInsertTypeParameter.Value = lngTypeId;
            mobjDBTypeInterfaceInsertTypeInterfaceParameter.Value = lngTypeInterfaceTypeId;
            mobjDBTypeInterfaceInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region TypeArgument
        /// <summary>
        /// Builds the TypeArguments insert once. Its three parameters are all Int32.
        /// </summary>
        private void EnsureTypeArgumentInsertCommand()
        {
            if (mobjDBTypeArgumentInsertCommand == null)
            {
                mobjDBTypeArgumentInsertCommand = mobjDatabase.CreateCommand();
                mobjDBTypeArgumentInsertCommand.CommandText =
                    "INSERT INTO [TypeArguments]([Type],[Argument],[Index]) " +
                    "VALUES (@Type, @Argument, @Index);";

                mobjDBTypeArgumentInsertTypeParameter = new SQLiteParameter("@Type", DbType.Int32);
                mobjDBTypeArgumentInsertCommand.Parameters.Add(mobjDBTypeArgumentInsertTypeParameter);

                mobjDBTypeArgumentInsertArgumentParameter = new SQLiteParameter("@Argument", DbType.Int32);
                mobjDBTypeArgumentInsertCommand.Parameters.Add(mobjDBTypeArgumentInsertArgumentParameter);

                mobjDBTypeArgumentInsertIndexParameter = new SQLiteParameter("@Index", DbType.Int32);
                mobjDBTypeArgumentInsertCommand.Parameters.Add(mobjDBTypeArgumentInsertIndexParameter);
            }
        }


        /// <summary>
        /// Records one argument of a type at position intIndex. For a type with two arguments, the
        /// caller makes two calls, for example index 0 then index 1.
        /// </summary>
        internal void CreateDatabaseTypeArgument(long lngTypeId, long lngArgumentId, int intIndex)
        {
            EnsureTypeArgumentInsertCommand();

            mobjDBTypeArgumentInsertTypeParameter.Value = lngTypeId;
            mobjDBTypeArgumentInsertArgumentParameter.Value = lngArgumentId;
            mobjDBTypeArgumentInsertIndexParameter.Value = intIndex;

            mobjDBTypeArgumentInsertCommand.ExecuteNonQuery();

        }
        #endregion


        #region Folder
        /// <summary>
        /// Builds the Folders insert once, with Name, Id and Parent all declared Int32.
        /// </summary>
        private void EnsureFolderInsertCommand()
        {
            if (mobjDBFolderInsertCommand == null)
            {
                mobjDBFolderInsertCommand = mobjDatabase.CreateCommand();
                mobjDBFolderInsertCommand.CommandText =
                    "INSERT INTO [Folders]([Id],[Name],[Parent]) " +
                    "VALUES (@Id, @Name, @Parent);";
                mobjDBFolderInsertNameParameter = new SQLiteParameter("@Name", DbType.Int32);
                mobjDBFolderInsertCommand.Parameters.Add(mobjDBFolderInsertNameParameter);
                mobjDBFolderInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBFolderInsertCommand.Parameters.Add(mobjDBFolderInsertIdParameter);
                mobjDBFolderInsertParentParameter = new SQLiteParameter("@Parent", DbType.Int32);
                mobjDBFolderInsertCommand.Parameters.Add(mobjDBFolderInsertParentParameter);
            }
        }


        /// <summary>
        /// Writes one Folders row. lngParentId goes to Parent, so folder rows point to other folder
        /// rows by id. The method gives no parent value special treatment.
        /// </summary>
        internal void CreateDatabaseFolder(long lngFolderID, long lngNameId, long lngParentId)
        {
            EnsureFolderInsertCommand();

            mobjDBFolderInsertNameParameter.Value = lngNameId;
            mobjDBFolderInsertIdParameter.Value = lngFolderID;
            mobjDBFolderInsertParentParameter.Value = lngParentId;
            mobjDBFolderInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region File
        /// <summary>
        /// Builds the Files insert once, with Name, Id and Folder all declared Int32.
        /// </summary>
        private void EnsureFileInsertCommand()
        {
            if (mobjDBFileInsertCommand == null)
            {
                mobjDBFileInsertCommand = mobjDatabase.CreateCommand();
                mobjDBFileInsertCommand.CommandText =
                    "INSERT INTO [Files]([Id],[Name],[Folder]) " +
                    "VALUES (@Id, @Name, @Folder);";
                mobjDBFileInsertNameParameter = new SQLiteParameter("@Name", DbType.Int32);
                mobjDBFileInsertCommand.Parameters.Add(mobjDBFileInsertNameParameter);
                mobjDBFileInsertIdParameter = new SQLiteParameter("@Id", DbType.Int32);
                mobjDBFileInsertCommand.Parameters.Add(mobjDBFileInsertIdParameter);
                mobjDBFileInsertFolderParameter = new SQLiteParameter("@Folder", DbType.Int32);
                mobjDBFileInsertCommand.Parameters.Add(mobjDBFileInsertFolderParameter);
            }
        }


        /// <summary>
        /// Writes one Files row. lngParentId goes to the Folder column, tying the file to a folder
        /// id.
        /// </summary>
        internal void CreateDatabaseFile(long lngFileID, long lngNameId, long lngParentId)
        {
            EnsureFileInsertCommand();

            mobjDBFileInsertNameParameter.Value = lngNameId;
            mobjDBFileInsertIdParameter.Value = lngFileID;
            mobjDBFileInsertFolderParameter.Value = lngParentId;
            mobjDBFileInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region FileTypeRelation
        /// <summary>
        /// Builds the TypeFiles insert once. Both columns are Int32.
        /// </summary>
        private void EnsureFileTypeRelationInsertCommand()
        {
            if (mobjDBFileTypeRelationInsertCommand == null)
            {
                mobjDBFileTypeRelationInsertCommand = mobjDatabase.CreateCommand();
                mobjDBFileTypeRelationInsertCommand.CommandText =
                    "INSERT INTO [TypeFiles]([TypeId],[FileId]) " +
                    "VALUES (@TypeId, @FileId);";
                mobjDBFileTypeRelationInsertTypeIdParameter = new SQLiteParameter("@TypeId", DbType.Int32);
                mobjDBFileTypeRelationInsertCommand.Parameters.Add(mobjDBFileTypeRelationInsertTypeIdParameter);
                mobjDBFileTypeRelationInsertFileIdParameter = new SQLiteParameter("@FileId", DbType.Int32);
                mobjDBFileTypeRelationInsertCommand.Parameters.Add(mobjDBFileTypeRelationInsertFileIdParameter);
            }
        }


        /// <summary>
        /// Links a type id to a file id in TypeFiles. A type recorded in several files needs one
        /// call per file.
        /// </summary>
        internal void CreateDatabaseFileTypeRelation(long lngTypeId, long lngFileId)
        {

            EnsureFileTypeRelationInsertCommand();

            mobjDBFileTypeRelationInsertTypeIdParameter.Value = lngTypeId;
            mobjDBFileTypeRelationInsertFileIdParameter.Value = lngFileId;
            mobjDBFileTypeRelationInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region MemberVariable
        /// <summary>
        /// Builds the MemberVariables insert once. All four parameters are declared Int64, unlike
        /// the Int32 ids used for members and parameters.
        /// </summary>
        private void EnsureMemberVariableInsertCommand()
        {
            if (mobjDBMemberVariableInsertCommand == null)
            {
                mobjDBMemberVariableInsertCommand = mobjDatabase.CreateCommand();
                mobjDBMemberVariableInsertCommand.CommandText =
                    "INSERT INTO [MemberVariables]([Id],[Member],[Name],[Type]) " +
                    "VALUES (@Id, @Member, @Name, @Type);";
                
                mobjDBMemberVariableInsertIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBMemberVariableInsertCommand.Parameters.Add(mobjDBMemberVariableInsertIdParameter);
                
                mobjDBMemberVariableInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int64);
                mobjDBMemberVariableInsertCommand.Parameters.Add(mobjDBMemberVariableInsertMemberParameter);
                
                mobjDBMemberVariableInsertNameParameter = new SQLiteParameter("@Name", DbType.Int64);
                mobjDBMemberVariableInsertCommand.Parameters.Add(mobjDBMemberVariableInsertNameParameter);

                mobjDBMemberVariableInsertTypeParameter = new SQLiteParameter("@Type", DbType.Int64);
                mobjDBMemberVariableInsertCommand.Parameters.Add(mobjDBMemberVariableInsertTypeParameter);
            }
        }


        /// <summary>
        /// Writes one MemberVariables row. lngMethodId fills the Member column and lngTypeId fills
        /// Type; the id, name and type are all numbers from the caller.
        /// </summary>
        internal void CreateDatabaseMemberVariable(long lngId, long lngMethodId, long lngNameId, long lngTypeId)
        {
            EnsureMemberVariableInsertCommand();

            mobjDBMemberVariableInsertIdParameter.Value = lngId;
            mobjDBMemberVariableInsertNameParameter.Value = lngNameId;
            mobjDBMemberVariableInsertMemberParameter.Value = lngMethodId;
            mobjDBMemberVariableInsertTypeParameter.Value = lngTypeId;
            mobjDBMemberVariableInsertCommand.ExecuteNonQuery();

        }
        #endregion


        #region MemberCode
        private void EnsureMemberCodeInsertCommand()
        {
            if (mobjDBMemberCodeInsertCommand == null)
            {
                mobjDBMemberCodeInsertCommand = mobjDatabase.CreateCommand();
                mobjDBMemberCodeInsertCommand.CommandText =
                     "INSERT INTO [Codes]([Id],[Member],[Lines]) " +
                     "VALUES (@Id, @Member, @Lines);";

                mobjDBMemberCodeInsertCodeIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBMemberCodeInsertCommand.Parameters.Add(mobjDBMemberCodeInsertCodeIdParameter);

                mobjDBMemberCodeInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int64);
                mobjDBMemberCodeInsertCommand.Parameters.Add(mobjDBMemberCodeInsertMemberParameter);

                mobjDBMemberCodeInsertLinesParameter = new SQLiteParameter("@Lines", DbType.Int32);
                mobjDBMemberCodeInsertCommand.Parameters.Add(mobjDBMemberCodeInsertLinesParameter);
            }
        }


        /// <summary>
        /// Writes one Codes row. The member id comes first in the signature and the code id second,
        /// the reverse of the SQL column order. intLineOfCodes fills the Lines column.
        /// </summary>
        internal void CreateDatabaseMemberCode(long lngMethodId, long lngCodeId, int intLineOfCodes)
        {
            EnsureMemberCodeInsertCommand();

            mobjDBMemberCodeInsertMemberParameter.Value = lngMethodId;
            mobjDBMemberCodeInsertCodeIdParameter.Value = lngCodeId;
            mobjDBMemberCodeInsertLinesParameter.Value = intLineOfCodes;
            mobjDBMemberCodeInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region CodeReference
        /// <summary>
        /// Builds the CodeReferences insert once. All five parameters are declared Int64.
        /// </summary>
        private void EnsureCodeReferenceInsertCommand()
        {

            if (mobjDBCodeReferenceInsertCommand == null)
            {
                mobjDBCodeReferenceInsertCommand = mobjDatabase.CreateCommand();
                mobjDBCodeReferenceInsertCommand.CommandText =
                    "INSERT INTO [CodeReferences]([Id],[Type],[Member],[Parameter],[Variable]) " +
                    "VALUES (@Id, @Type, @Member, @Parameter, @Variable);";

                mobjDBCodeReferenceInsertIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBCodeReferenceInsertCommand.Parameters.Add(mobjDBCodeReferenceInsertIdParameter);

                mobjDBCodeReferenceInsertTypeParameter = new SQLiteParameter("@Type", DbType.Int64);
                mobjDBCodeReferenceInsertCommand.Parameters.Add(mobjDBCodeReferenceInsertTypeParameter);

                mobjDBCodeReferenceInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int64);
                mobjDBCodeReferenceInsertCommand.Parameters.Add(mobjDBCodeReferenceInsertMemberParameter);

                mobjDBCodeReferenceInsertParameterParameter = new SQLiteParameter("@Parameter", DbType.Int64);
                mobjDBCodeReferenceInsertCommand.Parameters.Add(mobjDBCodeReferenceInsertParameterParameter);

                mobjDBCodeReferenceInsertVariableParameter = new SQLiteParameter("@Variable", DbType.Int64);
                mobjDBCodeReferenceInsertCommand.Parameters.Add(mobjDBCodeReferenceInsertVariableParameter);
            }

        }   


        /// <summary>
        /// Writes one CodeReferences row. The four ids for type, member, parameter and variable are
        /// passed through exactly as given; the method gives no value special meaning.
        /// </summary>
        internal void CreateDatabaseCodeReference(long lngId, long lngTypeId, long lngMemberId, long lngParameterId, long lngVariableId)
        {
            EnsureCodeReferenceInsertCommand();
           
            mobjDBCodeReferenceInsertIdParameter.Value = lngId;
            mobjDBCodeReferenceInsertTypeParameter.Value = lngTypeId;
            mobjDBCodeReferenceInsertMemberParameter.Value = lngMemberId;
            mobjDBCodeReferenceInsertParameterParameter.Value = lngParameterId;
            mobjDBCodeReferenceInsertVariableParameter.Value = lngVariableId;

            mobjDBCodeReferenceInsertCommand.ExecuteNonQuery();

        }
        #endregion


        #region Instruction
        /// <summary>
        /// Builds the CodeInstructions insert once. The parameters are added as Id, Target, Member,
        /// Code, Kind, a different order from the column list.
        /// </summary>
        private void EnsureInstructionInsertCommand()
        {

            if (mobjDBInstructionInsertCommand == null)
            {
                mobjDBInstructionInsertCommand = mobjDatabase.CreateCommand();
                mobjDBInstructionInsertCommand.CommandText =
                    "INSERT INTO [CodeInstructions]([Id],[Code],[Target],[Member],[Kind]) " +
                    "VALUES (@Id, @Code, @Target, @Member, @Kind);";


                mobjDBInstructionInsertIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBInstructionInsertCommand.Parameters.Add(mobjDBInstructionInsertIdParameter);

                mobjDBInstructionInsertTargetParameter = new SQLiteParameter("@Target", DbType.Int64);
                mobjDBInstructionInsertCommand.Parameters.Add(mobjDBInstructionInsertTargetParameter);

                mobjDBInstructionInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int64);
                mobjDBInstructionInsertCommand.Parameters.Add(mobjDBInstructionInsertMemberParameter);

                mobjDBInstructionInsertCodeParameter = new SQLiteParameter("@Code", DbType.Int64);
                mobjDBInstructionInsertCommand.Parameters.Add(mobjDBInstructionInsertCodeParameter);

                mobjDBInstructionInsertKindParameter = new SQLiteParameter("@Kind", DbType.Int16);
                mobjDBInstructionInsertCommand.Parameters.Add(mobjDBInstructionInsertKindParameter);
            }

        }
     
        /// <summary>
        /// Writes one CodeInstructions row. lngCodeId fills Code, lngTargetId fills Target and
        /// lngMemberId fills Member. intKindId is stored in the Int16 Kind column.
        /// </summary>
        internal void CreateDatabaseInstruction(long lngId, long lngCodeId, long lngTargetId, long lngMemberId, int intKindId)
        {

            EnsureInstructionInsertCommand();

            mobjDBInstructionInsertIdParameter.Value = lngId;
            mobjDBInstructionInsertTargetParameter.Value = lngTargetId;
            mobjDBInstructionInsertMemberParameter.Value = lngMemberId;
            mobjDBInstructionInsertCodeParameter.Value = lngCodeId;
            mobjDBInstructionInsertKindParameter.Value = intKindId;

            mobjDBInstructionInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region InstructionParameter
        /// <summary>
        /// Builds the CodeParameters insert once. Both parameters are Int64.
        /// </summary>
        private void EnsureInstructionParameterInsertCommand()
        {
            if (mobjDBInstructionParameterInsertCommand == null)
            {
                mobjDBInstructionParameterInsertCommand = mobjDatabase.CreateCommand();
                mobjDBInstructionParameterInsertCommand.CommandText =
                    "INSERT INTO [CodeParameters]([InstructionId],[Reference]) " +
                    "VALUES (@InstructionId, @Reference);";


                mobjDBInstructionParameterInsertInstructionIdParameter = new SQLiteParameter("@InstructionId", DbType.Int64);
                mobjDBInstructionParameterInsertCommand.Parameters.Add(mobjDBInstructionParameterInsertInstructionIdParameter);

                mobjDBInstructionParameterInsertReferenceParameter = new SQLiteParameter("@Reference", DbType.Int64);
                mobjDBInstructionParameterInsertCommand.Parameters.Add(mobjDBInstructionParameterInsertReferenceParameter);
            }
        }


        /// <summary>
        /// Links an instruction id to a reference id. An instruction with three references takes
        /// three calls, each adding its own row.
        /// </summary>
        internal void CreateDatabaseInstructionParameter(long lngInstructionId, long lngReferenceId)
        {

            EnsureInstructionParameterInsertCommand();

            mobjDBInstructionParameterInsertInstructionIdParameter.Value = lngInstructionId;
            mobjDBInstructionParameterInsertReferenceParameter.Value = lngReferenceId;

            mobjDBInstructionParameterInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region Error
        /// <summary>
        /// Builds the CodeErrors insert once. Unlike the other Ensure methods it is public; a
        /// repeated call does nothing because of the null check.
        /// </summary>
        public void EnsureErrorInsertCommand()
        {
            if (mobjDBErrorInsertCommand == null)
            {
                mobjDBErrorInsertCommand = mobjDatabase.CreateCommand();
                mobjDBErrorInsertCommand.CommandText =
                    "INSERT INTO [CodeErrors]([Id],[Type],[Instruction],[Source],[Line],[Column],[Message]) " +
                    "VALUES (@Id,@Type,@Instruction,@Source,@Line,@Column,@Message);";


                mobjDBErrorInsertCommandIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandIdParameter);

                mobjDBErrorInsertCommandTypeParameter = new SQLiteParameter("@Type", DbType.Int32);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandTypeParameter);

                mobjDBErrorInsertCommandSourceParameter = new SQLiteParameter("@Source", DbType.Int64);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandSourceParameter);

                mobjDBErrorInsertCommandLineParameter = new SQLiteParameter("@Line", DbType.Int32);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandLineParameter);
           
                mobjDBErrorInsertCommandColumnParameter = new SQLiteParameter("@Column", DbType.Int32);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandColumnParameter);

                // @Message is declared String and receives the free-text strMessage from
                // CreateDatabaseError.
                mobjDBErrorInsertCommandMessageParameter = new SQLiteParameter("@Message", DbType.String);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandMessageParameter);
  
                mobjDBErrorInsertCommandInstructionParameter = new SQLiteParameter("@Instruction", DbType.Int64);
                mobjDBErrorInsertCommand.Parameters.Add(mobjDBErrorInsertCommandInstructionParameter);

            }
                
        }


        /// <summary>
        /// Writes one CodeErrors row. lngSourceId goes to Source, intErrotType to Type,
        /// lngInstructionId to Instruction, and intLine and intColumn to Line and Column.
        /// strMessage is the only text stored.
        /// </summary>
        internal void CreateDatabaseError(long lngId, long lngSourceId, int intErrotType, long lngInstructionId, string strMessage, int intLine, int intColumn)
        {

            EnsureErrorInsertCommand();

            mobjDBErrorInsertCommandIdParameter.Value = lngId;
            mobjDBErrorInsertCommandSourceParameter.Value = lngSourceId;
            mobjDBErrorInsertCommandTypeParameter.Value = intErrotType;
            mobjDBErrorInsertCommandColumnParameter.Value = intColumn;
            mobjDBErrorInsertCommandLineParameter.Value = intLine;
            mobjDBErrorInsertCommandMessageParameter.Value = strMessage;
            mobjDBErrorInsertCommandInstructionParameter.Value = lngInstructionId;
            mobjDBErrorInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region CodeDependency
        /// <summary>
        /// Builds two commands against CodeDependencies: an insert of a (Source, Target) pair, and
        /// an update that adds 1 to Count for rows with that pair.
        /// </summary>
        private void EnsureCodeDependencyInsertCommand()
        {
            if (mobjDBCodeDependencyInsertCommand == null)
            {
                mobjDBCodeDependencyInsertCommand = mobjDatabase.CreateCommand();
                mobjDBCodeDependencyInsertCommand.CommandText =
                    "INSERT INTO [CodeDependencies]([Source],[Target]) " +
                    "VALUES (@Source,@Target);";

                mobjDBCodeDependencyInsertSourceParameter = new SQLiteParameter("@Source", DbType.Int64);
                mobjDBCodeDependencyInsertCommand.Parameters.Add(mobjDBCodeDependencyInsertSourceParameter);

                mobjDBCodeDependencyInsertTargetParameter = new SQLiteParameter("@Target", DbType.Int64);
                mobjDBCodeDependencyInsertCommand.Parameters.Add(mobjDBCodeDependencyInsertTargetParameter);

            }
            
            // The update gets its own parameter objects, separate from the insert's.
            // CreateDatabaseCodeDependency therefore fills both sets with the same two ids.
            if (mobjDBCodeDependencyUpdateCommand == null)
            {
                mobjDBCodeDependencyUpdateCommand = mobjDatabase.CreateCommand();
                mobjDBCodeDependencyUpdateCommand.CommandText =
                    "UPDATE [CodeDependencies] SET [Count] = [Count] + 1 WHERE [Source] = @Source AND [Target]= @Target;";
            
                mobjDBCodeDependencyUpdateSourceParameter = new SQLiteParameter("@Source", DbType.Int64);
                mobjDBCodeDependencyUpdateCommand.Parameters.Add(mobjDBCodeDependencyUpdateSourceParameter);

                mobjDBCodeDependencyUpdateTargetParameter = new SQLiteParameter("@Target", DbType.Int64);
                mobjDBCodeDependencyUpdateCommand.Parameters.Add(mobjDBCodeDependencyUpdateTargetParameter);
            }
            
        }


        /// <summary>
        /// Records a dependency from lngSourceId to lngTargetId by inserting the pair, then adding
        /// 1 to Count. The insert does not set Count, so the new row starts from the column's own
        /// default. The update touches every row with that Source and Target, so if the table holds
        /// several such rows, each one is incremented.
        /// </summary>
        internal void CreateDatabaseCodeDependency(long lngSourceId, long lngTargetId)
        {
            EnsureCodeDependencyInsertCommand();

            mobjDBCodeDependencyInsertSourceParameter.Value = lngSourceId;
            mobjDBCodeDependencyInsertTargetParameter.Value = lngTargetId;
 
            // The insert runs first, so the update's WHERE clause finds the row it just wrote. If
            // the insert throws, the update does not run.
            mobjDBCodeDependencyInsertCommand.ExecuteNonQuery();

            mobjDBCodeDependencyUpdateSourceParameter.Value = lngSourceId;
            mobjDBCodeDependencyUpdateTargetParameter.Value = lngTargetId;

            // The affected-row count is discarded. The method does not check whether any row was
            // incremented.
            mobjDBCodeDependencyUpdateCommand.ExecuteNonQuery();
        }
        #endregion


        #region MemberDllImport
        /// <summary>
        /// Builds the MemberDllImport insert once. All three parameters are Int64.
        /// </summary>
        private void EnsureMemberDllImportInsertCommand()
        {
            if (mobjDBMemberDllImportInsertCommand == null)
            {
                mobjDBMemberDllImportInsertCommand = mobjDatabase.CreateCommand();
                mobjDBMemberDllImportInsertCommand.CommandText =
                    "INSERT INTO [MemberDllImport]([Member],[EntryPoint],[Module]) " +
                    "VALUES (@Member, @EntryPoint, @Module);";

                mobjDBMemberDllImportInsertEntryPointParameter = new SQLiteParameter("@EntryPoint", DbType.Int64);
                mobjDBMemberDllImportInsertCommand.Parameters.Add(mobjDBMemberDllImportInsertEntryPointParameter);

                mobjDBMemberDllImportInsertMemberParameter = new SQLiteParameter("@Member", DbType.Int64);
                mobjDBMemberDllImportInsertCommand.Parameters.Add(mobjDBMemberDllImportInsertMemberParameter);

                mobjDBMemberDllImportInsertModuleParameter = new SQLiteParameter("@Module", DbType.Int64);
                mobjDBMemberDllImportInsertCommand.Parameters.Add(mobjDBMemberDllImportInsertModuleParameter);
 
            }
        }

        
        /// <summary>
        /// Writes one MemberDllImport row. The entry point and module are stored as the numbers
        /// lngEntryPointId and lngModuleId, not as text.
        /// </summary>
        internal void CreateDatabaseMemberDllImport(long lngMemberId, long lngEntryPointId, long lngModuleId)
        {
            EnsureMemberDllImportInsertCommand();

            mobjDBMemberDllImportInsertEntryPointParameter.Value = lngEntryPointId;
            mobjDBMemberDllImportInsertModuleParameter.Value = lngModuleId;
            mobjDBMemberDllImportInsertMemberParameter.Value = lngMemberId;
            mobjDBMemberDllImportInsertCommand.ExecuteNonQuery();
        }
        #endregion


        #region MemberModifersUpdate
        private void EnsureMemberModifersUpdateCommand()
        {
            if (mobjDBMemberModifersUpdateCommand == null)
            {
                mobjDBMemberModifersUpdateCommand = mobjDatabase.CreateCommand();
                mobjDBMemberModifersUpdateCommand.CommandText =
                    "UPDATE [Members] SET [Modifier]= @Modifier WHERE [Members].[Id]= @Id;";

                mobjDBMemberModifersUpdateMemberIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBMemberModifersUpdateCommand.Parameters.Add(mobjDBMemberModifersUpdateMemberIdParameter);

                mobjDBMemberModifersModifiersParameter = new SQLiteParameter("@Modifier", DbType.Int64);
                mobjDBMemberModifersUpdateCommand.Parameters.Add(mobjDBMemberModifersModifiersParameter);
            }
        }
        

        /// <summary>
        /// Replaces the Modifier of the Members row whose Id equals lngMemberId. If no row has that
        /// id, the update changes nothing and raises no error, because the row count is not
        /// checked.
        /// </summary>
        internal void UpdateDatabaseMemberModifers(long lngMemberId, long lngModifiers)
        {

            EnsureMemberModifersUpdateCommand();

            mobjDBMemberModifersUpdateMemberIdParameter.Value = lngMemberId;
            mobjDBMemberModifersModifiersParameter.Value = lngModifiers;

            mobjDBMemberModifersUpdateCommand.ExecuteNonQuery();
        
        }
        #endregion


        #region TypeModifersUpdate
        private void EnsureTypeModifersUpdateCommand()
        {
            if (mobjDBTypeModifersUpdateCommand == null)
            {
                mobjDBTypeModifersUpdateCommand = mobjDatabase.CreateCommand();
                mobjDBTypeModifersUpdateCommand.CommandText =
                    "UPDATE [Types] SET [Modifier]= @Modifier WHERE [Types].[Id]= @Id;";

                mobjDBTypeModifersUpdateTypeIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBTypeModifersUpdateCommand.Parameters.Add(mobjDBTypeModifersUpdateTypeIdParameter);

                mobjDBTypeModifersModifiersParameter = new SQLiteParameter("@Modifier", DbType.Int64);
                mobjDBTypeModifersUpdateCommand.Parameters.Add(mobjDBTypeModifersModifiersParameter);            
            }
        }


        /// <summary>
        /// Replaces the Modifier that CreateDatabaseType wrote for lngTypeId. An id with no Types
        /// row changes nothing, and the call still returns normally.
        /// </summary>
        internal void UpdateDatabaseTypeModifers(long lngTypeId, long lngModifiers)
        {

            EnsureTypeModifersUpdateCommand();

            mobjDBTypeModifersUpdateTypeIdParameter.Value = lngTypeId;
            mobjDBTypeModifersModifiersParameter.Value = lngModifiers;

            mobjDBTypeModifersUpdateCommand.ExecuteNonQuery();

        }
        #endregion


        #region CodeSolutionInsert
        /// <summary>
        /// Builds the CodeSolutions insert once. CodeId and SolutionId are Int64 and Complexity is
        /// Int32.
        /// </summary>
        private void EnsureCodeSolutionInsertCommand()
        {
            if (mobjDBCodeSolutionInsertCommand == null)
            {
                mobjDBCodeSolutionInsertCommand = mobjDatabase.CreateCommand();
                mobjDBCodeSolutionInsertCommand.CommandText =
                    "INSERT INTO [CodeSolutions]([CodeId],[SolutionId],[Complexity]) " +
                    "VALUES (@CodeId, @SolutionId, @Complexity);";

                mobjDBCodeSolutionInsertCodeIdParameter = new SQLiteParameter("@CodeId", DbType.Int64);
                mobjDBCodeSolutionInsertCommand.Parameters.Add(mobjDBCodeSolutionInsertCodeIdParameter);
                mobjDBCodeSolutionInsertSolutionIdParameter = new SQLiteParameter("@SolutionId", DbType.Int64);
                mobjDBCodeSolutionInsertCommand.Parameters.Add(mobjDBCodeSolutionInsertSolutionIdParameter);
                mobjDBCodeSolutionInsertComplexityParameter = new SQLiteParameter("@Complexity", DbType.Int32);
                mobjDBCodeSolutionInsertCommand.Parameters.Add(mobjDBCodeSolutionInsertComplexityParameter);

            }
        }


        /// <summary>
        /// Writes one CodeSolutions row pairing a code id with a solution id. intComplexity is
        /// stored as given.
        /// </summary>
        internal void CreateDatabaseCodeSolution(long lngCodeId, long lngSolutionId, int intComplexity)
        {

            EnsureCodeSolutionInsertCommand();

            mobjDBCodeSolutionInsertCodeIdParameter.Value = lngCodeId;
            mobjDBCodeSolutionInsertSolutionIdParameter.Value = lngSolutionId;
            mobjDBCodeSolutionInsertComplexityParameter.Value = intComplexity;

            mobjDBCodeSolutionInsertCommand.ExecuteNonQuery();

        }
        #endregion


        #region TypeBaseUpdate
        private void EnsureTypeBaseUpdateCommand()
        {
            if (mobjDBTypeBaseUpdateCommand == null)
            {
                mobjDBTypeBaseUpdateCommand = mobjDatabase.CreateCommand();
                mobjDBTypeBaseUpdateCommand.CommandText =
                    "UPDATE [Types] SET [Base]= @Base WHERE [Types].[Id]= @Id;";

                mobjDBTypeBaseUpdateTypeIdParameter = new SQLiteParameter("@Id", DbType.Int64);
                mobjDBTypeBaseUpdateCommand.Parameters.Add(mobjDBTypeBaseUpdateTypeIdParameter);

                mobjDBTypeBaseBaseParameter = new SQLiteParameter("@Base", DbType.Int64);
                mobjDBTypeBaseUpdateCommand.Parameters.Add(mobjDBTypeBaseBaseParameter);
            }
        }


        /// <summary>
        /// Replaces the Base that CreateDatabaseType wrote for the Types row with Id lngTypeId. As
        /// with the modifier updates, an unknown id leaves the table unchanged and raises no error.
        /// </summary>
        internal void UpdateDatabaseTypeBase(long lngTypeId, long lngBaseId)
        {

            EnsureTypeBaseUpdateCommand();

            mobjDBTypeBaseUpdateTypeIdParameter.Value = lngTypeId;
            mobjDBTypeBaseBaseParameter.Value = lngBaseId;

            mobjDBTypeBaseUpdateCommand.ExecuteNonQuery();

        }
        #endregion
    }
}
