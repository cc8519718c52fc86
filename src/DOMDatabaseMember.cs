using System;
using System.Collections.Generic;
using System.Linq;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Contain the database information of type member.
	/// </summary>
	internal class DOMDatabaseMember : DOMDatabaseEntity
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
        /// The declaring type id
        /// </summary>
        private readonly long mlngTypeId;

        /// <summary>
        /// The member type id
        /// </summary>
        private readonly long mlngMemberTypeId;

        /// <summary>
        /// The member kind
        /// </summary>
        private readonly int mintKind;
		
		/// <summary>
		/// The parameters of the type member
		/// </summary>
		private List<DOMDatabaseMemberParameter> mobjParameters;
		
		/// <summary>
		/// Cached type member display name
		/// </summary>
		private string mstrDisplayName;
		
		/// <summary>
		/// Cached type member full display name
		/// </summary>
		private string mstrFullDisplayName;
		
		/// <summary>
		/// Cached type member name
		/// </summary>
		private string mstrName;

        /// <summary>
        /// The database
        /// </summary>
        private readonly DOMDatabase mobjDatabase;
        
        /// <summary>
        /// The methods declared by this member, filled lazily through MethodList.
        /// </summary>
        private List<DOMDatabaseMethod> mobjMethodList;

        /// <summary>
        /// The modifier
        /// </summary>
        private long mlngModifiers;

        /// <summary>
        /// Declaring type cache
        /// </summary>
        private DOMDatabaseType mobjDeclaringType;

        /// <summary>
        /// Member type cache.
        /// </summary>
        private DOMDatabaseType mobjMemberType;

        /// <summary>
        /// Member file id
        /// </summary>
        private readonly long mlngFileId;

        /// <summary>
        /// Member file line number
        /// </summary>
        private readonly int mintFileLine;

        /// <summary>
        /// Member file cache
        /// </summary>
        private DOMDatabaseFile mobjMemberFile;

		/// <summary>
		/// A flag that indicates if the data if fully loaded.
		/// </summary>
		private readonly bool mblnLoadedFromDB;

		/// <summary>
		/// The mbj virtual member.
		/// </summary>
		private DOMDatabaseMember mobjVirtualMember;

		/// <summary>
		/// The mlng virtual member.
		/// </summary>
		private long mlngVirtualMember;

		#endregion Fields

        #region Methods

        #region Constructors

		/// <summary>
		/// Initializes a new instance of the DOMDatabaseMember class.
		/// </summary>
		/// <param name="objDatabase">The DOM database.</param>
		/// <param name="enmDatabaseStatus">The database status.</param>
		/// <param name="lngId">The id.</param>
		/// <param name="lngNameId">The name id.</param>
		/// <param name="lngTypeId">The type id.</param>
		/// <param name="lngMemberTypeId">The member type id.</param>
		/// <param name="intKind">The kind.</param>
		/// <param name="lngModifier">The modifier.</param>
		/// <param name="lngFileId">The file id.</param>
		/// <param name="intFileLine">The file line.</param>
		/// <param name="lngVirtualMember">The virtual member.</param>
		/// <param name="blnLoadedFromDB">If true, the object was loaded from DB.</param>
		internal DOMDatabaseMember(DOMDatabase objDatabase, DOMDatabaseStatus enmDatabaseStatus, long lngId, long lngNameId, long lngTypeId, long lngMemberTypeId, int intKind, long lngModifier, long lngFileId, int intFileLine, long lngVirtualMember, bool blnLoadedFromDB)
            : base(enmDatabaseStatus)
        {
            // Every field except the caches is fixed at construction; the modifier flags alone can
            // later change through AddModifiers.
            mobjDatabase = objDatabase;
            mlngId = lngId;
            mlngNameId = lngNameId;
            mlngTypeId = lngTypeId;
            mlngMemberTypeId = lngMemberTypeId;
            mintKind = intKind;
            mlngModifiers = lngModifier;
            mlngFileId = lngFileId;
            mintFileLine = intFileLine;
			// Decides whether methods and parameters are read from the database or supplied by the
			// caller through AddMethod and CreateParameter.
			mblnLoadedFromDB = blnLoadedFromDB;
			mlngVirtualMember = lngVirtualMember;
        }

        #endregion Constructors

        #endregion Methods

        #region Properties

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

		#region VirtualMemberId

		/// <summary>
		/// Gets the virtual member id.
		/// </summary>
		/// <value>The virtual member id.</value>
		public long VirtualMemberId
		{
			get { return mlngVirtualMember; }
		}

		#endregion VirtualMemberId

		#region VirtualMember

		/// <summary>
		/// Gets the virtual member.
		/// </summary>
		/// <value>The virtual member.</value>
		public DOMDatabaseMember VirtualMember
		{
			get
			{
				if (mobjVirtualMember == null)
				{
					// A null result is not cached, so each read repeats the lookup.
					mobjVirtualMember = Database.GetDatabaseVirtualMember(this);
				}
				return mobjVirtualMember;
			}
		}

		#endregion VirtualMember

		#region FileId

		/// <summary>
		/// Gets the file id.
		/// </summary>
		/// <value>The file id.</value>
		public long FileId
        {
            get { return mlngFileId; }
        }

        #endregion FileId

        #region ReferenceType
        
        /// <summary>
        /// Gets the type of the reference.
        /// </summary>
        /// <value>The type of the reference.</value>
        public override DOMDatabaseCodeReferenceType ReferenceType
        {
            get
            {
                return DOMDatabaseCodeReferenceType.Member;
            }
        }

        #endregion ReferenceType

        #region File
        
        /// <summary>
        /// Gets the file.
        /// </summary>
        /// <value>The file.</value>
        public DOMDatabaseFile File
        {
            get
            {
                // -1 marks a member with no file, and no lookup is made for it, so File stays
                // null.
                if ((mobjMemberFile == null) && (mlngFileId != -1))
                {
                    mobjMemberFile = Database.GetDatabaseFile(mlngFileId);
                }
                return mobjMemberFile;
            }
        }

        #endregion File
        
        #region FileLine

        /// <summary>
        /// Gets the line number in the file.
        /// </summary>
        /// <value>The file line.</value>
        public int FileLine
        {
            get { return mintFileLine; }
        }

        #endregion FileLine
                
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
                    // A null name is not cached, so the lookup is retried on each read.
                    mstrName = mobjDatabase.GetDatabaseName(mlngNameId);
                }
                return mstrName;
            }
        }

        #endregion Name
        
        #region Methods

        /// <summary>
        /// Gets the methods that are declared by this member
        /// </summary>
        /// <value>The methods.</value>
        public DOMDatabaseMethod[] Methods
        {
            get
            {
                // Returns a copy of the list, so changes to the array do not alter the member.
                return MethodList.ToArray();
            }
        }

        /// <summary>
        /// Gets the method list.
        /// </summary>
        /// <value>The method list.</value>
        private List<DOMDatabaseMethod> MethodList
        {
            get
            {
                if (mobjMethodList == null)
                {
                    mobjMethodList = new List<DOMDatabaseMethod>();
                    // A member built in memory starts with an empty list, which is then filled
                    // only through AddMethod.
                    if (mblnLoadedFromDB)
                    {
                        //Load all methods of this type
                        mobjMethodList.AddRange(mobjDatabase.GetDatabaseTypeMethods(mlngTypeId, mlngId));
                    }
                }
                return mobjMethodList;
            }
        }

        /// <summary>
        /// Adds the method.
        /// </summary>
        /// <param name="objDBMethod">The database method.</param>
        internal void AddMethod(DOMDatabaseMethod objDBMethod)
        {
            // Members loaded from the database ignore added methods, so the list stays exactly
            // what the database returned.
            if (!mblnLoadedFromDB)
            {
                MethodList.Add(objDBMethod);
            }
        }
        #endregion Methods

        #region DisplayName

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get
            {
                if (mstrDisplayName == null)
                {
                    // Computed once; later name changes in the database are not seen.
                    mstrDisplayName = GetDisplayName();
                }
                return mstrDisplayName;
            }
        }

        #endregion DisplayName

        #region FullDisplayName

        /// <summary>
        /// Gets the full name of the display.
        /// </summary>
        /// <value>The full display name.</value>
        public string FullDisplayName
        {
            get
            {
                if (mstrFullDisplayName == null)
                {
                    // Calls GetDisplayName directly instead of reusing the DisplayName cache.
                    // Fails with a NullReferenceException when the declaring type cannot be
                    // resolved.
                    mstrFullDisplayName = string.Format("{0}.{1}", DeclaringType.Name, GetDisplayName());
                }
                return mstrFullDisplayName;
            }
        }

        #endregion FullDisplayName

        #region IsMapped

        /// <summary>
        /// Gets a value indicating whether this instance is mapped.
        /// </summary>
        /// <value><c>true</c> if this instance is mapped; otherwise, <c>false</c>.</value>
        public override bool IsMapped
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsMapped) == DOMDatabaseModifiers.IsMapped);
            }
        }

        #endregion IsMapped

        #region IsCommon

        /// <summary>
        /// Gets a value indicating whether this instance is common.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is common; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCommon
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsCommon) == DOMDatabaseModifiers.IsCommon);
            }
        }

        #endregion IsCommon

        #region IsCode

        /// <summary>
        /// Gets a value indicating whether this instance is code operators.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is code operators; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCode
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsCode) == DOMDatabaseModifiers.IsCode);
            }
        }

        #endregion IsCode

        #region IsSource

        /// <summary>
        /// Gets a value indicating whether this instance is source operators.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is source operators; otherwise, <c>false</c>.
        /// </value>
        public override bool IsSource
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsSource) == DOMDatabaseModifiers.IsSource);
            }
        }

        #endregion IsSource

        #region IsMissing

        /// <summary>
        /// Gets a value indicating whether this instance is missing.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is missing; otherwise, <c>false</c>.
        /// </value>
        public override bool IsMissing
		{
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsMissing) == DOMDatabaseModifiers.IsMissing);
            }
        }

        #endregion IsMissing

        #region IsMissingReference

        /// <summary>
        /// Gets a value indicating whether this instance is missing reference.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is missing reference; otherwise, <c>false</c>.
        /// </value>
        public override bool IsMissingReference
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsMissingReference) == DOMDatabaseModifiers.IsMissingReference);
            }
        }

        #endregion IsMissingReference

        #region IsImplied

        /// <summary>
        /// Gets a value indicating whether this instance is implied.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is implied; otherwise, <c>false</c>.
        /// </value>
        public override bool IsImplied
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsImplied) == DOMDatabaseModifiers.IsImplied);
            }
        }

        #endregion IsImplied

        #region IsOverride

        /// <summary>
        /// Gets a value indicating whether this instance is override.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is override; otherwise, <c>false</c>.
        /// </value>
        public override bool IsOverride
        {
            get
            {
                // True only when every bit of the Override flag is set.
                if ((Modifier & DOMDatabaseModifiers.Override) == DOMDatabaseModifiers.Override)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion IsOverride

        #region Methods
        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <returns>The display name</returns>
        protected virtual string GetDisplayName()
        {
            // Virtual so derived members can build their own display name.
            return mobjDatabase.GetTypeMemberDisplayName(this);
        }

        #endregion Methods

        #region DeclaringType

        /// <summary>
        /// Gets the declaring type.
        /// </summary>
        /// <value>The declaring type.</value>
        public override DOMDatabaseType DeclaringType
        {
            get
            {
                if (mobjDeclaringType == null)
                {
                    // Cached after the first lookup that finds a type; a null result is looked up
                    // again on the next read.
                    mobjDeclaringType = mobjDatabase.GetDatabaseType(mlngTypeId);
                }
                return mobjDeclaringType;
            }
        }

        /// <summary>
        /// Gets the id of thed declaringType.
        /// </summary>
        /// <value>The id of thed declaringType.</value>
        public long DeclaringTypeId
        {
            get { return mlngTypeId; }
        }
        #endregion DeclaringType

        #region CreateParameter
        
        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="strName">Name of the STR.</param>
        /// <param name="objParameterType">Type of the obj parameter.</param>
        /// <param name="intIndex">The int index.</param>
        /// <returns>The created member paramter object.</returns>
        public DOMDatabaseMemberParameter CreateParameter(string strName, DOMDatabaseType objParameterType, int intIndex)
        {
            // The database record is created first, then the parameter is appended in memory. For
            // a member loaded from the database, touching ParameterList here first loads the
            // stored parameters, so the new one goes after them.
            DOMDatabaseMemberParameter objMemberParameter = mobjDatabase.CreateDatabaseMemberParameterRecored(this, strName, intIndex, objParameterType);
            ParameterList.Add(objMemberParameter);
            return objMemberParameter;
        }

        #endregion CreateParameter

        #region MemberType

        /// <summary>
        /// Gets the type of the member.
        /// </summary>
        /// <value>The type of the member.</value>
        public DOMDatabaseType MemberType
        {
            get
            {
                if (mobjMemberType == null)
                {
                    mobjMemberType = mobjDatabase.GetDatabaseType(mlngMemberTypeId);
                }
                return mobjMemberType;
            }
        }
        
        #endregion MemberType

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

        #region Kind

        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>The kind.</value>
        public override DOMDatabaseEntityKind Kind
        {
            get
            {
                // The stored integer is cast without a check; an unknown value gives an undefined
                // enum value instead of an error.
                return (DOMDatabaseEntityKind)mintKind;
            }
        }
        #endregion Kind
        
        #region Parameters
        
        /// <summary>
        /// Loads a new parameter for this member.
        /// </summary>
        /// <param name="objMemberParameter">The member parmaeter.</param>
        internal void LoadParameter(DOMDatabaseMemberParameter objMemberParameter)
        {
            // Called while parameters are loaded from the database. The list is created directly
            // here, because going through ParameterList would start another load that calls back
            // into this method.
            if (mobjParameters == null)
            {
                mobjParameters = new List<DOMDatabaseMemberParameter>();
            }
            mobjParameters.Add(objMemberParameter);
        }

        /// <summary>
        /// Gets the parameter count.
        /// </summary>
        /// <value>The parameter count.</value>
        public virtual int ParameterCount
        {
            get
            {
                // Counts only parameters already in memory. It does not start a load, so it is 0
                // until the parameters are loaded or created.
                if (mobjParameters != null)
                {
                    return mobjParameters.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public DOMDatabaseMemberParameter[] Parameters
        {
            get
            {
                // Reading this property loads stored parameters on first use for members loaded
                // from the database.
                return ParameterList.ToArray();
            }
        }

        #endregion Parameters

        #region GetVariableById

        /// <summary>
        /// Gets the variable by id.
        /// </summary>
        /// <param name="lngVariableId">The variable id.</param>
        /// <returns>The represents the variable if it was found.</returns>
        internal virtual DOMDatabaseMemberVariable GetVariableById(long lngVariableId)
        {
            // The base member has no local variables; derived members override this.
            return null;
        }

        #endregion GetVariableById

        #region GetOwnedMemberById

        /// <summary>
        /// Gets the owned member by id.
        /// </summary>
        /// <param name="lngMemberId">The member id.</param>
        /// <returns>The owned member if found</returns>
        internal DOMDatabaseMember GetOwnedMemberById(long lngMemberId)
        {
            // Goes through Methods, so it loads the methods on first use and scans a copy of the
            // list; the search is linear.
            foreach (DOMDatabaseMethod objMethod in Methods)
            {
                if (objMethod.Id == lngMemberId)
                {
                    return objMethod;
                }
            }
            return null;
        }

        #endregion GetOwnedMemberById

        #region ParameterList

        /// <summary>
        /// Gets the parameter list.
        /// </summary>
        /// <value>The parameter list.</value>
        protected List<DOMDatabaseMemberParameter> ParameterList
        {
            get
            {
                if (mobjParameters == null)
                {
                    //Create new list
                    mobjParameters = new List<DOMDatabaseMemberParameter>();
                    // The list is assigned before loading, so the LoadParameter calls made during
                    // the load add to this same list instead of starting another load.
                    if (LoadedFromDB)
                    {
                        //Load all required parameters
                        LoadParameters();
                    }

                }
                return mobjParameters;
            }
        }
        
        #endregion

        #region ToString
        
        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            return DisplayName;
        }

        #endregion ToString

        #region LoadParameters
        /// <summary>
        /// Loads the parameters.
        /// </summary>
        protected virtual void LoadParameters()
        {
            if (ParameterCount == 0)
            {
                // Loads only when nothing is in memory yet, so a second call adds no duplicate
                // parameters.
                DOMDatabaseMembers.LoadDatabaseMember(this);
            }
        }

        #endregion

        #region LoadedFromDB
        /// <summary>
        /// Gets a value indicating whether this instance is completly loaded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fully loaded; otherwise, <c>false</c>.
        /// </value>
        protected bool LoadedFromDB
		{
			get
			{
				return mblnLoadedFromDB;
			}
		}
		#endregion LoadedFromDB

		#region Modifier
		
		/// <summary>
		/// Gets the modifier.
		/// </summary>
		/// <value>The modifier.</value>
		public override DOMDatabaseModifiers Modifier
        {
            get
            {
                return (DOMDatabaseModifiers)mlngModifiers;
            }
        }
        
        /// <summary>
        /// Adds the modifiers to this entity.
        /// </summary>
        /// <param name="enmModifiers">The modifiers.</param>
        public override void AddModifiers(DOMDatabaseModifiers enmModifiers)
        {
            long lngOldModifiers = mlngModifiers;
            // Flags are only ever added, never cleared. Example: old 0x1 OR new 0x4 gives 0x5.
            mlngModifiers = (long)Modifier | (long)enmModifiers;
            if (lngOldModifiers != mlngModifiers)
            {
                // The database is written only when the OR actually set a new bit, so adding flags
                // that are already set costs no round trip.
                Database.UpdateMemberModifiers(this, mlngModifiers);
            }

        }

        #endregion Modifier

        #region CanRead

        /// <summary>
        /// Gets a value indicating whether this instance can read.
        /// </summary>
        /// <value><c>true</c> if this instance can read; otherwise, <c>false</c>.</value>
        public bool CanRead
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.CanRead) == DOMDatabaseModifiers.CanRead);
            }
        }
        #endregion CanRead

        #region CanWrite

        /// <summary>
        /// Gets a value indicating whether this instance can write.
        /// </summary>
        /// <value><c>true</c> if this instance can write; otherwise, <c>false</c>.</value>
        public bool CanWrite
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.CanWrite) == DOMDatabaseModifiers.CanWrite);
            }
        }

        #endregion CanWrite

        #region ModifierId

        /// <summary>
        /// Gets the modifier id.
        /// </summary>
        /// <value>The modifier id.</value>
        public long ModifierId
        {
            get
            {
                return mlngModifiers;
            }
        } 

        #endregion ModifierId

        #region IsMatch

        /// <summary>
        /// Determines whether the specified missing member is match to this member.
        /// </summary>
        /// <param name="objDOMMissingMember">The missing member.</param>
        /// <returns><c>true</c> if the specified missing member is match; otherwise, <c>false</c>.</returns>
        internal bool IsMatch(DOMMissingMember objDOMMissingMember)
        {
            // Name comparison is left to the database's IsSameName rules. This overload does not
            // check Kind, unlike the property, event and field overloads.
            if (Database.IsSameName(Name, objDOMMissingMember.Name))
            {
                DOMDatabaseType objMemberType = MemberType;
                // A member whose type cannot be resolved never matches.
                if ((objMemberType != null) && (objMemberType.IsMatch(objDOMMissingMember.MemberType)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified D O M property is match to this member.
        /// </summary>
        /// <param name="objDOMProperty">The DOM property.</param>
        /// <returns><c>true</c> if the specified D O M property is match; otherwise, <c>false</c>.</returns>
        internal bool IsMatch(DOMProperty objDOMProperty)
        {
            // Kind is checked first, so a field and a property with the same name and type do not
            // match each other.
            if (Kind == DOMDatabaseEntityKind.Property && Database.IsSameName(Name, objDOMProperty.Name))
            {
                DOMDatabaseType objMemberType = MemberType;
                if ((objMemberType != null) && (objMemberType.IsMatch(objDOMProperty.PropertyType)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified D O M event is match to this member.
        /// </summary>
        /// <param name="objDOMEvent">The DOM event.</param>
        /// <returns><c>true</c> if the specified D O M event is match; otherwise, <c>false</c>.</returns>
        internal bool IsMatch(DOMEvent objDOMEvent)
        {
            if (Kind == DOMDatabaseEntityKind.Event && Database.IsSameName(Name, objDOMEvent.Name))
            {
                DOMDatabaseType objMemberType = MemberType;
                if ((objMemberType != null) && (objMemberType.IsMatch(objDOMEvent.EventHandlerType)))
                {
                    return true;
                }
            }
            return false;
        }
		
		/// <summary>
		/// Determines whether the specified DOM field is match to this member.
		/// </summary>
		/// <param name="objDOMField">The DOM field.</param>
		/// <returns><c>true</c> if the specified DOM field is match; otherwise, <c>false</c>.</returns>
		internal bool IsMatch(DOMField objDOMField)
		{
			if (Kind == DOMDatabaseEntityKind.Field && Database.IsSameName(Name, objDOMField.Name))
			{
				DOMDatabaseType objMemberType = MemberType;
				if ((objMemberType != null) && (objMemberType.IsMatch(objDOMField.FieldType)))
				{
					return true;
				}
			}
			return false;
		}

		#endregion IsMatch

		#region GetParameterById
		/// <summary>
		/// Gets the parameter by id.
		/// </summary>
		/// <param name="lngParamterId">The paramter id.</param>
		/// <returns>The founded paramter object.</returns>
		internal DOMDatabaseMemberParameter GetParameterById(long lngParamterId)
		{
			// Goes through Parameters, so the parameters are loaded on first use; the search is
			// linear.
			foreach (DOMDatabaseMemberParameter objMemberParameter in Parameters)
			{
				if (objMemberParameter.Id == lngParamterId)
				{
					return objMemberParameter;
				}
			}
			return null;
		}
		#endregion GetParameterById

		#endregion Properties
	}
}
