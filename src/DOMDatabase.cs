/*
 * Keeps a SQLite catalog of types, members, parameters, method code, code references and errors,
 * built from DOMType, DOMMethod and related objects, and answers searches over it. Reads go
 * through in-memory caches that are filled lazily: each Ensure method either loads one table the
 * first time it is needed or reads MAX(Id) to seed an id counter. Writes all go through one shared
 * DOMDatabaseTransaction opened by EnsureTransaction. Each Create method takes the next id from
 * its counter, writes the row and usually registers the new object in the caches, so later lookups
 * in the same session find it without a query. Commit ends the transaction and re-flattens the
 * inheritance lists, while the Search methods build SQL from query items or scan the cached types
 * and collect hits into DOMDatabaseGroupResults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal partial class DOMDatabase : IDisposable
	{
		#region Attributes
		/// <summary>
		/// Version tag in the database file name: the constructor opens "&lt;name&gt;.v1.dat", so a
		/// different tag would make every instance look for a different file and never see data
		/// written under this one.
		/// </summary>
		private const string mstrDBVersion = "v1";
		/// <summary>
		/// Full path of the database file, fixed in the constructor; EnsureConnection opens it and
		/// Dispose(true) deletes it.
		/// </summary>
		private readonly string mstrDBFile;
		/// <summary>
		/// Opened lazily by EnsureConnection on the first query or write. It is null before that
		/// and again after Dispose closes it.
		/// </summary>
		private SQLiteConnection mobjDBConnection;
		/// <summary>
		/// Name text to name id. Null means the Names table has not been read yet; EnsureNames
		/// fills this and mobjDBNameIds together, and RegisterDatabaseName keeps the two maps in
		/// step.
		/// </summary>
		private Dictionary<string, long> mobjDBNames;
		/// <summary>
		/// Reverse of mobjDBNames, used by GetDatabaseName to turn a stored name id back into text.
		/// </summary>
		private Dictionary<long, string> mobjDBNameIds;
		/// <summary>
		/// Folders by id. Null until EnsureFolders reads the Folders table; RegisterFolder adds new
		/// records.
		/// </summary>
		private Dictionary<long, DOMDatabaseFolder> mobjDBFolderIds;
		/// <summary>
		/// Files by id. Null until EnsureFiles reads the Files table; RegisterFile adds new
		/// records.
		/// </summary>
		private Dictionary<long, DOMDatabaseFile> mobjDBFileIds;
		/// <summary>
		/// Assemblies by name, mirrored by id in mobjDBAssembyIds through RegisterAssembly. Null
		/// means the Assemblies table is not loaded yet.
		/// </summary>
		private Dictionary<string, DOMDatabaseAssembly> mobjDBAssemblies;
		private Dictionary<long, DOMDatabaseAssembly> mobjDBAssembyIds;
		/// <summary>
		/// Type cache keyed by the string from GetTypeHashKey, which is how every name-based lookup
		/// finds a type. Null means types are not loaded. EnsureTypes assigns it before it starts
		/// reading, so GetDatabaseType calls made during loading see it as non-null and do not
		/// start the load again.
		/// </summary>
		private Dictionary<string, DOMDatabaseType> mobjDBTypes;
		/// <summary>
		/// Code solutions keyed by the id of the code reference they belong to, filled once by
		/// EnsureSolutions.
		/// </summary>
		private Dictionary<long, DOMDatabaseCodeSolution> mobjCodeSolutionsByCodeId;
		/// <summary>
		/// Types by id. Filled together with mobjDBTypes, and used by all id lookups and by the
		/// in-memory type scans.
		/// </summary>
		private Dictionary<long, DOMDatabaseType> mobjDBTypeIds;
		/// <summary>
		/// The open write transaction. It is null between commits, and EnsureTransaction opens a
		/// new one on the next write.
		/// </summary>
		private DOMDatabaseTransaction mobjDBTransaction;
		/// <summary>
		/// Set by EnsureFile when the constructor had to create the file from the embedded
		/// template.
		/// </summary>
		private bool mblnIsNewDatabase;

		/// <summary>
		/// Child folders keyed by parent folder id. The root folder has id 0 and is itself filed
		/// under its own ParentId.
		/// </summary>
		private Dictionary<long, List<DOMDatabaseFolder>> mobjDBFolderFolders = new Dictionary<long, List<DOMDatabaseFolder>>();
		/// <summary>
		/// Files keyed by the id of the folder that holds them.
		/// </summary>
		private Dictionary<long, List<DOMDatabaseFile>> mobjDBFolderFiles = new Dictionary<long, List<DOMDatabaseFile>>();
		/// <summary>
		/// Errors keyed by a code reference id: the error's own source, and also the reference of
		/// the source's declaring type (see RegisterCodeError).
		/// </summary>
		private Dictionary<long, List<DOMDatabaseCodeError>> mobjDBErrorsBySourceId = new Dictionary<long, List<DOMDatabaseCodeError>>();
		/// <summary>
		/// Errors keyed by instruction id. Only errors whose InstructionId is not -1 are entered
		/// here.
		/// </summary>
		private Dictionary<long, List<DOMDatabaseCodeError>> mobjDBErrorsByInstructionId = new Dictionary<long, List<DOMDatabaseCodeError>>();
		/// <summary>
		/// Every error registered in this session, whether loaded from the table or newly created.
		/// </summary>
		private List<DOMDatabaseCodeError> mobjDBErrors = new List<DOMDatabaseCodeError>();

		/// <summary>
		/// Cached root folder, the folder with id 0, returned by ProjetFolder.
		/// </summary>
		private DOMDatabaseFolder mobjDBProjetFolder;

		/// <summary>
		/// Types that are generic parameters. GetAssignableSearchTypeIds adds all of their ids to a
		/// search list when asked to, so a generic slot matches any argument type.
		/// </summary>
		private List<DOMDatabaseType> mobjDBGenericParamterTypes = new List<DOMDatabaseType>();
		/// <summary>
		/// These five counters hold the highest id already used. The matching Ensure method raises
		/// each one to the largest stored id, and the create methods pre-increment before writing,
		/// so a table whose largest id is 12 hands out 13 next.
		/// </summary>
		private long mlngDBCurrentTypeID;
		private long mlngDBCurrentAssemblyID;
		private long mlngDBCurrentNameID;
		private long mlngDBCurrentFileID;
		private long mlngDBCurrentFolderID;
		/// <summary>
		/// Type arguments per type id, in argument order, because EnsureTypes reads TypeArguments
		/// ordered by Index and CreateDatabaseTypeRecord appends them in order.
		/// </summary>
		private Dictionary<long, List<DOMDatabaseType>> mobjDBTypeArguments = new Dictionary<long, List<DOMDatabaseType>>();
		/// <summary>
		/// For each type id, every ancestor id, covering base classes and interfaces. Direct
		/// entries are added when a type or interface record is registered; indirect ones are added
		/// later by FlattenAllTypeBaseClasses.
		/// </summary>
		private Dictionary<long, List<long>> mobjDBTypeInheritance = new Dictionary<long, List<long>>();
		/// <summary>
		/// Direct base class and interface ids per type, never flattened. GetBaseTypeIds reads
		/// this.
		/// </summary>
		private Dictionary<long, List<long>> mobjDBTypeBaseTypes = new Dictionary<long, List<long>>();
		/// <summary>
		/// Reverse of mobjDBTypeBaseTypes: for each base or interface id, the ids of the types that
		/// list it directly.
		/// </summary>
		private Dictionary<long, List<long>> mobjDBTypeDerivedTypes = new Dictionary<long, List<long>>();
		/// <summary>
		/// Types per file id, filled by RegisterTypeFileRelation.
		/// </summary>
		private Dictionary<long, List<DOMDatabaseType>> mobjDBFileTypes = new Dictionary<long, List<DOMDatabaseType>>();
		/// <summary>
		/// Code references grouped by reference kind and then keyed by the id of the entity they
		/// point at. GetDatabaseCodeReference uses this to find or create a reference for a given
		/// entity.
		/// </summary>
		private Dictionary<DOMDatabaseCodeReferenceType, Dictionary<long, DOMDatabaseCodeReference>> mobjDBCodeReferencesByEntity = new Dictionary<DOMDatabaseCodeReferenceType, Dictionary<long, DOMDatabaseCodeReference>>();
		/// <summary>
		/// Code references by their own id, for resolving ids stored in rows such as
		/// CodeDependencies or CodeErrors.
		/// </summary>
		private Dictionary<long, DOMDatabaseCodeReference> mobjDBCodeReferencesById = new Dictionary<long, DOMDatabaseCodeReference>();
		/// <summary>
		/// Files per type id, the reverse of mobjDBFileTypes.
		/// </summary>
		private Dictionary<long, List<DOMDatabaseFile>> mobjDBTypeFiles = new Dictionary<long, List<DOMDatabaseFile>>();

		/// <summary>
		/// A value of -1 means the counter is not seeded yet. Once seeded, the member, parameter,
		/// variable, code, attribute and instruction counters hold the next free id, which a create
		/// method uses and then increments; the reference and error counters also hold the next
		/// free id after their Ensure method runs.
		/// </summary>
		private long mlngDBCurrentMemberID = -1;
		private long mlngDBCurrentParameterID = -1;
		private long mlngDBCurrentVariableID = -1;
		private long mlngDBCurrentReferenceID = -1;
		private long mlngDBCurrentCodeID = -1;
		private long mlngDBCurrentTypeAttributeID = -1;
		private long mlngDBCurrentMemberAttributeID = -1;
		private long mlngDBCurrentErrorID = -1;
		private long mlngDBCurrentInstructionID = -1;
		/// <summary>
		/// Overriding member id mapped to the member it overrides, filled by EnsureVirtualMembers.
		/// </summary>
		private Dictionary<long, DOMDatabaseMember> mobjDBVirtualMembers = new Dictionary<long, DOMDatabaseMember>();

		/// <summary>
		/// Code file path per DOMType, filled by GetTypeFile only for types that have a usable
		/// file.
		/// </summary>
		private Dictionary<DOMType, string> mobjDBTypeFilesResolution = new Dictionary<DOMType, string>();

		/// <summary>
		/// Dumps a reader as comma-separated text: one header line of column names, then one line
		/// per row, with no quoting or escaping. For columns Id,Name and a single row (1, Foo) the
		/// result is "Id,Name\n1,Foo\n". A null reader gives an empty string. The reader is read to
		/// its end.
		/// </summary>
		internal static string GetReaderContent(IDataReader objReader)
		{
			if (objReader != null)
			{
				int intFieldCount = objReader.FieldCount;
				StringWriter objContent = new StringWriter();

				//Cols
				for (int intIndex = 0; intIndex < intFieldCount; intIndex++)
				{
					// A comma goes before every column except the first, so lines carry no
					// trailing comma.
					if (intIndex > 0)
					{
						objContent.Write(",");
					}
					objContent.Write("{0}", (objReader.GetName(intIndex)));
				}
				objContent.Write("\n");

				//Records
				while (objReader.Read())
				{
					for (int intIndex = 0; intIndex < intFieldCount; intIndex++)
					{
						if (intIndex > 0)
						{
							objContent.Write(",");
						}
						// Each value is written through GetReaderContentEncodedValue, so DBNull
						// becomes its empty ToString text.
						objContent.Write("{0}", GetReaderContentEncodedValue(objReader.GetValue(intIndex)));
					}
					objContent.Write("\n");
				}

				objContent.Flush();
				return objContent.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Plain ToString of the value. It returns null only for a null reference; DBNull gives an
		/// empty string.
		/// </summary>
		private static string GetReaderContentEncodedValue(object objValue)
		{
			if (objValue != null)
			{
				return objValue.ToString();
			}
			return null;
		}
		#endregion


		#region Events
		/// <summary>
		/// Raised by WriteLog with an already formatted message.
		/// </summary>
		public event DOMDatabaseLogHandler Log;
		/// <summary>
		/// Raised by GetReader with the SQL text just before the command runs.
		/// </summary>
		public event DOMDatabaseQueryLogHandler BeforeQueryLog;
		/// <summary>
		/// Raised by GetReader after ExecuteReader returns, with the time in milliseconds spent
		/// only in that call, not in reading the rows.
		/// </summary>
		public event DOMDatabaseQueryLogHandler AfterQueryLog;
		/// <summary>
		/// When it has a handler, GetReader first runs the same SQL prefixed with EXPLAIN QUERY
		/// PLAN and passes that plan reader to the handler.
		/// </summary>
		public event DOMDatabaseQueryLogHandler ExplainBeforeQuertLog;

		/// <summary>
		/// Opens a modeless viewer bound to this database and returns at once.
		/// </summary>
		public void ShowViewer()
		{
			DOMDatabaseViewer objViewer = new DOMDatabaseViewer(this);
			objViewer.Show();
		}


		private DOMDatabaseType mobjComInfoAttributeType;
		/// <summary>
		/// Type with id 3, loaded on first use and then cached. If no such type exists the field
		/// stays null, so the lookup is repeated on the next call.
		/// </summary>
		public DOMDatabaseType ComInfoAttributeType
		{
			get
			{
				// Types must be loaded before GetDatabaseType can find an id.
				EnsureTypes();
				if (mobjComInfoAttributeType == null)
				{
					mobjComInfoAttributeType = GetDatabaseType(3L);
				}
				return mobjComInfoAttributeType;
			}
		}

		/// <summary>
		/// Opens a modeless file viewer bound to this database.
		/// </summary>
		public void ShowFileViewer()
		{
			DOMDatabaseFileViewer objViewer = new DOMDatabaseFileViewer(this);
			objViewer.Show();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Formats only when arguments are given, so a message with literal braces and no arguments
		/// is sent unchanged instead of making string.Format throw. Nothing is formatted when Log
		/// has no handler.
		/// </summary>
		protected void WriteLog(string strMessage, params object[] arrParams)
		{
			if (Log != null)
			{
				if ((arrParams != null) &&
					(arrParams.Length > 0))
				{
					Log(this, new DOMDatabaseLogEventArgs(string.Format(strMessage, arrParams)));
				}
				else
				{
					Log(this, new DOMDatabaseLogEventArgs(strMessage));
				}
			}
		}

		/// <summary>
		/// Registers an assembly under both its id and its name; a second assembly with the same
		/// name replaces the first in the by-name map.
		/// </summary>
		private void RegisterAssembly(DOMDatabaseAssembly objDatabaseAssemlby)
		{
			mobjDBAssembyIds[objDatabaseAssemlby.Id] = objDatabaseAssemlby;
			mobjDBAssemblies[objDatabaseAssemlby.Name] = objDatabaseAssemlby;
		}

		/// <summary>
		/// Registers a name in both directions. Registering the same text again points it at the
		/// newer id.
		/// </summary>
		private void RegisterDatabaseName(long lngNameID, string strName)
		{
			mobjDBNames[strName] = lngNameID;
			mobjDBNameIds[lngNameID] = strName;
		}

		/// <summary>
		/// Reads every row of Types with the standard column list; DOMDatabaseTypes turns each row
		/// into a DOMDatabaseType.
		/// </summary>
		private DOMDatabaseTypes ReadTypes()
		{
			return new DOMDatabaseTypes(this, GetReader(string.Format("SELECT {0} FROM [Types]", GetTypesColumns(string.Empty))));
		}
		#endregion

		/// <summary>
		/// When set, LoadType loads members and nested types only for types that are code, and
		/// LoadMethodCode skips the code of methods marked common.
		/// </summary>
		private readonly bool mblnIsDefferedLoading;
		/// <summary>
		/// Makes sure the folder exists, builds the file path, and creates the file from the
		/// template when it is missing or blnForceNew is set. No connection is opened here; the
		/// first query or write does that.
		/// </summary>
		public DOMDatabase(string strPath, string strName, bool blnForceNew, bool blnIsDefferedLoading)
		{
			EnsurePath(strPath);
			// For strPath "out" and strName "Build" the file is out/Build.v1.dat.
			mstrDBFile = Path.Combine(strPath, string.Format("{0}.{1}.dat", strName, mstrDBVersion));
			EnsureFile(mstrDBFile, blnForceNew);
			mblnIsDefferedLoading = blnIsDefferedLoading;
		}

		public bool IsDefferedLoading
		{
			get { return mblnIsDefferedLoading; }
		}

		#region DOMDatabaseType Members

		/// <summary>
		/// Linear scan over all loaded types, matching the assembly by reference rather than by id.
		/// Types must already be loaded, because mobjDBTypeIds is null until EnsureTypes runs.
		/// </summary>
		internal DOMDatabaseType[] GetDatabaseTypes(DOMDatabaseAssembly objDatabaseAssembly)
		{
			List<DOMDatabaseType> objTypes = new List<DOMDatabaseType>();
			foreach (DOMDatabaseType objDatabaseType in mobjDBTypeIds.Values)
			{
				if (objDatabaseType.Assembly == objDatabaseAssembly)
				{
					objTypes.Add(objDatabaseType);
				}
			}
			return objTypes.ToArray();
		}

		/// <summary>
		/// Joins the name, the bracketed parameter list and the return type, for example
		/// "this[Int32] : String" for an indexer with one Int32 parameter whose member type
		/// displays as String.
		/// </summary>
		internal string GetTypeMemberDisplayName(DOMDatabaseMember objMember)
		{
			return string.Format("{0}{1}{2}", GetTypeMemberNameDisplayName(objMember), GetTypeMemberParametersDisplayName(objMember), GetTypeMemberReturnTypeDisplayName(objMember));
		}

		private string GetTypeMemberNameDisplayName(DOMDatabaseMember objMember)
		{
			// Indexers are stored under the name ".indexer" (see LoadProperty) and are shown with
			// the C# keyword instead.
			if (objMember.Name == ".indexer")
			{
				return "this";
			}
			return objMember.Name;
		}

		private string GetTypeMemberReturnTypeDisplayName(DOMDatabaseMember objMember)
		{
			return string.Format(" : {0}", GetTypeDisplayName(objMember.MemberType));
		}

		/// <summary>
		/// Builds "[A, B]" from the parameter type display names. The opening bracket is written
		/// before the first parameter and the closing one only if anything was written, so a member
		/// without parameters gets an empty string rather than "[]".
		/// </summary>
		private string GetTypeMemberParametersDisplayName(DOMDatabaseMember objMember)
		{
			StringBuilder objBuffer = new StringBuilder();
			foreach (DOMDatabaseMemberParameter objParameter in objMember.Parameters)
			{
				if (objBuffer.Length > 0)
				{
					objBuffer.Append(", ");
				}
				else
				{
					objBuffer.Append("[");
				}
				objBuffer.Append(GetTypeDisplayName(objParameter.ParameterType));
			}
			if (objBuffer.Length > 0)
			{
				objBuffer.Append("]");
			}
			return objBuffer.ToString();
		}

		/// <summary>
		/// Formats a method as name, type arguments, parenthesised parameters and return type; a
		/// method Find with one type argument T, parameters String and params Object[], returning
		/// Boolean, shows as "Find&lt;T&gt;(String, params Object[]) : Boolean".
		/// </summary>
		internal string GetTypeMethodDisplayName(DOMDatabaseMethod objMethod)
		{
			return string.Format("{0}{1}({2}){3}", objMethod.Name,
				GetTypeMethodTypeArgumentsDisplayName(objMethod),
				GetTypeMethodParametersDisplayName(objMethod),
				GetTypeMethodReturnTypeDisplayName(objMethod));
		}

		internal string GetTypeEventDisplayName(DOMDatabaseMember objEvent)
		{
			return string.Format("{0}{1}", objEvent.Name, GetTypeEventHandlerTypeDisplayName(objEvent));
		}

		/// <summary>
		/// Collects the method's argument types and reuses the static type-argument formatter,
		/// which gives "&lt;T, U&gt;" or an empty string when there are no arguments.
		/// </summary>
		private string GetTypeMethodTypeArgumentsDisplayName(DOMDatabaseMethod objMethod)
		{
			List<DOMDatabaseType> objTypes = new List<DOMDatabaseType>();
			foreach (DOMDatabaseMethodArgument objDatabaseMethoodArgument in objMethod.Arguments)
			{
				objTypes.Add(objDatabaseMethoodArgument.ArgumentType);
			}
			return DOMDatabase.GetTypeArgumentsDisplayName(objTypes.ToArray());
		}

		private string GetTypeMethodReturnTypeDisplayName(DOMDatabaseMethod objMethod)
		{
			// Constructors are stored with the name ".ctor" and a return type id of 0, so they get
			// no " : type" part.
			if (objMethod.Name != ".ctor")
			{
				return string.Format(" : {0}", GetTypeDisplayName(objMethod.MemberType));
			}
			return string.Empty;
		}

		private string GetTypeEventHandlerTypeDisplayName(DOMDatabaseMember objEvent)
		{
			return string.Format(" : {0}", GetTypeDisplayName(objEvent.MemberType));
		}

		/// <summary>
		/// Unlike the member version, this writes no brackets; the caller supplies the parentheses.
		/// A params parameter gets a "params " prefix before its type.
		/// </summary>
		private string GetTypeMethodParametersDisplayName(DOMDatabaseMethod objMethod)
		{
			StringBuilder objBuffer = new StringBuilder();

			foreach (DOMDatabaseMethodParameter objParameter in objMethod.Parameters)
			{
				if (objBuffer.Length > 0)
				{
					objBuffer.Append(", ");
				}
				if (objParameter.IsParamArray)
				{
					objBuffer.Append("params ");
				}
				objBuffer.Append(GetTypeDisplayName(objParameter.ParameterType));
			}
			return objBuffer.ToString();
		}

		/// <summary>
		/// "?" stands in when a type could not be resolved, so display strings never throw on a
		/// missing type.
		/// </summary>
		private string GetTypeDisplayName(DOMDatabaseType objDatabaseType)
		{
			if (objDatabaseType != null)
			{
				return objDatabaseType.DisplayName;
			}
			return "?";
		}

		/// <summary>
		/// Returns the ten Types columns, each prefixed with the given table qualifier. With
		/// "[Types]." every column is written as "[Types].[Id]" and so on, which keeps them
		/// unambiguous when Members is joined; with an empty prefix they are bare.
		/// </summary>
		private string GetTypesColumns(string strTypesPrefix)
		{
			return string.Format("{0}[Id],{0}[Name],{0}[Namespace],{0}[Base],{0}[Arguments],{0}[Assembly],{0}[ElementType], {0}[DeclaringType], {0}[Kind], {0}[Modifier]", strTypesPrefix);
		}

		private int mlngTransactionSize = 0;
		/// <summary>
		/// Each write calls this first. The counter counts calls, and on the 10001st call since the
		/// last reset it commits and then opens a fresh transaction, so large loads are written in
		/// batches of about ten thousand writes. Each such commit also re-flattens inheritance
		/// through Commit. Callers then use mobjDBTransaction directly, so it must be non-null on
		/// return.
		/// </summary>
		private void EnsureTransaction()
		{
			mlngTransactionSize++;
			if (mlngTransactionSize > 10000)
			{
				mlngTransactionSize = 0;
				Commit();
			}
			// Either no transaction existed yet or Commit just cleared it.
			if (mobjDBTransaction == null)
			{
				this.EnsureConnection();
				mobjDBTransaction = new DOMDatabaseTransaction(this, mobjDBConnection.BeginTransaction());
			}
		}

		/// <summary>
		/// Does nothing when no write happened since the last commit. Otherwise it commits and
		/// clears the transaction so the next write opens a new one, then re-flattens inheritance
		/// so ancestors registered during the batch reach indirect descendants.
		/// </summary>
		public void Commit()
		{
			if (mobjDBTransaction != null)
			{
				mobjDBTransaction.Commit();
				mobjDBTransaction = null;
				FlattenAllTypeBaseClasses();
			}
		}

		/// <summary>
		/// Opens the connection once and keeps it open until Dispose.
		/// </summary>
		private void EnsureConnection()
		{
			if (mobjDBConnection == null)
			{
				mobjDBConnection = new SQLiteConnection(string.Format("Data Source={0}", mstrDBFile));
				mobjDBConnection.Open();
			}
		}
		#endregion

		#region Private external methods
		/// <summary>
		/// Lookup only: it passes blnCreateIfMissing false, so a type not already in the cache
		/// yields null. The Public modifier carries none of the four element flags, so the key
		/// takes the plain "namespace.name" form.
		/// </summary>
		public DOMDatabaseType GetDatabaseType(DOMDatabaseType objDeclaringType, string strNamespace, string strName, params DOMDatabaseType[] arrTypeArguments)
		{
			return this.GetDatabaseTypeInternal(objDeclaringType, strNamespace, strName, null, null, false, DOMDatabaseTypeKind.Unknown, DOMDatabaseModifiers.Public, arrTypeArguments);
		}

		/// <summary>
		/// Builds or finds the array type over an element type. The element's modifiers are kept
		/// and IsArray is added, and GetDatabaseTypeInternal takes the name, namespace and assembly
		/// from the element.
		/// </summary>
		public DOMDatabaseType GetDatabaseArrayType(DOMDatabaseType objArrayElementType)
		{
			return this.GetDatabaseTypeInternal(null, null, null, null, objArrayElementType, true, DOMDatabaseTypeKind.Unknown, objArrayElementType.Modifier | DOMDatabaseModifiers.IsArray);
		}

		/// <summary>
		/// Same as the array case, but with the IsPointer flag.
		/// </summary>
		public DOMDatabaseType GetDatabasePointerType(DOMDatabaseType objPointerElementType)
		{
			return this.GetDatabaseTypeInternal(null, null, null, null, objPointerElementType, true, DOMDatabaseTypeKind.Unknown, objPointerElementType.Modifier | DOMDatabaseModifiers.IsPointer);
		}

		/// <summary>
		/// Same as the array case, but with the IsByRef flag.
		/// </summary>
		public DOMDatabaseType GetDatabaseByRefType(DOMDatabaseType objByRefElementType)
		{
			return this.GetDatabaseTypeInternal(null, null, null, null, objByRefElementType, true, DOMDatabaseTypeKind.Unknown, objByRefElementType.Modifier | DOMDatabaseModifiers.IsByRef);
		}

		/// <summary>
		/// Same as the array case, but with the IsNullable flag.
		/// </summary>
		public DOMDatabaseType GetDatabaseNullableType(DOMDatabaseType objNullableElementType)
		{
			return this.GetDatabaseTypeInternal(null, null, null, null, objNullableElementType, true, DOMDatabaseTypeKind.Unknown, objNullableElementType.Modifier | DOMDatabaseModifiers.IsNullable);
		}

		/// <summary>
		/// Generic parameters live in namespace "*" and assembly "*" and point at the "*.*" type,
		/// so every parameter named T in any declaration shares one record. GetTypeNamespace
		/// returns "*" for generic parameters so that lookups find these records.
		/// </summary>
		public DOMDatabaseType GetDatabaseGenericParameterType(string strName)
		{
			this.EnsureTypes();
			return this.GetDatabaseTypeInternal(null, "*", strName, "*", this.GetDatabaseType("*.*"), true, DOMDatabaseTypeKind.Unknown, DOMDatabaseModifiers.Public);
		}

		/// <summary>
		/// Creates or finds the constructed form of a generic type with the given arguments. The
		/// generic definition is passed as the base-or-element type, so the new record's base is
		/// the definition itself.
		/// </summary>
		public DOMDatabaseType GetDatabaseGenericType(DOMDatabaseType objGenericType, DOMDatabaseType[] arrTypeArguments)
		{
			this.EnsureTypes();
			return this.GetDatabaseTypeInternal(objGenericType.DeclaringType, objGenericType.Namespace, objGenericType.Name, objGenericType.Assembly.Name, objGenericType, true, objGenericType.TypeKind, objGenericType.Modifier, arrTypeArguments);
		}

		/// <summary>
		/// Returns the id for an assembly name, creating an Assemblies row the first time a name is
		/// seen.
		/// </summary>
		private long GetDatabaseAssemblyId(string strAssembly)
		{
			EnsureAssemblies();
			DOMDatabaseAssembly objDatabaseAssembly = null;
			if (!mobjDBAssemblies.TryGetValue(strAssembly, out objDatabaseAssembly))
			{
				objDatabaseAssembly = CreateDatabaseAssemblyRecord(strAssembly);
				RegisterAssembly(objDatabaseAssembly);
			}
			return objDatabaseAssembly.Id;
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		internal DOMDatabaseAssembly GetDatabaseAssembly(long mlngAssembly)
		{
			EnsureAssemblies();
			DOMDatabaseAssembly objDatabaseAssembly = null;
			if (mobjDBAssembyIds.TryGetValue(mlngAssembly, out objDatabaseAssembly))
			{
				return objDatabaseAssembly;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Central find-or-create for type records. It normalises the name, computes the hash key
		/// and looks it up in mobjDBTypes; on a miss with blnCreateIfMissing it writes a record,
		/// with a base type chosen by the kind of type, and registers it. Every public
		/// GetDatabase*Type and CreateDatabaseType call ends here.
		/// </summary>
		private DOMDatabaseType GetDatabaseTypeInternal(DOMDatabaseType objDeclaringType, string strNamespace, string strName, string strAssembly, DOMDatabaseType objBaseTypeOrArrayElementType, bool blnCreateIfMissing, DOMDatabaseTypeKind enmTypeKind, DOMDatabaseModifiers enmModifier, params DOMDatabaseType[] arrTypeArguments)
		{
			this.EnsureTypes();
			DOMDatabaseType objDatabaseType = null;

			// Element-based types (array, pointer, by-ref, nullable) are identified by their
			// element, so any name, namespace or type arguments the caller passed are replaced by
			// the element's.
			if (DOMDatabaseType.HasElementType(enmModifier))
			{
				if (objBaseTypeOrArrayElementType == null)
				{
					throw new ArgumentNullException("objBaseTypeOrArrayElementType", "Array type cannot have a null element type.");
				}

				// Ignore assembly and name when dealing with element type
				strAssembly = objBaseTypeOrArrayElementType.Assembly.Name;
				strName = objBaseTypeOrArrayElementType.Name;
				strNamespace = objBaseTypeOrArrayElementType.Namespace;

				// Ignore type arguments when this is an element type.
				arrTypeArguments = null;
			}

			// Array types must come through GetDatabaseArrayType with an element type; a name
			// ending in "[]" here is rejected.
			if (this.IsArrayTypeName(strName))
			{
				throw new ArgumentOutOfRangeException("strName", "Type name should not include array signiture.");
			}

			// A name such as "List`1" is cut to "List"; the arity is carried in the hash key by
			// the argument list instead.
			if (this.IsGenericTypeName(strName))
			{
				strName = this.GetNonGenericTypeName(strName);
			}

			// The hash key is what makes records unique. Two requests that give the same key share
			// one record, so changing the key format splits or merges existing types.
			string strTypeKey = DOMDatabase.GetTypeHashKey(objDeclaringType, strName, strNamespace, arrTypeArguments, enmModifier, objBaseTypeOrArrayElementType);
			if (!mobjDBTypes.TryGetValue(strTypeKey, out objDatabaseType))
			{
				if (blnCreateIfMissing)
				{
					// Array records use System.Array as their base. That lookup does not create
					// it, so when System.Array is not loaded the base id is -1.
					if ((enmModifier & DOMDatabaseModifiers.IsArray) == DOMDatabaseModifiers.IsArray)
					{
						//Passing System.Array as dummy base type.
						objDatabaseType = this.CreateDatabaseTypeRecord(objDeclaringType, strNamespace, strName, strAssembly, this.GetDatabaseType(null, "System", "Array"), objBaseTypeOrArrayElementType, enmTypeKind, (long)enmModifier);
					}
					else if ((enmModifier & DOMDatabaseModifiers.IsPointer) == DOMDatabaseModifiers.IsPointer)
					{
						// Pointer and by-ref records use their element as both base and element
						// type.
						objDatabaseType = this.CreateDatabaseTypeRecord(objDeclaringType, strNamespace, strName, strAssembly, objBaseTypeOrArrayElementType, objBaseTypeOrArrayElementType, enmTypeKind, (long)enmModifier);
					}
					else if ((enmModifier & DOMDatabaseModifiers.IsByRef) == DOMDatabaseModifiers.IsByRef)
					{
						objDatabaseType = this.CreateDatabaseTypeRecord(objDeclaringType, strNamespace, strName, strAssembly, objBaseTypeOrArrayElementType, objBaseTypeOrArrayElementType, enmTypeKind, (long)enmModifier);
					}
					else if ((enmModifier & DOMDatabaseModifiers.IsNullable) == DOMDatabaseModifiers.IsNullable)
					{
						// Nullable records use System.Nullable over the element as their base; the
						// lookup key is "System.Nullable`1[<element key>]" and returns null when
						// that type has not been created.
						objDatabaseType = this.CreateDatabaseTypeRecord(objDeclaringType, strNamespace, strName, strAssembly, this.GetDatabaseType(null, "System", "Nullable", objBaseTypeOrArrayElementType), objBaseTypeOrArrayElementType, enmTypeKind, (long)enmModifier);
					}
					else
					{
						// Plain types keep the caller's base type and are the only kind that
						// stores type arguments.
						objDatabaseType = this.CreateDatabaseTypeRecord(objDeclaringType, strNamespace, strName, strAssembly, objBaseTypeOrArrayElementType, null, enmTypeKind, (long)enmModifier, arrTypeArguments);
					}

					// Registered under both the key and the new id, so later lookups by name or by
					// id find this record without going back to the database.
					mobjDBTypes[strTypeKey] = objDatabaseType;
					mobjDBTypeIds[objDatabaseType.Id] = objDatabaseType;

					// Keeps the generic parameter list used by GetAssignableSearchTypeIds up to
					// date.
					if (objDatabaseType.IsGenericParameter)
					{
						mobjDBGenericParamterTypes.Add(objDatabaseType);
					}

					if (objDatabaseType != null)
					{
						// Records the base type and every concrete type argument as referenced by
						// the new type. Generic parameters are left out, so "List<T>" references
						// only its base.
						objDatabaseType.AddReferencedEntity(objDatabaseType.BaseType);
						if ((arrTypeArguments != null) && (arrTypeArguments.Length > 0))
						{
							foreach (DOMDatabaseType objTypeArgument in arrTypeArguments)
							{
								if (!objTypeArgument.IsGenericParameter)
								{
									objDatabaseType.AddReferencedEntity(objTypeArgument);
								}
							}
						}
					}
				}
			}
			return objDatabaseType;
		}

		[Pure]
		protected string GetNonGenericTypeName(string strTypeName)
		{
			if (strTypeName != null)
			{
				int intTypeNameEndIndex = strTypeName.IndexOfAny(new char[] { '[', '<', '`' });
				if (intTypeNameEndIndex > 0)
				{
					return strTypeName.Substring(0, intTypeNameEndIndex);
				}
			}
			return strTypeName;
		}

		[Pure]
		protected bool IsGenericTypeName(string strTypeName)
		{
			return (strTypeName != null) && strTypeName.Contains('`');
		}

		/// <summary>
		/// Estimates lines of code over all types marked IsCode: each member adds its code's line
		/// count plus one, and a member without a Codes row adds 1. A type with a 10-line method
		/// and a field gives 11 + 1 = 12. The result is the raw scalar, which is DBNull when no
		/// rows match.
		/// </summary>
		public object GetDatabaseEstematedLineOfCodes()
		{
			StringBuilder objQuery = new StringBuilder();
			objQuery.Append("SELECT SUM(IFNULL([Codes].[Lines], 0) + 1) AS LineOfCodes ");
			objQuery.Append("FROM [Types] ");
			objQuery.Append("INNER JOIN [Members] ON [Types].[Id] = [Members].[Type] ");
			objQuery.Append("LEFT OUTER JOIN [Codes] ON [Members].[Id] = [Codes].[Member]");
			objQuery.AppendFormat("WHERE [Types].[Modifier] & {0} = {0}", (long)DOMDatabaseModifiers.IsCode);

			SQLiteCommand objCommand = this.CreateCommand(objQuery.ToString());
			return objCommand.ExecuteScalar();
		}

		/// <summary>
		/// Public find-or-create entry; an existing record with the same key is returned as is, and
		/// its base and kind are not changed.
		/// </summary>
		public DOMDatabaseType CreateDatabaseType(DOMDatabaseType objDeclaringType, string strNamespace, string strName, string strAssembly, DOMDatabaseType objBaseType, DOMDatabaseTypeKind enmTypeKind, DOMDatabaseModifiers enmModifierTypes, params DOMDatabaseType[] arrTypeArguments)
		{
			return GetDatabaseTypeInternal(objDeclaringType, strNamespace, strName, strAssembly, objBaseType, true, enmTypeKind, enmModifierTypes, arrTypeArguments);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns the id of a name, creating a Names row the first time the text is seen. Null or
		/// empty text returns -1 and creates nothing, which is the "no name" value stored in rows.
		/// </summary>
		internal long GetDatabaseNameId(string strName)
		{
			EnsureNames();
			long lngNameId = -1;
			if (!string.IsNullOrEmpty(strName) && !mobjDBNames.TryGetValue(strName, out lngNameId))
			{
				lngNameId = CreateDatabaseNameId(strName);
				RegisterDatabaseName(lngNameId, strName);
			}
			return lngNameId;
		}

		/// <summary>
		/// Unknown ids, including -1, give an empty string rather than null.
		/// </summary>
		internal string GetDatabaseName(long lngNameId)
		{
			EnsureNames();
			string strName = null;
			mobjDBNameIds.TryGetValue(lngNameId, out strName);
			if (strName == null)
			{
				return string.Empty;
			}
			return strName;
		}

		/// <summary>
		/// Pre-increments, so ids continue after the largest one EnsureNames saw. This relies on
		/// EnsureNames having run, which GetDatabaseNameId makes sure of.
		/// </summary>
		private long CreateDatabaseNameId(string strName)
		{
			this.EnsureTransaction();
			mlngDBCurrentNameID++;
			mobjDBTransaction.CreateDatabaseNameId(strName, mlngDBCurrentNameID);
			return mlngDBCurrentNameID;
		}
		#endregion

		#region DOMDatabaseFile Methods
		/// <summary>
		/// Writes the type-file row and mirrors it in memory. Nothing checks for an existing
		/// relation, so a second call for the same pair adds a second row and repeats the entry in
		/// both lists.
		/// </summary>
		internal void CreateDatabaseFileRelation(DOMDatabaseType objType, DOMDatabaseFile objFile)
		{
			EnsureTransaction();
			mobjDBTransaction.CreateDatabaseFileTypeRelation(objType.Id, objFile.Id);
			RegisterTypeFileRelation(objType, objFile);
		}

		/// <summary>
		/// Keeps mobjDBTypeFiles and mobjDBFileTypes in step, creating each list on first use.
		/// </summary>
		private void RegisterTypeFileRelation(DOMDatabaseType objType, DOMDatabaseFile objFile)
		{
			List<DOMDatabaseFile> objTypeFiles = null;
			if (!mobjDBTypeFiles.TryGetValue(objType.Id, out objTypeFiles))
			{
				mobjDBTypeFiles[objType.Id] = objTypeFiles = new List<DOMDatabaseFile>();
			}
			objTypeFiles.Add(objFile);

			List<DOMDatabaseType> objFileTypes = null;
			if (!mobjDBFileTypes.TryGetValue(objFile.Id, out objFileTypes))
			{
				mobjDBFileTypes[objFile.Id] = objFileTypes = new List<DOMDatabaseType>();
			}
			objFileTypes.Add(objType);
		}
		#endregion

		#region Code Solution
		/// <summary>
		/// Loads the whole CodeSolutions table once, keyed by code reference id; later rows with
		/// the same id replace earlier ones.
		/// </summary>
		private void EnsureSolutions()
		{
			if (this.mobjCodeSolutionsByCodeId == null)
			{
				this.mobjCodeSolutionsByCodeId = new Dictionary<long, DOMDatabaseCodeSolution>();
				using (IDataReader objReader = this.GetReader("SELECT [CodeId],[SolutionId],[Complexity] FROM [CodeSolutions]"))
				{
					while (objReader.Read())
					{
						long lngCodeId = objReader.GetInt64(0);
						long lngSolutionNameId = objReader.GetInt64(1);
						int intComplexity = objReader.GetInt32(2);

						mobjCodeSolutionsByCodeId[lngCodeId] = new DOMDatabaseCodeSolution(this, lngCodeId, lngSolutionNameId, intComplexity);
					}
				}
			}
		}

		/// <summary>
		/// Returns DOMDatabaseCodeSolution.Empty rather than null whenever the entity is null, is
		/// not a type, event, property, field or method, has no reference, or has no stored
		/// solution.
		/// </summary>
		internal DOMDatabaseCodeSolution GetDatabaseCodeSolution(DOMDatabaseEntity objDatabaseEntity)
		{
			if (objDatabaseEntity != null)
			{
				bool blnIsEligible = false;
				blnIsEligible = IsCodeSolutionEntity(objDatabaseEntity);
				if (blnIsEligible)
				{
					DOMDatabaseCodeReference objReference = objDatabaseEntity.Reference;
					if (objReference != null)
					{
						EnsureSolutions();
						DOMDatabaseCodeSolution objSolution = null;
						if (mobjCodeSolutionsByCodeId.TryGetValue(objReference.Id, out objSolution))
						{
							return objSolution;
						}
					}
				}
			}
			return DOMDatabaseCodeSolution.Empty;
		}

		/// <summary>
		/// Only types, events, properties, fields and methods can carry a solution; any other kind,
		/// and null, gives false.
		/// </summary>
		private static bool IsCodeSolutionEntity(DOMDatabaseEntity objDatabaseEntity)
		{
			bool blnIsEligible = false;
			if (objDatabaseEntity != null)
			{
				switch (objDatabaseEntity.Kind)
				{
					case DOMDatabaseEntityKind.Type:
					case DOMDatabaseEntityKind.Event:
					case DOMDatabaseEntityKind.Property:
					case DOMDatabaseEntityKind.Field:
					case DOMDatabaseEntityKind.Method:
						blnIsEligible = true;
						break;
				}
			}
			return blnIsEligible;
		}

		/// <summary>
		/// Writes a solution row keyed by the entity's code reference id and returns a matching
		/// object. The row is not added to mobjCodeSolutionsByCodeId; that cache is filled only by
		/// EnsureSolutions. Entities that cannot carry a solution get Empty and no row. Any failure
		/// is wrapped in DOMException.
		/// </summary>
		internal DOMDatabaseCodeSolution CreateDatabaseCodeSolution(DOMDatabaseEntity objDatabaseEntity, string strSolution, int intComplexity)
		{
			try
			{
				if (IsCodeSolutionEntity(objDatabaseEntity))
				{
					this.EnsureTransaction();
					// Reading Reference may create a code reference record through
					// GetDatabaseCodeReference.
					long lngCodeId = objDatabaseEntity.Reference.Id;
					long lngSolutionNameId = this.GetDatabaseNameId(strSolution);
					mobjDBTransaction.CreateDatabaseCodeSolution(lngCodeId, lngSolutionNameId, intComplexity);
					return new DOMDatabaseCodeSolution(this, lngCodeId, lngSolutionNameId, intComplexity);
				}
				return DOMDatabaseCodeSolution.Empty;
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}
		#endregion

		#region DOMDatabaseAssembly

		/// <summary>
		/// Pre-increments the assembly counter, which EnsureAssemblies has raised to the largest
		/// stored id because GetDatabaseAssemblyId calls it first.
		/// </summary>
		private DOMDatabaseAssembly CreateDatabaseAssemblyRecord(string strAssembly)
		{
			try
			{
				this.EnsureTransaction();
				this.mlngDBCurrentAssemblyID++;
				long lngNameId = this.GetDatabaseNameId(strAssembly);
				mobjDBTransaction.CreateDatabaseAssembly(this.mlngDBCurrentAssemblyID, lngNameId);
				return new DOMDatabaseAssembly(this, this.mlngDBCurrentAssemblyID, lngNameId);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}
		#endregion

		#region DOMDatabaseType implementation

		/// <summary>
		/// Writes one dependency row from the referencing code reference to the referenced one; any
		/// counting of repeats is left to the transaction.
		/// </summary>
		internal void CreateDatabaseCodeDependency(DOMDatabaseCodeReference objReferencingCode, DOMDatabaseCodeReference objReferencedCode)
		{
			this.EnsureTransaction();
			long lngReferencingCodeRerenceId = objReferencingCode.Id;
			long lngReferencedCodeRerenceId = objReferencedCode.Id;
			mobjDBTransaction.CreateDatabaseCodeDependency(lngReferencingCodeRerenceId, lngReferencedCodeRerenceId);
		}

		/// <summary>
		/// The three factory methods below only bind new helper objects to this database; no query
		/// runs until those helpers are used.
		/// </summary>
		public DOMDatabaseQuery CreateQuery()
		{
			return new DOMDatabaseQuery(this);
		}

		public DOMDatabaseReport CreateReport(IDOMDatabaseReportClient objReportClient)
		{
			return DOMDatabaseReport.Create(this, objReportClient);
		}

		public DOMDatabaseQueryBuilder CreateQueryBuilder()
		{
			return new DOMDatabaseQueryBuilder(this);
		}

		/// <summary>
		/// Writes a Types row and returns a new object in Loading status. Missing base, element and
		/// declaring types are stored as -1, and the argument count is 0 when no arguments are
		/// given. The direct base is registered in memory at once, but its ancestors reach this
		/// type only at the next flatten, which Commit runs.
		/// </summary>
		private DOMDatabaseType CreateDatabaseTypeRecord(DOMDatabaseType objDeclaringType, string strNamespace, string strName, string strAssembly, DOMDatabaseType objBaseType, DOMDatabaseType objElementType, DOMDatabaseTypeKind enmTypeKind, long lngModifier, params DOMDatabaseType[] arrTypeArguments)
		{
			try
			{
				this.EnsureTransaction();
				// The id is taken before the name and assembly lookups; those use their own
				// counters, so the order does not change the result.
				this.mlngDBCurrentTypeID++;
				long lngNamespaceIdId = this.GetDatabaseNameId(strNamespace);
				long lngNameId = this.GetDatabaseNameId(strName);
				long lngBaseTypeID = objBaseType != null ? objBaseType.Id : -1;
				long lngAssemblyId = this.GetDatabaseAssemblyId(strAssembly);
				long lngElementId = objElementType != null ? objElementType.Id : -1;
				long lngDeclaringTypeId = objDeclaringType != null ? objDeclaringType.Id : -1;
				int intTypeArgumentsCount = arrTypeArguments != null ? arrTypeArguments.Length : 0;
				int intKind = (int)enmTypeKind;
				this.mobjDBTransaction.CreateDatabaseType(lngNamespaceIdId, lngNameId, lngBaseTypeID, intTypeArgumentsCount, this.mlngDBCurrentTypeID, lngAssemblyId, lngElementId, lngDeclaringTypeId, intKind, lngModifier);

				// Ids at or below 0 are ignored by both register methods, so a type with no base
				// (-1) gets no inheritance entry.
				RegisterTypeFlattenedBaseTypes(this.mlngDBCurrentTypeID, lngBaseTypeID);
				RegisterTypeBaseTypes(this.mlngDBCurrentTypeID, lngBaseTypeID);

				if (arrTypeArguments != null)
				{
					for (int intIndex = 0; intIndex < arrTypeArguments.Length; intIndex++)
					{
						// Each argument is written with its position, and EnsureTypes reads them
						// back ordered by that position.
						CreateDatabaseTypeArgumentRecord(this.mlngDBCurrentTypeID, arrTypeArguments[intIndex], intIndex);
						RegisterTypeArgument(this.mlngDBCurrentTypeID, arrTypeArguments[intIndex]);
					}
				}
				return new DOMDatabaseType(this, DOMDatabaseStatus.Loading, this.mlngDBCurrentTypeID, lngNameId, lngNamespaceIdId, lngBaseTypeID, intTypeArgumentsCount, lngAssemblyId, lngElementId, lngDeclaringTypeId, intKind, lngModifier, false);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Appends to the type's argument list, creating the list on first use.
		/// </summary>
		private void RegisterTypeArgument(long lngTypeId, DOMDatabaseType objTypeArgument)
		{
			List<DOMDatabaseType> objTypeArguments;
			if (!mobjDBTypeArguments.TryGetValue(lngTypeId, out objTypeArguments))
			{
				objTypeArguments = new List<DOMDatabaseType>();
				mobjDBTypeArguments[lngTypeId] = objTypeArguments;
			}
			objTypeArguments.Add(objTypeArgument);
		}

		/// <summary>
		/// Stores an implemented interface the same way as a base class in memory, both in the
		/// flattened ancestor list and in the direct base and derived maps, so searches treat
		/// interfaces and bases alike.
		/// </summary>
		internal void CreateDatabaseTypeInterfaceRecord(DOMDatabaseType objDatabaseType, DOMDatabaseType objInterfaceType)
		{
			try
			{
				this.EnsureTransaction();
				long lngTypeId = objDatabaseType.Id;
				long lngBaseClassOrInterfaceId = objInterfaceType.Id;
				this.mobjDBTransaction.CreateDatabaseTypeInterface(lngTypeId, lngBaseClassOrInterfaceId);

				RegisterTypeFlattenedBaseTypes(lngTypeId, lngBaseClassOrInterfaceId);
				RegisterTypeBaseTypes(lngTypeId, lngBaseClassOrInterfaceId);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Writes one TypeArguments row at the given position; wraps any failure in DOMException.
		/// </summary>
		private void CreateDatabaseTypeArgumentRecord(long lngTypeId, DOMDatabaseType objGenericArgumentType, int intIndex)
		{
			try
			{
				this.EnsureTransaction();
				long lngArgumentTypeId = objGenericArgumentType.Id;
				this.mobjDBTransaction.CreateDatabaseTypeArgument(lngTypeId, lngArgumentTypeId, intIndex);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Adds a direct ancestor to the type's inheritance list unless it is already there. Ids of
		/// 0 or less are skipped, so -1 never becomes an ancestor.
		/// </summary>
		private void RegisterTypeFlattenedBaseTypes(long lngTypeId, long lngBaseClassOrInterfaceId)
		{
			if (lngBaseClassOrInterfaceId > 0)
			{
				List<long> lngInheritedTypes = null;
				if (!mobjDBTypeInheritance.TryGetValue(lngTypeId, out lngInheritedTypes))
				{
					lngInheritedTypes = new List<long>();
					mobjDBTypeInheritance[lngTypeId] = lngInheritedTypes;
				}
				if (!lngInheritedTypes.Contains(lngBaseClassOrInterfaceId))
				{
					lngInheritedTypes.Add(lngBaseClassOrInterfaceId);
				}
			}
		}

		/// <summary>
		/// Records a direct base in both directions: the base in the type's list and the type in
		/// the base's derived list. Duplicates are skipped, and ids of 0 or less are ignored.
		/// </summary>
		private void RegisterTypeBaseTypes(long lngTypeId, long lngBaseTypeId)
		{
			if (lngBaseTypeId > 0)
			{
				List<long> lngBaseTypes = null;
				if (!mobjDBTypeBaseTypes.TryGetValue(lngTypeId, out lngBaseTypes))
				{
					lngBaseTypes = new List<long>();
					mobjDBTypeBaseTypes[lngTypeId] = lngBaseTypes;
				}
				if (!lngBaseTypes.Contains(lngBaseTypeId))
				{
					lngBaseTypes.Add(lngBaseTypeId);
				}

				List<long> lngDerivedTypes = null;
				if (!mobjDBTypeDerivedTypes.TryGetValue(lngBaseTypeId, out lngDerivedTypes))
				{
					lngDerivedTypes = new List<long>();
					mobjDBTypeDerivedTypes[lngBaseTypeId] = lngDerivedTypes;
				}
				if (!lngDerivedTypes.Contains(lngTypeId))
				{
					lngDerivedTypes.Add(lngTypeId);
				}
			}
		}
		#endregion

		#region DOMDatabaseMember implementation

		/// <summary>
		/// Overload for members that have no owning member; it forwards null as the owner.
		/// </summary>
		internal DOMDatabaseMember CreateDatabaseMemberRecored(DOMDatabaseType objDatabaseType, string strName, DOMDatabaseType objMemberType, DOMDatabaseEntityKind enmMemberKind, DOMDatabaseModifiers enmModifier, DOMDatabaseFile objFile, int intFileLine, DOMDatabaseMember objOverridedMember)
		{
			return CreateDatabaseMemberRecored(objDatabaseType, strName, objMemberType, enmMemberKind, enmModifier, null, objFile, intFileLine, objOverridedMember);
		}

		/// <summary>
		/// Writes a Members row for a non-method member, with argument and parameter counts of 0.
		/// The owner, file and overridden member are stored as -1 when absent.
		/// </summary>
		internal DOMDatabaseMember CreateDatabaseMemberRecored(DOMDatabaseType objDatabaseType, string strName, DOMDatabaseType objMemberType, DOMDatabaseEntityKind enmMemberKind, DOMDatabaseModifiers enmModifier, DOMDatabaseMember objOwnerMember, DOMDatabaseFile objMemberFile, int intFileLine, DOMDatabaseMember objOverridedMember)
		{
			try
			{
				this.EnsureTransaction();
				// Seeds the member counter from MAX(Id) on first use so new ids follow the stored
				// ones.
				this.EnsureMembers();
				long lngDeclaringTypeId = objDatabaseType.Id;
				long lngMemberTypeId = objMemberType.Id;
				long lngNameId = this.GetDatabaseNameId(strName);
				// The counter already holds the next free id; it is used first and incremented
				// only after the write.
				long lngMemberId = mlngDBCurrentMemberID;
				long lngModifiers = (long)enmModifier;
				int intMemberKind = (int)enmMemberKind;
				long lngOwnerMemberId = objOwnerMember != null ? objOwnerMember.Id : -1;
				long lngFileId = objMemberFile != null ? objMemberFile.Id : -1;
				long lngOverridedMemberId = objOverridedMember != null ? objOverridedMember.Id : -1;
				this.mobjDBTransaction.CreateDatabaseMember(lngMemberId, lngDeclaringTypeId, lngNameId, lngMemberTypeId, intMemberKind, lngModifiers, 0, 0, lngOwnerMemberId, lngFileId, intFileLine, lngOverridedMemberId);
				this.mlngDBCurrentMemberID++;
				return new DOMDatabaseMember(this, DOMDatabaseStatus.Loading, lngMemberId, lngNameId, lngDeclaringTypeId, lngMemberTypeId, intMemberKind, lngModifiers, lngFileId, intFileLine, lngOverridedMemberId, false);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Writes a MemberVariables row with the next variable id, which EnsureVariables seeds from
		/// MAX(Id) + 1 on first use.
		/// </summary>
		internal DOMDatabaseMemberVariable CreateDatabaseMemberVariableRecored(DOMDatabaseMember objDatabaseMember, string strName, DOMDatabaseType objVariableType)
		{
			try
			{
				this.EnsureTransaction();
				this.EnsureVariables();
				long lngId = this.mlngDBCurrentVariableID;
				long lngNameId = this.GetDatabaseNameId(strName);
				long lngTypeId = objVariableType.Id;
				long lngMemberId = objDatabaseMember.Id;
				this.mlngDBCurrentVariableID++;
				this.mobjDBTransaction.CreateDatabaseMemberVariable(lngId, lngMemberId, lngNameId, lngTypeId);
				return new DOMDatabaseMemberVariable(objDatabaseMember, lngId, lngNameId, lngTypeId);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}
		
		/// <summary>
		/// Writes a parameter row for a method. IsGeneric is taken from whether the parameter type
		/// is a generic parameter, and the method search uses that flag to let such a slot match
		/// any argument type.
		/// </summary>
		internal DOMDatabaseMethodParameter CreateDatabaseMethodParameterRecored(DOMDatabaseMethod objDatabaseMethod, string strName, int intIndex, DOMDatabaseType objParameterType, bool blnIsParamArray)
		{
			try
			{
				this.EnsureTransaction();
				this.EnsureParameters();
				long lngId = this.mlngDBCurrentParameterID;
				long lngMemberId = objDatabaseMethod.Id;
				long lngTypeId = objParameterType.Id;
				long lngNameId = this.GetDatabaseNameId(strName);
				bool blnIsGeneric = objParameterType.IsGenericParameter;
				this.mlngDBCurrentParameterID++;
				this.mobjDBTransaction.CreateDatabaseMemberParameter(lngId, lngMemberId, lngNameId, intIndex, lngTypeId, blnIsParamArray, blnIsGeneric);
				return new DOMDatabaseMethodParameter(this, lngId, objDatabaseMethod, lngNameId, lngTypeId, blnIsParamArray, blnIsGeneric);
			}
			catch (Exception objException)
			{
				// Unlike the other create methods, this one wraps the failure without a message.
				throw new DOMException(objException);
			}
		}

		/// <summary>
		/// Writes a parameter row for a non-method member, such as an indexer, with the
		/// params-array and generic flags both false.
		/// </summary>
		internal DOMDatabaseMemberParameter CreateDatabaseMemberParameterRecored(DOMDatabaseMember objDatabaseMember, string strName, int intIndex, DOMDatabaseType objParameterType)
		{
			try
			{
				this.EnsureTransaction();
				this.EnsureParameters();
				long lngId = this.mlngDBCurrentParameterID;
				long lngMemberId = objDatabaseMember.Id;
				long lngTypeId = objParameterType.Id;
				long lngNameId = this.GetDatabaseNameId(strName);
				this.mlngDBCurrentParameterID++;
				this.mobjDBTransaction.CreateDatabaseMemberParameter(lngId, lngMemberId, lngNameId, intIndex, lngTypeId, false, false);
				return new DOMDatabaseMemberParameter(this, lngId, objDatabaseMember, lngNameId, lngTypeId);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Writes one MemberArguments row at the given position. The argument row has no id of its
		/// own.
		/// </summary>
		internal DOMDatabaseMethodArgument CreateDatabaseMethodArgumentRecored(DOMDatabaseMethod objDatabaseMethod, DOMDatabaseType objGenericArgumentType, int intIndex)
		{
			try
			{
				this.EnsureTransaction();
				long lngMemberId = objDatabaseMethod.Id;
				long lngArgumentTypeId = objGenericArgumentType.Id;
				mobjDBTransaction.CreateDatabaseMemberArgument(lngMemberId, lngArgumentTypeId, intIndex);
				return new DOMDatabaseMethodArgument(this, objDatabaseMethod, lngArgumentTypeId);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Stores the DllImport entry point and module as name ids; an empty or null value is
		/// stored as -1.
		/// </summary>
		internal void CreateDatabaseMemberDllImportRecored(DOMDatabaseMember objDatabaseMember, string strEntryPoint, string strModule)
		{
			try
			{
				this.EnsureTransaction();
				long lngMemberId = objDatabaseMember.Id;
				long lngEntryPointId = GetDatabaseNameId(strEntryPoint);
				long lngModulePoint = GetDatabaseNameId(strModule);
				mobjDBTransaction.CreateDatabaseMemberDllImport(lngMemberId, lngEntryPointId, lngModulePoint);
			}
			catch (Exception objException)
			{
				throw new DOMException("Could not create member parameter record.", objException);
			}
		}

		/// <summary>
		/// Gives the member id when the entity is a member and -1 for any other entity.
		/// </summary>
		private long GetReferenceMemberId(DOMDatabaseEntity objEntryReference)
		{
			DOMDatabaseMember objMemberRefrence = objEntryReference as DOMDatabaseMember;
			if (objMemberRefrence != null)
			{
				return objMemberRefrence.Id;
			}
			return -1;
		}

		/// <summary>
		/// Gives the type id for a type, the declaring type id for a member, and -1 for anything
		/// else.
		/// </summary>
		private long GetReferenceTypeId(DOMDatabaseEntity objEntryReference)
		{
			DOMDatabaseType objTypeRefrence = objEntryReference as DOMDatabaseType;
			if (objTypeRefrence != null)
			{
				return objTypeRefrence.Id;
			}
			DOMDatabaseMember objMemberRefrence = objEntryReference as DOMDatabaseMember;
			if (objMemberRefrence != null)
			{
				return objMemberRefrence.DeclaringTypeId;
			}
			return -1;
		}

		/// <summary>
		/// Wraps an already stored code id; nothing is read or written here.
		/// </summary>
		internal DOMDatabaseCode GetDatabaseCode(DOMDatabaseMethod objDatabaseMethod, long lngCodeId)
		{
			return new DOMDatabaseCode(lngCodeId, objDatabaseMethod, true);
		}

		/// <summary>
		/// Writes a Codes row with the line count and returns the new code object; the code id
		/// comes from the counter that EnsureCodes seeds.
		/// </summary>
		internal DOMDatabaseCode CreateDatabaseMemberCode(DOMDatabaseMethod objDatabaseMethod, int intLineOfCodes)
		{
			EnsureTransaction();
			EnsureCodes();
			long lngId = mlngDBCurrentCodeID;
			long lngMemberId = objDatabaseMethod.Id;
			mobjDBTransaction.CreateDatabaseMemberCode(lngMemberId, lngId, intLineOfCodes);
			mlngDBCurrentCodeID++;
			return new DOMDatabaseCode(lngId, objDatabaseMethod, false);
		}

		/// <summary>
		/// Writes a Members row of kind Method with its argument and parameter counts. A null
		/// return type is stored as 0 rather than -1; constructors are created this way. The
		/// returned method starts in Loading status with no code id (-1).
		/// </summary>
		internal DOMDatabaseMethod CreateDatabaseMethodRecored(DOMDatabaseType objDatabaseType, string strName, int intParameters, int intArguments, DOMDatabaseType objReturnType, DOMDatabaseModifiers enmModifier, DOMDatabaseMember objOwnerMember, DOMDatabaseFile objFile, int intFileLine, DOMDatabaseMethod objOverridedMethod)
		{
			EnsureTransaction();
			EnsureMembers();
			long lngDeclaringTypeId = objDatabaseType.Id;
			long lngReturnTypeId = objReturnType != null ? objReturnType.Id : 0;
			long lngNameId = this.GetDatabaseNameId(strName);
			long lngMemberId = mlngDBCurrentMemberID;
			long lngOwnerMemberId = objOwnerMember != null ? objOwnerMember.Id : -1;
			long lngModifiers = (long)enmModifier;
			long lngFileId = objFile != null ? objFile.Id : -1;
			long lngOverridedMethodId = objOverridedMethod != null ? objOverridedMethod.Id : -1;

			mobjDBTransaction.CreateDatabaseMember(lngMemberId, lngDeclaringTypeId, lngNameId, lngReturnTypeId, (int)DOMDatabaseEntityKind.Method, lngModifiers, intArguments, intParameters, lngOwnerMemberId, lngFileId, intFileLine, lngOverridedMethodId);
			mlngDBCurrentMemberID++;
			return new DOMDatabaseMethod(this, DOMDatabaseStatus.Loading, lngMemberId, lngNameId, lngDeclaringTypeId, lngReturnTypeId, intArguments, intParameters, lngModifiers, lngOwnerMemberId, lngFileId, intFileLine, -1, lngOverridedMethodId, false);
		}

		#endregion

		#region DOMDatabaseQuery

		/// <summary>
		/// Evaluates each query item into one result group, choosing the search by the item's
		/// concrete class. An item already present in the results is not searched again; a new
		/// group wrapping the cached one is added instead. BindTypeGroups runs once all groups are
		/// in.
		/// </summary>
		internal DOMDatabaseResults SearchTypes(DOMDatabaseQuery objDatabaseQuery)
		{
			this.EnsureConnection();

			DOMDatabaseResults objResults = new DOMDatabaseResults();

			//Iterating query items, this will also result i a group results list.
			foreach (DOMDatabaseQueryItem objQueryItem in objDatabaseQuery.QueryItems)
			{
				//Verify that this query item is not allready in teh results
				//this will happen when another query using it allready with its reuslts.
				if (!objResults.Contains(objQueryItem))
				{
					//Cheking query item type.
					DOMDatabaseMethodQueryItem objMethodQueryItem = objQueryItem as DOMDatabaseMethodQueryItem;
					if (objMethodQueryItem != null)
					{
						//Query item is for method search.
						this.SearchTypesWithMethod(objResults, objMethodQueryItem);
					}
					else
					{
						DOMDatabaseMemberQueryItem objMemberQueryItem = objQueryItem as DOMDatabaseMemberQueryItem;
						if (objMemberQueryItem != null)
						{
							//Query item is for member search.
							this.SearchTypesWithMember(objResults, objMemberQueryItem);
						}
						else
						{
							DOMDatabaseEventQueryItem objEventQueryItem = objQueryItem as DOMDatabaseEventQueryItem;
							if (objEventQueryItem != null)
							{
								//Query item is for event search.
								this.SearchTypesWithEvent(objResults, objEventQueryItem);
							}
							else
							{
								DOMDatabaseCastQueryItem objCastQueryItem = objQueryItem as DOMDatabaseCastQueryItem;
								if (objCastQueryItem != null)
								{
									//Query item is for cast search.
									this.SearchTypesThatCanCast(objResults, objCastQueryItem);
								}
								else
								{
									DOMDatabaseAssignableFromQueryItem objAssignableFromQueryItem = objQueryItem as DOMDatabaseAssignableFromQueryItem;
									if (objAssignableFromQueryItem != null)
									{
										//Query item is for assignable from search.
										this.SearchTypesThatAreAssignableFrom(objResults, objAssignableFromQueryItem);
									}
									else
									{
										DOMDatabaseTypeArgumentsQueryItem objTypeArgumentsQueryItem = objQueryItem as DOMDatabaseTypeArgumentsQueryItem;
										if (objTypeArgumentsQueryItem != null)
										{
											//Query item is for type arguments search.
											this.SearchTypesThatCanCreateWithTypeArguments(objResults, objTypeArgumentsQueryItem);
										}
										else
										{
											DOMDatabaseTypeNameQueryItem objTypeNameQueryItem = objQueryItem as DOMDatabaseTypeNameQueryItem;
											if (objTypeNameQueryItem != null)
											{
												//Query item is for type name search.
												this.SearchTypesByTypeName(objResults, objTypeNameQueryItem);
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					//Query item allready esixts in the results, so we need to get it.
					DOMDatabaseGroupResults objCachedResult = objResults.GetGroupByQueryItem(objQueryItem);

					//Just verify result bad be found.
					if (objCachedResult != null)
					{
						//Querying name that had alreay acoured.
						DOMDatabaseGroupResults objNewResult = new DOMDatabaseGroupResults(objQueryItem);
						objNewResult.AddGroup(objCachedResult);
						objResults.AddGroup(objNewResult);
					}
				}
			}
			// Runs after every item has been added, so bindings can see all groups.
			objResults.BindTypeGroups();
			return objResults;
		}

		/// <summary>
		/// Scans every loaded type in memory, keeps those that accept the query's type arguments
		/// and are accessible from the query context, and adds them as one group. Types must
		/// already be loaded, since mobjDBTypeIds is null before EnsureTypes.
		/// </summary>
		private void SearchTypesThatCanCreateWithTypeArguments(DOMDatabaseResults objResults, DOMDatabaseTypeArgumentsQueryItem objTypeArgumentsQuery)
		{
			List<DOMDatabaseType> objFilteredTypes = new List<DOMDatabaseType>();
			foreach (DOMDatabaseType objDatabaseType in this.mobjDBTypeIds.Values)
			{
				if (objDatabaseType.CanCreateWithTypeArguments(objTypeArgumentsQuery.TypeArguments))
				{
					objFilteredTypes.Add(objDatabaseType);
				}
			}

			DOMDatabaseGroupResults objResultGroup = new DOMDatabaseGroupResults(objTypeArgumentsQuery);
			foreach (DOMDatabaseType objType in objFilteredTypes)
			{
				// The accessibility filter runs as a second pass over the candidates; an empty
				// result still adds an empty group.
				if (objType.IsAccessibleFrom(objTypeArgumentsQuery.Context))
				{
					objResultGroup.AddType(objType);
				}

			}
			objResults.AddGroup(objResultGroup);
		}

		/// <summary>
		/// Same two-pass in-memory scan as the type-argument search, keeping types that are
		/// assignable from the query type and accessible from its context.
		/// </summary>
		private void SearchTypesThatAreAssignableFrom(DOMDatabaseResults objResults, DOMDatabaseAssignableFromQueryItem objAssignableFromQuery)
		{
			List<DOMDatabaseType> objFilteredTypes = new List<DOMDatabaseType>();
			foreach (DOMDatabaseType objDatabaseType in this.mobjDBTypeIds.Values)
			{
				if (objDatabaseType.IsAssignableFrom(objAssignableFromQuery.AssignableFromType))
				{
					objFilteredTypes.Add(objDatabaseType);
				}
			}

			DOMDatabaseGroupResults objResultGroup = new DOMDatabaseGroupResults(objAssignableFromQuery);
			foreach (DOMDatabaseType objType in objFilteredTypes)
			{
				if (objType.IsAccessibleFrom(objAssignableFromQuery.Context))
				{
					objResultGroup.AddType(objType);
				}

			}
			objResults.AddGroup(objResultGroup);
		}

		/// <summary>
		/// Same two-pass in-memory scan, keeping types that can be cast to the query type and are
		/// accessible from its context.
		/// </summary>
		private void SearchTypesThatCanCast(DOMDatabaseResults objResults, DOMDatabaseCastQueryItem objCastQuery)
		{
			List<DOMDatabaseType> objFilteredTypes = new List<DOMDatabaseType>();
			foreach (DOMDatabaseType objDatabaseType in this.mobjDBTypeIds.Values)
			{
				if (objDatabaseType.CanCastTo(objCastQuery.CastToType))
				{
					objFilteredTypes.Add(objDatabaseType);
				}
			}

			DOMDatabaseGroupResults objResultGroup = new DOMDatabaseGroupResults(objCastQuery);
			foreach (DOMDatabaseType objType in objFilteredTypes)
			{
				if (objType.IsAccessibleFrom(objCastQuery.Context))
				{
					objResultGroup.AddType(objType);
				}

			}
			objResults.AddGroup(objResultGroup);
		}

		/// <summary>
		/// Matches loaded types by name and namespace ids. A null name or namespace yields -2 from
		/// GetSearchNameIds and is treated as matching anything; a name with no match yields -1.
		/// The group is added even when no type qualifies.
		/// </summary>
		private void SearchTypesByTypeName(DOMDatabaseResults objResults, DOMDatabaseTypeNameQueryItem objTypeNameQuery)
		{
			List<DOMDatabaseType> objFilteredTypes = new List<DOMDatabaseType>();

			// Both lookups go through GetSearchNameIds, so the query's comparison flags (contains,
			// starts with and so on) apply to names and namespaces alike.
			long[] lngNameIds = this.GetSearchNameIds(objTypeNameQuery.Name);
			long[] lngNamespaceIds = this.GetSearchNameIds(objTypeNameQuery.Namespace);

			// With Name "List" and no Namespace the ids are, for example, [7] and [-2]: the name
			// is filtered by id 7 and any namespace is accepted. A Name that matches nothing gives
			// [-1], and the scan below does not run.
			bool blnIsFilteringName = (lngNameIds.Length > 0) && (lngNameIds[0] != -1);
			bool blnIgnoreNamespace = (lngNameIds.Length > 0) && (lngNamespaceIds[0] != -1);
			bool blnIgnoreName = (lngNameIds.Length > 0) && (lngNameIds[0] == -2);
			bool blnIsFilteringNamespace = (lngNameIds.Length > 0) && (lngNamespaceIds[0] == -2);

			// The scan runs only when the name lookup did not give -1 and one of the namespace
			// conditions holds; otherwise the group stays empty.
			if ((blnIsFilteringName || blnIgnoreName))
			{
				if (blnIgnoreNamespace || blnIsFilteringNamespace)
				{
					foreach (DOMDatabaseType objDatabaseType in this.mobjDBTypeIds.Values)
					{
						bool blnNameAccepted = false;
						bool blnNamespaceAccepted = false;

						if (!blnIgnoreName)
						{
							foreach (long lngNameId in lngNameIds)
							{
								if (objDatabaseType.NameId == lngNameId)
								{
									blnNameAccepted = true;
									break;
								}
							}
						}
						else
						{
							blnNameAccepted = true;
						}

						// Namespace ids are tested only for types whose name was already accepted.
						if (blnNameAccepted)
						{
							if (!blnIsFilteringNamespace)
							{
								foreach (long lngNamespaceId in lngNamespaceIds)
								{
									if (objDatabaseType.NamespaceId == lngNamespaceId)
									{
										blnNamespaceAccepted = true;
										break;
									}
								}
							}
							else
							{
								blnNamespaceAccepted = true;
							}

							if (blnNamespaceAccepted)
							{
								// Accessibility is checked last, against the query's context type.
								if (blnNameAccepted && objDatabaseType.IsAccessibleFrom(objTypeNameQuery.Context))
								{
									objFilteredTypes.Add(objDatabaseType);
								}
							}
						}
					}
				}
			}

			DOMDatabaseGroupResults objResultGroup = new DOMDatabaseGroupResults(objTypeNameQuery);
			foreach (DOMDatabaseType objType in objFilteredTypes)
			{
				objResultGroup.AddType(objType);
			}
			objResults.AddGroup(objResultGroup);
		}

		/// <summary>
		/// Builds SQL that returns each type having a member matching the query, then groups the
		/// distinct loaded types through GetSearchedTypesGroup. Name, static and member-type
		/// conditions are added to the Members join, while context and read/write conditions go
		/// into the WHERE clause.
		/// </summary>
		private void SearchTypesWithMember(DOMDatabaseResults objResults, DOMDatabaseMemberQueryItem objMemberQuery)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			StringBuilder objQuery = new StringBuilder(string.Format("SELECT {0} FROM [Types]\n", GetTypesColumns("[Types].")));
			StringBuilder objWhere = new StringBuilder();
			StringBuilder objQueryJoin = new StringBuilder();

			objQuery.Append(" INNER JOIN [Members] ON [Members].[Type]=[Types].[Id]\n");

			//Filtering by name
			if (objMemberQuery.Name != null)
			{
				// Text appended after the INNER JOIN becomes part of its ON clause, so this
				// narrows which members join.
				objQuery.AppendFormat(" AND [Members].[Name] in ({0})\n", this.GetSearchNameIdsQuery(objMemberQuery.Name));
			}

			//Filtering context.
			DOMDatabaseType objContext = objMemberQuery.Context;
			// The context condition decides which members the context type can see; see
			// GetContextSearchCondition.
			if (objContext != null)
			{
				objQueryJoin.Append(" INNER JOIN [Types] ON [Members].[Type]=[Types].[Id] ");

				SearchAppendWhere(objWhere, GetContextSearchCondition(objContext));
			}

			//Filtering is static
			if (!objMemberQuery.IgnoreIsStatic)
			{
				// When IsStatic is false the mask is 0, so "Modifier & 0 = 0" holds for every
				// member and only a static request narrows the result.
				objQuery.AppendFormat(string.Format(" AND [Members].[Modifier] & {0} = {0}\n", objMemberQuery.IsStatic ? (int)DOMDatabaseModifiers.Static : 0));
			}

			//'MemberType' are the type filtering conditions.
			if ((objMemberQuery.MemberType != null) && !objMemberQuery.MemberType.IsNull && !objMemberQuery.IgnoreMemberType)
			{
				// The member type may be the query type or any of its ancestors; for a type 7 with
				// ancestors 3 and 1 the list is "7,3,1".
				objQuery.AppendFormat(" AND [Members].[MemberType] in ({0})\n", GetAssignableSearchTypeIds(objMemberQuery.MemberType, false));
			}

			// Indexer items also constrain parameters: parameter i joins its own aliased
			// MemberParameters_i table at Index i, so two parameters need two joins.
			DOMDatabaseIndexerMemberQueryItem objIndexerMemberQueryItem = objMemberQuery as DOMDatabaseIndexerMemberQueryItem;
			if (objIndexerMemberQueryItem != null)
			{
				int intTableIndex = 0;
				bool blnIgnoreParameterTypeInheritance = objIndexerMemberQueryItem.IgnoreParametersType;
				if (!objIndexerMemberQueryItem.IgnoreParameters)
				{
					foreach (DOMDatabaseIndexerParameterQuery objParameter in objIndexerMemberQueryItem.Parameters)
					{
						string strParameterTypesInheritance = null;
						if (objParameter.ParameterType != null)
						{
							// With inheritance ignored only the exact parameter type id is
							// accepted; otherwise the type and its ancestors are.
							if (objParameter.IgnoreParameterTypeInheritance)
							{
								strParameterTypesInheritance = objParameter.ParameterType.Id.ToString();
							}
							else
							{
								strParameterTypesInheritance = GetAssignableSearchTypeIds(objParameter.ParameterType, false);
							}
						}
						objQuery.AppendFormat(" INNER JOIN [MemberParameters] [MemberParameters_{0}] ON [MemberParameters_{0}].[Member]=[Members].[Id] AND [MemberParameters_{0}].[Index]={0}\n", intTableIndex);
						// No type condition is added when the parameter type is null or when types
						// are ignored at the item or parameter level; the join still requires a
						// parameter at that index.
						if (!string.IsNullOrEmpty(strParameterTypesInheritance) && (!blnIgnoreParameterTypeInheritance) && (!objParameter.IgnoreParameterType))
						{
							objQuery.AppendFormat(" AND [MemberParameters_{0}].[ParameterType] IN ({1})\n", intTableIndex, strParameterTypesInheritance);
						}
						intTableIndex++;
					}
				}
			}

			//'CanRead' condition type.
			if (!objMemberQuery.IgnoreCanRead && objMemberQuery.CanRead)
			{
				string strAndOperator = string.Empty;
				if (objWhere.Length > 0)
				{
					strAndOperator = " AND ";
				}
				objWhere.AppendFormat("{0} [Members].[Modifier] & {1} = {1}", strAndOperator, (long)DOMDatabaseModifiers.CanRead);
			}

			//'CanWrite' condition type.
			if (!objMemberQuery.IgnoreCanWrite && objMemberQuery.CanWrite)
			{
				string strAndOperator = string.Empty;
				if (objWhere.Length > 0)
				{
					strAndOperator = " AND ";
				}
				objWhere.AppendFormat("{0} [Members].[Modifier] & {1} = {1}", strAndOperator, (long)DOMDatabaseModifiers.CanWrite);
			}

			// WHERE is written only when there is at least one condition.
			if (objWhere.Length > 0)
			{
				objQuery.AppendFormat(" WHERE {0}", objWhere.ToString());
			}

			this.WriteLog("Evaluating member query item...");
			objCommand.CommandText = objQuery.ToString();

			objResults.AddGroup(GetSearchedTypesGroup(objMemberQuery, objCommand));
		}

		/// <summary>
		/// Groups the types a member or event search read. Missing and implied types are left out.
		/// The reader makes new instances, and results match types by reference, so the loaded
		/// type is added.
		/// </summary>
		private DOMDatabaseGroupResults GetSearchedTypesGroup(DOMDatabaseQueryItem objQueryItem, SQLiteCommand objCommand)
		{
			// Reads through the given command and adds the cached instance for each type id; see
			// the summary above for why.
			DOMDatabaseGroupResults objResultGroup = new DOMDatabaseGroupResults(objQueryItem);
			DOMDatabaseTypes objTypes = new DOMDatabaseTypes(this, this.GetReader(objCommand));
			foreach (DOMDatabaseType objType in objTypes)
			{
				if (!objType.IsMissing && !objType.IsImplied)
				{
					objResultGroup.AddType(this.GetDatabaseType(objType.Id));
				}
			}
			return objResultGroup;
		}

		/// <summary>
		/// Builds an OR of the four visibility rules: private members of the context type itself,
		/// protected members of any type in the context's inherited ids, every public member, and
		/// internal members whose declaring type is in the context's assembly. It needs [Types]
		/// joined, since the last rule reads [Types].[Assembly].
		/// </summary>
		private string GetContextSearchCondition(DOMDatabaseType objContext)
		{
			StringBuilder objSearchWhere = new StringBuilder("(");
			objSearchWhere.AppendFormat("([Members].[Modifier] & {0} = {0} AND [Members].[Type]={1})", (long)DOMDatabaseModifiers.Private, objContext.Id);
			objSearchWhere.AppendFormat(" OR ([Members].[Modifier] & {0} = {0} AND [Members].[Type] in ({1}))", (long)DOMDatabaseModifiers.Protected, GetSearchIds(objContext.InheritedTypeIds));
			objSearchWhere.AppendFormat(" OR ([Members].[Modifier] & {0} = {0})", (long)DOMDatabaseModifiers.Public);
			objSearchWhere.AppendFormat(" OR ([Members].[Modifier] & {0} = {0} AND [Types].[Assembly] = {1})", (long)DOMDatabaseModifiers.Internal, objContext.AssemblyId);
			objSearchWhere.Append(")");
			return objSearchWhere.ToString();
		}

		private void SearchTypesWithEvent(DOMDatabaseResults objResults, DOMDatabaseEventQueryItem objEventQuery)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			StringBuilder objQuery = new StringBuilder(string.Format("SELECT {0} FROM [Types]\n", GetTypesColumns("[Types].")));
			StringBuilder objWhere = new StringBuilder();

			objQuery.Append(" INNER JOIN [Members] ON [Members].[Type]=[Types].[Id] AND [Members].[Kind]=@Kind\n");
			objCommand.Parameters.AddWithValue("@Kind", (int)DOMDatabaseEntityKind.Event);

			//Filtering by name
			if (objEventQuery.Name != null)
			{
				objQuery.AppendFormat(" AND [Members].[Name] in ({0})\n", this.GetSearchNameIdsQuery(objEventQuery.Name));
			}

			//Filtering context.
			if (objEventQuery.Context != null)
			{
				SearchAppendWhere(objWhere, GetContextSearchCondition(objEventQuery.Context));
			}

			//The event handler type may be the requested type or any of its ancestors.
			if ((objEventQuery.EventHandlerType != null) && !objEventQuery.IgnoreEventHandlerType)
			{
				objQuery.AppendFormat(" AND [Members].[MemberType] in ({0})\n", GetAssignableSearchTypeIds(objEventQuery.EventHandlerType, false));
			}

			if (objWhere.Length > 0)
			{
				objQuery.AppendFormat(" WHERE {0}", objWhere.ToString());
			}

			this.WriteLog("Evaluating event query item...");
			objCommand.CommandText = objQuery.ToString();

			objResults.AddGroup(GetSearchedTypesGroup(objEventQuery, objCommand));
		}

		/// <summary>
		/// Builds SQL that returns matching methods with their file, code and override columns, all
		/// aliased with a "Member" prefix that DOMDatabaseMethods is told to read. Each query
		/// parameter and type argument adds an aliased join. The rows are then re-checked in memory
		/// for generic resolution, and a hit either adds the method or, when its generic declaring
		/// type gets resolved arguments, the constructed type instead.
		/// </summary>
		private void SearchTypesWithMethod(DOMDatabaseResults objResults, DOMDatabaseMethodQueryItem objMethodQuery)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			StringBuilder objQuery = new StringBuilder("SELECT");

			/* Comlumn list */
			objQuery.Append(" [Members].[Id] [MemberId]");
			objQuery.Append(", [Members].[Name] [MemberName]");
			objQuery.Append(", [Members].[Type] [MemberType]");
			objQuery.Append(", [Members].[MemberType] [MemberMemberType]");
			objQuery.Append(", [Members].[Arguments] [MemberArguments]");
			objQuery.Append(", [Members].[Parameters] [MemberParameters]");
			objQuery.Append(", [Members].[Modifier] [MemberModifier]");
			objQuery.Append(", [Members].[Member] [MemberMember]");
			objQuery.Append(", ifnull([MemberFiles].FileId,-1) AS MemberFileId, ifnull([MemberFiles].FileLine,-1) AS MemberFileLine, ifnull([Codes].Id,-1) AS MemberCodeId ");
			objQuery.Append(", ifnull([MemberOverrided].OverridedMember,-1) AS MemberOverridedMember ");

			// Kept apart from the column list, because each parameter join adds columns to
			// objQuery and a join to this buffer; the two are concatenated at the end.
			StringBuilder objQueryTables = new StringBuilder(" FROM [Members]\n");
			StringBuilder objQueryJoin = new StringBuilder();

			StringBuilder objWhere = new StringBuilder();

			// These LEFT joins supply the -1 defaults used in the column list when a method has no
			// code, file or override row.
			objQueryJoin.Append(" LEFT JOIN Codes ON [Members].Id = [Codes].Member ");
			objQueryJoin.Append(" LEFT JOIN MemberFiles ON [Members].Id = [MemberFiles].MemberId ");
			objQueryJoin.Append(" LEFT JOIN MemberOverrided ON [Members].Id = [MemberOverrided].Member ");

			//Filtering by name
			if (objMethodQuery.Name != null)
			{
				this.SearchAppendWhere(objWhere, "[Members].[Name] in ({0})\n", GetSearchNameIdsQuery(objMethodQuery.Name));
			}

			//Filtering context.
			DOMDatabaseType objContext = objMethodQuery.Context;
			if (objContext != null)
			{
				objQueryJoin.Append(" INNER JOIN [Types] ON [Members].[Type]=[Types].[Id] ");

				SearchAppendWhere(objWhere, GetContextSearchCondition(objContext));
			}

			//'IsStatic' condition type.
			if (!objMethodQuery.IgnoreIsStatic)
			{
				// With IsStatic false the mask is 0 and the condition holds for every row, as in
				// the member search.
				SearchAppendWhere(objWhere, string.Format(" [Members].[Modifier] & {0} = {0}\n", objMethodQuery.IsStatic ? (int)DOMDatabaseModifiers.Static : 0));
			}

			//'ReturnType' is the member return filtering condition.
			if ((objMethodQuery.ReturnType != null) && !objMethodQuery.ReturnType.IsNull)
			{
				// Passing true adds every generic parameter type id, so a method returning T still
				// matches a concrete requested return type.
				this.SearchAppendWhere(objWhere, "[Members].[MemberType] in ({0})\n", GetAssignableSearchTypeIds(objMethodQuery.ReturnType, true));
			}

			int intTableIndex = 0;
			bool blnIgnoreParameterTypeInheritance = objMethodQuery.IgnoreParametersType;
			if (!objMethodQuery.IgnoreParameters && objMethodQuery.Parameters != null)
			{
				int intParametersCount = objMethodQuery.Parameters.Count(); //In ignore parameters type case this is ignored.
				// Accepts a method whose declared parameter count equals the query count, or one
				// with HasParams whose count minus the params slot is at most the query count. A
				// method (String, params Object[]) stores 2, so 1 or 4 query parameters pass but 0
				// does not.
				this.SearchAppendWhere(objWhere, "([Members].Parameters = {0} or ([Members].[Modifier] & {1} = {1} AND [Members].Parameters - 1 <= {0} )) \n", intParametersCount, (long)DOMDatabaseModifiers.HasParams);
				foreach (DOMDatabaseMethodParameterQuery objParameter in objMethodQuery.Parameters)
				{
					string strParameterTypesInheritance = null;
					if (objParameter.ParameterType != null)
					{
						if (objParameter.IgnoreParameterTypeInheritance)
						{
							strParameterTypesInheritance = objParameter.ParameterType.Id.ToString();
						}
						else
						{
							strParameterTypesInheritance = GetAssignableSearchTypeIds(objParameter.ParameterType, true);
						}
					}
					// Query parameter i joins either the row at Index i or, for a params method
					// with i at or past the declared count, the params-array row. For the method
					// above, query slot 3 satisfies 3 >= 2 and joins the params row. LoadMethod
					// stores the params row with the element type, so the type filter compares
					// element types.
					objQueryTables.AppendFormat(" INNER JOIN [MemberParameters] [MemberParameters_{0}] ON [MemberParameters_{0}].[Member]=[Members].[Id] AND ([MemberParameters_{0}].[Index]={0} OR ([Members].[Modifier] & {1} = {1} AND {0}>=[Members].[Parameters] AND [MemberParameters_{0}].[IsParamArray]=1))\n", intTableIndex, (long)DOMDatabaseModifiers.HasParams);
					if (!string.IsNullOrEmpty(strParameterTypesInheritance) && !blnIgnoreParameterTypeInheritance && !objParameter.IgnoreParameterType)
					{
						// A generic parameter accepts any argument type. The type condition is
						// added only when parameter types are not ignored.
						objQueryTables.AppendFormat(" AND ([MemberParameters_{0}].[IsGeneric]=1 OR [MemberParameters_{0}].[ParameterType] IN ({1}))\n", intTableIndex, strParameterTypesInheritance);
					}
					// These columns expose each joined parameter under MemberParameter<i>..., next
					// to the method columns.
					objQuery.AppendFormat(",[MemberParameters_{0}].[Id] [MemberParameter{0}Id]", intTableIndex);
					objQuery.AppendFormat(",[MemberParameters_{0}].[Name] [MemberParameter{0}Name]", intTableIndex);
					objQuery.AppendFormat(",[MemberParameters_{0}].[ParameterType] [MemberParameter{0}ParameterType]", intTableIndex);
					objQuery.AppendFormat(",[MemberParameters_{0}].[IsParamArray] [MemberParameter{0}IsParamArray]", intTableIndex);
					objQuery.AppendFormat(",[MemberParameters_{0}].[IsGeneric] [MemberParameter{0}IsGeneric]", intTableIndex);
					intTableIndex++;
				}
			}

			bool blnIgnoreArgumentTypeInheritance = objMethodQuery.IgnoreArgumentsType;
			if (!objMethodQuery.IgnoreArguments && objMethodQuery.Arguments != null)
			{
				int intArgumentsCount = objMethodQuery.Arguments.Count();
				// Type arguments must match in count exactly, with no params-style leeway.
				this.SearchAppendWhere(objWhere, "([Members].Arguments = {0})\n", intArgumentsCount);

				// Argument joins use their own MemberArguments_<i> aliases, so the index restarts
				// at 0 independently of the parameter joins.
				intTableIndex = 0;
				foreach (DOMDatabaseMethodTypeArgumentQuery objArgument in objMethodQuery.Arguments)
				{
					// A null argument type adds no join and accepts any argument at that slot, but
					// the index still advances so later slots keep their positions.
					if (objArgument.ArgumentType != null)
					{
						objQueryTables.AppendFormat(" INNER JOIN [MemberArguments] [MemberArguments_{0}] ON [MemberArguments_{0}].[Member]=[Members].[Id] AND ([MemberArguments_{0}].[Index]={0} ", intTableIndex);
						if (!blnIgnoreArgumentTypeInheritance && !objArgument.IgnoreArgumentType)
						{
							// Argument types match only by exact id; ancestors are not included.
							objQueryTables.AppendFormat(" AND [MemberArguments_{0}].[Argument] IN ({1})", intTableIndex, objArgument.ArgumentType.Id.ToString());
						}
						objQueryTables.Append(")\n");
					}
					intTableIndex++;
				}
			}

			// The LEFT joins and the context join follow the inner joins, so the FROM text reads
			// base table, parameter and argument joins, then these.
			if (objQueryJoin.Length > 0)
			{
				objQueryTables.AppendFormat(" {0} ", objQueryJoin.ToString());
			}

			if (objWhere.Length > 0)
			{
				objQueryTables.AppendFormat(" WHERE {0}", objWhere.ToString());
			}

			this.WriteLog("Evaluating method query item...");
			objQuery.Append(objQueryTables.ToString());
			objCommand.CommandText = objQuery.ToString();

			DOMDatabaseGroupResults objResultGroup = new DOMDatabaseGroupResults(objMethodQuery);
			// Keyed by method id, so a method returned by several joined rows is kept only once.
			Dictionary<long, DOMDatabaseMethod> objMethodsDatabaseCache = new Dictionary<long, DOMDatabaseMethod>();
			foreach (DOMDatabaseMethod objMethod in new DOMDatabaseMethods(this, this.GetReader(objCommand), "Member"))
			{
				objMethodsDatabaseCache[objMethod.Id] = objMethod;
			}

			// Completes the cached methods in one batch before they are checked.
			DOMDatabaseMethods.LoadDatabaseMethods(this, objMethodsDatabaseCache);
			foreach (DOMDatabaseMethod objMethod in objMethodsDatabaseCache.Values)
			{
				bool blnAccept = true;
				// A new validator per method, so bindings of generic parameters made while
				// checking one method do not leak into the next.
				DOMDatabaseGenericTypeResultionValidator objTypeResolutionValidator = new DOMDatabaseGenericTypeResultionValidator();

				//Verify return type if needed
				if (!objMethodQuery.IgnoreReturnType)
				{
					DOMDatabaseType objQueryReturnType = objMethodQuery.ReturnType;
					// The return type must bind consistently with the query type; a declared T can
					// bind to a concrete type.
					if ((objQueryReturnType != null) && !objTypeResolutionValidator.ApplyResolution(objMethod.MemberType, objQueryReturnType))
					{
						blnAccept = false;
					}
				}

				//Virifying that is not none existing.
				if (objMethod.IsMissing || objMethod.IsImplied)
				{
					blnAccept = false;
				}

				//Verify parameters if needed
				if (!objMethodQuery.IgnoreParametersType && !objMethodQuery.IgnoreParameters)
				{
					DOMDatabaseMemberParameter[] arrParameters = objMethod.Parameters;
					List<DOMDatabaseMethodParameterQuery> objQueryParameters = objMethodQuery.Parameters;
					// Every declared parameter needs a query parameter at the same index that
					// resolves against it. With 2 declared parameters and 1 queried the method is
					// rejected here, and with 2 declared and 4 queried only the first two are
					// checked.
					for (int intIndex = 0; intIndex < arrParameters.Length; intIndex++)
					{
						if (objQueryParameters.Count > intIndex)
						{
							if (objTypeResolutionValidator.ApplyResolution(arrParameters[intIndex].ParameterType, objQueryParameters[intIndex].ParameterType))
							{
								continue;
							}
							blnAccept = false;
							break;
						}
						blnAccept = false;
						break;
					}
				}

				if (blnAccept)
				{
					// When checking bound generic parameters of a generic declaring type, the
					// result is that type constructed with the bound arguments instead of the
					// method, and arguments left unbound stay as they were.
					if (objTypeResolutionValidator.HasResolutions)
					{
						DOMDatabaseType objDeclaringType = objMethod.DeclaringType;
						if ((objDeclaringType != null) && (objDeclaringType.IsGeneric))
						{
							List<DOMDatabaseType> objTypeArguments = new List<DOMDatabaseType>();
							foreach (DOMDatabaseType objMemberTypeArgument in objDeclaringType.Arguments)
							{
								DOMDatabaseType objResolution = objTypeResolutionValidator.GetResolution(objMemberTypeArgument);
								if (objResolution != null)
								{
									objTypeArguments.Add(objResolution);
								}
								else
								{
									objTypeArguments.Add(objMemberTypeArgument);
								}
							}
							objResultGroup.AddType(this.GetDatabaseGenericType(objMethod.DeclaringType, objTypeArguments.ToArray()));
							continue;
						}
					}
					objResultGroup.AddElement(objMethod);
				}
			}

			objResults.AddGroup(objResultGroup);
		}

		/// <summary>
		/// Joins conditions with " AND " and formats each with its own arguments, so a condition
		/// text containing literal braces must escape them.
		/// </summary>
		private void SearchAppendWhere(StringBuilder objWhereQuery, string strCondition, params object[] arrConditionParameters)
		{
			if (objWhereQuery.Length > 0)
			{
				objWhereQuery.Append(" AND ");
			}
			objWhereQuery.AppendFormat(strCondition, arrConditionParameters);
		}

		/// <summary>
		/// Returns a comma list of the type id followed by its flattened ancestors, and optionally
		/// every generic parameter id. Pointer and by-ref types match only their own id. A type 7
		/// with ancestors [3, 1] gives "7,3,1", and with no ancestors just "7".
		/// </summary>
		private string GetAssignableSearchTypeIds(DOMDatabaseType objDatabaseType, bool blnAddGeneric)
		{
			if (objDatabaseType.IsPointer || objDatabaseType.IsByRef)
			{
				return objDatabaseType.Id.ToString();
			}

			long[] lngBaseTypeIds = objDatabaseType.InheritedTypeIds;
			if (blnAddGeneric)
			{
				List<long> objBaseTypeIds = new List<long>();
				objBaseTypeIds.AddRange(lngBaseTypeIds);
				foreach (DOMDatabaseType objGenericParameterType in mobjDBGenericParamterTypes)
				{
					objBaseTypeIds.Add(objGenericParameterType.Id);
				}
				lngBaseTypeIds = objBaseTypeIds.ToArray();
			}
			string strBaseTypeIds = string.Empty;
			if (lngBaseTypeIds.Length > 0)
			{
				strBaseTypeIds = string.Format("{0},{1}", objDatabaseType.Id, GetSearchIds(lngBaseTypeIds));
			}
			else
			{
				strBaseTypeIds = objDatabaseType.Id.ToString();
			}
			return strBaseTypeIds;
		}
		/// <summary>
		/// Comma-joins the ids from GetSearchNameIds for an IN clause, for example "12,40". A name
		/// that matched nothing still yields "-1", which no stored name has.
		/// </summary>
		private string GetSearchNameIdsQuery(DOMDatabaseQueryName objName)
		{
			StringBuilder objBuffer = new StringBuilder();
			foreach (long lngNameId in this.GetSearchNameIds(objName))
			{
				if (objBuffer.Length > 0)
				{
					objBuffer.Append(",");
				}
				objBuffer.Append(lngNameId.ToString());
			}
			return objBuffer.ToString();
		}

		/// <summary>
		/// Turns a query name into candidate name ids. A null query gives [-2], meaning not
		/// filtered; Normal comparison looks up the exact text; the other comparisons scan every
		/// stored name. When nothing matches the result is [-1].
		/// </summary>
		private long[] GetSearchNameIds(DOMDatabaseQueryName objName)
		{
			EnsureNames();
			// A name that is not given is -2, which the type-name search reads as "not filtered".
			if (objName == null)
			{
				return new long[] { -2 };
			}
			if (objName != null)
			{
				DOMDatabaseQueryNameComparison enmNameComparison = objName.Comparison;
				string strName = objName.Value;
				if (enmNameComparison == DOMDatabaseQueryNameComparison.Normal)
				{
					// On a miss TryGetValue resets the out value to 0, so an exact lookup for
					// unknown text returns [0] rather than [-1].
					long lngNameId = -1;
					mobjDBNames.TryGetValue(strName, out lngNameId);
					return new long[] { lngNameId };
				}
				bool blnIgnoreCase = (enmNameComparison & DOMDatabaseQueryNameComparison.IgnoreCase) == DOMDatabaseQueryNameComparison.IgnoreCase;
				bool blnNameContains = (enmNameComparison & DOMDatabaseQueryNameComparison.Contains) == DOMDatabaseQueryNameComparison.Contains;
				bool blnNameStartsWith = (enmNameComparison & DOMDatabaseQueryNameComparison.StartsWith) == DOMDatabaseQueryNameComparison.StartsWith;
				bool blnNameEndsWith = (enmNameComparison & DOMDatabaseQueryNameComparison.EndsWith) == DOMDatabaseQueryNameComparison.EndsWith;

				bool blnAddSetPrefix = (enmNameComparison & DOMDatabaseQueryNameComparison.AddSetPrefix) == DOMDatabaseQueryNameComparison.AddSetPrefix;
				bool blnAddGetPrefix = (enmNameComparison & DOMDatabaseQueryNameComparison.AddGetPrefix) == DOMDatabaseQueryNameComparison.AddGetPrefix;

				bool blnAddAddPrefix = (enmNameComparison & DOMDatabaseQueryNameComparison.AddAddPrefix) == DOMDatabaseQueryNameComparison.AddAddPrefix;
				bool blnAddRemovePrefix = (enmNameComparison & DOMDatabaseQueryNameComparison.AddRemovePrefix) == DOMDatabaseQueryNameComparison.AddRemovePrefix;


				// Invariant-culture comparison, optionally ignoring case.
				StringComparison enmFindComparison = blnIgnoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
				List<long> lngNameIds = new List<long>();
				foreach (KeyValuePair<string, long> objNamePair in mobjDBNames)
				{
					string strNameItem = objNamePair.Key;
					bool blnNameMethes = false;
					// Only the first occurrence of the search text is examined. Searching "Text"
					// with only EndsWith in "TextText" finds index 0, where the lengths differ and
					// neither StartsWith nor Contains is set, so it is rejected even though the
					// name ends with "Text".
					int intFindIndex = strNameItem.IndexOf(strName, enmFindComparison);
					if (intFindIndex > -1)
					{
						// A match at the start of the name counts when it is the whole name, or
						// when StartsWith or Contains is requested.
						if (intFindIndex == 0)
						{
							//Case all equal sizes not required 
							//nor if ends with not restricted.
							if (strName.Length == strNameItem.Length)
							{
								blnNameMethes = true;
							}
							//Case same size is not required but starts with or contains restricted.
							else if (blnNameStartsWith || blnNameContains)
							{
								blnNameMethes = true;
							}
						}
						//First find is not first in the name.
						else
						{
							//Case contains not required and ends with required
							//When found index + found string = total string
							//then ends with is ok.
							if (blnNameContains)
							{
								blnNameMethes = true;
							}
							else if ((intFindIndex + strName.Length) == strNameItem.Length)
							{
								if (blnNameEndsWith)
								{
									blnNameMethes = true;
								}
								else if (blnAddGetPrefix && (strNameItem.Substring(0, intFindIndex) == "get_"))
								{
									blnNameMethes = true;
								}
								else if (blnAddSetPrefix && (strNameItem.Substring(0, intFindIndex) == "set_"))
								{
									blnNameMethes = true;
								}
								else if (blnAddAddPrefix && (strNameItem.Substring(0, intFindIndex) == "add_"))
								{
									blnNameMethes = true;
								}
								else if (blnAddRemovePrefix && (strNameItem.Substring(0, intFindIndex) == "remove_"))
								{
									blnNameMethes = true;
								}

							}
						}
					}
					if (blnNameMethes)
					{
						lngNameIds.Add(objNamePair.Value);
					}
				}

				if (lngNameIds.Count > 0)
				{
					return lngNameIds.ToArray();
				}
			}
			//This Id will never exist.
			return new long[] { -1 };
		}

		#endregion

		#region Loading
		/// <summary>
		/// Loads every type once, then the data that hangs off them: interfaces, ordered type
		/// arguments and type-file links. It then builds the hash-key cache and flattens ancestors.
		/// References, folders and files load first because type rows point into them. After the
		/// first call only EnsureReferences runs.
		/// </summary>
		private void EnsureTypes()
		{
			this.EnsureReferences();
			if (mobjDBTypes == null)
			{
				this.EnsureFolders();
				this.EnsureFiles();
				this.WriteLog("Loading database stored types.");
				// Assigned before any row is read; nested GetDatabaseType calls made below go
				// through EnsureTypes and must see these as already set.
				mobjDBTypes = new Dictionary<string, DOMDatabaseType>();
				mobjDBTypeIds = new Dictionary<long, DOMDatabaseType>();
				DOMDatabaseTypes objTypes = ReadTypes();
				foreach (DOMDatabaseType objType in objTypes)
				{
					// Raises the type counter to the largest stored id so CreateDatabaseTypeRecord
					// continues after it.
					this.mlngDBCurrentTypeID = Math.Max(this.mlngDBCurrentTypeID, objType.Id);
					mobjDBTypeIds[objType.Id] = objType;
					RegisterTypeFlattenedBaseTypes(objType.Id, objType.BaseTypeId);
					RegisterTypeBaseTypes(objType.Id, objType.BaseTypeId);
				}

				using (IDataReader objReader = this.GetReader("SELECT [Type],[InterfaceType] FROM [TypeInterfaces];"))
				{
					while (objReader.Read())
					{
						// Ids are read as 32-bit values and widened to long.
						long lngTypeId = objReader.GetInt32(0);
						long lngInterfaceTypeId = objReader.GetInt32(1);
						RegisterTypeFlattenedBaseTypes(lngTypeId, lngInterfaceTypeId);
						RegisterTypeBaseTypes(lngTypeId, lngInterfaceTypeId);
					}
				}

				// Ordered by Index so each type's argument list is built in declaration order.
				// Arguments whose type id is unknown are skipped.
				using (IDataReader objReader = this.GetReader("SELECT [Type],[Argument] FROM [TypeArguments] ORDER BY [Index] ASC"))
				{
					while (objReader.Read())
					{
						DOMDatabaseType objArgumentType = GetDatabaseType((long)objReader.GetInt32(1));
						if (objArgumentType != null)
						{
							RegisterTypeArgument(objReader.GetInt32(0), objArgumentType);
						}
					}
				}


				using (IDataReader objReader = this.GetReader("SELECT [TypeId],[FileId] FROM [TypeFiles]"))
				{
					while (objReader.Read())
					{
						DOMDatabaseType objType = this.GetDatabaseType((long)objReader.GetInt32(0));
						DOMDatabaseFile objFile = this.GetDatabaseFile((long)objReader.GetInt32(1));
						this.RegisterTypeFileRelation(objType, objFile);
					}
				}

				// Constructing unique type name key caches
				foreach (DOMDatabaseType objType in this.mobjDBTypeIds.Values)
				{
					this.mobjDBTypes[objType.HaskKey] = objType;
					if (objType.IsGenericParameter)
					{
						this.mobjDBGenericParamterTypes.Add(objType);
					}
				}
				// Turns the direct entries registered above into full ancestor lists.
				this.FlattenAllTypeBaseClasses();
			}
		}

		/// <summary>
		/// For every type, walks each ancestor listed so far and appends that ancestor's own
		/// ancestors to the same list. With C→B and B→A, C's list [B] becomes [B, A]. The list is
		/// copied to an array first because the walk appends to it.
		/// </summary>
		private void FlattenAllTypeBaseClasses()
		{
			foreach (KeyValuePair<long, List<long>> objEnries in mobjDBTypeInheritance)
			{
				long[] arrBaseTypes = objEnries.Value.ToArray();
				foreach (long lngBaseType in arrBaseTypes)
				{
					// A fresh visit list per starting ancestor stops a walk from revisiting a type
					// on a cycle.
					List<long> objVisitList = new List<long>();
					FlattenTypeBaseClasses(lngBaseType, objEnries.Value, objVisitList);
				}
			}
		}

		/// <summary>
		/// Flattens one type's list, the same way the bulk method does it for every type.
		/// </summary>
		private void FlattenTypeBaseClasses(long lngTypeId)
		{
			List<long> objInheritedTypeIds = null;
			if (mobjDBTypeInheritance.TryGetValue(lngTypeId, out objInheritedTypeIds))
			{
				List<long> objVisitList = new List<long>();
				FlattenTypeBaseClasses(lngTypeId, objInheritedTypeIds, objVisitList);
			}
		}

		/// <summary>
		/// Depth-first walk: appends each unseen direct ancestor of lngTypeId to the target list
		/// and recurses into it. The visit list keeps each type from being expanded twice in one
		/// walk.
		/// </summary>
		private void FlattenTypeBaseClasses(long lngTypeId, List<long> objInheritedTypeIds, List<long> objVisitTrackerList)
		{
			List<long> objBaseTypeIds = null;
			if (!objVisitTrackerList.Contains(lngTypeId))
			{
				objVisitTrackerList.Add(lngTypeId);
				if (mobjDBTypeInheritance.TryGetValue(lngTypeId, out objBaseTypeIds))
				{
					foreach (long lngBaseTypeId in objBaseTypeIds)
					{
						if (!objInheritedTypeIds.Contains(lngBaseTypeId))
						{
							objInheritedTypeIds.Add(lngBaseTypeId);
						}
						FlattenTypeBaseClasses(lngBaseTypeId, objInheritedTypeIds, objVisitTrackerList);
					}
				}
			}
		}

		/// <summary>
		/// Seeds the parameter counter once: 1 for an empty table, otherwise MAX(Id) + 1. The -1
		/// sentinel is what marks it as not seeded.
		/// </summary>
		private void EnsureParameters()
		{
			if (mlngDBCurrentParameterID < 0)
			{
				this.WriteLog("Loading database stored parameters.");
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM MemberParameters";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentParameterID = 1;
				}
				else
				{
					this.mlngDBCurrentParameterID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Same seeding as EnsureParameters, for instruction ids.
		/// </summary>
		private void EnsureInstructions()
		{
			if (mlngDBCurrentInstructionID < 0)
			{
				this.WriteLog("Loading database stored code instructions.");
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM CodeInstructions";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentInstructionID = 1;
				}
				else
				{
					this.mlngDBCurrentInstructionID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Same seeding, for member attribute ids.
		/// </summary>
		private void EnsureMemberAttributes()
		{
			if (mlngDBCurrentMemberAttributeID < 0)
			{
				this.WriteLog("Loading database stored member attributes.");
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM MemberAttributes";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentMemberAttributeID = 1;
				}
				else
				{
					this.mlngDBCurrentMemberAttributeID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Same seeding, for type attribute ids; no log line is written here.
		/// </summary>
		private void EnsureTypeAttributes()
		{
			if (mlngDBCurrentTypeAttributeID < 0)
			{
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM TypeAttributes";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentTypeAttributeID = 1;
				}
				else
				{
					this.mlngDBCurrentTypeAttributeID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Same seeding, for code ids.
		/// </summary>
		private void EnsureCodes()
		{
			if (mlngDBCurrentCodeID < 0)
			{
				this.WriteLog("Loading database codes.");
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM Codes";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentCodeID = 1;
				}
				else
				{
					this.mlngDBCurrentCodeID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Same seeding, for variable ids; no log line is written here.
		/// </summary>
		private void EnsureVariables()
		{
			if (mlngDBCurrentVariableID < 0)
			{
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM MemberVariables";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentVariableID = 1;
				}
				else
				{
					this.mlngDBCurrentVariableID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Loads every stored error once and registers it in the lookup maps. Files and references
		/// must be present first because each error resolves its source reference. The counter ends
		/// one past the largest stored id; with no rows, -1 + 1 gives 0.
		/// </summary>
		private void EnsureErrors()
		{
			if (mlngDBCurrentErrorID < 0)
			{
				this.WriteLog("Loading database stored errors.");
				this.EnsureConnection();
				this.EnsureFiles();
				this.EnsureReferences();
				using (IDataReader objReader = this.GetReader("SELECT [Id],[Type],[Source],[Line],[Column],[Message],[Instruction] FROM [CodeErrors]"))
				{
					while (objReader.Read())
					{
						long lngId = objReader.GetInt32(0);
						int intErrorType = objReader.GetInt32(1);
						long lngSourceRefernceId = objReader.GetInt32(2);
						int intLine = objReader.GetInt32(3);
						int intColumn = objReader.GetInt32(4);
						string strMessage = objReader.GetString(5);
						long lngInstructionId = objReader.GetInt32(6);
						mlngDBCurrentErrorID = Math.Max(mlngDBCurrentErrorID, lngId);

						DOMDatabaseCodeError objCodeError = new DOMDatabaseCodeError(this, lngId, (DOMErrorType)intErrorType, lngInstructionId, this.GetDatabaseCodeReference(lngSourceRefernceId), strMessage, intLine, intColumn);
						this.RegisterCodeError(objCodeError);
					}
				}
				mlngDBCurrentErrorID++;
			}
		}

		/// <summary>
		/// Files an error in the full list, under its instruction when it has one, under its
		/// source, and under its declaring type's reference as described below. A null error is
		/// ignored.
		/// </summary>
		private void RegisterCodeError(DOMDatabaseCodeError objCodeError)
		{
			if (objCodeError != null)
			{
				mobjDBErrors.Add(objCodeError);
				if ((objCodeError.InstructionId != -1))
				{
					List<DOMDatabaseCodeError> objErrors = null;
					if (!mobjDBErrorsByInstructionId.TryGetValue(objCodeError.InstructionId, out objErrors))
					{
						mobjDBErrorsByInstructionId[objCodeError.InstructionId] = objErrors = new List<DOMDatabaseCodeError>();
					}
					objErrors.Add(objCodeError);
				}

				if ((objCodeError.SourceId != -1))
				{
					List<DOMDatabaseCodeError> objErrors = null;
					if (!mobjDBErrorsBySourceId.TryGetValue(objCodeError.SourceId, out objErrors))
					{
						mobjDBErrorsBySourceId[objCodeError.SourceId] = objErrors = new List<DOMDatabaseCodeError>();
					}
					objErrors.Add(objCodeError);
				}
				// An error is also filed under its declaring type's reference id, unless that is the
				// source itself, so a type's list also shows errors raised inside its members.
				long lngTypeReferenceId = (objCodeError.TypeId != -1) ? objCodeError.DeclaringType.Reference.Id : -1;
				if ((lngTypeReferenceId != -1) && (objCodeError.SourceId != lngTypeReferenceId))
				{
					List<DOMDatabaseCodeError> objErrors = null;
					if (!mobjDBErrorsBySourceId.TryGetValue(lngTypeReferenceId, out objErrors))
					{
						mobjDBErrorsBySourceId[lngTypeReferenceId] = objErrors = new List<DOMDatabaseCodeError>();
					}
					objErrors.Add(objCodeError);
				}
			}
		}

		/// <summary>
		/// Loads every code reference once and registers it. The counter is taken as the maximum of
		/// -1 and the stored ids and then moved one past it, so an empty table starts new ids at 0.
		/// EnsureTypes calls this first on every call.
		/// </summary>
		private void EnsureReferences()
		{
			if (mlngDBCurrentReferenceID < 0)
			{
				this.WriteLog("Loading database stored references.");
				this.EnsureConnection();
				using (IDataReader objReader = this.GetReader("SELECT [Id],[Type],[Member],[Parameter],[Variable] FROM [CodeReferences]"))
				{
					while (objReader.Read())
					{
						long lngId = objReader.GetInt32(0);
						long lngTypeId = objReader.GetInt32(1);
						long lngMemberId = objReader.GetInt32(2);
						long lngParameterId = objReader.GetInt32(3);
						long lngVariableId = objReader.GetInt32(4);
						mlngDBCurrentReferenceID = Math.Max(mlngDBCurrentReferenceID, lngId);
						DOMDatabaseCodeReference objReference = new DOMDatabaseCodeReference(this, lngId, lngTypeId, lngMemberId, lngParameterId, lngVariableId);
						RegisterCodeReference(objReference);
					}
				}
				mlngDBCurrentReferenceID++;
			}
		}

		/// <summary>
		/// Same seeding as EnsureParameters, for member ids.
		/// </summary>
		private void EnsureMembers()
		{
			if (mlngDBCurrentMemberID < 0)
			{
				this.WriteLog("Loading database stored members.");
				this.EnsureConnection();
				SQLiteCommand objCommand = this.CreateCommand();
				objCommand.CommandText = "SELECT MAX(Id) FROM Members";
				object objValue = objCommand.ExecuteScalar();
				if (objValue == null || objValue == DBNull.Value)
				{
					this.mlngDBCurrentMemberID = 1;
				}
				else
				{
					this.mlngDBCurrentMemberID = ((long)(objValue)) + 1;
				}
			}
		}

		/// <summary>
		/// Builds the string that identifies a type in mobjDBTypes. The plain form is
		/// "namespace.name" plus argument and nesting parts, for example
		/// "System.List`1[System.Int32]". Element types add a marker and one "[]" for every array
		/// level of the element: int[][] has namespace System, name Int32 and an int[] element,
		/// giving "System.Int32[][]". Array is tested first, then by-ref, pointer and nullable.
		/// </summary>
		internal static string GetTypeHashKey(DOMDatabaseType objDeclaringType, string strName, string strNamespace, DOMDatabaseType[] arrTypeArguments, DOMDatabaseModifiers enmModifiers, DOMDatabaseType objArrayElementType)
		{
			if ((enmModifiers & DOMDatabaseModifiers.IsArray) == DOMDatabaseModifiers.IsArray)
			{
				return string.Format("{0}.{1}[]{2}", strNamespace, GetTypeNameHashKey(objDeclaringType, strName, arrTypeArguments), GetArrayHashKey(objArrayElementType));
			}
			else if ((enmModifiers & DOMDatabaseModifiers.IsByRef) == DOMDatabaseModifiers.IsByRef)
			{
				return string.Format("{0}.{1}&{2}", strNamespace, GetTypeNameHashKey(objDeclaringType, strName, arrTypeArguments), GetArrayHashKey(objArrayElementType));
			}
			else if ((enmModifiers & DOMDatabaseModifiers.IsPointer) == DOMDatabaseModifiers.IsPointer)
			{
				return string.Format("{0}.{1}*{2}", strNamespace, GetTypeNameHashKey(objDeclaringType, strName, arrTypeArguments), GetArrayHashKey(objArrayElementType));
			}
			else if ((enmModifiers & DOMDatabaseModifiers.IsNullable) == DOMDatabaseModifiers.IsNullable)
			{
				return string.Format("{0}.{1}?{2}", strNamespace, GetTypeNameHashKey(objDeclaringType, strName, arrTypeArguments), GetArrayHashKey(objArrayElementType));
			}

			return string.Format("{0}.{1}", strNamespace, GetTypeNameHashKey(objDeclaringType, strName, arrTypeArguments));
		}

		/// <summary>
		/// Nested types prefix their chain of declaring types with "+": Inner declared in Outer
		/// becomes "Outer+Inner". Only the namespace passed to GetTypeHashKey appears; the
		/// declaring types' own namespaces are not added.
		/// </summary>
		private static string GetTypeNameHashKey(DOMDatabaseType objDeclaringType, string strName, DOMDatabaseType[] arrTypeArguments)
		{
			if (objDeclaringType == null)
			{
				return string.Format("{0}{1}", strName, GetTypeArgumentsHashKey(arrTypeArguments));
			}

			return string.Format("{0}+{1}{2}", GetTypeNameHashKey(objDeclaringType.DeclaringType, objDeclaringType.Name, objDeclaringType.Arguments), strName, GetTypeArgumentsHashKey(arrTypeArguments));
		}

		/// <summary>
		/// Writes "`" and the argument count, then the keys of the concrete arguments in brackets.
		/// Generic parameters and nulls are left out of the brackets but still counted, so an open
		/// List&lt;T&gt; is "`1" while List&lt;int&gt; is "`1[System.Int32]". No arguments give an
		/// empty string.
		/// </summary>
		private static string GetTypeArgumentsHashKey(DOMDatabaseType[] arrTypeArguments)
		{
			if ((arrTypeArguments != null) && (arrTypeArguments.Length > 0))
			{
				StringBuilder objBuffer = new StringBuilder();
				objBuffer.AppendFormat("`{0}", arrTypeArguments.Length);
				bool blnIsFirstArgument = true;
				foreach (DOMDatabaseType objTypeArgument in arrTypeArguments)
				{
					if ((objTypeArgument != null) && !objTypeArgument.IsGenericParameter)
					{
						if (!blnIsFirstArgument)
						{
							objBuffer.Append(",");
						}
						else
						{
							objBuffer.Append("[");
						}
						objBuffer.Append(objTypeArgument.HaskKey);
						blnIsFirstArgument = false;
					}
				}
				if (!blnIsFirstArgument)
				{
					objBuffer.Append("]");
				}
				return objBuffer.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Adds one "[]" for each array level below the element; a non-array element adds nothing.
		/// </summary>
		private static string GetArrayHashKey(DOMDatabaseType objArrayElementType)
		{
			if ((objArrayElementType != null) &&
				(objArrayElementType.IsArray))
			{
				return string.Format("[]{0}", GetArrayHashKey(objArrayElementType.ElementType));
			}
			return string.Empty;
		}

		/// <summary>
		/// Display counterpart of GetTypeHashKey. It uses display names, omits the namespace, and
		/// checks pointer before by-ref. For List&lt;Int32&gt;[] it gives "List&lt;Int32&gt;[]".
		/// </summary>
		internal static string GetTypeDisplayName(DOMDatabaseType objDeclaringType, string strName, string strNamespace, DOMDatabaseType[] arrTypeArguments, DOMDatabaseModifiers enmModifiers, DOMDatabaseType objArrayElementType)
		{
			if ((enmModifiers & DOMDatabaseModifiers.IsArray) == DOMDatabaseModifiers.IsArray)
			{
				return string.Format("{0}[]{1}", GetTypeNameDisplayName(objDeclaringType, strName, arrTypeArguments), GetArrayDisplayName(objArrayElementType));
			}
			else if ((enmModifiers & DOMDatabaseModifiers.IsPointer) == DOMDatabaseModifiers.IsPointer)
			{
				return string.Format("{0}*{1}", GetTypeNameDisplayName(objDeclaringType, strName, arrTypeArguments), GetArrayDisplayName(objArrayElementType));
			}
			else if ((enmModifiers & DOMDatabaseModifiers.IsByRef) == DOMDatabaseModifiers.IsByRef)
			{
				return string.Format("{0}&{1}", GetTypeNameDisplayName(objDeclaringType, strName, arrTypeArguments), GetArrayDisplayName(objArrayElementType));
			}
			else if ((enmModifiers & DOMDatabaseModifiers.IsNullable) == DOMDatabaseModifiers.IsNullable)
			{
				return string.Format("{0}?{1}", GetTypeNameDisplayName(objDeclaringType, strName, arrTypeArguments), GetArrayDisplayName(objArrayElementType));
			}

			return GetTypeNameDisplayName(objDeclaringType, strName, arrTypeArguments);
		}

		/// <summary>
		/// Same "+" nesting as the hash key, built from display names.
		/// </summary>
		private static string GetTypeNameDisplayName(DOMDatabaseType objDeclaringType, string strName, DOMDatabaseType[] arrTypeArguments)
		{
			if (objDeclaringType == null)
			{
				return string.Format("{0}{1}", strName, GetTypeArgumentsDisplayName(arrTypeArguments));
			}

			return string.Format("{0}+{1}{2}", GetTypeNameDisplayName(objDeclaringType.DeclaringType, objDeclaringType.Name, objDeclaringType.Arguments), strName, GetTypeArgumentsDisplayName(arrTypeArguments));
		}

		/// <summary>
		/// Writes "&lt;A, B&gt;" from argument display names, skipping null entries; unlike the
		/// hash key, generic parameters are shown.
		/// </summary>
		private static string GetTypeArgumentsDisplayName(DOMDatabaseType[] arrTypeArguments)
		{
			if ((arrTypeArguments != null) && (arrTypeArguments.Length > 0))
			{
				StringBuilder objBuffer = new StringBuilder();
				bool blnIsFirstArgument = true;
				foreach (DOMDatabaseType objTypeArgumaent in arrTypeArguments)
				{
					if (objTypeArgumaent != null)
					{
						if (!blnIsFirstArgument)
						{
							objBuffer.Append(", ");
						}
						else
						{
							objBuffer.Append("<");
						}
						objBuffer.Append(objTypeArgumaent.DisplayName);
						blnIsFirstArgument = false;
					}
				}
				if (!blnIsFirstArgument)
				{
					objBuffer.Append(">");
				}
				return objBuffer.ToString();
			}

			return string.Empty;
		}

		/// <summary>
		/// One "[]" per extra array level, as in the hash key.
		/// </summary>
		private static string GetArrayDisplayName(DOMDatabaseType objArrayElementType)
		{
			if ((objArrayElementType != null) &&
				(objArrayElementType.IsArray))
			{
				return string.Format("[]{0}", GetArrayDisplayName(objArrayElementType.ElementType));
			}

			return string.Empty;
		}

		/// <summary>
		/// Loads the full Names table once into both maps and raises the name counter to the
		/// largest stored id.
		/// </summary>
		private void EnsureNames()
		{
			if (mobjDBNames == null)
			{
				WriteLog("Loading database stored names.");
				mobjDBNames = new Dictionary<string, long>();
				mobjDBNameIds = new Dictionary<long, string>();
				using (IDataReader objReader = this.GetReader("SELECT [Id],[Name] FROM [Names]"))
				{
					while (objReader.Read())
					{
						long lngNameId = objReader.GetInt32(0);
						string strName = objReader.GetString(1);
						mlngDBCurrentNameID = Math.Max(mlngDBCurrentNameID, lngNameId);
						RegisterDatabaseName(lngNameId, strName);
					}
				}
			}
		}

		/// <summary>
		/// Loads all assemblies once and raises the assembly counter to the largest stored id.
		/// </summary>
		private void EnsureAssemblies()
		{
			if (mobjDBAssemblies == null)
			{
				WriteLog("Loading database assemblies.");
				mobjDBAssemblies = new Dictionary<string, DOMDatabaseAssembly>();
				mobjDBAssembyIds = new Dictionary<long, DOMDatabaseAssembly>();
				using (IDataReader objReader = this.GetReader("SELECT [Id],[Name] FROM [Assemblies]"))
				{
					while (objReader.Read())
					{
						long lngAssemblyId = objReader.GetInt32(0);
						long lngAssemblyNameId = objReader.GetInt32(1);
						mlngDBCurrentAssemblyID = Math.Max(mlngDBCurrentAssemblyID, lngAssemblyId);
						RegisterAssembly(new DOMDatabaseAssembly(this, lngAssemblyId, lngAssemblyNameId));
					}
				}
			}
		}

		/// <summary>
		/// Loads all folders once, filing each by id and under its parent, and raises the folder
		/// counter.
		/// </summary>
		private void EnsureFolders()
		{
			if (mobjDBFolderIds == null)
			{
				WriteLog("Loading database stored folders.");
				mobjDBFolderIds = new Dictionary<long, DOMDatabaseFolder>();
				using (IDataReader objReader = this.GetReader("SELECT [Id],[Name],[Parent] FROM [Folders]"))
				{
					while (objReader.Read())
					{
						long lngFolderId = objReader.GetInt32(0);
						long lngFolderNameId = objReader.GetInt32(1);
						long lngFolderParentId = objReader.GetInt32(2);
						mlngDBCurrentFolderID = Math.Max(mlngDBCurrentFolderID, lngFolderId);
						RegisterFolder(new DOMDatabaseFolder(this, lngFolderId, lngFolderNameId, lngFolderParentId));
					}
				}
			}
		}

		/// <summary>
		/// Folders load first so files can be filed under folder ids; then all files load once and
		/// the file counter is raised.
		/// </summary>
		private void EnsureFiles()
		{
			EnsureFolders();
			if (mobjDBFileIds == null)
			{
				WriteLog("Loading database stored files.");
				mobjDBFileIds = new Dictionary<long, DOMDatabaseFile>();
				using (IDataReader objReader = this.GetReader("SELECT [Id],[Name],[Folder] FROM [Files]"))
				{
					while (objReader.Read())
					{
						long lngFileId = objReader.GetInt32(0);
						long lngFileNameId = objReader.GetInt32(1);
						long lngFolderId = objReader.GetInt32(2);
						mlngDBCurrentFileID = Math.Max(mlngDBCurrentFileID, lngFileId);
						RegisterFile(new DOMDatabaseFile(this, lngFileId, lngFileNameId, lngFolderId));
					}
				}
			}
		}

		/// <summary>
		/// Returns the types linked to a file, or an empty array when none are linked.
		/// </summary>
		internal DOMDatabaseType[] GetDatabaseTypes(DOMDatabaseFile objFile)
		{
			EnsureFolders();
			EnsureFiles();

			List<DOMDatabaseType> objTypes = null;
			if (this.mobjDBFileTypes.TryGetValue(objFile.Id, out objTypes))
			{
				return objTypes.ToArray();
			}
			return new DOMDatabaseType[0];
		}

		/// <summary>
		/// Returns every code reference that depends on the target, with the stored Count of each
		/// dependency. Source ids that do not resolve to a loaded reference are skipped, and a null
		/// target gives an empty array.
		/// </summary>
		internal DOMDatabaseCodeReferenceRecord[] GetReferencingCodeReferences(DOMDatabaseCodeReference objTargetCodeReference)
		{
			List<DOMDatabaseCodeReferenceRecord> objReferences = new List<DOMDatabaseCodeReferenceRecord>();
			if (objTargetCodeReference != null)
			{
				this.EnsureConnection();
				EnsureReferences();

				SQLiteCommand objCommand = CreateCommand("SELECT [Source],[Count] FROM [CodeDependencies] WHERE [Target]=@TargetId");
				SQLiteParameter objTargetIdParameter = new SQLiteParameter();
				objTargetIdParameter.ParameterName = "@TargetId";
				objTargetIdParameter.DbType = DbType.Int64;
				objTargetIdParameter.Value = objTargetCodeReference.Id;
				objCommand.Parameters.Add(objTargetIdParameter);
				using (IDataReader objReader = this.GetReader(objCommand))
				{
					while (objReader.Read())
					{
						DOMDatabaseCodeReference objSourceCodeReference = this.GetDatabaseCodeReference(objReader.GetInt64(0));
						if (objSourceCodeReference != null)
						{
							objReferences.Add(new DOMDatabaseCodeReferenceRecord(objSourceCodeReference, objReader.GetInt32(1)));
						}
					}
				}
			}
			return objReferences.ToArray();
		}

		/// <summary>
		/// Returns what a code reference depends on, with counts. For a type reference the query
		/// collects the dependencies of every reference that names that type, so a type reports
		/// what its members use as well.
		/// </summary>
		internal DOMDatabaseCodeReferenceRecord[] GetReferencedCodeReferences(DOMDatabaseCodeReference objSourceCodeReference)
		{
			List<DOMDatabaseCodeReferenceRecord> objReferences = new List<DOMDatabaseCodeReferenceRecord>();
			if (objSourceCodeReference != null)
			{
				this.EnsureConnection();
				EnsureReferences();

				SQLiteCommand objCommand = null;
				if (objSourceCodeReference.ReferenceType != DOMDatabaseCodeReferenceType.Type)
				{
					objCommand = CreateCommand("SELECT [Target],[Count] FROM [CodeDependencies] WHERE [Source]=@SourceId");
					SQLiteParameter objSourceIdParameter = new SQLiteParameter();
					objSourceIdParameter.ParameterName = "@SourceId";
					objSourceIdParameter.DbType = DbType.Int64;
					objSourceIdParameter.Value = objSourceCodeReference.Id;
					objCommand.Parameters.Add(objSourceIdParameter);
				}
				else
				{
					objCommand = CreateCommand("SELECT [Target],[Count] FROM [CodeDependencies] WHERE [Source] in (SELECT [Id] FROM [CodeReferences] WHERE [Type]=@TypeId)");
					SQLiteParameter objTypeIdParameter = new SQLiteParameter();
					objTypeIdParameter.ParameterName = "@TypeId";
					objTypeIdParameter.DbType = DbType.Int64;
					objTypeIdParameter.Value = objSourceCodeReference.TypeId;
					objCommand.Parameters.Add(objTypeIdParameter);
				}

				using (IDataReader objReader = this.GetReader(objCommand))
				{
					while (objReader.Read())
					{
						DOMDatabaseCodeReference objTargetCodeReference = this.GetDatabaseCodeReference(objReader.GetInt64(0));
						if (objTargetCodeReference != null)
						{
							objReferences.Add(new DOMDatabaseCodeReferenceRecord(objTargetCodeReference, objReader.GetInt32(1)));
						}
					}
				}
			}
			return objReferences.ToArray();
		}

		/// <summary>
		/// Resolves each stored parameter reference of an instruction; unknown reference ids come
		/// back as null references inside the parameters.
		/// </summary>
		internal DOMDatabaseCodeParameter[] GetDatabaseCodeInstructionParameters(DOMDatabaseCodeInstruction objInstruction)
		{
			this.EnsureConnection();
			this.EnsureReferences();
			List<DOMDatabaseCodeParameter> objParameters = new List<DOMDatabaseCodeParameter>();
			SQLiteCommand objCommand = this.CreateCommand("SELECT [Reference] FROM [CodeParameters] WHERE [InstructionId]=@InstructionId");
			SQLiteParameter objTypeIdParameter = new SQLiteParameter();
			objTypeIdParameter.ParameterName = "@InstructionId";
			objTypeIdParameter.DbType = DbType.Int64;
			objTypeIdParameter.Value = objInstruction.Id;
			objCommand.Parameters.Add(objTypeIdParameter);

			using (IDataReader objReader = this.GetReader(objCommand))
			{
				while (objReader.Read())
				{
					long lngReferenceId = objReader.GetInt32(0);
					objParameters.Add(new DOMDatabaseCodeParameter(objInstruction, this.GetDatabaseCodeReference(lngReferenceId)));
				}
			}
			return objParameters.ToArray();
		}

		/// <summary>
		/// Reads all instructions of one code block with their target and member reference ids and
		/// their kind.
		/// </summary>
		internal DOMDatabaseCodeInstruction[] GetDatabaseCodeInstructions(DOMDatabaseCode objCode)
		{
			EnsureConnection();
			List<DOMDatabaseCodeInstruction> objInstructions = new List<DOMDatabaseCodeInstruction>();
			SQLiteCommand objCommand = this.CreateCommand("SELECT [Id],[Target],[Member],[Kind] FROM [CodeInstructions] WHERE [Code]=@Code");
			SQLiteParameter objTypeIdParameter = new SQLiteParameter();
			objTypeIdParameter.ParameterName = "@Code";
			objTypeIdParameter.DbType = DbType.Int64;
			objTypeIdParameter.Value = objCode.Id;
			objCommand.Parameters.Add(objTypeIdParameter);
			using (IDataReader objReader = this.GetReader(objCommand))
			{
				while (objReader.Read())
				{
					long lngId = objReader.GetInt32(0);
					long lngTargetReferenceId = objReader.GetInt32(1);
					long lngMemberReferenceId = objReader.GetInt32(2);
					int intInstructionKind = objReader.GetInt32(3);
					objInstructions.Add(new DOMDatabaseCodeInstruction(objCode, lngId, lngTargetReferenceId, lngMemberReferenceId, intInstructionKind, true));
				}
			}
			return objInstructions.ToArray();
		}

		/// <summary>
		/// Returns the files linked to a type, or an empty array.
		/// </summary>
		internal DOMDatabaseFile[] GetDatabaseFiles(DOMDatabaseType objType)
		{
			EnsureFolders();
			EnsureFiles();

			List<DOMDatabaseFile> objFiles = null;
			if (this.mobjDBTypeFiles.TryGetValue(objType.Id, out objFiles))
			{
				return objFiles.ToArray();
			}
			return new DOMDatabaseFile[0];
		}

		/// <summary>
		/// Files a folder by id and appends it to its parent's child list.
		/// </summary>
		private void RegisterFolder(DOMDatabaseFolder objFolder)
		{
			mobjDBFolderIds[objFolder.Id] = objFolder;
			List<DOMDatabaseFolder> objFolders = null;
			if (!mobjDBFolderFolders.TryGetValue(objFolder.ParentId, out objFolders))
			{
				mobjDBFolderFolders[objFolder.ParentId] = objFolders = new List<DOMDatabaseFolder>();
			}
			objFolders.Add(objFolder);
		}

		/// <summary>
		/// Files a file by id and appends it to its folder's file list.
		/// </summary>
		private void RegisterFile(DOMDatabaseFile objFile)
		{
			mobjDBFileIds[objFile.Id] = objFile;
			List<DOMDatabaseFile> objFiles = null;
			if (!mobjDBFolderFiles.TryGetValue(objFile.FolderId, out objFiles))
			{
				mobjDBFolderFiles[objFile.FolderId] = objFiles = new List<DOMDatabaseFile>();
			}
			objFiles.Add(objFile);
		}

		/// <summary>
		/// Returns null for an unknown folder id.
		/// </summary>
		internal DOMDatabaseFolder GetDatabaseFolder(long lngFolderId)
		{
			EnsureFolders();
			DOMDatabaseFolder objFolder = null;
			mobjDBFolderIds.TryGetValue(lngFolderId, out objFolder);
			return objFolder;
		}

		/// <summary>
		/// Returns null for an unknown file id.
		/// </summary>
		internal DOMDatabaseFile GetDatabaseFile(long lngFileId)
		{
			EnsureFiles();
			DOMDatabaseFile objFolder = null;
			mobjDBFileIds.TryGetValue(lngFileId, out objFolder);
			return objFolder;
		}

		/// <summary>
		/// Child folders of the given folder id. It reads only the in-memory map, so folders must
		/// already be loaded.
		/// </summary>
		internal DOMDatabaseFolder[] GetDatabaseFolders(long lngFolderId)
		{
			List<DOMDatabaseFolder> objFolders = null;
			if (mobjDBFolderFolders.TryGetValue(lngFolderId, out objFolders))
			{
				return objFolders.ToArray();
			}
			return new DOMDatabaseFolder[0];
		}

		/// <summary>
		/// Files whose FolderId equals the argument; it reads only the in-memory map, so files must
		/// already be loaded.
		/// </summary>
		internal DOMDatabaseFile[] GetDatabaseFiles(long lngFileId)
		{
			List<DOMDatabaseFile> objFiles = null;
			if (mobjDBFolderFiles.TryGetValue(lngFileId, out objFiles))
			{
				return objFiles.ToArray();
			}
			return new DOMDatabaseFile[0];
		}

		/// <summary>
		/// Creates a subfolder row under an existing folder and registers it. Folders and files
		/// load first so the counter starts past stored ids; a null parent throws.
		/// </summary>
		internal DOMDatabaseFolder CreateDatabaseFolder(DOMDatabaseFolder objFolder, string strName)
		{
			if (objFolder == null)
			{
				throw new ArgumentNullException("objFolder");
			}
			EnsureFolders();
			EnsureFiles();
			EnsureTransaction();
			long lngNameId = this.GetDatabaseNameId(strName);
			mlngDBCurrentFolderID++;
			mobjDBTransaction.CreateDatabaseFolder(mlngDBCurrentFolderID, lngNameId, objFolder.Id);
			DOMDatabaseFolder objFolderRecord = new DOMDatabaseFolder(this, mlngDBCurrentFolderID, lngNameId, objFolder.Id);
			this.RegisterFolder(objFolderRecord);
			return objFolderRecord;
		}

		/// <summary>
		/// Resolves a relative path under the root folder, creating any missing folders and the
		/// file on the way. Leading and trailing slashes are trimmed and empty segments skipped, so
		/// "src\\a//b.cs" gives folders src and a and file b.cs. Null or empty input, or a path of
		/// separators only, returns null.
		/// </summary>
		public DOMDatabaseFile GetDatabaseFile(string strName)
		{
			DOMDatabaseFile objFile = null;
			if (!string.IsNullOrEmpty(strName))
			{
				strName = strName.Trim(new char[] { '/', '\\' });
				string[] arrItems = strName.Split(new char[] { '/', '\\' });
				DOMDatabaseFolder objFolder = this.ProjetFolder;
				for (int intIndex = 0; intIndex < arrItems.Length; intIndex++)
				{
					if (!string.IsNullOrEmpty(arrItems[intIndex]))
					{
						// Only the last segment is treated as a file name; every earlier segment
						// is a folder.
						if (intIndex == (arrItems.Length - 1))
						{
							objFile = objFolder.GetOrCreateFile(arrItems[intIndex]);
						}
						else
						{
							objFolder = objFolder.GetOrCreateFolder(arrItems[intIndex]);
						}
					}
				}
			}
			return objFile;
		}

		/// <summary>
		/// Creates a file row in the given folder and registers it; a null folder throws.
		/// </summary>
		internal DOMDatabaseFile CreateDatabaseFile(DOMDatabaseFolder objFolder, string strName)
		{
			if (objFolder == null)
			{
				throw new ArgumentNullException("objFolder");
			}

			this.EnsureFolders();
			this.EnsureFiles();
			this.EnsureTransaction();
			long lngNameId = this.GetDatabaseNameId(strName);
			mlngDBCurrentFileID++;
			mobjDBTransaction.CreateDatabaseFile(mlngDBCurrentFileID, lngNameId, objFolder.Id);
			DOMDatabaseFile objFileRecord = new DOMDatabaseFile(this, mlngDBCurrentFileID, lngNameId, objFolder.Id);
			this.RegisterFile(objFileRecord);
			return objFileRecord;
		}


		/// <summary>
		/// Live view of the loaded assemblies.
		/// </summary>
		public IEnumerable<DOMDatabaseAssembly> Assemblies
		{
			get
			{
				this.EnsureAssemblies();
				return this.mobjDBAssemblies.Values;
			}
		}

		/// <summary>
		/// Live view of every loaded type, including array, pointer, nullable and generic parameter
		/// records.
		/// </summary>
		public IEnumerable<DOMDatabaseType> Types
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypeIds.Values;
			}
		}

		/// <summary>
		/// Shows the types in a modal viewer and returns the one the user picked.
		/// </summary>
		public DOMDatabaseType ShowTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Types", this.Types);
		}

		/// <summary>
		/// Filters lazily; the loaded types are read when the result is enumerated.
		/// </summary>
		public IEnumerable<DOMDatabaseType> DirectCodeAccessedTypes
		{
			get
			{
				return this.Types.Where(delegate(DOMDatabaseType objType)
				{
					return objType.IsDirectCodeAccessed;
				});
			}
		}

		public DOMDatabaseType ShowDirectCodeAccessedTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Direct Code Accessed Types", this.DirectCodeAccessedTypes);
		}

		/// <summary>
		/// Filters the key cache rather than the id map; both hold the same loaded records.
		/// </summary>
		public IEnumerable<DOMDatabaseType> CodeTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsCode; });
			}
		}

		public DOMDatabaseType ShowCodeTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Code Types", this.CodeTypes);
		}


		/// <summary>
		/// Missing types, excluding those also marked implied.
		/// </summary>
		public IEnumerable<DOMDatabaseType> MissingTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsMissing && !objDOMType.IsImplied; });
			}
		}

		/// <summary>
		/// Runs a Members query on each read of the property.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> MissingMembers
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsMissing);
			}
		}

		public DOMDatabaseType ShowMissingTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Missing Types", this.MissingTypes);
		}

		public DOMDatabaseMember ShowMissingMembers()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Missing Members", this.MissingMembers);
		}




		/// <summary>
		/// Types flagged IsActiveX.
		/// </summary>
		public IEnumerable<DOMDatabaseType> ActiveXTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsActiveX; });
			}
		}

		public DOMDatabaseType ShowActiveXTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("ActiveX Types", this.ActiveXTypes);
		}

		/// <summary>
		/// Types flagged IsSource.
		/// </summary>
		public IEnumerable<DOMDatabaseType> SourceTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsSource; });
			}
		}

		/// <summary>
		/// Returns members whose modifiers contain any of the given values. Values are ORed with
		/// each other, while the flags inside one value must all be present: (IsDllImport |
		/// IsDirectCodeAccess) needs both. With no values there is no WHERE and every member is
		/// returned.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> SearchMembersByModifiers(params DOMDatabaseModifiers[] arrModifiers)
		{
			List<DOMDatabaseMember> objMembers = new List<DOMDatabaseMember>();
			EnsureConnection();
			EnsureTypes();

			StringBuilder objQuery = new StringBuilder("SELECT [Id],[Type],[Member] FROM [Members] ");
			bool blnIsFirst = true;
			foreach (DOMDatabaseModifiers enmModifiers in arrModifiers)
			{
				if (blnIsFirst)
				{
					objQuery.Append("WHERE ");
				}
				else
				{
					objQuery.Append("OR ");
				}
				objQuery.AppendFormat("[Modifier] & {0} = {0} ", (long)enmModifiers);
				blnIsFirst = false;
			}

			SQLiteCommand objCommand = this.CreateCommand(objQuery.ToString());
			using (IDataReader objReader = this.GetReader(objCommand))
			{
				while (objReader.Read())
				{
					DOMDatabaseMember objDatabaseMember = null;
					long lngMemberId = objReader.GetInt64(0);
					long lngDeclaringTypeId = objReader.GetInt64(1);
					// A member with an owning member (Member not -1) is reached through its owner,
					// since owned accessor methods are found that way.
					long lngNestMemberId = objReader.GetInt64(2);
					DOMDatabaseType objDeclaringType = GetDatabaseType(lngDeclaringTypeId);
					if (objDeclaringType != null)
					{
						if (lngNestMemberId == -1)
						{
							objDatabaseMember = objDeclaringType.GetMemberById(lngMemberId);
						}
						else
						{
							objDatabaseMember = objDeclaringType.GetMemberById(lngNestMemberId);
							if (objDatabaseMember != null)
							{
								objDatabaseMember = objDatabaseMember.GetOwnedMemberById(lngMemberId);
							}
						}
					}
					if (objDatabaseMember != null)
					{
						objMembers.Add(objDatabaseMember);
					}
				}
			}
			return objMembers;
		}

		/// <summary>
		/// Same query as SearchMembersByModifiers, keeping only members of kind Field.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> SearchFieldsByModifiers(params DOMDatabaseModifiers[] arrModifiers)
		{
			List<DOMDatabaseMember> objMembers = new List<DOMDatabaseMember>();
			EnsureConnection();
			EnsureTypes();

			StringBuilder objQuery = new StringBuilder("SELECT [Id],[Type],[Member] FROM [Members] ");
			bool blnIsFirst = true;
			foreach (DOMDatabaseModifiers enmModifiers in arrModifiers)
			{
				if (blnIsFirst)
				{
					objQuery.Append("WHERE ");
				}
				else
				{
					objQuery.Append("OR ");
				}
				objQuery.AppendFormat("[Modifier] & {0} = {0} ", (long)enmModifiers);
				blnIsFirst = false;
			}

			SQLiteCommand objCommand = this.CreateCommand(objQuery.ToString());
			using (IDataReader objReader = this.GetReader(objCommand))
			{
				while (objReader.Read())
				{
					DOMDatabaseMember objDatabaseMember = null;
					long lngMemberId = objReader.GetInt64(0);
					long lngDeclaringTypeId = objReader.GetInt64(1);
					long lngNestMemberId = objReader.GetInt64(2);
					DOMDatabaseType objDeclaringType = GetDatabaseType(lngDeclaringTypeId);
					if (objDeclaringType != null)
					{
						if (lngNestMemberId == -1)
						{
							objDatabaseMember = objDeclaringType.GetMemberById(lngMemberId);
						}
						else
						{
							objDatabaseMember = objDeclaringType.GetMemberById(lngNestMemberId);
							if (objDatabaseMember != null)
							{
								objDatabaseMember = objDatabaseMember.GetOwnedMemberById(lngMemberId);
							}
						}
					}
					if (objDatabaseMember != null && objDatabaseMember.Kind == DOMDatabaseEntityKind.Field)
					{
						objMembers.Add(objDatabaseMember);
					}
				}
			}
			return objMembers;
		}

		/// <summary>
		/// Members flagged IsDllImport.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> DllImportMembers
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsDllImport);
			}
		}

		public DOMDatabaseMember ShowDllImportMembers()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Dll Import Members", this.DllImportMembers);
		}

		/// <summary>
		/// One combined value, so both flags must be set on each member.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> DirectCodeAccessedDllImportMembers
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsDllImport | DOMDatabaseModifiers.IsDirectCodeAccess);
			}
		}

		public DOMDatabaseMember ShowDirectCodeAccessedDllImportMembers()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Dll Import Members", this.DirectCodeAccessedDllImportMembers);
		}


		/// <summary>
		/// Members flagged IsDirectCodeAccess.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> DirectCodeAccessedMembers
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsDirectCodeAccess);
			}
		}

		public DOMDatabaseMember ShowDirectCodeAccessedMembers()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Direct Code Accessed Members", this.DirectCodeAccessedMembers);
		}


		/// <summary>
		/// Members flagged IsProblematicModalCode, which LoadMethodCode adds.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> ProblematicModalDialogMethods
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsProblematicModalCode);
			}
		}

		public DOMDatabaseMember ShowProblematicModalDialogMethods()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Problematic Modal Dialog Methods", this.ProblematicModalDialogMethods);
		}

		public IEnumerable<DOMDatabaseMember> DirectCodeAccessedProblematicModalDialogMethods
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsProblematicModalCode);
			}
		}

		public DOMDatabaseMember ShowDirectCodeAccessedProblematicModalDialogMethods()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Direct Code Accessed Problematic Modal Dialog Methods", this.DirectCodeAccessedProblematicModalDialogMethods);
		}



		/// <summary>
		/// Fields with the Static flag.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> StaticFields
		{
			get
			{
				return SearchFieldsByModifiers(DOMDatabaseModifiers.Static);
			}
		}

		public DOMDatabaseMember ShowStaticFields()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Static Fields", this.StaticFields);
		}


		/// <summary>
		/// Fields that have both the Static and IsCode flags.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> StaticCodeFields
		{
			get
			{
				return SearchFieldsByModifiers(DOMDatabaseModifiers.Static | DOMDatabaseModifiers.IsCode);
			}
		}

		public DOMDatabaseMember ShowStaticCodeFields()
		{
			DOMDatabaseMembersViewer objMembersViewer = new DOMDatabaseMembersViewer();
			return objMembersViewer.ShowDialog("Static Members", this.StaticCodeFields);
		}


		/// <summary>
		/// Adds an "Is Mapped" column to the viewer before showing it.
		/// </summary>
		public DOMDatabaseType ShowSourceTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			objTypesViewer.AddColumn("Is Mapped", "IsMapped", 40);
			return objTypesViewer.ShowDialog("Source Types", this.SourceTypes);
		}

		/// <summary>
		/// Source types that are both mapped and directly accessed by code.
		/// </summary>
		public IEnumerable<DOMDatabaseType> MappedSourceTypes
		{
			get
			{
				return SourceTypes.Where(delegate(DOMDatabaseType objType) { return objType.IsMapped && objType.IsDirectCodeAccessed; });
			}
		}

		public DOMDatabaseType ShowMappedSourceTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Mapped Source Types", this.MappedSourceTypes);
		}

		/// <summary>
		/// Source types that are directly accessed by code but not mapped.
		/// </summary>
		public IEnumerable<DOMDatabaseType> UnmappedSourceTypes
		{
			get
			{
				return SourceTypes.Where(delegate(DOMDatabaseType objType) { return !objType.IsMapped && objType.IsDirectCodeAccessed; });
			}
		}

		public DOMDatabaseType ShowUnmappedSourceTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Unmapped Source Types", this.UnmappedSourceTypes);
		}

		/// <summary>
		/// Members that have both IsSource and IsDirectCodeAccess, re-filtered in memory below.
		/// </summary>
		public IEnumerable<DOMDatabaseMember> SourceMembers
		{
			get
			{
				return SearchMembersByModifiers(DOMDatabaseModifiers.IsSource | DOMDatabaseModifiers.IsDirectCodeAccess);
			}
		}

		public IEnumerable<DOMDatabaseMember> UnmappedSourceMembers
		{
			get
			{
				return SourceMembers.Where(delegate(DOMDatabaseMember objMember) { return !objMember.IsMapped && objMember.IsDirectCodeAccessed && objMember.IsSource; });
			}
		}

		public DOMDatabaseMember ShowUnmappedSourceMembers()
		{
			DOMDatabaseMembersViewer objTypesViewer = new DOMDatabaseMembersViewer();
			return objTypesViewer.ShowDialog("Unmapped Source Members", this.UnmappedSourceMembers);
		}

		public IEnumerable<DOMDatabaseMember> MappedSourceMembers
		{
			get
			{
				return SourceMembers.Where(delegate(DOMDatabaseMember objMember) { return objMember.IsMapped && objMember.IsDirectCodeAccessed && objMember.IsSource; });
			}
		}

		public DOMDatabaseMember ShowMappedSourceMembers()
		{
			DOMDatabaseMembersViewer objTypesViewer = new DOMDatabaseMembersViewer();
			return objTypesViewer.ShowDialog("Mapped Source Members", this.MappedSourceMembers);
		}



		/// <summary>
		/// Types flagged IsCommon.
		/// </summary>
		public IEnumerable<DOMDatabaseType> CommonTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsCommon; });
			}
		}

		public DOMDatabaseType ShowCommonTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Common Types", this.CommonTypes);
		}



		/// <summary>
		/// Types flagged IsComImport, which GetModifiers sets for COM types.
		/// </summary>
		public IEnumerable<DOMDatabaseType> ComImportTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsComImport; });
			}
		}

		public DOMDatabaseType ShowComImportTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Com Import Types", this.ComImportTypes);
		}



		public IEnumerable<DOMDatabaseType> DirectCodeAccessedComImportTypes
		{
			get
			{
				this.EnsureTypes();
				return this.mobjDBTypes.Values.Where(delegate(DOMDatabaseType objDOMType) { return objDOMType.IsComImport && objDOMType.IsDirectCodeAccessed; });
			}
		}

		public DOMDatabaseType ShowDirectCodeAccessedComImportTypes()
		{
			DOMDatabaseTypesViewer objTypesViewer = new DOMDatabaseTypesViewer();
			return objTypesViewer.ShowDialog("Direct Code Accessed Com Import Types", this.DirectCodeAccessedComImportTypes);
		}



		/// <summary>
		/// The root folder is the folder with id 0. It is cached on the first hit; a null result is
		/// not cached, so it is looked up again.
		/// </summary>
		public DOMDatabaseFolder ProjetFolder
		{
			get
			{
				if (mobjDBProjetFolder == null)
				{
					mobjDBProjetFolder = GetDatabaseFolder(0);
				}
				return mobjDBProjetFolder;
			}
		}

		public bool IsNew
		{
			get { return mblnIsNewDatabase; }
		}

		/// <summary>
		/// Creates a command on the shared connection and runs it through GetReader, so the logging
		/// events fire.
		/// </summary>
		internal IDataReader GetReader(string strQuery)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			objCommand.CommandText = strQuery;
			return this.GetReader(objCommand);
		}

		/// <summary>
		/// Commands are created on the single shared connection and so take part in any open
		/// transaction.
		/// </summary>
		internal SQLiteCommand CreateCommand(string strCommandText)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			objCommand.CommandText = strCommandText;
			return objCommand;
		}

		internal SQLiteCommand CreateCommand()
		{
			this.EnsureConnection();
			return mobjDBConnection.CreateCommand();
		}

		/// <summary>
		/// Runs a command with optional logging. Before-logging receives the text; explain-logging
		/// temporarily rewrites the command to EXPLAIN QUERY PLAN, runs it and restores the
		/// original text; after-logging receives the time spent in ExecuteReader only. The caller
		/// owns the returned reader.
		/// </summary>
		internal IDataReader GetReader(SQLiteCommand objReadCommand)
		{
			this.EnsureConnection();
			if (BeforeQueryLog != null)
			{
				BeforeQueryLog(this, new DOMDatabaseQueryLogEventArgs(objReadCommand.CommandText));
			}

			if (ExplainBeforeQuertLog != null)
			{
				string strCommandText = objReadCommand.CommandText;
				objReadCommand.CommandText = string.Format("EXPLAIN QUERY PLAN {0}", strCommandText);
				ExplainBeforeQuertLog(this, new DOMDatabaseQueryLogEventArgs(objReadCommand.CommandText, (IDataReader)objReadCommand.ExecuteReader()));
				objReadCommand.CommandText = strCommandText;
			}

			long lngStartTicks = 0;
			if (AfterQueryLog != null)
			{
				lngStartTicks = DateTime.Now.Ticks;
			}

			IDataReader objReader = objReadCommand.ExecuteReader();

			if (AfterQueryLog != null)
			{
				AfterQueryLog(this, new DOMDatabaseQueryLogEventArgs(objReadCommand.CommandText, TimeSpan.FromTicks(DateTime.Now.Ticks - lngStartTicks).TotalMilliseconds));
			}
			return objReader;
		}

		/// <summary>
		/// Creates the database file when it does not exist, or deletes and recreates it when
		/// blnForceNew is set, by copying an embedded template in 4096-byte chunks. If the template
		/// resource is not found, no file is written, but the instance is still marked new.
		/// </summary>
		private void EnsureFile(string strDBFile, bool blnForceNew)
		{
			bool blnCreateFile = false;
			if (File.Exists(strDBFile))
			{
				if (blnForceNew)
				{
					File.Delete(strDBFile);
					blnCreateFile = true;
				}
			}
			else
			{
				blnCreateFile = true;
			}

			if (blnCreateFile)
			{
				mblnIsNewDatabase = true;
				using (Stream objTemplateStream = typeof(DOMDatabase).Assembly.GetManifestResourceStream("Gizmox.SoldeLia.Migration.Common.DB.BuildExplorerDB.dat"))
				{
					if (objTemplateStream != null)
					{
						using (FileStream objFileStream = File.OpenWrite(strDBFile))
						{
							byte[] arrBuffer = new byte[4096];
							int intRead;
							while ((intRead = objTemplateStream.Read(arrBuffer, 0, 4096)) > 0)
							{
								objFileStream.Write(arrBuffer, 0, intRead);
							}
							objFileStream.Flush();
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the folder and any missing parents.
		/// </summary>
		private static void EnsurePath(string strPath)
		{
			if (!Directory.Exists(strPath))
			{
				Directory.CreateDirectory(strPath);
			}
		}

		/// <summary>
		/// Returns null for an unknown id.
		/// </summary>
		internal DOMDatabaseType GetDatabaseType(long lngTypeId)
		{
			this.EnsureTypes();
			DOMDatabaseType objDatabaseType = null;
			mobjDBTypeIds.TryGetValue(lngTypeId, out objDatabaseType);
			return objDatabaseType;
		}

		/// <summary>
		/// Resolves each id and silently skips unknown ones, so the result can be shorter than the
		/// input.
		/// </summary>
		public DOMDatabaseType[] GetDatabaseTypes(long[] arrTypeIds)
		{
			this.EnsureTypes();
			if (arrTypeIds.Length > 0)
			{
				List<DOMDatabaseType> objTypes = new List<DOMDatabaseType>();
				foreach (long lngTypeId in arrTypeIds)
				{
					DOMDatabaseType objDatabaseType = GetDatabaseType(lngTypeId);
					if (objDatabaseType != null)
					{
						objTypes.Add(objDatabaseType);
					}
				}
				return objTypes.ToArray();
			}
			return new DOMDatabaseType[0];
		}

		/// <summary>
		/// Comma-joins ids for an SQL IN list, for example [7, 3] gives "7,3" and an empty array
		/// gives "".
		/// </summary>
		internal string GetSearchIds(long[] arrTypeIds)
		{
			StringBuilder objBuffer = new StringBuilder();
			foreach (long lngTypeId in arrTypeIds)
			{
				if (objBuffer.Length > 0)
				{
					objBuffer.Append(",");
				}
				objBuffer.Append(lngTypeId.ToString());
			}
			return objBuffer.ToString();
		}

		/// <summary>
		/// Flattened ancestors, bases and interfaces at every level, or an empty array.
		/// </summary>
		internal long[] GetInheritedTypeIds(long lngTypeId)
		{
			this.EnsureTypes();
			List<long> objTypeIds = null;
			if (mobjDBTypeInheritance.TryGetValue(lngTypeId, out objTypeIds))
			{
				return objTypeIds.ToArray();
			}
			return new long[0];
		}

		/// <summary>
		/// Types that list this one as a direct base or interface; not flattened.
		/// </summary>
		internal long[] GetDerivedTypeIds(long lngTypeId)
		{
			this.EnsureTypes();
			List<long> objTypeIds = null;
			if (mobjDBTypeDerivedTypes.TryGetValue(lngTypeId, out objTypeIds))
			{
				return objTypeIds.ToArray();
			}
			return new long[0];
		}

		/// <summary>
		/// Reads every member of a type except methods, with file, line and override columns
		/// defaulting to -1, then completes them as one batch through LoadDatabaseMembers.
		/// </summary>
		internal DOMDatabaseMember[] GetDatabaseTypeMembers(long lngTypeId)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			StringBuilder objQuery = new StringBuilder();
			objQuery.Append("SELECT [Id], [Type], [Name], [MemberType],  [Kind], [Modifier] , ifnull([MemberFiles].FileId,-1) AS FileId, ifnull([MemberFiles].FileLine,-1) AS FileLine, ifnull([MemberOverrided].OverridedMember,-1) AS OverridedMember ");
			objQuery.Append("FROM [Members] ");
			objQuery.Append("LEFT JOIN [MemberFiles] ON [Members].Id = [MemberFiles].MemberId ");
			objQuery.Append("LEFT JOIN [MemberOverrided] ON [Members].Id = [MemberOverrided].Member ");
			objQuery.Append("WHERE [Type] = @Type AND NOT [Kind]=@Kind");
			objCommand.CommandText = objQuery.ToString();

			SQLiteParameter objTypeParameter = new SQLiteParameter();
			objTypeParameter.ParameterName = "@Type";
			objTypeParameter.DbType = DbType.Int64;
			objTypeParameter.Value = lngTypeId;
			objCommand.Parameters.Add(objTypeParameter);

			SQLiteParameter objKindParameter = new SQLiteParameter();
			objKindParameter.ParameterName = "@Kind";
			objKindParameter.DbType = DbType.Int16;
			objKindParameter.Value = (int)DOMDatabaseEntityKind.Method;
			objCommand.Parameters.Add(objKindParameter);

			Dictionary<long, DOMDatabaseMember> objMembersDatabaseCache = new Dictionary<long, DOMDatabaseMember>();
			using (DOMDatabaseMembers objMembers = new DOMDatabaseMembers(this, this.GetReader(objCommand)))
			{
				foreach (DOMDatabaseMember objMember in objMembers)
				{
					objMembersDatabaseCache[objMember.Id] = objMember;
				}
			}
			DOMDatabaseMembers.LoadDatabaseMembers(this, objMembersDatabaseCache);
			return objMembersDatabaseCache.Values.ToArray();
		}

		/// <summary>
		/// Top-level methods of a type: stored methods whose owning member is -1.
		/// </summary>
		internal DOMDatabaseMethod[] GetDatabaseTypeMethods(long lngTypeId)
		{
			return this.GetDatabaseTypeMethods(lngTypeId, -1);
		}

		/// <summary>
		/// Methods of a type owned by the given member, such as property or event accessors; -1
		/// gives the top-level methods. Rows are collected by id and completed as one batch through
		/// LoadDatabaseMethods.
		/// </summary>
		internal DOMDatabaseMethod[] GetDatabaseTypeMethods(long lngTypeId, long lngMemberId)
		{
			SQLiteCommand objCommand = this.CreateCommand();
			StringBuilder objQuery = new StringBuilder();
			objQuery.Append("SELECT ");
			objQuery.Append("[Members].[Id], [Members].[Type], [Members].[Name], [Members].[MemberType], [Members].[Kind], ");
			objQuery.Append("[Members].[Arguments], [Members].[Parameters], [Members].[Modifier], [Members].[Member] , ifnull([MemberFiles].FileId,-1) AS FileId, ifnull([MemberFiles].FileLine,-1) AS FileLine, ifnull([Codes].Id,-1) AS CodeId, ifnull([MemberOverrided].OverridedMember,-1) AS OverridedMember  ");
			objQuery.Append("FROM [Members] ");
			objQuery.Append("LEFT JOIN Codes ON [Members].Id = [Codes].Member ");
			objQuery.Append("LEFT JOIN MemberFiles ON [Members].Id = [MemberFiles].MemberId ");
			objQuery.Append("LEFT JOIN [MemberOverrided] ON [Members].Id = [MemberOverrided].Member ");
			objQuery.Append("WHERE [Members].[Type] = @Type AND [Members].[Member] = @Member AND [Members].[Kind]=@Kind");
			objCommand.CommandText = objQuery.ToString();

			SQLiteParameter objTypeParameter = new SQLiteParameter();
			objTypeParameter.ParameterName = "@Type";
			objTypeParameter.DbType = DbType.Int64;
			objTypeParameter.Value = lngTypeId;
			objCommand.Parameters.Add(objTypeParameter);

			SQLiteParameter objMemberParameter = new SQLiteParameter();
			objMemberParameter.ParameterName = "@Member";
			objMemberParameter.DbType = DbType.Int64;
			objMemberParameter.Value = lngMemberId;
			objCommand.Parameters.Add(objMemberParameter);

			SQLiteParameter objKindParameter = new SQLiteParameter();
			objKindParameter.ParameterName = "@Kind";
			objKindParameter.DbType = DbType.Int16;
			objKindParameter.Value = (int)DOMDatabaseEntityKind.Method;
			objCommand.Parameters.Add(objKindParameter);

			Dictionary<long, DOMDatabaseMethod> objMethodsDatabaseCache = new Dictionary<long, DOMDatabaseMethod>();
			using (DOMDatabaseMethods objMethods = new DOMDatabaseMethods(this, this.GetReader(objCommand)))
			{
				foreach (DOMDatabaseMethod objMethod in objMethods)
				{
					objMethodsDatabaseCache[objMethod.Id] = objMethod;
				}
			}
			DOMDatabaseMethods.LoadDatabaseMethods(this, objMethodsDatabaseCache);
			return objMethodsDatabaseCache.Values.ToArray();
		}

		/// <summary>
		/// Direct bases and interfaces only, or an empty array.
		/// </summary>
		internal long[] GetBaseTypeIds(long lngTypeId)
		{
			this.EnsureTypes();
			List<long> objTypeIds = null;
			if (mobjDBTypeBaseTypes.TryGetValue(lngTypeId, out objTypeIds))
			{
				return objTypeIds.ToArray();
			}
			return new long[0];
		}

		/// <summary>
		/// Reads only the in-memory map, which EnsureTypes and CreateDatabaseTypeRecord fill; an
		/// unknown id gives an empty array.
		/// </summary>
		internal DOMDatabaseType[] GetDatabaseTypeArguments(long lngId)
		{
			List<DOMDatabaseType> objTypeArguments;
			if (mobjDBTypeArguments.TryGetValue(lngId, out objTypeArguments))
			{
				return objTypeArguments.ToArray();
			}
			return new DOMDatabaseType[0];
		}

		/// <summary>
		/// One entry per name in order; a name that resolves to nothing leaves a null entry.
		/// </summary>
		public DOMDatabaseType[] GetDatabaseTypes(string[] arrTypeNames)
		{
			List<DOMDatabaseType> objTypes = new List<DOMDatabaseType>();
			foreach (string strTypeName in arrTypeNames)
			{
				objTypes.Add(GetDatabaseType(strTypeName));
			}
			return objTypes.ToArray();
		}

		/// <summary>
		/// Strips one trailing "[]": "Int32[][]" becomes "Int32[]".
		/// </summary>
		private string GetArrayElementTypeName(string strTypeName)
		{
			if (strTypeName != null && strTypeName.EndsWith("[]"))
			{
				return strTypeName.Substring(0, strTypeName.Length - 2);
			}
			return strTypeName;
		}

		/// <summary>
		/// True only for names ending in "[]".
		/// </summary>
		private bool IsArrayTypeName(string strTypeName)
		{
			return strTypeName != null && strTypeName.EndsWith("[]");
		}

		/// <summary>
		/// Converts each object through GetDatabaseTypeFromObject; a null array gives an empty
		/// result.
		/// </summary>
		public DOMDatabaseType[] GetDatabaseTypesFromObjects(params object[] objTypes)
		{
			List<DOMDatabaseType> objDatabaseTypes = new List<DOMDatabaseType>();
			if (objTypes != null)
			{
				foreach (object objType in objTypes)
				{
					objDatabaseTypes.Add(this.GetDatabaseTypeFromObject(objType));
				}
			}
			return objDatabaseTypes.ToArray();
		}

		[Pure]
		public virtual DOMDatabaseType GetDatabaseTypeFromObject(object objType)
		{
			if (objType == null)
			{
				return null;
			}

			DOMType objDOMType = objType as DOMType;
			if (objDOMType != null)
			{
				return this.GetDatabaseType(objDOMType);
			}

			DOMDatabaseType objDatabaseType = objType as DOMDatabaseType;
			if (objDatabaseType != null)
			{
				return objDatabaseType;
			}

			string strDatabaseType = objType as string;
			if (strDatabaseType != null)
			{
				return this.GetDatabaseType(strDatabaseType);
			}

			throw new ArgumentOutOfRangeException("objType", "Cannot get database type from this object.");
		}

		[Pure]
		public DOMDatabaseType GetDatabaseType(string strTypeName)
		{
			DOMDatabaseType objDatabaseType = null;
			if (!string.IsNullOrEmpty(strTypeName))
			{
				if (strTypeName.EndsWith("[]"))
				{
					objDatabaseType = this.GetDatabaseType(strTypeName.Substring(0, strTypeName.Length - 2));
					if (objDatabaseType != null)
					{
						objDatabaseType = this.GetDatabaseArrayType(objDatabaseType);
					}
				}
				else if (strTypeName.EndsWith("*") && (strTypeName != "*.*"))
				{
					objDatabaseType = this.GetDatabaseType(strTypeName.Substring(0, strTypeName.Length - 1));
					if (objDatabaseType != null)
					{
						objDatabaseType = this.GetDatabasePointerType(objDatabaseType);
					}
				}
				else if (strTypeName.EndsWith("&"))
				{
					objDatabaseType = this.GetDatabaseType(strTypeName.Substring(0, strTypeName.Length - 1));
					if (objDatabaseType != null)
					{
						objDatabaseType = this.GetDatabaseByRefType(objDatabaseType);
					}
				}
				else if (strTypeName.EndsWith("?"))
				{
					objDatabaseType = this.GetDatabaseType(strTypeName.Substring(0, strTypeName.Length - 1));
					if (objDatabaseType != null)
					{
						objDatabaseType = this.GetDatabaseNullableType(objDatabaseType);
					}
				}
				else if (strTypeName.Equals("[null]", StringComparison.InvariantCultureIgnoreCase))
				{
					objDatabaseType = this.GetDatabaseType(0L);
				}
				else if (strTypeName.Equals("[unknown]", StringComparison.InvariantCultureIgnoreCase))
				{
					objDatabaseType = this.GetDatabaseType(2L);
				}
				else if (strTypeName.Equals("[generic]", StringComparison.InvariantCultureIgnoreCase))
				{
					objDatabaseType = this.GetDatabaseType(1L);
				}
				else
				{
					int intArgumentsCount = 0;
					// If fewer argument types come back than the arity parsed from the name, every
					// argument is replaced by the "*.*" type.
					DOMDatabaseType[] objTypeArguments = this.GetDatabaseTypes(DOMType.ParseTypeArguments(strTypeName, out intArgumentsCount));
					if (objTypeArguments.Length < intArgumentsCount)
					{
						DOMDatabaseType objGenericTypeArgument = this.GetDatabaseType("*.*");
						objTypeArguments = new DOMDatabaseType[intArgumentsCount];
						for (int intArg = 0; intArg < intArgumentsCount; intArg++)
						{
							objTypeArguments[intArg] = objGenericTypeArgument;
						}
					}
					// "System.Collections.Generic.List`1[System.Int32]" is cut at the backtick and
					// split at the last dot into namespace "System.Collections.Generic" and name
					// "List". A name without dots uses an empty namespace.
					int intTypeNameEndIndex = strTypeName.IndexOfAny(new char[] { '<', '[', '`' });
					if (intTypeNameEndIndex > -1)
					{
						strTypeName = strTypeName.Substring(0, intTypeNameEndIndex);
					}
					int intLastNamespaceSeperatorIndex = strTypeName.LastIndexOf(".");
					if (intLastNamespaceSeperatorIndex < 0)
					{
						objDatabaseType = this.GetDatabaseType(null, string.Empty, strTypeName, objTypeArguments);
					}
					else
					{
						objDatabaseType = this.GetDatabaseType(null, strTypeName.Substring(0, intLastNamespaceSeperatorIndex), strTypeName.Substring(intLastNamespaceSeperatorIndex + 1), objTypeArguments);
					}
				}
			}
			else
			{
				objDatabaseType = this.GetDatabaseType(0L);
			}
			return objDatabaseType;
		}
		#endregion

		/// <summary>
		/// Closes the connection and keeps the database file; Dispose(true) also deletes it.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(false);
		}

		#region Types loading
		/// <summary>
		/// Loads each type and commits in a finally block, so writes done before a failure are
		/// committed as well.
		/// </summary>
		public void LoadTypes(List<DOMType> objTypes)
		{
			try
			{
				foreach (DOMType objType in objTypes)
				{
					LoadType(objType);
				}
			}
			finally
			{
				this.Commit();
			}
		}

		/// <summary>
		/// Same as the list overload, over all types of the assembly.
		/// </summary>
		public void LoadTypes(DOMAssembly objAssembly)
		{
			try
			{
				foreach (DOMType objType in objAssembly.GetTypes())
				{
					LoadType(objType);
				}
			}
			finally
			{
				this.Commit();
			}
		}

		public DOMDatabaseType LoadType(DOMType objType)
		{
			return this.LoadType(objType, true);
		}

		/// <summary>
		/// Maps a DOMType to its record, creating and filling it when blnCreateIfMissing is set.
		/// The result is cached on DOMType.DatabaseEntity. Element-based types are built from their
		/// loaded element and are not cached on the DOMType.
		/// </summary>
		internal DOMDatabaseType LoadType(DOMType objType, bool blnCreateIfMissing)
		{
			DOMDatabaseType objDatabaseType = null;
			if (objType != null)
			{
				objDatabaseType = objType.DatabaseEntity as DOMDatabaseType;
				if (objDatabaseType == null)
				{
					if (objType.IsByRef)
					{
						objDatabaseType = this.LoadType(objType.GetElementType(), blnCreateIfMissing);
						if (objDatabaseType != null)
						{
							objDatabaseType = this.GetDatabaseByRefType(objDatabaseType);
						}
					}
					else if (objType.IsNullable)
					{
						objDatabaseType = this.LoadType(objType.GetElementType(), blnCreateIfMissing);
						if (objDatabaseType != null)
						{
							objDatabaseType = this.GetDatabaseNullableType(objDatabaseType);
						}
					}
					else if (objType.IsPointer)
					{
						objDatabaseType = this.LoadType(objType.GetElementType(), blnCreateIfMissing);
						if (objDatabaseType != null)
						{
							objDatabaseType = this.GetDatabasePointerType(objDatabaseType);
						}
					}
					else if (objType.IsArray)
					{
						objDatabaseType = this.LoadType(objType.GetElementType(), blnCreateIfMissing);
						if (objDatabaseType != null)
						{
							objDatabaseType = this.GetDatabaseArrayType(objDatabaseType);
						}
					}
					else
					{
						// An existing record found by hash key is reused and not filled again.
						objDatabaseType = this.GetDatabaseType(objType);
						if (objDatabaseType != null)
						{
							objType.DatabaseEntity = objDatabaseType;
						}
						else if (blnCreateIfMissing)
						{
							WriteLog("Creating the '{0}' database type.", objType.FullName);
							objDatabaseType = this.CreateOrGetDatabaseType(objType);
							// Stored before members are loaded, so a member that refers back to
							// this type finds the record instead of recursing forever.
							objType.DatabaseEntity = objDatabaseType;

							// Loading Mapping solution...
							DOMMappingSolution objSolution = objType.MappingSolution;
							if ((objSolution != null) && !objSolution.IsEmpty)
							{
								objDatabaseType.SetSolution(objSolution.Description, objSolution.Complexity);
							}

							string strTypeFile = GetTypeFile(objType);
							if (!string.IsNullOrEmpty(strTypeFile))
							{
								objDatabaseType.CreateFileRelation(strTypeFile);
							}

							// Enum values are stored as members of kind Enum whose type is the
							// enum itself, with the type's modifiers plus InvariantStatic.
							if (objType.IsEnum)
							{
								foreach (string strEnumName in objType.GetEnumNames())
								{
									objDatabaseType.CreateMember(strEnumName, objDatabaseType, DOMDatabaseEntityKind.Enum, GetModifiers(objType, DOMDatabaseModifiers.InvariantStatic), null, -1, null);
								}
							}
							else
							{
								bool blnTypeIsCode = objType.IsCode;
								// Interfaces always load; nested types and members load only for
								// types that are code or when loading is not deferred.
								foreach (DOMType objInterfaceType in objType.GetInterfaces())
								{
									LoadInterface(objDatabaseType, objInterfaceType);
								}

								foreach (DOMType objNestedType in objType.GetNestedTypes())
								{
									if (blnTypeIsCode || (!IsDefferedLoading))
									{
										LoadType(objNestedType);
									}
								}

								foreach (DOMMethod objMethodInfo in objType.GetConstructors(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
								{
									if (blnTypeIsCode || (!IsDefferedLoading))
									{
										LoadConstructor(objDatabaseType, objMethodInfo, true);
									}
								}

								foreach (DOMMethod objMethodInfo in objType.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
								{
									if (blnTypeIsCode || (!IsDefferedLoading))
									{
										//If not a special member load as ascell member else as a property/event
										if (!objMethodInfo.IsSpecialName && !objMethodInfo.IsConstructor && !objMethodInfo.IsProperty)
										{
											LoadMethod(objDatabaseType, objMethodInfo, null, true);
										}
									}
								}

								foreach (DOMField objFieldInfo in objType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
								{
									if (blnTypeIsCode || (!IsDefferedLoading))
									{
										LoadField(objDatabaseType, objFieldInfo, true);
									}
								}

								foreach (DOMEvent objEventInfo in objType.GetEvents(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
								{
									if (blnTypeIsCode || (!IsDefferedLoading))
									{
										LoadEvent(objDatabaseType, objEventInfo, true);
									}
								}
								foreach (DOMProperty objPropertyInfo in objType.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
								{
									if (blnTypeIsCode || (!IsDefferedLoading))
									{
										LoadProperty(objDatabaseType, objPropertyInfo, true);
									}
								}
							}
							// Marked Loaded only after every member it will get has been created.
							objDatabaseType.DatabaseStatus = DOMDatabaseStatus.Loaded;
						}
					}
				}
			}
			return objDatabaseType;
		}

		/// <summary>
		/// Returns the code file of a type and caches it. Generic parameters, the "[unknown]" type,
		/// "[external]" files and empty paths give null and are not cached.
		/// </summary>
		private string GetTypeFile(DOMType objType)
		{
			string strTypeFile = null;
			if (!objType.IsGenericParameter && !mobjDBTypeFilesResolution.TryGetValue(objType, out strTypeFile))
			{
				if ((objType.Name != "[unknown]") && (objType.CodeFile != "[external]") && !string.IsNullOrEmpty(objType.CodeFile))
				{
					mobjDBTypeFilesResolution[objType] = strTypeFile = objType.CodeFile;
				}
			}
			return strTypeFile;
		}

		/// <summary>
		/// Translates the type's flags into database modifiers and adds the caller's static value.
		/// IsMapped is set only for source types; protected internal sets both Protected and
		/// Internal.
		/// </summary>
		private DOMDatabaseModifiers GetModifiers(DOMType objType, DOMDatabaseModifiers enmStaticValue)
		{
			DOMDatabaseModifiers enmModifiers = DOMDatabaseModifiers.None;
			if (objType.IsPublic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Public;
			}
			if (objType.IsPrivate)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Private;
			}
			if (objType.IsInternal)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Internal;
			}
			if (objType.IsProtected)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected;
			}
			if (objType.IsProtectedInternal)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected | DOMDatabaseModifiers.Internal;
			}
			enmModifiers = enmModifiers | enmStaticValue;
			if (objType.IsMissing)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMissing;
			}
			if (objType.Category == DOMEntityCategory.Files)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsFileEntity;
			}
			if (objType.Category == DOMEntityCategory.Registry)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsRegistyEntity;
			}
			if (objType.IsImplied)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsImplied;
			}
			if (objType.IsActiveX)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsActiveX;
			}
			if (objType.IsCOM)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsComImport;
			}
			if (objType.IsSource && objType.IsMapped)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMapped;
			}
			if (objType.IsCode)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCode;
			}
			if (objType.IsCommon)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCommon;
			}
			if (objType.IsSource)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsSource;
			}

			if (objType.IsValueType)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsValueType;
			}
			return enmModifiers;
		}

		/// <summary>
		/// Starts from the owning element's modifiers, then adds the property's own override,
		/// mapping, code, common, source and category flags.
		/// </summary>
		private DOMDatabaseModifiers GetModifiers(DOMProperty objType, DOMDatabaseModifiers enmStaticValue)
		{
			DOMDatabaseModifiers enmModifiers = GetModifiers(objType.OwnerElement, enmStaticValue);
			if (objType.IsOverride)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Override;
			}
			if (objType.IsMapped)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMapped;
			}
			if (objType.IsCode)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCode;
			}
			if (objType.IsCommon)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCommon;
			}
			if (objType.IsSource)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsSource;
			}
			if (objType.Category == DOMEntityCategory.Files)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsFileEntity;
			}
			if (objType.Category == DOMEntityCategory.Registry)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsRegistyEntity;
			}
			return enmModifiers;
		}

		/// <summary>
		/// Returns null when the type is unknown or has no member with that id.
		/// </summary>
		internal DOMDatabaseMember GetDatabaseMember(long lngTypeId, long lngMemberId)
		{
			DOMDatabaseType objDatabaseType = GetDatabaseType(lngTypeId);
			if (objDatabaseType != null)
			{
				return objDatabaseType.GetMemberById(lngMemberId);
			}
			return null;
		}

		/// <summary>
		/// Chains through GetDatabaseMember; null at any step gives null.
		/// </summary>
		internal DOMDatabaseMemberParameter GetDatabaseMemberParameter(long lngTypeId, long lngMemberId, long lngParamterId)
		{
			DOMDatabaseMember objDatabaseMember = GetDatabaseMember(lngTypeId, lngMemberId);
			if (objDatabaseMember != null)
			{
				return objDatabaseMember.GetParameterById(lngParamterId);
			}
			return null;
		}

		/// <summary>
		/// Chains through GetDatabaseMember; null at any step gives null.
		/// </summary>
		internal DOMDatabaseMemberVariable GetDatabaseMemberVariable(long lngTypeId, long lngMemberId, long lngVariableId)
		{
			DOMDatabaseMember objDatabaseMember = GetDatabaseMember(lngTypeId, lngMemberId);
			if (objDatabaseMember != null)
			{
				return objDatabaseMember.GetVariableById(lngVariableId);
			}
			return null;
		}

		/// <summary>
		/// Looks up a DOMType by hash key without creating it and caches the result on the DOMType;
		/// null is stored when nothing matches.
		/// </summary>
		private DOMDatabaseType GetDatabaseType(DOMType objType)
		{
			DOMDatabaseType objDatabaseType = null;
			if (objType != null)
			{
				objDatabaseType = objType.DatabaseEntity as DOMDatabaseType;
				if (objDatabaseType == null)
				{
					objType.DatabaseEntity = objDatabaseType = GetDatabaseType(GetDeclaringType(objType), GetTypeNamespace(objType), GetTypeName(objType), GetTypeArguments(objType, false));
				}
			}
			return objDatabaseType;
		}

		/// <summary>
		/// Generic parameters resolve to namespace "*", the namespace
		/// GetDatabaseGenericParameterType stores them under.
		/// </summary>
		private string GetTypeNamespace(DOMType objType)
		{
			if (objType != null)
			{
				if (objType.IsGenericParameter)
				{
					return "*";
				}
				return objType.Namespace;
			}
			return null;
		}

		/// <summary>
		/// Creates a property member once per DOMProperty. A property with no accessor that can be
		/// retrieved is not stored. Static comes from the setter when both accessors exist, because
		/// the setter check runs last. Indexers get the name ".indexer" and their index parameters;
		/// accessors load as methods owned by the property.
		/// </summary>
		internal void LoadProperty(DOMDatabaseType objDatabaseType, DOMProperty objDOMProperty, bool blnForceLoading)
		{
			if (objDOMProperty != null && objDOMProperty.DatabaseEntity == null)
			{
				objDOMProperty.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMProperty, false);
				if (objDOMProperty.DatabaseEntity == null)
				{
					if (blnForceLoading)
					{
						bool blnCanRead = false;
						bool blnCanWrite = false;
						bool blnIsStatic = false;
						DOMMethod objGetMethodInfo = null;
						DOMMethod objSetMethodInfo = null;
						if (objDOMProperty.CanRead)
						{
							objGetMethodInfo = objDOMProperty.GetGetMethod();
							if (objGetMethodInfo != null)
							{
								blnCanRead = true;
								blnIsStatic = objGetMethodInfo.IsStatic;
							}
						}
						if (objDOMProperty.CanWrite)
						{
							objSetMethodInfo = objDOMProperty.GetSetMethod();
							if (objSetMethodInfo != null)
							{
								blnCanWrite = true;
								blnIsStatic = objSetMethodInfo.IsStatic;
							}
						}
						if (blnCanRead || blnCanWrite)
						{
							DOMDatabaseModifiers enmModifiers = (blnIsStatic ? DOMDatabaseModifiers.Static : DOMDatabaseModifiers.None);
							if (blnCanRead)
							{
								enmModifiers |= DOMDatabaseModifiers.CanRead;
							}
							if (blnCanWrite)
							{
								enmModifiers |= DOMDatabaseModifiers.CanWrite;
							}
							DOMDatabaseType objDTPropertyType = LoadType(objDOMProperty.PropertyType);
							DOMPropertyParameter[] arrPropertyIndexParameters = objDOMProperty.GetIndexParameters();
							DOMDatabaseMember objDatabaseOverrideMember = null;
							if (objDOMProperty.IsOverride)
							{
								objDatabaseOverrideMember = GetDatabaseEntity(objDOMProperty.OverridedMember, true) as DOMDatabaseMember;
							}
							DOMDatabaseMember objDatabaseProperty = objDatabaseType.CreateMember((arrPropertyIndexParameters.Length > 0) ? ".indexer" : objDOMProperty.Name, objDTPropertyType, DOMDatabaseEntityKind.Property, GetModifiers(objDOMProperty, enmModifiers), GetMemberFile(objDOMProperty), GetMemberLine(objDOMProperty), objDatabaseOverrideMember);
							objDOMProperty.DatabaseEntity = objDatabaseProperty;
							objDatabaseProperty.AddReferencedEntity(objDTPropertyType);
							if (objDOMProperty.IsSource && !objDOMProperty.IsMapped)
							{
								DOMMappingSolution objSolution = objDOMProperty.MappingSolution;
								if ((objSolution != null) && !objSolution.IsEmpty)
								{
									objDatabaseProperty.SetSolution(objSolution.Description, objSolution.Complexity);
								}
							}
							if (objDatabaseProperty != null)
							{
								int intParameterIndex = 0;
								foreach (DOMPropertyParameter objParameter in arrPropertyIndexParameters)
								{
									DOMDatabaseType objDatabaseType2 = LoadType(objParameter.ParameterType);
									objDatabaseProperty.CreateParameter(objParameter.Name, objDatabaseType2, intParameterIndex);
									intParameterIndex++;
								}
							}
							if (objDatabaseProperty != null)
							{
								if (objGetMethodInfo != null)
								{
									LoadMethod(objDatabaseType, objGetMethodInfo, objDatabaseProperty, blnForceLoading);
								}
								if (objSetMethodInfo != null)
								{
									LoadMethod(objDatabaseType, objSetMethodInfo, objDatabaseProperty, blnForceLoading);
								}
								objDatabaseProperty.DatabaseStatus = DOMDatabaseStatus.Loaded;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Non-source elements have no file. For source elements the file is found or created from
		/// the element's path through GetDatabaseFile.
		/// </summary>
		private DOMDatabaseFile GetMemberFile(DOMElement objDOMElement)
		{
			if (objDOMElement.IsSource)
			{
				return GetDatabaseFile(objDOMElement.CodeFile);
			}
			return null;
		}

		/// <summary>
		/// Non-source elements get line -1.
		/// </summary>
		private int GetMemberLine(DOMElement objDOMElement)
		{
			if (objDOMElement.IsSource)
			{
				return objDOMElement.CodeLine;
			}
			return -1;
		}

		/// <summary>
		/// Loads the interface and records it both as an implemented interface and as a referenced
		/// entity.
		/// </summary>
		private void LoadInterface(DOMDatabaseType objDatabaseType, DOMType objInterfaceType)
		{
			DOMDatabaseType objDatabaseInterfaceType = LoadType(objInterfaceType);
			objDatabaseType.RegisterInterface(objDatabaseInterfaceType);
			objDatabaseType.AddReferencedEntity(objDatabaseInterfaceType);
		}

		/// <summary>
		/// Stores a missing member with kind Unknown and the IsMissing flag, its other modifiers
		/// built from the member's type.
		/// </summary>
		internal void LoadMissingMember(DOMDatabaseType objDatabaseType, DOMMissingMember objDOMMissingMember, bool blnForceLoading)
		{
			if (objDOMMissingMember == null || objDOMMissingMember.DatabaseEntity != null)
			{
				return;
			}
			objDOMMissingMember.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMMissingMember, false);
			if (objDOMMissingMember.DatabaseEntity == null)
			{
				if (blnForceLoading)
				{
					DOMDatabaseType objDTPropertyType = LoadType(objDOMMissingMember.MemberType);
					DOMDatabaseMember objDatabaseMember = objDatabaseType.CreateMember(objDOMMissingMember.Name, objDTPropertyType, DOMDatabaseEntityKind.Unknown, GetModifiers(objDOMMissingMember.MemberType, objDOMMissingMember.IsStatic ? DOMDatabaseModifiers.Static : DOMDatabaseModifiers.None) | DOMDatabaseModifiers.IsMissing, null, -1, null);
					objDatabaseMember.DatabaseStatus = DOMDatabaseStatus.Loaded;
					objDOMMissingMember.DatabaseEntity = objDatabaseMember;
				}
			}
		}

		/// <summary>
		/// Creates a field member once, with its file, line and optional mapping solution.
		/// </summary>
		internal void LoadField(DOMDatabaseType objDatabaseType, DOMField objDOMField, bool blnForceLoading)
		{
			if (objDOMField == null || objDOMField.DatabaseEntity != null)
			{
				return;
			}
			objDOMField.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMField, false);
			if (objDOMField.DatabaseEntity == null)
			{
				if (blnForceLoading)
				{
					DOMDatabaseType objDTPropertyType = LoadType(objDOMField.FieldType);
					DOMDatabaseMember objDatabaseMember = objDatabaseType.CreateMember(objDOMField.Name, objDTPropertyType, DOMDatabaseEntityKind.Field, GetModifiers(objDOMField, objDOMField.IsStatic ? DOMDatabaseModifiers.Static : DOMDatabaseModifiers.None), GetMemberFile(objDOMField), GetMemberLine(objDOMField), null);
					objDatabaseMember.AddReferencedEntity(objDTPropertyType);
					objDatabaseMember.DatabaseStatus = DOMDatabaseStatus.Loaded;
					objDOMField.DatabaseEntity = objDatabaseMember;
					DOMMappingSolution objSolution = objDOMField.MappingSolution;
					if ((objSolution != null) && !objSolution.IsEmpty)
					{
						objDatabaseMember.SetSolution(objSolution.Description, objSolution.Complexity);
					}
				}
			}
		}

		/// <summary>
		/// Creates an event member once, then loads its add, remove and raise methods as methods
		/// owned by the event.
		/// </summary>
		internal void LoadEvent(DOMDatabaseType objDatabaseType, DOMEvent objDOMEvent, bool blnForceLoading)
		{
			if (objDOMEvent != null && objDOMEvent.DatabaseEntity == null)
			{
				objDOMEvent.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMEvent, false);
				if (objDOMEvent.DatabaseEntity == null)
				{
					if (blnForceLoading)
					{
						bool blnIsStatic = objDOMEvent.IsStatic;
						DOMDatabaseType objDTEventHandlerType = LoadType(objDOMEvent.EventHandlerType);
						DOMDatabaseMember objDatabaseOverrideMember = null;
						if (objDOMEvent.IsOverride)
						{
							objDatabaseOverrideMember = GetDatabaseEntity(objDOMEvent.OverridedMember, true) as DOMDatabaseMember;
						}
						DOMDatabaseMember objDatabaseEvent = objDatabaseType.CreateEvent(objDOMEvent.Name, objDTEventHandlerType, GetModifiers(objDOMEvent, blnIsStatic), GetMemberFile(objDOMEvent), GetMemberLine(objDOMEvent), objDatabaseOverrideMember);
						objDatabaseEvent.AddReferencedEntity(objDTEventHandlerType);
						objDOMEvent.DatabaseEntity = objDatabaseEvent;
						DOMMethod objAddMethodInfo = objDOMEvent.GetAddMethod();
						if (objAddMethodInfo != null)
						{
							LoadMethod(objDatabaseType, objAddMethodInfo, objDatabaseEvent, blnForceLoading);
						}
						DOMMethod objRemoveMethodInfo = objDOMEvent.GetRemoveMethod();
						if (objRemoveMethodInfo != null)
						{
							LoadMethod(objDatabaseType, objRemoveMethodInfo, objDatabaseEvent, blnForceLoading);
						}
						DOMMethod objRaiseMethodInfo = objDOMEvent.GetRaiseMethod();
						if (objRaiseMethodInfo != null)
						{
							LoadMethod(objDatabaseType, objRaiseMethodInfo, objDatabaseEvent, blnForceLoading);
						}
						objDatabaseEvent.DatabaseStatus = DOMDatabaseStatus.Loaded;

						// Loading mapping solution...
						DOMMappingSolution objSolution = objDOMEvent.MappingSolution;
						if ((objSolution != null) && !objSolution.IsEmpty)
						{
							objDatabaseEvent.SetSolution(objSolution.Description, objSolution.Complexity);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same flag translation as the method version, for events.
		/// </summary>
		private DOMDatabaseModifiers GetModifiers(DOMEvent objEventInfo, bool blnIsStatic)
		{
			DOMDatabaseModifiers enmModifiers = DOMDatabaseModifiers.None;
			if (objEventInfo.IsPublic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Public;
			}
			if (objEventInfo.IsPrivate)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Private;
			}
			if (objEventInfo.IsFamily)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected;
			}
			if (objEventInfo.IsInternal)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Internal;
			}
			if (objEventInfo.Category == DOMEntityCategory.Files)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsFileEntity;
			}
			if (objEventInfo.Category == DOMEntityCategory.Registry)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsRegistyEntity;
			}
			if (objEventInfo.IsProtectedInternal)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected | DOMDatabaseModifiers.Internal;
			}
			if (blnIsStatic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Static;
			}
			if (objEventInfo.IsMissing)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMissing;
			}
			if (objEventInfo.IsImplied)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsImplied;
			}
			if (objEventInfo.IsMapped)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMapped;
			}
			if (objEventInfo.IsCode)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCode;
			}
			if (objEventInfo.IsCommon)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCommon;
			}
			if (objEventInfo.IsSource)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsSource;
			}
			return enmModifiers;
		}

		/// <summary>
		/// Stores a constructor as ".ctor" with no return type and no arguments. Parameters keep
		/// their declared types, and the HasParams modifier is not set here.
		/// </summary>
		internal void LoadConstructor(DOMDatabaseType objDatabaseType, DOMMethod objDOMMethod, bool blnForceLoading)
		{
			if (objDOMMethod != null && objDOMMethod.DatabaseEntity == null)
			{
				objDOMMethod.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMMethod, false);
				if (objDOMMethod.DatabaseEntity == null)
				{
					if (blnForceLoading)
					{
						DOMDatabaseMethod objDatabaseMethod = objDatabaseType.CreateMethod(".ctor", objDOMMethod.GetParameters().Length, 0, null, GetModifiers(objDOMMethod, false), null, GetMemberFile(objDOMMethod), GetMemberLine(objDOMMethod), null);
						objDOMMethod.DatabaseEntity = objDatabaseMethod;
						DOMMappingSolution objSolution = objDOMMethod.MappingSolution;
						if ((objSolution != null) && !objSolution.IsEmpty)
						{
							objDatabaseMethod.SetSolution(objSolution.Description, objSolution.Complexity);
						}

						int intParameterIndex = 0;
						foreach (DOMParameter objParameter in objDOMMethod.GetParameters())
						{
							DOMDatabaseType objDTType = LoadType(objParameter.ParameterType);
							objDatabaseMethod.AddReferencedEntity(objDTType);
							objDatabaseMethod.CreateParameter(objParameter.Name, objDTType, intParameterIndex, objParameter.IsParamArray);
							intParameterIndex++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores a missing method with the IsMissing flag only; parameters are named "param0",
		/// "param1" and so on because only their types are known.
		/// </summary>
		internal void LoadMissingMethod(DOMDatabaseType objDatabaseType, DOMMissingMethod objDOMMissingMethod, bool blnForceLoading)
		{
			if (objDOMMissingMethod == null || objDOMMissingMethod.DatabaseEntity != null)
			{
				return;
			}
			objDOMMissingMethod.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMMissingMethod, false);
			if (objDOMMissingMethod.DatabaseEntity != null)
			{
				return;
			}
			if (blnForceLoading)
			{
				DOMDatabaseType objDTReturnType = LoadType(objDOMMissingMethod.MemberType);
				DOMDatabaseModifiers enmModifiers = DOMDatabaseModifiers.IsMissing;
				DOMDatabaseMethod objDatabaseMethod = objDatabaseType.CreateMethod(objDOMMissingMethod.Name, objDOMMissingMethod.GetParameterTypes().Length, objDOMMissingMethod.GetGenericArguments().Length, objDTReturnType, enmModifiers, null, null, -1, null);
				objDOMMissingMethod.DatabaseEntity = objDatabaseMethod;
				int intIndex = 0;
				foreach (DOMType objDOMParameterType in objDOMMissingMethod.GetGenericArguments())
				{
					DOMDatabaseType objDTType = LoadType(objDOMParameterType);
					objDatabaseMethod.CreateArgument(objDTType, intIndex);
					intIndex++;
				}
				intIndex = 0;
				foreach (DOMType objDOMParameterType in objDOMMissingMethod.GetParameterTypes())
				{
					DOMDatabaseType objDTType = LoadType(objDOMParameterType);
					objDatabaseMethod.CreateParameter((string.Format("param{0}", intIndex)), objDTType, intIndex, false);
					intIndex++;
				}
				objDatabaseMethod.DatabaseStatus = DOMDatabaseStatus.Loaded;
			}
		}

		/// <summary>
		/// Creates a method once. Flags are computed first (HasParams, override, DllImport); then
		/// the record, the optional DllImport row and the solution are written, followed by type
		/// arguments, parameters and finally the method's code.
		/// </summary>
		internal void LoadMethod(DOMDatabaseType objDatabaseType, DOMMethod objDOMMethod, DOMDatabaseMember objDatabaseMemberOwner, bool blnForceLoading)
		{
			if (objDOMMethod == null || objDOMMethod.DatabaseEntity != null)
			{
				return;
			}
			objDOMMethod.DatabaseEntity = objDatabaseType.GetMemberByEntity(objDOMMethod, false);
			if (objDOMMethod.DatabaseEntity != null)
			{
				return;
			}
			if (blnForceLoading)
			{
				DOMDatabaseType objDTReturnType = LoadType(objDOMMethod.ReturnType);
				DOMDatabaseModifiers enmModifiers = GetModifiers(objDOMMethod, objDOMMethod.IsStatic);
				if (HasParamsParameter(objDOMMethod))
				{
					enmModifiers |= DOMDatabaseModifiers.HasParams;
				}
				DOMDatabaseMethod objDatabaseOverrideMethod = null;
				if (objDOMMethod.IsOverride)
				{
					objDatabaseOverrideMethod = GetDatabaseEntity(objDOMMethod.OverridedMember, true) as DOMDatabaseMethod;
				}

				DOMMethodDllImportInfo objDllImportInfo = null;
				if (objDOMMethod.IsDllImport)
				{
					enmModifiers |= DOMDatabaseModifiers.IsDllImport;
					objDllImportInfo = objDOMMethod.DllImportInfo;
				}

				DOMDatabaseMethod objDatabaseMethod = objDatabaseType.CreateMethod(objDOMMethod.Name, objDOMMethod.GetParameters().Length, objDOMMethod.GetGenericArguments().Length, objDTReturnType, enmModifiers, objDatabaseMemberOwner, GetMemberFile(objDOMMethod), GetMemberLine(objDOMMethod), objDatabaseOverrideMethod);
				objDOMMethod.DatabaseEntity = objDatabaseMethod;
				if (objDatabaseMemberOwner != null)
				{
					objDatabaseMemberOwner.AddMethod(objDatabaseMethod);
				}

				if (objDllImportInfo != null)
				{
					objDatabaseMethod.CreateDllImport(objDllImportInfo.EntryPoint, objDllImportInfo.Module);
				}

				DOMMappingSolution objSolution = objDOMMethod.MappingSolution;
				if ((objSolution != null) && !objSolution.IsEmpty)
				{
					objDatabaseMethod.SetSolution(objSolution.Description, objSolution.Complexity);
				}

				objDatabaseMethod.AddReferencedEntity(objDTReturnType);

				if (objDatabaseMethod.ArgumentCount > 0)
				{
					foreach (DOMDatabaseMethodArgument objMethodArgument in objDatabaseMethod.Arguments)
					{
						DOMDatabaseType objDTType = objMethodArgument.ArgumentType;
						if (objDTType != null && !objDTType.IsGenericParameter)
						{
							objDatabaseMethod.AddReferencedEntity(objDTType);
						}
					}
				}

				int intIndex = 0;
				foreach (DOMType objDOMArgumentType in objDOMMethod.GetGenericArguments())
				{
					DOMDatabaseType objDTType = LoadType(objDOMArgumentType);
					objDatabaseMethod.AddReferencedEntity(objDTType);
					objDatabaseMethod.CreateArgument(objDTType, intIndex);
					intIndex++;
				}

				intIndex = 0;
				foreach (DOMParameter objDOMParameter in objDOMMethod.GetParameters())
				{
					DOMDatabaseType objDTType = LoadType(objDOMParameter.ParameterType);
					objDatabaseMethod.AddReferencedEntity(objDTType);
					// A params parameter is stored with its element type, so a search parameter
					// matches the element type of the params array.
					if (objDOMParameter.IsParamArray && (objDTType.IsArray))
					{
						objDTType = objDTType.ElementType;
					}
					objDatabaseMethod.CreateParameter(objDOMParameter.Name, objDTType, intIndex, objDOMParameter.IsParamArray);
					intIndex++;
				}
				this.LoadMethodCode(objDOMMethod);
				objDatabaseMethod.DatabaseStatus = DOMDatabaseStatus.Loaded;
			}
		}

		/// <summary>
		/// Stores the body of a method unless it is common and loading is deferred: errors,
		/// variables, a Codes row, and, for source code only, each instruction with its parameters
		/// and errors. Instructions whose target type cannot be resolved are skipped.
		/// </summary>
		private void LoadMethodCode(DOMMethod objDOMMethod)
		{
			DOMDatabaseMethod objDatabaseMethod = objDOMMethod.DatabaseEntity as DOMDatabaseMethod;
			if (objDatabaseMethod != null)
			{
				if (!objDatabaseMethod.IsCommon || !mblnIsDefferedLoading)
				{
					DOMCode objDOMCode = objDOMMethod.GetCode();
					if (objDOMCode != null)
					{
						if (objDOMCode.IsModalDialogProblematicCode)
						{
							objDatabaseMethod.AddModifiers(DOMDatabaseModifiers.IsProblematicModalCode);
						}

						foreach (DOMCodeError objDOMCodeError in objDOMCode.Errors)
						{
							objDatabaseMethod.CreateError(null, objDOMCodeError.Type, objDOMCodeError.Message, objDOMCodeError.Line, objDOMCodeError.Column);
						}

						foreach (DOMCodeVariable objDOMCodeVariable in objDOMCode.Variables)
						{
							DOMDatabaseType objDTType = LoadType(objDOMCodeVariable.VariableType);
							objDatabaseMethod.AddReferencedEntity(objDTType);
							DOMDatabaseMemberVariable objDatabaseVariable = objDatabaseMethod.CreateVariable(objDOMCodeVariable.Name, objDTType);
							objDOMCodeVariable.DatabaseEntity = objDatabaseVariable;
						}

						DOMDatabaseCode objDatabaseCode = objDatabaseMethod.CreateCode(objDOMCode.LineOfCodes);
						if (objDatabaseCode != null)
						{
							foreach (DOMCodeInstruction objDOMCodeInstruction in objDOMCode)
							{
								DOMDatabaseCodeReference objInstructionTargetReference = this.GetIntructionTargetReference(objDOMCodeInstruction);
								if (objInstructionTargetReference != null)
								{
									// Both references count as used by the method even when the
									// instruction itself is not stored.
									objDatabaseMethod.AddReferencedCode(objInstructionTargetReference);
									DOMDatabaseCodeReference objInstructionMemberReference = this.GetInstructionMemberReference(objDOMCodeInstruction);
									objDatabaseMethod.AddReferencedCode(objInstructionMemberReference);
									if (objDOMCode.IsSource)
									{
										DOMDatabaseCodeInstructionType enmInstructionKind = GetDatabaseInstructionType(objDOMCodeInstruction);
										DOMDatabaseCodeInstruction objDatabaseInstruction = objDatabaseCode.CreateInstruction(objInstructionTargetReference, objInstructionMemberReference, enmInstructionKind);
										if ((objDatabaseInstruction != null) && (objDOMCodeInstruction.Parameters != null))
										{
											foreach (DOMCodeError objDOMCodeError in objDOMCodeInstruction.Errors)
											{
												objDatabaseMethod.CreateError(objDatabaseInstruction, objDOMCodeError.Type, objDOMCodeError.Message, objDOMCodeError.Line, objDOMCodeError.Column);
											}

											foreach (DOMEntity objParameterDOMEntity in objDOMCodeInstruction.Parameters)
											{
												DOMDatabaseCodeReference objParameterDatabaseReference = GetInstructionParameterReference(objParameterDOMEntity);
												objDatabaseInstruction.CreateParameter(objParameterDatabaseReference);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A DOMReturnType stands for the element that returns it. An unresolved parameter falls
		/// back to the reference with id 0.
		/// </summary>
		private DOMDatabaseCodeReference GetInstructionParameterReference(DOMEntity objParameterDOMEntity)
		{
			DOMDatabaseCodeReference objParameterDatabaseReference = null;
			DOMReturnType objDOMReturnType = objParameterDOMEntity as DOMReturnType;
			if (objDOMReturnType != null)
			{
				objParameterDatabaseReference = this.GetDatabaseCodeReference((DOMEntity)objDOMReturnType.ReturningElement);
			}
			else
			{
				objParameterDatabaseReference = this.GetDatabaseCodeReference(objParameterDOMEntity);
			}

			if (objParameterDatabaseReference == null)
			{
				objParameterDatabaseReference = this.GetDatabaseCodeReference(0L);
			}
			return objParameterDatabaseReference;
		}

		/// <summary>
		/// One-to-one mapping of instruction kinds; anything else becomes Unknown.
		/// </summary>
		private DOMDatabaseCodeInstructionType GetDatabaseInstructionType(DOMCodeInstruction objCodeInstruction)
		{
			switch (objCodeInstruction.Type)
			{
				case DOMCodeInstructionType.Evaluate:
					return DOMDatabaseCodeInstructionType.Evaluate;
				case DOMCodeInstructionType.Invoke:
					return DOMDatabaseCodeInstructionType.Invoke;
				case DOMCodeInstructionType.Assign:
					return DOMDatabaseCodeInstructionType.Assign;
				case DOMCodeInstructionType.Cast:
					return DOMDatabaseCodeInstructionType.Cast;
				case DOMCodeInstructionType.Reference:
					return DOMDatabaseCodeInstructionType.Reference;
				case DOMCodeInstructionType.Declare:
					return DOMDatabaseCodeInstructionType.Declare;
				case DOMCodeInstructionType.Unknown:
				default:
					return DOMDatabaseCodeInstructionType.Unknown;
			}
		}

		/// <summary>
		/// The reference of the instruction's entity itself, created if needed.
		/// </summary>
		private DOMDatabaseCodeReference GetInstructionMemberReference(DOMCodeInstruction objCodeInstruction)
		{
			DOMDatabaseEntity objDatabaseCodeEntity = this.GetDatabaseEntity(objCodeInstruction.Entity, true);
			if (objDatabaseCodeEntity != null)
			{
				return this.GetDatabaseCodeReference(objDatabaseCodeEntity);
			}
			return null;
		}

		/// <summary>
		/// The type an instruction acts on: the entity itself when it is a type, otherwise the
		/// declaring type of the member, or of the member that owns the element. Other entities
		/// give null.
		/// </summary>
		private DOMDatabaseCodeReference GetIntructionTargetReference(DOMCodeInstruction objCodeInstruction)
		{
			DOMType objDOMType = objCodeInstruction.Entity as DOMType;
			if (objDOMType != null)
			{
				return this.GetDatabaseCodeReference((DOMEntity)objDOMType);
			}

			DOMMember objDOMMemberInfo = objCodeInstruction.Entity as DOMMember;
			if (objDOMMemberInfo != null)
			{
				return this.GetDatabaseCodeReference((DOMEntity)objDOMMemberInfo.DeclaringType);
			}

			DOMMemberElement objDOMMemberElementInfo = objCodeInstruction.Entity as DOMMemberElement;
			if (objDOMMemberElementInfo != null)
			{
				return this.GetDatabaseCodeReference((DOMEntity)objDOMMemberElementInfo.Member.DeclaringType);
			}

			return null;
		}

		/// <summary>
		/// Resolves or creates the database entity first, then its code reference.
		/// </summary>
		private DOMDatabaseCodeReference GetDatabaseCodeReference(DOMEntity objDOMEntity)
		{
			DOMDatabaseEntity objDatabaseCodeEntity = this.GetDatabaseEntity(objDOMEntity, true);
			if (objDatabaseCodeEntity != null)
			{
				return this.GetDatabaseCodeReference(objDatabaseCodeEntity);
			}
			return null;
		}

		/// <summary>
		/// Translates method flags; protected internal sets both Protected and Internal.
		/// </summary>
		private DOMDatabaseModifiers GetModifiers(DOMMethod objDOMMethod, bool blnIsStatic)
		{
			DOMDatabaseModifiers enmModifiers = DOMDatabaseModifiers.None;
			if (objDOMMethod.IsPublic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Public;
			}
			if (objDOMMethod.IsPrivate)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Private;
			}
			if (objDOMMethod.IsFamily)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected;
			}
			if (objDOMMethod.IsInternal)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Internal;
			}
			if (objDOMMethod.IsProtectedInternal)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected | DOMDatabaseModifiers.Internal;
			}

			if (blnIsStatic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Static;
			}
			if (objDOMMethod.IsMissing)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMissing;
			}
			if (objDOMMethod.IsImplied)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsImplied;
			}
			if (objDOMMethod.IsOverride)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Override;
			}
			if (objDOMMethod.IsSealed)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Sealed;
			}
			if (objDOMMethod.IsAbstract)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Abstract;
			}
			if (objDOMMethod.Category == DOMEntityCategory.Files)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsFileEntity;
			}
			if (objDOMMethod.Category == DOMEntityCategory.Registry)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsRegistyEntity;
			}
			if (objDOMMethod.IsMapped)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMapped;
			}
			if (objDOMMethod.IsCode)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCode;
			}
			if (objDOMMethod.IsCommon)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCommon;
			}
			if (objDOMMethod.IsSource)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsSource;
			}
			return enmModifiers;
		}

		/// <summary>
		/// Translates field flags.
		/// </summary>
		private DOMDatabaseModifiers GetModifiers(DOMField objDOMField, DOMDatabaseModifiers dOMDatabaseModifiers)
		{
			DOMDatabaseModifiers enmModifiers = DOMDatabaseModifiers.None;
			if (objDOMField.IsPublic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Public;
			}
			if (objDOMField.IsPrivate)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Private;
			}
			if (objDOMField.IsFamily)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Protected;
			}
			if (objDOMField.Category == DOMEntityCategory.Files)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsFileEntity;
			}
			if (objDOMField.Category == DOMEntityCategory.Registry)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsRegistyEntity;
			}
			if (objDOMField.IsStatic)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Static;
			}
			if (objDOMField.IsMissing)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMissing;
			}
			if (objDOMField.IsImplied)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsImplied;
			}
			if (objDOMField.IsOverride)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.Override;
			}
			if (objDOMField.IsMapped)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsMapped;
			}
			if (objDOMField.IsCode)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCode;
			}
			if (objDOMField.IsCommon)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsCommon;
			}
			if (objDOMField.IsSource)
			{
				enmModifiers = enmModifiers | DOMDatabaseModifiers.IsSource;
			}
			return enmModifiers;
		}

		/// <summary>
		/// True when any declared parameter is a params array.
		/// </summary>
		private bool HasParamsParameter(DOMMethod objDOMMethod)
		{
			foreach (DOMParameter objParameter in objDOMMethod.GetParameters())
			{
				if (objParameter.IsParamArray)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Creates the record for a DOMType. Arrays go through their element and generic parameters
		/// through the shared parameter record; other types are created with their kind, modifiers
		/// and arguments, and their base type is loaded afterwards. The new record is already in
		/// mobjDBTypes when the base loads, so a chain that leads back here finds it by key.
		/// </summary>
		private DOMDatabaseType CreateOrGetDatabaseType(DOMType objType)
		{
			DOMDatabaseType objDatabaseType = null;
			if (objType != null)
			{
				objDatabaseType = objType.DatabaseEntity as DOMDatabaseType;
				if (objDatabaseType == null)
				{
					if (objType.IsArray)
					{
						DOMDatabaseType objArrayElementType = this.LoadType(objType.GetElementType(), true);
						if (objArrayElementType != null)
						{
							objDatabaseType = this.GetDatabaseArrayType(objArrayElementType);
						}
					}
					else if (objType.IsGenericParameter)
					{
						objDatabaseType = this.GetDatabaseGenericParameterType(this.GetTypeName(objType));
					}
					else
					{
						if (objType.IsGenericTypeDefinition || objType.IsGenericType)
						{
							objDatabaseType = this.CreateDatabaseType(GetDeclaringType(objType), objType.Namespace, GetTypeName(objType), this.GetTypeAssemblyName(objType), null, this.GetTypeKind(objType), this.GetModifiers(objType, DOMDatabaseModifiers.None), this.GetTypeArguments(objType, true));
						}
						else
						{
							objDatabaseType = this.CreateDatabaseType(GetDeclaringType(objType), objType.Namespace, GetTypeName(objType), this.GetTypeAssemblyName(objType), null, this.GetTypeKind(objType), this.GetModifiers(objType, DOMDatabaseModifiers.None));
						}
						if (objDatabaseType != null)
						{
							objDatabaseType.BaseType = this.LoadType(objType.BaseType, true);
						}
					}
					objType.DatabaseEntity = objDatabaseType;
				}
			}
			return objDatabaseType;
		}

		/// <summary>
		/// Enum is tested before value type, because enums are value types as well. Delegates are
		/// recorded with the Struct kind.
		/// </summary>
		private DOMDatabaseTypeKind GetTypeKind(DOMType objType)
		{
			if (objType.IsEnum)
			{
				return DOMDatabaseTypeKind.Enum;
			}
			if (objType.IsInterface)
			{
				return DOMDatabaseTypeKind.Interface;
			}
			if (objType.IsValueType)
			{
				return DOMDatabaseTypeKind.Struct;
			}
			if (objType.IsDelegate)
			{
				return DOMDatabaseTypeKind.Struct;
			}
			return DOMDatabaseTypeKind.Class;
		}

		/// <summary>
		/// Nested types load their declaring type first, creating it when needed.
		/// </summary>
		private DOMDatabaseType GetDeclaringType(DOMType objType)
		{
			if (objType.IsNested && !objType.IsGenericParameter)
			{
				return this.LoadType(objType.DeclaringType);
			}
			return null;
		}

		/// <summary>
		/// Drops the generic suffix, for example "List`1" becomes "List".
		/// </summary>
		private string GetTypeName(DOMType objType)
		{
			if (objType != null)
			{
				return this.GetNonGenericTypeName(objType.Name);
			}
			return string.Empty;
		}

		/// <summary>
		/// Null for non-generic types. Arguments that cannot be loaded are kept as null entries, so
		/// the count still matches the arity.
		/// </summary>
		private DOMDatabaseType[] GetTypeArguments(DOMType objType, bool blnCreateIfMissing)
		{
			if (objType.IsGenericTypeDefinition || objType.IsGenericType)
			{
				List<DOMDatabaseType> objArguments = new List<DOMDatabaseType>();
				foreach (DOMType objTypeArgument in objType.GetGenericArguments())
				{
					DOMDatabaseType objDatabaseType = this.LoadType(objTypeArgument, blnCreateIfMissing);
					objArguments.Add(objDatabaseType);
				}
				return objArguments.ToArray();
			}
			return null;
		}

		/// <summary>
		/// The assembly's full name, or an empty string when there is none.
		/// </summary>
		private string GetTypeAssemblyName(DOMType objType)
		{
			if (objType != null)
			{
				DOMAssembly objAssembly = objType.Assembly;
				if (objAssembly != null)
				{
					return objAssembly.FullName;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Arity of generic definitions only; other types give 0.
		/// </summary>
		private int GetTypeArgumentCount(DOMType objType)
		{
			if (objType.IsGenericTypeDefinition)
			{
				return (objType.GetGenericArguments()).Length;
			}
			return 0;
		}
		#endregion

		#region DOMDatabaseCodeReference reference members Members

		/// <summary>
		/// Returns null for an unknown reference id.
		/// </summary>
		internal DOMDatabaseCodeReference GetDatabaseCodeReference(long lngCodeRefernceId)
		{
			EnsureReferences();
			DOMDatabaseCodeReference objcodeRefrence = null;
			mobjDBCodeReferencesById.TryGetValue(lngCodeRefernceId, out objcodeRefrence);
			return objcodeRefrence;
		}

		/// <summary>
		/// Finds the reference for an entity by its kind and id, creating and registering a new one
		/// on a miss.
		/// </summary>
		internal DOMDatabaseCodeReference GetDatabaseCodeReference(DOMDatabaseEntity objDatabaseEntity)
		{
			EnsureReferences();
			DOMDatabaseCodeReference objcodeRefrence = null;
			Dictionary<long, DOMDatabaseCodeReference> objRefrenceIds = null;
			if (!mobjDBCodeReferencesByEntity.TryGetValue(objDatabaseEntity.ReferenceType, out objRefrenceIds))
			{
				mobjDBCodeReferencesByEntity[objDatabaseEntity.ReferenceType] = objRefrenceIds = new Dictionary<long, DOMDatabaseCodeReference>();
			}
			if (!objRefrenceIds.TryGetValue(objDatabaseEntity.Id, out objcodeRefrence))
			{
				objRefrenceIds[objDatabaseEntity.Id] = objcodeRefrence = CreateDatabaseCodeReference(objDatabaseEntity);
				mobjDBCodeReferencesById[objcodeRefrence.Id] = objcodeRefrence;
			}
			return objcodeRefrence;
		}

		/// <summary>
		/// DOMDatabaseCodeParameter contains a reference to a database type and represents a parameter of a code instruction.
		/// </summary>
		/// <param name="objInstruction">A reference to a DOMDatabaseCodeInstruction.</param>
		/// <param name="objReference">A reference to the target DOMDatabaseCodeReference.</param>
		/// <returns>Return a new instance of a DOMDatabaseCodeParameter.</returns>
		internal DOMDatabaseCodeParameter CreateDatabaseInstructionParameter(DOMDatabaseCodeInstruction objInstruction, DOMDatabaseCodeReference objReference)
		{
			this.EnsureTransaction();
			long lngInstructionId = objInstruction.Id;
			long lngReferneceId = objReference.Id;
			this.mobjDBTransaction.CreateDatabaseInstructionParameter(lngInstructionId, lngReferneceId);
			return new DOMDatabaseCodeParameter(objInstruction, objReference);
		}

		/// <summary>
		/// DOMDatabaseCodeInstruction represents an instruction in code.
		/// </summary>
		/// <param name="objCode">A reference to a DOMDatabaseCode.</param>
		/// <param name="objTargetReference">A reference to the target DOMDatabaseCodeReference.</param>
		/// <param name="objMemberReference">A reference to the member DOMDatabaseCodeReference.</param>
		/// <param name="enmInstructionKind">Type of DOMDatabaseCodeInstructionType.</param>
		/// <returns>Return a new instance of a DOMDatabaseCodeInstruction.</returns>
		internal DOMDatabaseCodeInstruction CreateDatabaseInstruction(DOMDatabaseCode objCode, DOMDatabaseCodeReference objTargetReference, DOMDatabaseCodeReference objMemberReference, DOMDatabaseCodeInstructionType enmInstructionKind)
		{
			// Seeds the instruction counter first so the new id follows the stored ones.
			this.EnsureInstructions();
			this.EnsureTransaction();
			long lngId = mlngDBCurrentInstructionID;
			long lngCodeId = objCode.Id;
			long lngTargetReferenceId = (objTargetReference != null) ? objTargetReference.Id : -1;
			long lngMemberReferneceId = (objMemberReference != null) ? objMemberReference.Id : -1;
			int intInstructionKind = (int)enmInstructionKind;
			mobjDBTransaction.CreateDatabaseInstruction(lngId, lngCodeId, lngTargetReferenceId, lngMemberReferneceId, intInstructionKind);
			mlngDBCurrentInstructionID++;
			return new DOMDatabaseCodeInstruction(objCode, lngId, lngTargetReferenceId, lngMemberReferneceId, intInstructionKind, false);
		}

		/// <summary>
		/// DOMDatabaseCodeError contains information of an error in code.
		/// </summary>
		/// <param name="objSource">The DOMDatabaseCodeReference the error belongs to.</param>
		/// <param name="objInstruction">An instance of the DOMDatabaseCodeInstruction that contains error.</param>
		/// <param name="enmErrorType">Type of DOMErrorType that represents the type of the error.</param>
		/// <param name="strMessage">A string describes the Error.</param>
		/// <param name="intLine">An int represents the line.</param>
		/// <param name="intColumn">An int represents the column.</param>
		/// <returns>Return a new instance of a DOMDatabaseCodeError.</returns>
		internal DOMDatabaseCodeError CreateDatabaseError(DOMDatabaseCodeReference objSource, DOMDatabaseCodeInstruction objInstruction, DOMErrorType enmErrorType, string strMessage, int intLine, int intColumn)
		{
			// Errors without a source are not stored and give null.
			if (objSource != null)
			{
				// Stored errors load first, so the new id follows them and the lookup maps are
				// complete.
				this.EnsureErrors();
				this.EnsureTransaction();
				long lngId = mlngDBCurrentErrorID;
				long lngSourceId = objSource.Id;
				long lngInstructionId = (objInstruction != null) ? objInstruction.Id : -1;
				mobjDBTransaction.CreateDatabaseError(lngId, lngSourceId, (int)enmErrorType, lngInstructionId, strMessage, intLine, intColumn);
				mlngDBCurrentErrorID++;
				DOMDatabaseCodeError objCodeError = new DOMDatabaseCodeError(this, lngId, enmErrorType, lngInstructionId, objSource, strMessage, intLine, intColumn);
				this.RegisterCodeError(objCodeError);
				return objCodeError;
			}
			return null;
		}

		/// <summary>
		/// Errors attached to one instruction, or an empty array.
		/// </summary>
		private DOMDatabaseCodeError[] GetDatabaseInstructionErrors(DOMDatabaseCodeInstruction objDatabaseInstruction)
		{
			if (objDatabaseInstruction != null)
			{
				this.EnsureErrors();
				List<DOMDatabaseCodeError> objErrors = null;
				if (mobjDBErrorsByInstructionId.TryGetValue(objDatabaseInstruction.Id, out objErrors))
				{
					return objErrors.ToArray();
				}
			}
			return new DOMDatabaseCodeError[0];
		}

		/// <summary>
		/// Instructions use their own map; other entities are looked up by their reference id,
		/// which also collects the errors of a type's members.
		/// </summary>
		internal DOMDatabaseCodeError[] GetDatabaseErrors(DOMDatabaseEntity objDatabaseEntity)
		{
			if (objDatabaseEntity != null)
			{
				DOMDatabaseCodeInstruction objDatabaseCodeInstruction = objDatabaseEntity as DOMDatabaseCodeInstruction;
				if (objDatabaseCodeInstruction != null)
				{
					return this.GetDatabaseInstructionErrors(objDatabaseCodeInstruction);
				}

				this.EnsureErrors();
				DOMDatabaseCodeReference objReference = objDatabaseEntity.Reference;
				if (objReference != null)
				{
					List<DOMDatabaseCodeError> objErrors = null;
					if (this.mobjDBErrorsBySourceId.TryGetValue(objReference.Id, out objErrors))
					{
						return objErrors.ToArray();
					}
				}
			}
			return new DOMDatabaseCodeError[0];
		}

		/// <summary>
		/// Collects members marked code or direct-access, then non-element, non-value types that
		/// are direct-access or code. The count is returned alongside the list.
		/// </summary>
		internal IEnumerable<DOMDatabaseEntity> GetReportEntities(out int intReportEntitiesCount)
		{
			List<DOMDatabaseEntity> objEntities = new List<DOMDatabaseEntity>();

			IEnumerable<DOMDatabaseMember> objCodeMembers = this.SearchMembersByModifiers(DOMDatabaseModifiers.IsCode, DOMDatabaseModifiers.IsDirectCodeAccess);
			foreach (DOMDatabaseMember objMethod in objCodeMembers)
			{
				objEntities.Add(objMethod);
			}
			foreach (DOMDatabaseType objType in this.Types)
			{
				bool blnIsBasicType = objType.IsPointer
					|| objType.IsByRef
					|| objType.IsNullable
					|| objType.IsArray
					|| objType.IsValueType;

				if (!blnIsBasicType)
				{
					bool blnAccept = false;
					blnAccept |= objType.IsDirectCodeAccessed;
					blnAccept |= objType.IsCode;
					if (blnAccept)
					{
						objEntities.Add(objType);
					}
				}
			}
			intReportEntitiesCount = objEntities.Count;
			return objEntities;
		}

		/// <summary>
		/// Builds the type, member, parameter and variable ids from the entity's class, leaving -1
		/// where they do not apply. Unsupported entities get no row and give null.
		/// </summary>
		private DOMDatabaseCodeReference CreateDatabaseCodeReference(DOMDatabaseEntity objDatabaseEntity)
		{
			EnsureReferences();
			long lngId = this.mlngDBCurrentReferenceID;
			long lngTypeId = -1;
			long lngMemberId = -1;
			long lngParameterId = -1;
			long lngVariableId = -1;
			DOMDatabaseType objDatabaseType = objDatabaseEntity as DOMDatabaseType;
			if (objDatabaseType != null)
			{
				lngTypeId = objDatabaseType.Id;
			}
			else
			{
				DOMDatabaseMember objDatabaseMember = objDatabaseEntity as DOMDatabaseMember;
				if (objDatabaseMember != null)
				{
					lngTypeId = objDatabaseMember.DeclaringTypeId;
					lngMemberId = objDatabaseMember.Id;
				}
				else
				{
					DOMDatabaseMemberParameter objParameter = objDatabaseEntity as DOMDatabaseMemberParameter;
					if (objParameter != null)
					{
						lngTypeId = objParameter.Member.DeclaringTypeId;
						lngMemberId = objParameter.Member.Id;
						lngParameterId = objParameter.Id;
					}
					else
					{
						DOMDatabaseMemberVariable objMemberVariable = objDatabaseEntity as DOMDatabaseMemberVariable;
						if (objMemberVariable != null)
						{
							lngTypeId = objMemberVariable.Member.DeclaringTypeId;
							lngMemberId = objMemberVariable.Member.Id;
							lngVariableId = objMemberVariable.Id;
						}
					}
				}
			}
			if (lngTypeId != -1)
			{
				this.EnsureTransaction();
				mobjDBTransaction.CreateDatabaseCodeReference(lngId, lngTypeId, lngMemberId, lngParameterId, lngVariableId);
				DOMDatabaseCodeReference objRefrence = new DOMDatabaseCodeReference(this, lngId, lngTypeId, lngMemberId, lngParameterId, lngVariableId);
				mlngDBCurrentReferenceID++;
				return objRefrence;
			}
			return null;
		}

		/// <summary>
		/// Registers loaded references under their kind and entity id. Unknown-kind references are
		/// skipped, except the one with id 0.
		/// </summary>
		private void RegisterCodeReference(DOMDatabaseCodeReference objCodeReference)
		{
			Dictionary<long, DOMDatabaseCodeReference> objRefrenceIds = null;
			if ((objCodeReference.ReferenceType != DOMDatabaseCodeReferenceType.Unkonwn) || (objCodeReference.Id == 0))
			{
				if (!mobjDBCodeReferencesByEntity.TryGetValue(objCodeReference.ReferenceType, out objRefrenceIds))
				{
					mobjDBCodeReferencesByEntity[objCodeReference.ReferenceType] = objRefrenceIds = new Dictionary<long, DOMDatabaseCodeReference>();
				}
				objRefrenceIds[objCodeReference.EntityId] = objCodeReference;
				mobjDBCodeReferencesById[objCodeReference.Id] = objCodeReference;
			}
		}
		#endregion

		/// <summary>
		/// Returns the cached entity, otherwise looks it up, creating it when allowed. Only types
		/// and members are handled; anything else gives null.
		/// </summary>
		internal DOMDatabaseEntity GetDatabaseEntity(DOMEntity objDOMEntity, bool blnCreateIfMissing)
		{
			if (objDOMEntity != null)
			{
				if (objDOMEntity.DatabaseEntity != null)
				{
					return objDOMEntity.DatabaseEntity;
				}
				DOMType objType = objDOMEntity as DOMType;
				if (objType != null)
				{
					DOMDatabaseType objDatabaseType = GetDatabaseType(objType);
					if (objDatabaseType == null)
					{
						if (blnCreateIfMissing)
						{
							objDatabaseType = LoadType(objType);
						}
					}
					return objDatabaseType;
				}

				DOMMember objDOMMemberInfo = objDOMEntity as DOMMember;
				if (objDOMMemberInfo != null)
				{
					return GetMemberDatabaseEntity(objDOMMemberInfo, blnCreateIfMissing);
				}
			}
			return null;
		}

		/// <summary>
		/// Loads the declaring type when allowed, then asks it for the member.
		/// </summary>
		private DOMDatabaseMember GetMemberDatabaseEntity(DOMMember objDOMMember, bool blnCreateIfMissing)
		{
			DOMDatabaseMember objDatabaseOwnedMemberRecord = objDOMMember.DatabaseEntity as DOMDatabaseMember;
			if (objDatabaseOwnedMemberRecord == null)
			{
				DOMType objType = objDOMMember.DeclaringType;
				DOMDatabaseType objDatabaseTypeRecored = GetDatabaseType(objType);
				if (objDatabaseTypeRecored == null)
				{
					if (blnCreateIfMissing)
					{
						objDatabaseTypeRecored = LoadType(objType);
					}
				}
				if (objDatabaseTypeRecored != null)
				{
					objDatabaseOwnedMemberRecord = objDatabaseTypeRecored.GetMemberByEntity(objDOMMember, blnCreateIfMissing);
				}
			}
			return objDatabaseOwnedMemberRecord;
		}

		/// <summary>
		/// Ordinal-style, case-sensitive invariant comparison.
		/// </summary>
		internal bool IsSameName(string strNameA, string strNameB)
		{
			return (string.Equals(strNameA, strNameB, StringComparison.InvariantCulture));
		}

		/// <summary>
		/// The overridden member for an overriding member id, or null.
		/// </summary>
		internal DOMDatabaseMember GetDatabaseVirtualMember(DOMDatabaseMember objDatabaseMember)
		{
			this.EnsureVirtualMembers();
			DOMDatabaseMember objActualMember = null;
			mobjDBVirtualMembers.TryGetValue(objDatabaseMember.Id, out objActualMember);
			return objActualMember;
		}

		private void EnsureVirtualMembers()
		{
			// Reloads whenever the map is empty, so with no overrides stored the query runs on
			// every call.
			if (mobjDBVirtualMembers.Count <= 0)
			{
				this.EnsureConnection();
				this.EnsureMembers();
				SQLiteCommand objCommand = CreateCommand();
				StringBuilder objQuery = new StringBuilder();
				objQuery.Append("SELECT [MemberOverrided].[Member],[MemberOverrided].[OverridedMember],[Members].Type AS TypeId ");
				objQuery.Append("FROM [MemberOverrided] ");
				objQuery.Append("LEFT JOIN [Members] ON [MemberOverrided].OverridedMember = [Members].Id ");
				objCommand.CommandText = objQuery.ToString();
				using (IDataReader objReader = GetReader(objCommand))
				{
					while (objReader.Read())
					{
						long lngMemberId = objReader.GetInt32(0);
						long lngOverridedMemberIdId = objReader.GetInt32(1);
						long lngTypeId = objReader.GetInt32(2);
						DOMDatabaseMember objMember = GetDatabaseMember(lngTypeId, lngOverridedMemberIdId);
						if (objMember != null)
						{
							mobjDBVirtualMembers.Add(lngMemberId, objMember);
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes the open connection. It does not commit a pending transaction; deletion happens
		/// only when blnDeleteDatabase is true and the file exists.
		/// </summary>
		public void Dispose(bool blnDeleteDatabase)
		{
			if (this.mobjDBConnection != null && mobjDBConnection.State == ConnectionState.Open)
			{
				mobjDBConnection.Close();
				mobjDBConnection.Dispose();
				mobjDBConnection = null;
			}
			if (blnDeleteDatabase)
			{
				if (File.Exists(mstrDBFile))
				{
					File.Delete(mstrDBFile);
				}
			}
		}

		/// <summary>
		/// Writes new modifiers for a member; the in-memory object is not changed here.
		/// </summary>
		internal void UpdateMemberModifiers(DOMDatabaseMember objDatabaseMember, long lngModifiers)
		{
			if (objDatabaseMember != null)
			{
				this.EnsureTransaction();
				long lngMemberId = objDatabaseMember.Id;
				this.mobjDBTransaction.UpdateDatabaseMemberModifers(lngMemberId, lngModifiers);
			}
		}

		/// <summary>
		/// Writes new modifiers for a type; the in-memory object is not changed here.
		/// </summary>
		internal void UpdateTypeModifiers(DOMDatabaseType objDatabaseType, long lngModifiers)
		{
			if (objDatabaseType != null)
			{
				this.EnsureTransaction();
				long lngTypeId = objDatabaseType.Id;
				this.mobjDBTransaction.UpdateDatabaseTypeModifers(lngTypeId, lngModifiers);
			}
		}

		/// <summary>
		/// Flag names separated by commas, for example "Public, Static".
		/// </summary>
		internal static string GetModifiersAsString(DOMDatabaseModifiers enmModifiers)
		{
			return enmModifiers.ToString("f");
		}
		#region Types Updating


		/// <summary>
		/// Writes the new base id. Ancestors of the new base reach this type only at the next
		/// flatten, which Commit runs.
		/// </summary>
		internal void UpdateBaseType(DOMDatabaseType objDOMType, long lngBaseTypeId)
		{
			if (objDOMType != null)
			{
				this.EnsureTransaction();
				this.mobjDBTransaction.UpdateDatabaseTypeBase(objDOMType.Id, lngBaseTypeId);
				// Registered as a base given on creation is, so this session's searches see it.
				RegisterTypeFlattenedBaseTypes(objDOMType.Id, lngBaseTypeId);
				RegisterTypeBaseTypes(objDOMType.Id, lngBaseTypeId);
			}
		}
		#endregion

	}
}
