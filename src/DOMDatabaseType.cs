/*
 * Models one type row of the migration's code database and resolves everything around it lazily
 * through the owning DOMDatabase. The constructor stores only ids, with -1 meaning "none" for the
 * base, element and declaring type. Getters turn those ids into names, related types, the
 * assembly, type arguments and inheritance lists, and cache most results in fields. Members and
 * methods come from the database only for rows loaded from it; new types start empty and grow
 * through CreateMember and CreateMethod. The GetMemberBy* helpers link DOM members to database
 * records. AddModifiers and the BaseType setter push changes back through the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// The attribute makes TypeDescriptor-based tools, such as a property grid, use the nested
    /// converter, so the type is shown and entered as text.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(DOMDatabaseType.DOMDatabaseTypeTypeConverter))]
    internal class DOMDatabaseType : DOMDatabaseEntity
    {
        /// <summary>
        /// TypeConvertor
        /// </summary>
        internal class DOMDatabaseTypeTypeConverter : System.ComponentModel.TypeConverter
        {
            /// <summary>
            /// CanConvertFrom
            /// </summary>
            /// <param name="context"></param>
            /// <param name="sourceType"></param>
            /// <returns></returns>
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                // Any string source is accepted here, but ConvertFrom only returns a type when the
                // conversion context's instance is a DOMDatabaseQueryElement.
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }
            /// <summary>
            /// ConvertTo
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // The text form is the type's hash key, the same string ToString returns.
                if (destinationType == typeof(string))
                {
                    // A value that is not a DOMDatabaseType leaves objType null and falls through
                    // to the base converter below.
                    DOMDatabaseType objType = (value as DOMDatabaseType);
                    if (objType != null)
                    {
                        return objType.HaskKey;
                    }
                }
                // Covers every destination other than string and every string request whose value
                // is not a DOMDatabaseType.
                return base.ConvertTo(context, culture, value, destinationType);
            }
            /// <summary>
            /// ConvertFrom
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    // The type is looked up through the database of the query element being
                    // edited, because the converter itself holds no database reference.
                    DOMDatabaseQueryElement objQuery = (context.Instance as DOMDatabaseQueryElement);
                    if (objQuery != null)
                    {
                        // The string is handed unchanged to the database's string lookup, which is
                        // expected to take the same text ConvertTo produced.
                        return objQuery.Database.GetDatabaseType((string)value);
                    }
                }
                // Non-string values, and strings whose context instance is not a query element,
                // are left to the base converter.
                return base.ConvertFrom(context, culture, value);
            }
            /// <summary>
            /// CanConvertTo
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                // String is the only destination this converter adds; all others are decided by
                // the base class.
                if (destinationType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }
        }

        /// <summary>
        /// Private class members declaration
        /// </summary>
        private readonly long mlngId;
        /// <summary>
        /// Id of the element type for array, pointer, by-ref or nullable types; ElementType treats
        /// values below 0 as "no element type".
        /// </summary>
        private readonly long mlngElementType;
        private readonly long mlngNameId;
        private readonly long mlngNamespaceId;
        private readonly long mlngAssemblyId;
        /// <summary>
        /// Id of the enclosing type; DeclaringType only looks it up when this is greater than -1.
        /// </summary>
        private readonly long mlngDeclaringType;
        /// <summary>
        /// Not readonly because the BaseType setter replaces it; -1 marks "no base type", both here
        /// and in the setter.
        /// </summary>
        private long mlngBaseTypeId;
        private readonly int mintArguments;
        private readonly int mintTypeKindId;
        /// <summary>
        /// Cache for Arguments, filled on first access from the database by this type's id.
        /// </summary>
        private DOMDatabaseType[] marrTypeArguments;
        private List<DOMDatabaseMethod> mobjMethodList;
        private List<DOMDatabaseMember> mobjMemberList;
        private List<DOMDatabaseEntity> mobjDependendciesEntities;
        private List<DOMDatabaseEntity> mobjDependendingEntities;
        private long[] marrInheritedTypeIds;
        private DOMDatabaseType[] marrInheritedTypes;
        /// <summary>
        /// Cache for HaskKey; once computed it is never recomputed.
        /// </summary>
        private string mstrTypeHashKey;
        private string mstrDisplayName;
        private DOMDatabaseType mobjBaseType;
        private DOMDatabaseType mobjElementType;
        private DOMDatabaseAssembly mobjAssembly;
        private readonly DOMDatabase mobjDatabase;
        private string mstrName;
        private string mstrNamespace;
        private DOMDatabaseType mobjDeclaringType;
        /// <summary>
        /// Raw bit set behind Modifier; changed by ModifierId and AddModifiers, so it is not
        /// readonly.
        /// </summary>
        private long mlngModifiers;
        /// <summary>
        /// Chooses whether MemberList and MethodList are fetched from the database or start empty.
        /// </summary>
        private readonly bool mblnLoadedFromDB;
        private long[] marrDerivedTypeIds;
        private long[] marrBaseTypeIds;

        /// <summary>
        /// Private class constructor
        /// </summary>
        internal DOMDatabaseType(DOMDatabase objDatabase, DOMDatabaseStatus enmDatabaseStatus, long lngId, long lngNameId, long lngNamespaceId, long lngBaseTypeId, int intArguments, long lngAssembly, long lngElementType, long lngDeclaringType, int intKindId, long lngModifier, bool blnLoadedFromDB) : base(enmDatabaseStatus)
        {

            //Get services
            mobjDatabase = objDatabase;

            //Set properties
            mlngId = lngId;
            // Every related object is left null here and resolved on first use by the matching
            // property.
            mlngNameId = lngNameId;
            mlngNamespaceId = lngNamespaceId;
            mintArguments = intArguments;
            mlngBaseTypeId = lngBaseTypeId;
            mlngAssemblyId = lngAssembly;
            mlngElementType = lngElementType;
            mlngDeclaringType = lngDeclaringType;
            mintTypeKindId = intKindId;
            mlngModifiers = lngModifier;
            mblnLoadedFromDB = blnLoadedFromDB;
        }
        /// <summary>
        /// Get the object's id number 
        /// </summary>
        public override long Id
        {
            get
            {
                return mlngId;
            }
        }
        /// <summary>
        /// Get the object's name id number 
        /// </summary>
        public long NameId
        {
            get
            {
                return mlngNameId;
            }
        }
        /// <summary>
        /// Get the object's name 
        /// </summary>
        public string Name
        {
            get
            {
                if (mstrName == null)
                {
                    // The name is fetched once from the name table by id; if the database returns
                    // null, the lookup repeats on the next access because null means "not cached".
                    mstrName = mobjDatabase.GetDatabaseName(mlngNameId);
                }
                return mstrName;
            }
        }
        /// <summary>
        /// Get the object type kind id
        /// </summary>
        public int TypeKindId
        {
            get
            {
                return mintTypeKindId;
            }
        }
        /// <summary>
        /// Get the object type kind
        /// </summary>
        public DOMDatabaseTypeKind TypeKind
        {
            get
            {
                // The stored int is cast without a range check, so a kind id outside the enum
                // gives an unnamed enum value rather than an error.
                return (DOMDatabaseTypeKind)mintTypeKindId;
            }
        }
        /// <summary>
        /// Get the object kind 
        /// </summary>
        public override DOMDatabaseEntityKind Kind
        {
            get
            {
                return DOMDatabaseEntityKind.Type;
            }
        }
        /// <summary>
        /// Get the reference type 
        /// </summary>
        public override DOMDatabaseCodeReferenceType ReferenceType
        {
            get
            {
                return DOMDatabaseCodeReferenceType.Type;
            }
        }
        /// <summary>
        /// Get the object declaring type 
        /// </summary>
        public override DOMDatabaseType DeclaringType
        {
            get
            {
                // Values of -1 or below mean the type is not nested, and null is returned.
                // Otherwise the result is cached, so the lookup runs at most once unless it yields
                // null.
                if ((mlngDeclaringType > -1) && (mobjDeclaringType == null))
                {
                    mobjDeclaringType = mobjDatabase.GetDatabaseType(mlngDeclaringType);
                }
                return mobjDeclaringType;
            }
        }
        /// <summary>
        /// Get the object namespace id 
        /// </summary>
        public long NamespaceId
        {
            get
            {
                return mlngNamespaceId;
            }
        }
        /// <summary>
        /// Get the object namespace 
        /// </summary>
        public string Namespace
        {
            get
            {
                if (mstrNamespace == null)
                {
                    // Resolved through the same name table as Name, using the namespace id; a null
                    // result is fetched again on the next access.
                    mstrNamespace = mobjDatabase.GetDatabaseName(mlngNamespaceId);
                }
                return mstrNamespace;
            }
        }
        /// <summary>
        /// Get the object base type 
        /// </summary>
        public DOMDatabaseType BaseType
        {
            get
            {
                // Looked up only when there is a base id (> -1) and nothing is cached yet, so a
                // type without a base returns null without touching the database.
                if ((mobjBaseType == null) && (mlngBaseTypeId > -1))
                {
                    mobjBaseType = mobjDatabase.GetDatabaseType(mlngBaseTypeId);
                }
                return mobjBaseType;
            }
            internal set
            {
                // Null maps to -1, the same "no base" value the getter tests, so clearing the base
                // makes the getter return null.
                long lngBaseTypeId = ((value != null) ? value.Id : -1);
                // The database is written only when the id actually changes. With a base id of 5,
                // assigning a type whose Id is 5 does nothing; assigning null sets -1 and calls
                // UpdateBaseType(this, -1).
                if (mlngBaseTypeId != lngBaseTypeId)
                {
                    // The cached object is replaced together with the id so the getter returns the
                    // new value without a fresh lookup.
                    mobjBaseType = value;
                    mlngBaseTypeId = lngBaseTypeId;
                    Database.UpdateBaseType(this, mlngBaseTypeId);
                }
            }
        }
        /// <summary>
        /// Get if is array 
        /// </summary>
        public bool IsArray
        {
            get
            {
                // Each Is* flag property masks the modifier bits and requires every bit of the
                // flag to be set, not just any one of them.
                return ((Modifier & DOMDatabaseModifiers.IsArray) == DOMDatabaseModifiers.IsArray);
            }
        }
        /// <summary>
        /// Get if is pointer 
        /// </summary>
        public bool IsPointer
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsPointer) == DOMDatabaseModifiers.IsPointer);
            }
        }
        /// <summary>
        /// Get if is typed by ref 
        /// </summary>
        public bool IsByRef
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsByRef) == DOMDatabaseModifiers.IsByRef);
            }
        }
        /// <summary>
        /// Get if is nullable 
        /// </summary>
        public bool IsNullable
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsNullable) == DOMDatabaseModifiers.IsNullable);
            }
        }
        /// <summary>
        /// Get if is value type 
        /// </summary>
        public bool IsValueType
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsValueType) == DOMDatabaseModifiers.IsValueType);
            }
        }
        /// <summary>
        /// Get if is missing type  
        /// </summary>
        public override bool IsMissing
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsMissing) == DOMDatabaseModifiers.IsMissing);
            }
        }
        /// <summary>
        /// Get if is com import type  
        /// </summary>
        public bool IsComImport
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsComImport) == DOMDatabaseModifiers.IsComImport);
            }
        }
        /// <summary>
        /// Get if is active x type  
        /// </summary>
        public bool IsActiveX
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsActiveX) == DOMDatabaseModifiers.IsActiveX);
            }
        }
        /// <summary>
        /// Get if is missing reference type 
        /// </summary>
        public override bool IsMissingReference
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsMissingReference) == DOMDatabaseModifiers.IsMissingReference);
            }
        }
        /// <summary>
        /// Get if is implied type  
        /// </summary>
        public override bool IsImplied
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsImplied) == DOMDatabaseModifiers.IsImplied);
            }
        }
        /// <summary>
        /// Get if is mapped type  
        /// </summary>
        public override bool IsMapped
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsMapped) == DOMDatabaseModifiers.IsMapped);
            }
        }
        /// <summary>
        /// Get if is common type  
        /// </summary>
        public override bool IsCommon
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsCommon) == DOMDatabaseModifiers.IsCommon);
            }
        }
        /// <summary>
        /// Get if is code type  
        /// </summary>
        public override bool IsCode
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsCode) == DOMDatabaseModifiers.IsCode);
            }
        }
        /// <summary>
        /// Get if is source type  
        /// </summary>
        public override bool IsSource
        {
            get
            {
                return ((Modifier & DOMDatabaseModifiers.IsSource) == DOMDatabaseModifiers.IsSource);
            }
        }
        /// <summary>
        /// Get IsGenericParameter
        /// </summary>
        public bool IsGenericParameter
        {
            get
            {
                // Types whose namespace id equals 1 are treated as generic parameters, which makes
                // IsAssignableFrom accept any non-null type for them.
                return (mlngNamespaceId == 1);
            }
        }
        /// <summary>
        /// Get the object element type 
        /// </summary>
        public DOMDatabaseType ElementType
        {
            get
            {
                // Values of -1 or below mean there is no element type, and null is returned
                // without a lookup.
                if (mlngElementType > -1)
                {
                    if (mobjElementType == null)
                    {
                        // Fetched once and cached; a null result is looked up again on the next
                        // access.
                        mobjElementType = mobjDatabase.GetDatabaseType(mlngElementType);
                    }
                    return mobjElementType;
                }
                return null;
            }
        }
        /// <summary>
        /// AddReferencedEntity
        /// </summary>
        /// <param name="objReferencedEntity"></param>
        internal override void AddReferencedEntity(DOMDatabaseEntity objReferencedEntity)
        {
            // References to a composed type are recorded on its element type instead. For int[][],
            // the call passes to int[] and then to int, which records it through the base class.
            // The check against this stops the recursion if a type names itself as its element.
            DOMDatabaseType objElementType = ElementType;
            if ((objElementType != null) && (objElementType != this))
            {
                objElementType.AddReferencedEntity(objReferencedEntity);
            }
            else
            {
                base.AddReferencedEntity(objReferencedEntity);
            }
        }
        /// <summary>
        /// Get the object element type id 
        /// </summary>
        public long ElementTypeId
        {
            get
            {
                return mlngElementType;
            }
        }
        /// <summary>
        /// Get the object base type id 
        /// </summary>
        public long BaseTypeId
        {
            get
            {
                return mlngBaseTypeId;
            }
        }
        /// <summary>
        /// Get the object assembly id 
        /// </summary>
        public long AssemblyId
        {
            get
            {
                return mlngAssemblyId;
            }
        }
        /// <summary>
        /// Get the object assembly 
        /// </summary>
        public DOMDatabaseAssembly Assembly
        {
            get
            {
                if (mobjAssembly == null)
                {
                    // There is no sentinel check here: the assembly id is always passed to the
                    // database, and a null result is retried on later accesses.
                    mobjAssembly = mobjDatabase.GetDatabaseAssembly(mlngAssemblyId);
                }
                return mobjAssembly;
            }
        }
        /// <summary>
        /// Get the number of arguments
        /// </summary>
        public int NumberOfArguments
        {
            get
            {
                return mintArguments;
            }
        }
        /// <summary>
        /// Get the object arguments 
        /// </summary>
        public DOMDatabaseType[] Arguments
        {
            get
            {
                if (marrTypeArguments == null)
                {
                    // Arguments are fetched by this type's own id, not by NumberOfArguments, so
                    // the array length is whatever the database returns.
                    marrTypeArguments = mobjDatabase.GetDatabaseTypeArguments(mlngId);
                }
                return marrTypeArguments;
            }
        }
        /// <summary>
        /// Get type hash key 
        /// </summary>
        public string HaskKey
        {
            get
            {
                if (mstrTypeHashKey == null)
                {
                    // The key combines the declaring type, name, namespace, arguments, modifiers
                    // and element type, and it is cached after the first call. Later changes made
                    // through AddModifiers or ModifierId therefore do not alter an already
                    // computed key.
                    mstrTypeHashKey = DOMDatabase.GetTypeHashKey(DeclaringType, Name, Namespace, Arguments, Modifier, ElementType);
                }
                return mstrTypeHashKey;
            }
        }
        /// <summary>
        /// Get type display name 
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Built from the same parts as the hash key but not cached, so it is recomputed on
                // every access.
                return DOMDatabase.GetTypeDisplayName(DeclaringType, Name, Namespace, Arguments, Modifier, ElementType);
            }
        }
        /// <summary>
        /// Get the object database 
        /// </summary>
        public override DOMDatabase Database
        {
            get
            {
                return mobjDatabase;
            }
        }
        /// <summary>
        /// Get the object inherited types list ids 
        /// </summary>
        public long[] InheritedTypeIds
        {
            get
            {
                if (marrInheritedTypeIds == null)
                {
                    // Cached list of inherited ids; CanCastTo, IsAssignableFrom, IsInheriting and
                    // IsAccessibleFrom all compare against it.
                    marrInheritedTypeIds = mobjDatabase.GetInheritedTypeIds(mlngId);
                }
                return marrInheritedTypeIds;
            }
        }
        /// <summary>
        /// Get the object inherited types list
        /// </summary>
        public DOMDatabaseType[] InheritedTypes
        {
            get
            {
                if (marrInheritedTypes == null)
                {
                    // Resolved from InheritedTypeIds, which loads the ids first if needed, and
                    // cached as objects.
                    marrInheritedTypes = mobjDatabase.GetDatabaseTypes(InheritedTypeIds);
                }
                return marrInheritedTypes;
            }
        }

        /// <summary>
        /// Get the object derived types list ids 
        /// </summary>
        public long[] DerivedTypeIds
        {
            get
            {
                if (marrDerivedTypeIds == null)
                {
                    // The id list is cached, but DerivedTypes below still resolves the ids into
                    // objects on every call.
                    marrDerivedTypeIds = mobjDatabase.GetDerivedTypeIds(mlngId);
                }
                return marrDerivedTypeIds;
            }
        }

        /// <summary>
        /// Get the object derived types list 
        /// </summary>
        public DOMDatabaseType[] DerivedTypes
        {
            get
            {
                return mobjDatabase.GetDatabaseTypes(DerivedTypeIds);
            }
        }
        /// <summary>
        /// Get the object members list 
        /// </summary>
        public DOMDatabaseMember[] Members
        {
            get
            {
                // ToArray returns a copy, so callers can change the array without affecting the
                // cached list that the lookups scan.
                return MemberList.ToArray();
            }
        }
        /// <summary>
        /// Get the object members list 
        /// </summary>
        private List<DOMDatabaseMember> MemberList
        {
            get
            {
                if (mobjMemberList == null)
                {
                    // Only types read from the database fetch their members. A type created in
                    // this session starts with an empty list that CreateMember fills.
                    if (mblnLoadedFromDB)
                    {
                        mobjMemberList = new List<DOMDatabaseMember>(mobjDatabase.GetDatabaseTypeMembers(mlngId));
                    }
                    else
                    {
                        mobjMemberList = new List<DOMDatabaseMember>();
                    }
                }
                return mobjMemberList;
            }
        }
        /// <summary>
        /// Get the object methods list 
        /// </summary>
        public DOMDatabaseMethod[] Methods
        {
            get
            {
                // Returns a copy of the type's own methods. Accessors created with an owner member
                // are not in this list.
                return MethodList.ToArray();
            }
        }
        /// <summary>
        /// Get the object methods list 
        /// </summary>
        private List<DOMDatabaseMethod> MethodList
        {
            get
            {
                if (mobjMethodList == null)
                {
                    // The same rule as MemberList: methods are fetched only for types loaded from
                    // the database.
                    if (mblnLoadedFromDB)
                    {
                        mobjMethodList = new List<DOMDatabaseMethod>(mobjDatabase.GetDatabaseTypeMethods(mlngId));
                    }
                    else
                    {
                        mobjMethodList = new List<DOMDatabaseMethod>();
                    }
                }
                return mobjMethodList;
            }
        }

        /// <summary>
        /// Get the object base type ids 
        /// </summary>
        public long[] BaseTypeIds
        {
            get
            {
                if (marrBaseTypeIds == null)
                {
                    // Fetched once by this type's id and cached; BaseTypes resolves these ids into
                    // objects each time it is read.
                    marrBaseTypeIds = mobjDatabase.GetBaseTypeIds(mlngId);
                }
                return marrBaseTypeIds;
            }
        }
        /// <summary>
        /// Get the object modifier
        /// </summary>
        public override DOMDatabaseModifiers Modifier
        {
            get
            {
                // Exposes the raw long as flags; all Is* properties and HasElementType-style
                // checks go through this cast.
                return (DOMDatabaseModifiers)mlngModifiers;
            }
        }
        /// <summary>
        /// Get or set the object modifier id 
        /// </summary>
        public long ModifierId
        {
            get
            {
                return mlngModifiers;
            }
            set
            {
                // Changes only the in-memory value and calls nothing on the database; AddModifiers
                // is the path that also persists the change.
                mlngModifiers = value;
            }
        }
        /// <summary>
        /// AddModifiers
        /// </summary>
        /// <param name="enmModifiers"></param>
        public override void AddModifiers(DOMDatabaseModifiers enmModifiers)
        {
            // The old value is kept so the database is updated only when the OR adds new bits. For
            // example, 0x3 with 0x4 gives 0x7 and triggers UpdateTypeModifiers, while 0x3 with 0x1
            // stays 0x3 and writes nothing.
            long lngModifier = mlngModifiers;
            mlngModifiers = (long)Modifier | (long)enmModifiers;
            if (lngModifier != mlngModifiers)
            {
                Database.UpdateTypeModifiers(this, mlngModifiers);
            }
        }
        /// <summary>
        /// Get the object base types list 
        /// </summary>
        public DOMDatabaseType[] BaseTypes
        {
            get
            {
                // Not cached: each read resolves BaseTypeIds into type objects again.
                return mobjDatabase.GetDatabaseTypes(BaseTypeIds);
            }
        }
        /// <summary>
        /// Create member by mapping the compare servie
        /// </summary>
        public DOMDatabaseMember CreateMember(string strName, DOMDatabaseType objMemberType, DOMDatabaseEntityKind enmKind, DOMDatabaseModifiers enmModifier, DOMDatabaseFile objMemberFile, int intMemberLine, DOMDatabaseMember objOverridedMember)
        {
            // The database record is created first, and the returned object is then added to the
            // in-memory list, so Members and GetMemberById see it without reloading.
            DOMDatabaseMember objMember = mobjDatabase.CreateDatabaseMemberRecored(this, strName, objMemberType, enmKind, enmModifier, objMemberFile, intMemberLine, objOverridedMember);
            MemberList.Add(objMember);
            return objMember;
        }
        /// <summary>
        /// Create member by mapping the compare servie
        /// </summary>
        public DOMDatabaseMethod CreateMethod(string strName, int intParameters, int intArguments, DOMDatabaseType objReturnType, DOMDatabaseModifiers enmModifier, DOMDatabaseMember objOwnerMember, DOMDatabaseFile objMemberFile, int intMemberLine, DOMDatabaseMethod objOverridedMethod)
        {
            DOMDatabaseMethod objMethod = mobjDatabase.CreateDatabaseMethodRecored(this, strName, intParameters, intArguments, objReturnType, enmModifier, objOwnerMember, objMemberFile, intMemberLine, objOverridedMethod);
            // Methods with an owner member, such as property or event accessors, stay out of the
            // type's own list. They are reached through the owner member's Methods, as
            // GetMemberByMethod and GetMemberById do.
            if (objOwnerMember == null)
            {
                MethodList.Add(objMethod);
            }
            return objMethod;
        }
        /// <summary>
        /// Create member by mapping the compare servie
        /// </summary>
        public DOMDatabaseMember CreateEvent(string strName, DOMDatabaseType objEventHandlerType, DOMDatabaseModifiers enmModifier, DOMDatabaseFile objMemberFile, int intMemberLine, DOMDatabaseMember objOverridedMember)
        {
            // An event is stored as an ordinary member of kind Event whose member type is the
            // handler type.
            DOMDatabaseMember objMember = CreateMember(strName, objEventHandlerType, DOMDatabaseEntityKind.Event, enmModifier, objMemberFile, intMemberLine, objOverridedMember);
            return objMember;
        }
        /// <summary>
        /// Create file relation 
        /// </summary>
        public void CreateFileRelation(string strFile)
        {
            // The file is resolved from its path string; if the database returns null, the private
            // overload does nothing.
            CreateFileRelation(mobjDatabase.GetDatabaseFile(strFile));
        }
        /// <summary>
        /// Create file relation 
        /// </summary>
        private void CreateFileRelation(DOMDatabaseFile objFile)
        {
            if (objFile != null)
            {
                // Duplicate relations are avoided: if the file already lists a type with this id,
                // no new relation is created.
                foreach (DOMDatabaseType objType in objFile.Types)
                {
                    if (objType.Id == this.Id)
                        return;
                }
                mobjDatabase.CreateDatabaseFileRelation(this, objFile);
            }
        }
        /// <summary>
        /// Create interface relation 
        /// </summary>
        internal void RegisterInterface(DOMDatabaseType objInterfaceType)
        {
            // Only records the interface relation in the database; cached inheritance arrays
            // already loaded on this object are not refreshed.
            mobjDatabase.CreateDatabaseTypeInterfaceRecord(this, objInterfaceType);
        }
        /// <summary>
        /// Get the hash code of the object
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is the id cast to int, so only the low 32 bits of the id take part.
            return (int)mlngId;
        }
        /// <summary>
        /// Get if is null type  
        /// </summary>
        public bool IsNull
        {
            get
            {
                // The null type is recognised by its fixed id, not by name or modifiers.
                return (mlngId == 0);
            }
        }
        /// <summary>
        /// Get if is unkown type  
        /// </summary>
        public bool IsUnkown
        {
            get
            {
                // The unknown type is recognised by its fixed id in the same way.
                return (mlngId == 2);
            }
        }
        /// <summary>
        /// Get if is generic
        /// </summary>
        public bool IsGeneric
        {
            get
            {
                // Based on the stored argument count, not on the Arguments array, so no database
                // call is needed.
                return mintArguments > 0;
            }
        }

        /// <summary>
        /// Overrides the ToString method
        /// </summary>
        public override string ToString()
        {
            return HaskKey;
        }
        /// <summary>
        /// Check if this type can be cast to gievn type
        /// </summary>
        internal bool CanCastTo(DOMDatabaseType objDatabaseType)
        {
            // A null target gives false. Otherwise this type casts to the target when the ids are
            // equal or the target's id is in this type's inherited ids. For example, a class
            // inheriting interface 7 casts to type 7.
            if (objDatabaseType != null)
            {
                //Same type
                if (objDatabaseType.Id == mlngId)
                {
                    return true;
                }
                //Check if inherited by given type
                foreach (long lngInheritedTypeId in this.InheritedTypeIds)
                {
                    if (objDatabaseType.Id == lngInheritedTypeId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Check if this type can be assigned by given type
        /// </summary>
        internal bool IsAssignableFrom(DOMDatabaseType objDatabaseType)
        {
            // This is the reverse direction of CanCastTo. A non-null type is assignable when this
            // is a generic parameter, has the same id, or appears in the other type's inherited
            // ids. Null input gives false even for generic parameters.
            if (objDatabaseType != null)
            {
                //Generic type can be assigned by everything
                if (IsGenericParameter)
                {
                    return true;
                }
                //Same type
                if (this.mlngId == objDatabaseType.Id)
                {
                    return true;
                }
                //Check if inherited by given type
                foreach (long lngInheritedTypeId in objDatabaseType.InheritedTypeIds)
                {
                    if (this.mlngId == lngInheritedTypeId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Check if the type can be created with the giver type's arguments
        /// </summary>
        internal bool CanCreateWithTypeArguments(DOMDatabaseType[] arrTypeArguments)
        {
            // Null or empty input is valid only for a non-generic type. Otherwise the count must
            // equal NumberOfArguments, and each stored argument must accept the given one. For
            // example, with stored [T, Object] and given [String, Int32], T accepts anything and
            // Object must be inherited by Int32.
            if ((arrTypeArguments != null) && (arrTypeArguments.Length > 0))
            {
                if (NumberOfArguments == arrTypeArguments.Length)
                {
                    DOMDatabaseType[] arrCurrentTypeArguments = Arguments;

                    for (int intIndex = 0; intIndex < arrTypeArguments.Length; intIndex++)
                    {
                        // If the database returned fewer arguments than the count says, the
                        // missing positions cannot be checked, so the result is false.
                        if (arrCurrentTypeArguments.Length > intIndex)
                        {
                            // The static overload is used because a stored argument may be null,
                            // which it turns into false instead of a null dereference.
                            if (!IsAssignableFrom(arrCurrentTypeArguments[intIndex], arrTypeArguments[intIndex]))
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return (NumberOfArguments == 0);
            }
        }
        /// <summary>
        /// CheckAccessibility
        /// </summary>
        /// <param name="objContext"></param>
        /// <returns></returns>
        internal bool IsAccessibleFrom(DOMDatabaseType objContext)
        {
            // No context means no restriction, so true is returned. Otherwise the checks run in
            // order: private only for the type itself, protected for types that inherit it, public
            // always, and internal only when the context is the declaring type. Any other
            // combination gives false.
            if (objContext != null)
            {
                //Check for private accessibility
                if (((Modifier & DOMDatabaseModifiers.Private) == DOMDatabaseModifiers.Private) && (Id == objContext.Id))
                {
                    return true;
                }
                //Check for protected accessibility
                if (((Modifier & DOMDatabaseModifiers.Protected) == DOMDatabaseModifiers.Protected) && objContext.InheritedTypeIds.Contains(Id))
                {
                    return true;
                }
                //Check for public accessibility
                if ((Modifier & DOMDatabaseModifiers.Public) == DOMDatabaseModifiers.Public)
                {
                    return true;
                }
                //Check for internal declaring accessibility
                if (((Modifier & DOMDatabaseModifiers.Internal) == DOMDatabaseModifiers.Internal) && (DeclaringType != null) && (DeclaringType.Id == objContext.Id))
                {
                    return true;
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Check if given types can be assigned
        /// </summary>
        public static bool IsAssignableFrom(DOMDatabaseType objDatabaseTypeA, DOMDatabaseType objDatabaseTypeB)
        {
            // Null-safe wrapper: a null first type is never assignable. The second type's null
            // case is handled by the instance method.
            return ((objDatabaseTypeA != null) && objDatabaseTypeA.IsAssignableFrom(objDatabaseTypeB));
        }

        /// <summary>
        /// Check if this type can be assigned by given type
        /// </summary>
        internal bool IsInheriting(DOMDatabaseType objDatabaseType)
        {
            // Unlike CanCastTo, there is no identity check: a type counts as inheriting the given
            // type only if that id is in its inherited list.
            if (objDatabaseType != null)
            {
                //Check if inherited by given type
                foreach (long lngInheritedTypeId in InheritedTypeIds)
                {
                    if (objDatabaseType.Id == lngInheritedTypeId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Get the object files list 
        /// </summary>
        public DOMDatabaseFile[] Files
        {
            get
            {
                // Not cached: the file list is fetched from the database on every access.
                return mobjDatabase.GetDatabaseFiles(this);
            }
        }
        /// <summary>
        /// Get the type member by given DOM entity specific type  
        /// </summary>
        internal DOMDatabaseMember GetMemberByEntity(DOMMember objDOMMember, bool blnCreateIfMissing)
        {
            // Dispatches on the runtime type of the DOM member. The first matching cast wins, so
            // the order of the checks decides the branch for an object that is several of these
            // types. Unknown kinds and null give null.
            DOMField objDOMField = (objDOMMember as DOMField);
            if (objDOMField != null)
            {
                return GetMemberByFieldEntity(objDOMField, blnCreateIfMissing);
            }
            DOMEvent objDOMEvent = (objDOMMember as DOMEvent);
            if (objDOMEvent != null)
            {
                return GetMemberByEventEntity(objDOMEvent, blnCreateIfMissing);
            }
            DOMProperty objDOMProperty = (objDOMMember as DOMProperty);
            if (objDOMProperty != null)
            {
                return GetMemberByPropertyEntiry(objDOMProperty, blnCreateIfMissing);
            }
            DOMMissingMethod objDOMMissingMethod = (objDOMMember as DOMMissingMethod);
            if (objDOMMissingMethod != null)
            {
                return GetMemberByMissingMethod(objDOMMissingMethod, blnCreateIfMissing);
            }
            DOMMissingMember objDOMMissingMember = (objDOMMember as DOMMissingMember);
            if (objDOMMissingMember != null)
            {
                return GetMemberByMissingMember(objDOMMissingMember, blnCreateIfMissing);
            }
            DOMMethod objDOMMethod = (objDOMMember as DOMMethod);
            if (objDOMMethod != null)
            {
                return GetMemberByMethod(objDOMMethod, blnCreateIfMissing);
            }
            return null;
        }
        /// <summary>
        /// Get the type method by given DOM entity specific type  
        /// </summary>
        private DOMDatabaseMember GetMemberByMethod(DOMMethod objDOMMethod, bool blnCreateIfMissing)
        {
            // Property and event accessors are found through their owner member. The owner is
            // resolved with the same create flag, and only its Methods are searched. This branch
            // never creates a method itself.
            if ((objDOMMethod.IsEvent) || (objDOMMethod.IsProperty))
            {
                DOMDatabaseMember objMember = GetMemberByEntity(objDOMMethod.OwnerMember, blnCreateIfMissing);
                if (objMember != null)
                {
                    foreach (DOMDatabaseMethod objDatabaseMethod in objMember.Methods)
                    {
                        if (objDatabaseMethod.IsMatch(objDOMMethod))
                        {
                            // The match is stored on the DOM method so later lookups from the DOM
                            // side can reuse the link.
                            objDOMMethod.DatabaseEntity = objDatabaseMethod;
                            return objDatabaseMethod;
                        }
                    }
                }
            }
            else
            {
                // Ordinary methods are matched against the type's own method list, which may
                // trigger its first load. Unlike the other helpers, an existing DatabaseEntity
                // link is not checked first.
                foreach (DOMDatabaseMethod objDatabaseMethod in Methods)
                {
                    if (objDatabaseMethod.IsMatch(objDOMMethod))
                    {
                        objDOMMethod.DatabaseEntity = objDatabaseMethod;
                        return objDatabaseMethod;
                    }
                }
                if (blnCreateIfMissing)
                {
                    // The load is expected to attach the new record to the DOM method. The result
                    // is read back from DatabaseEntity and is null if it is not a
                    // DOMDatabaseMethod.
                    Database.LoadMethod(this, objDOMMethod, null, true);
                    DOMDatabaseMember objMethod = (objDOMMethod.DatabaseEntity as DOMDatabaseMethod);
                    return objMethod;
                }
            }
            return null;
        }
        /// <summary>
        /// Get the type member by given DOM entity specific type  
        /// </summary>
        private DOMDatabaseMember GetMemberByMissingMember(DOMMissingMember objDOMMissingMember, bool blnCreateIfMissing)
        {
            // An existing link on the DOM entity is returned first, so repeated lookups skip the
            // scan. The same order is used by all the member helpers below: link, then scan, then
            // load.
            DOMDatabaseMember objMember = (objDOMMissingMember.DatabaseEntity as DOMDatabaseMember);
            if (objMember != null)
            {
                return objMember;
            }
            else
            {
                foreach (DOMDatabaseMember objDatabaseMember in Members)
                {
                    if (objDatabaseMember.IsMatch(objDOMMissingMember))
                    {
                        objDOMMissingMember.DatabaseEntity = objDatabaseMember;
                        return objDatabaseMember;
                    }
                }
                if (blnCreateIfMissing)
                {
                    // The record comes back only through the DOM entity's DatabaseEntity after the
                    // load; if the load did not set it, the result is null.
                    Database.LoadMissingMember(this, objDOMMissingMember, true);
                    DOMDatabaseMember objDatabaseMember = (objDOMMissingMember.DatabaseEntity as DOMDatabaseMember);
                    return objDatabaseMember;
                }
                return null;
            }
        }
        /// <summary>
        /// Get the type member by given DOM entity specific type  
        /// </summary>
        private DOMDatabaseMember GetMemberByMissingMethod(DOMMissingMethod objDOMMissingMethod, bool blnCreateIfMissing)
        {
            // A missing method already linked to a database method is returned directly; any other
            // kind of link is ignored by the cast.
            DOMDatabaseMethod objMethod = (objDOMMissingMethod.DatabaseEntity as DOMDatabaseMethod);
            if (objMethod != null)
            {
                return objMethod;
            }
            else
            {
                // Missing methods are searched among the type's own methods only, not among
                // accessor methods of members.
                foreach (DOMDatabaseMethod objDatabaseMethod in Methods)
                {
                    if (objDatabaseMethod.IsMatch(objDOMMissingMethod))
                    {
                        objDOMMissingMethod.DatabaseEntity = objDatabaseMethod;
                        return objDatabaseMethod;
                    }
                }
                if (blnCreateIfMissing)
                {
                    // As with the other loads, the result is read from the DOM entity after the
                    // call rather than from a return value.
                    Database.LoadMissingMethod(this, objDOMMissingMethod, true);
                    DOMDatabaseMethod objDatabaseMethod = (objDOMMissingMethod.DatabaseEntity as DOMDatabaseMethod);
                    return objDatabaseMethod;
                }
                return null;
            }
        }
        /// <summary>
        /// Get the type member by given DOM entity specific type  
        /// </summary>
        private DOMDatabaseMember GetMemberByPropertyEntiry(DOMProperty objDOMProperty, bool blnCreateIfMissing)
        {
            // A property already linked to a database member returns that member without scanning.
            DOMDatabaseMember objMember = (objDOMProperty.DatabaseEntity as DOMDatabaseMember);
            if (objMember != null)
            {
                return objMember;
            }
            else
            {
                foreach (DOMDatabaseMember objDatabaseMember in Members)
                {
                    if (objDatabaseMember.IsMatch(objDOMProperty))
                    {
                        objDOMProperty.DatabaseEntity = objDatabaseMember;
                        return objDatabaseMember;
                    }
                }
                if (blnCreateIfMissing)
                {
                    // The created property is read back through DatabaseEntity; if the load did
                    // not attach one, null is returned.
                    Database.LoadProperty(this, objDOMProperty, true);
                    DOMDatabaseMember objDatabaseMember = (objDOMProperty.DatabaseEntity as DOMDatabaseMember);
                    return objDatabaseMember;
                }
                return null;
            }
        }
        /// <summary>
        /// Get the type member by given DOM entity specific type  
        /// </summary>
        private DOMDatabaseMember GetMemberByEventEntity(DOMEvent objDOMEvent, bool blnCreateIfMissing)
        {
            // Events are looked up among Members because CreateEvent stores them as members of
            // kind Event.
            DOMDatabaseMember objMember = (objDOMEvent.DatabaseEntity as DOMDatabaseMember);
            if (objMember != null)
            {
                return objMember;
            }
            else
            {
                foreach (DOMDatabaseMember objDatabaseMember in Members)
                {
                    if (objDatabaseMember.IsMatch(objDOMEvent))
                    {
                        objDOMEvent.DatabaseEntity = objDatabaseMember;
                        return objDatabaseMember;
                    }
                }
                if (blnCreateIfMissing)
                {
                    // The created event is read back from the DOM event's DatabaseEntity after
                    // LoadEvent.
                    Database.LoadEvent(this, objDOMEvent, true);
                    DOMDatabaseMember objDatabaseMember = (objDOMEvent.DatabaseEntity as DOMDatabaseMember);
                    return objDatabaseMember;
                }
                return null;
            }
        }
        /// <summary>
        /// Get the type member by given DOM entity specific type  
        /// </summary>
        private DOMDatabaseMember GetMemberByFieldEntity(DOMField objDOMField, bool blnCreateIfMissing)
        {
            // Fields follow the same link, scan and load sequence over the member list.
            DOMDatabaseMember objMember = (objDOMField.DatabaseEntity as DOMDatabaseMember);
            if (objMember != null)
            {
                return objMember;
            }
            else
            {
                foreach (DOMDatabaseMember objDatabaseMember in Members)
                {
                    if (objDatabaseMember.IsMatch(objDOMField))
                    {
                        objDOMField.DatabaseEntity = objDatabaseMember;
                        return objDatabaseMember;
                    }
                }
                if (blnCreateIfMissing)
                {
                    // LoadField is expected to set DatabaseEntity on the DOM field, which is what
                    // gets returned.
                    Database.LoadField(this, objDOMField, true);
                    DOMDatabaseMember objDatabaseMember = (objDOMField.DatabaseEntity as DOMDatabaseMember);
                    return objDatabaseMember;
                }
                return null;
            }
        }
        /// <summary>
        /// Get if modifiers are with element type  
        /// </summary>
        internal static bool HasElementType(DOMDatabaseModifiers enmModifier)
        {
            // True when any one of the array, pointer, by-ref or nullable flags is fully set,
            // which are the modifiers whose types carry an ElementType. For example, IsArray
            // together with IsValueType gives true, while IsValueType alone gives false.
            bool blnResult = (enmModifier & DOMDatabaseModifiers.IsArray) == DOMDatabaseModifiers.IsArray;
            blnResult |= (enmModifier & DOMDatabaseModifiers.IsPointer) == DOMDatabaseModifiers.IsPointer;
            blnResult |= (enmModifier & DOMDatabaseModifiers.IsByRef) == DOMDatabaseModifiers.IsByRef;
            blnResult |= (enmModifier & DOMDatabaseModifiers.IsNullable) == DOMDatabaseModifiers.IsNullable;
            return blnResult;
        }
        /// <summary>
        /// Checks is given parameter match
        /// </summary>
        internal bool IsMatch(DOMParameter objDOMParameter)
        {
            // A parameter matches when its declared type resolves to this very database type.
            return ((objDOMParameter != null) && (IsMatch(objDOMParameter.ParameterType)));
        }
        /// <summary>
        /// Checks is given type match
        /// </summary>
        internal bool IsMatch(DOMType objDOMType)
        {
            if (objDOMType != null)
            {
                // An unlinked DOM type is first loaded through the database so it gets a
                // DatabaseEntity before the comparison.
                if (objDOMType.DatabaseEntity == null)
                {
                    Database.LoadType(objDOMType, true);
                }
                // The comparison is by reference, so it holds only when the linked entity is this
                // exact instance.
                if (objDOMType.DatabaseEntity == this)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Get member by its id
        /// </summary>
        internal DOMDatabaseMember GetMemberById(long lngMemberId)
        {
            // Members are searched first, together with their accessor methods, and then the
            // type's own methods. The first id match wins, null is returned when nothing matches,
            // and both lists may be loaded lazily by this search.
            foreach (DOMDatabaseMember objMember in MemberList)
            {
                if (objMember.Id == lngMemberId)
                {
                    return objMember;
                }
                foreach (DOMDatabaseMethod objMethod in objMember.Methods)
                {
                    if (objMethod.Id == lngMemberId)
                    {
                        return objMethod;
                    }
                }
            }
            foreach (DOMDatabaseMethod objMethod in MethodList)
            {
                if (objMethod.Id == lngMemberId)
                {
                    return objMethod;
                }
            }
            return null;
        }
    }
}
