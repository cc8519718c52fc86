/*
 * Models a method record stored in the DOMDatabase: its parameters, generic arguments, local
 * variables, code block and modifier flags. Records read by a query carry a loaded-from-database
 * flag. For those records, the argument and variable lists are filled on first access by the
 * static loaders in DOMDatabaseMethods, which call back into LoadArgument, LoadVariable and
 * LoadParameter. New records grow instead through the Create methods, which have the database
 * build each record and then append it to the same in-memory lists. The IsMatch overloads compare
 * this record's name, counts and per-position types against a DOM method or a missing-method
 * reference.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gizmox.SoldeLia.Migration.Common
{
    #region DOMDatabaseMethod
    internal class DOMDatabaseMethod : DOMDatabaseMember
    {
        #region Construction
        /// <summary>
        /// The argument and parameter counts come from the record's own columns and are kept apart
        /// from the lists, so the counts are known before any rows are loaded. A code id of -1
        /// stands for no code block.
        /// </summary>
        internal DOMDatabaseMethod(DOMDatabase objDatabase, DOMDatabaseStatus enmDatabaseStatus, long lngId, long lngNameId, long lngTypeId, long lngMemberTypeId, int intArgumentCount, int intParameterCount, long lngModifiers, long lngMemberId, long lngFileId, int intFileLine, long lngCodeId, long lngVirtualMember, bool blnLoadedFromDB)
            : base(objDatabase, enmDatabaseStatus, lngId, lngNameId, lngTypeId, lngMemberTypeId, 5, lngModifiers, lngFileId, intFileLine, lngVirtualMember, blnLoadedFromDB)
        {
            mintArgumentCount = intArgumentCount;
            mintParameterCount = intParameterCount;
            mlngCodeId = lngCodeId;
        }
        #endregion

        #region Properties
        public override DOMDatabaseEntityKind Kind
        {
            get { return DOMDatabaseEntityKind.Method; }
        }

        /// <summary>
        /// Returns the stored count, not the number of loaded parameters, so IsMatch can reject a
        /// candidate by count before any parameter list is touched.
        /// </summary>
        public override int ParameterCount
        {
            get
            {
                return mintParameterCount;
            }
        }
        protected override string GetDisplayName()
        {
            return Database.GetTypeMethodDisplayName(this);
        }

        /// <summary>
        /// With no code block (code id -1), null is returned without reading Variables, so no
        /// variable load is started. Otherwise the variables are searched one by one by id, and
        /// null is returned when none matches.
        /// </summary>
        internal override DOMDatabaseMemberVariable GetVariableById(long lngVariableId)
        {
            if (mlngCodeId != -1)
            {
                foreach (DOMDatabaseMemberVariable objMemberVariable in Variables)
                {
                    if (objMemberVariable.Id == lngVariableId)
                    {
                        return objMemberVariable;
                    }
                }
            }
            return null;
        }

        public int ArgumentCount
        {
            get
            {
                return mintArgumentCount;
            }
        }

        public long CodeId
        {
            get
            {
                return mlngCodeId;
            }
        }

        public DOMDatabaseCode Code
        {
            get
            {
                if (mlngCodeId != -1)
                {
                    return Database.GetDatabaseCode(this, mlngCodeId);
                }
                return null;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// CreateParameter, CreateVariable and CreateArgument each have the database create the
        /// record and then append it to the in-memory list, so the list stays in step without a
        /// reload.
        /// </summary>
        internal DOMDatabaseMemberParameter CreateParameter(string strName, DOMDatabaseType objParameterType, int intIndex, bool blnIsParamArray)
        {
            DOMDatabaseMemberParameter objRecord = Database.CreateDatabaseMethodParameterRecored(this, strName, intIndex, objParameterType, blnIsParamArray);
            ParameterList.Add(objRecord);
            return objRecord;
        }

        internal DOMDatabaseMemberVariable CreateVariable(string strName, DOMDatabaseType objVariableType)
        {
            DOMDatabaseMemberVariable objRecord = Database.CreateDatabaseMemberVariableRecored(this, strName, objVariableType);
            VariableList.Add(objRecord);
            return objRecord;
        }

        internal void CreateDllImport(string strEntryPoint, string strModule)
        {
            Database.CreateDatabaseMemberDllImportRecored(this, strEntryPoint, strModule);
        }

        /// <summary>
        /// An existing code block is returned as it is and intLineOfCodes is ignored. Only when
        /// there is none is one created and its id stored, so later reads of Code and CodeId find
        /// it.
        /// </summary>
        internal DOMDatabaseCode CreateCode(int intLineOfCodes)
        {
            DOMDatabaseCode objCode = Code;
            if (objCode == null)
            {
                objCode = Database.CreateDatabaseMemberCode(this, intLineOfCodes);
                mlngCodeId = objCode.Id;
            }
            return objCode;
        }

        internal DOMDatabaseMethodArgument CreateArgument(DOMDatabaseType objArgumentType, int intIndex)
        {
            DOMDatabaseMethodArgument objRecord = Database.CreateDatabaseMethodArgumentRecored(this, objArgumentType, intIndex);
            ArgumentList.Add(objRecord);
            return objRecord;
        }

        /// <summary>
        /// Used by the batch loader. It creates the list directly instead of going through
        /// ArgumentList, so adding a loaded argument never starts another database load.
        /// </summary>
        internal void LoadArgument(DOMDatabaseMethodArgument objMethodArgument)
        {
            if (mobjArguments == null)
            {
                mobjArguments = new List<DOMDatabaseMethodArgument>();
            }
            mobjArguments.Add(objMethodArgument);
        }

        /// <summary>
        /// Loads only when the record claims parameters and base.ParameterCount is still zero. The
        /// override above returns the stored count, so the base value is the one checked here.
        /// LoadDatabaseMethod fills the arguments as well as the parameters.
        /// </summary>
        protected override void LoadParameters()
        {
            if (mintParameterCount > 0 && base.ParameterCount == 0)
            {
                DOMDatabaseMethods.LoadDatabaseMethod(this);
            }
        }
        #endregion

        #region Variables
        public DOMDatabaseMemberVariable[] Variables
        {
            get
            {
                return VariableList.ToArray();
            }
        }

        /// <summary>
        /// The empty list is assigned before LoadVariables runs, so the loader's LoadVariable calls
        /// find a non-null list and do not start the load again. Methods not loaded from the
        /// database start with an empty list.
        /// </summary>
        private List<DOMDatabaseMemberVariable> VariableList
        {
            get
            {
                if (mobjVariables == null)
                {
                    mobjVariables = new List<DOMDatabaseMemberVariable>();
                    if (LoadedFromDB == true)
                    {
                        LoadVariables();
                    }
                }
                return mobjVariables;
            }
        }

        /// <summary>
        /// For a database-loaded method whose list is still null, this first runs the full variable
        /// load and then appends.
        /// </summary>
        internal void LoadVariable(DOMDatabaseMemberVariable objVariable)
        {
            VariableList.Add(objVariable);
        }

        private void LoadVariables()
        {
            DOMDatabaseMethods.LoadDatabaseMemberVariables(this);
        }

        #endregion

        #region Arguments

        public DOMDatabaseMethodArgument[] Arguments
        {
            get
            {
                return ArgumentList.ToArray();
            }
        }

        /// <summary>
        /// Follows the same lazy pattern as VariableList: the empty list exists before
        /// LoadArguments runs, so the loader's LoadArgument calls append to it.
        /// </summary>
        private List<DOMDatabaseMethodArgument> ArgumentList
        {
            get
            {
                if (mobjArguments == null)
                {
                    mobjArguments = new List<DOMDatabaseMethodArgument>();
                    if (LoadedFromDB == true)
                    {
                        LoadArguments();
                    }
                }
                return mobjArguments;
            }
        }

        private void LoadArguments()
        {
            // A stored argument count of zero skips the query. On the ArgumentList path the list
            // has just been created empty, so the inner check passes.
            if (mintArgumentCount > 0)
            {
                if (mobjArguments == null || mobjArguments.Count == 0)
                {
                    DOMDatabaseMethods.LoadDatabaseMethod(this);
                }
            }
        }

        #endregion

        #region Methods information
        /// <summary>
        /// ".ctor" is the runtime's name for instance constructors.
        /// </summary>
        public bool IsConstructor
        {
            get
            {
                return Name == ".ctor";
            }
        }
        #endregion

        #region DllImport information
        public bool IsDllImport
        {
            get
            {
                // True when the IsDllImport bit is set in the modifier flags, whatever other bits
                // are also set.
                if ((Modifier & DOMDatabaseModifiers.IsDllImport) == DOMDatabaseModifiers.IsDllImport)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsProblematicModalCode
        {
            get
            {
                if ((Modifier & DOMDatabaseModifiers.IsProblematicModalCode) == DOMDatabaseModifiers.IsProblematicModalCode)
                {
                    return true;
                }
                return false;
            }
        }

        public DOMDatabaseMethodDllImportInfo DllImportInfo
        {
            get
            {
                if (mobjDllImportInfo == null)
                {
                    bool blnIsDllImport = IsDllImport;
                }
                return mobjDllImportInfo;
            }
        }
        #endregion

        #region Matching
        /// <summary>
        /// Only records marked missing can match a missing-method reference. The names must be
        /// equal by the database's comparison, and the stored parameter and argument counts must
        /// equal the reference's. Types are then compared position by position. A null stored type
        /// counts as a match, while a loaded list shorter than the count fails. Example: a stored
        /// count of 2 with only one loaded parameter passes the count check but returns false at
        /// index 1.
        /// </summary>
        internal bool IsMatch(DOMMissingMethod objDOMMissingMethod)
        {
            if (IsMissing == true && Database.IsSameName(objDOMMissingMethod.Name, Name) == true)
            {
                DOMType[] objDOMParameterTypes = objDOMMissingMethod.GetParameterTypes();
                if (ParameterCount == objDOMParameterTypes.Length)
                {
                    DOMType[] objDOMTypeArguments = objDOMMissingMethod.TypeArguments;
                    if (ArgumentCount == objDOMTypeArguments.Length)
                    {
                        DOMDatabaseMemberParameter[] objDatabaseParameters = Parameters;
                        for (int intIndex = 0; intIndex < objDOMParameterTypes.Length; intIndex++)
                        {
                            if (intIndex < objDatabaseParameters.Length)
                            {
                                DOMDatabaseType objParameterType = objDatabaseParameters[intIndex].ParameterType;
                                if ((objParameterType != null) && (objParameterType.IsMatch(objDOMParameterTypes[intIndex]) == false))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false; 
                            }
                        }
                        // Arguments are compared in index order, which relies on the loader's
                        // ORDER BY [Index].
                        DOMDatabaseMethodArgument[] objDatabaseArguments = Arguments;
                        for (int intIndex = 0; intIndex < objDOMTypeArguments.Length; intIndex++)
                        {
                            if (intIndex < objDatabaseArguments.Length)
                            {
                                DOMDatabaseType objArgumentType = objDatabaseArguments[intIndex].ArgumentType;
                                if ((objArgumentType != null) && (objArgumentType.IsMatch(objDOMTypeArguments[intIndex]) == false))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same steps as the overload above, against a DOM method's parameters and generic
        /// arguments, but without the IsMissing requirement, so any stored method can match.
        /// </summary>
        internal bool IsMatch(DOMMethod objDOMMethod)
        {
            if (Database.IsSameName(objDOMMethod.Name, Name) == true)
            {
                DOMParameter[] objDOMParameters = objDOMMethod.GetParameters();
                if (ParameterCount == objDOMParameters.Length)
                {
                    DOMType[] objDOMGenericArguments = objDOMMethod.GetGenericArguments();
                    if (ArgumentCount == objDOMGenericArguments.Length)
                    {
                        DOMDatabaseMemberParameter[] objDatabaseParameters = Parameters;
                        for (int intIndex = 0; intIndex < objDOMParameters.Length; intIndex++)
                        {
                            if (intIndex < objDatabaseParameters.Length)
                            {
                                DOMDatabaseType objParameterType = objDatabaseParameters[intIndex].ParameterType;
                                if ((objParameterType != null) && (objParameterType.IsMatch(objDOMParameters[intIndex]) == false))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        DOMDatabaseMethodArgument[] objDatabaseArguments = Arguments;
                        for (int intIndex = 0; intIndex < objDOMGenericArguments.Length; intIndex++)
                        {
                            if (intIndex < objDatabaseArguments.Length)
                            {
                                DOMDatabaseType objArgumentType = objDatabaseArguments[intIndex].ArgumentType;
                                if ((objArgumentType != null) && (objArgumentType.IsMatch(objDOMGenericArguments[intIndex]) == false))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Members
        private readonly int mintArgumentCount;
        private readonly int mintParameterCount;
        private List<DOMDatabaseMethodArgument> mobjArguments;
        private List<DOMDatabaseMemberVariable> mobjVariables;
        private DOMDatabaseMethodDllImportInfo mobjDllImportInfo;
        /// <summary>
        /// -1 means no code block. The constructor replaces this value, and CreateCode sets it when
        /// a block is created.
        /// </summary>
        private long mlngCodeId = -1;
        #endregion
    }
    #endregion
}
