/*
 * Stands for a type that could not be found by name, and later acts as a proxy once a real type is
 * assigned to ResolutionType. While ResolutionType is null, IsMissing is true and Name and
 * Namespace are cut from the stored dotted name. Member lookups return empty arrays or null, and
 * IsImplied, IsCommon, IsMapped, IsSource, IsCode and IsActiveX fall back to the base class. Once
 * ResolutionType is set, most members forward to it, so the same object changes behavior without
 * being replaced. The type arguments given at construction are reported only while unresolved, and
 * IsGenericType and IsGenericParameter are false in both states.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	class DOMMissingType : DOMType
	{
		/// <summary>
		/// The missing name may be null or empty, and Name, Namespace and FullName then fall back
		/// to an empty string. A null type argument array becomes an empty array, so
		/// GetGenericArguments never returns null while unresolved.
		/// </summary>
		public DOMMissingType(DOMMappings objMappings, String strMissingTypeName, DOMType[] arrTypeArguments, bool blnIsMissingReferance)
			: base(objMappings)
		{
			this.mstrMissingTypeName = strMissingTypeName;
			this.mblnIsMissingReference = blnIsMissingReferance;
			if (arrTypeArguments != null)
			{
				this.marrTypeArguments = arrTypeArguments;
			}
			else
			{
				this.marrTypeArguments = new DOMType[0];
			}
		}

		public override bool IsCOM 
		{
			get { return false; }
		}

		public override IEnumerable<string> GetEnumNames()
		{
			return new string[0];
		}

		public override DOMTypeComInfo COMInfo
		{
			get{ return null;}
		}

		#region GetDeledateMethodMethod
		public override DOMMethod GetDeledateMethod()
		{
			return null;
		}
		#endregion GetDeledateMethodMethod

		#region IsByRef
		public override bool IsByRef
		{ 
			get { return false; }
		}
		#endregion IsByRef

		#region Instance
		public override object Instance
		{ 
			get{return null;}
		}
		#endregion Instance
		
		/// <summary>
		/// Null means unresolved. Nothing checks that an assigned type matches the stored name, and
		/// assigning null makes the object missing again.
		/// </summary>
		private DOMType mobjResolutionType;
		#region ResolutionType
		public DOMType ResolutionType
		{ 
			get{return this.mobjResolutionType;}
			set{this.mobjResolutionType=value;}
		}
		#endregion ResolutionType

		#region IsMissingReference
		private readonly bool mblnIsMissingReference;
		public bool IsMissingReference
		{ 
			get{return mblnIsMissingReference;}
		}
		#endregion IsMissingReference

		#region IsNestedPrivate
		public override bool IsNestedPrivate 
		{
			get { return false;}
		}
		#endregion IsNestedPrivate

		#region IsNestedProtected
		public override bool IsNestedProtected
		{
			get { return false; }
		}
		#endregion IsNestedProtected

		#region Namespace
		public override string Namespace
		{ 
			get
			{
				// Unresolved, "A.B.C" gives "A.B", a single segment such as "C" gives an empty
				// string, and a null name also gives an empty string.
				if (mobjResolutionType != null) return this.mobjResolutionType.Namespace;
				else if (this.mstrMissingTypeName != null) return GetNamespace(this.mstrMissingTypeName);
				else return string.Empty;
			}
		}
		#endregion Namespace
		
		#region IsMissing
		/// <summary>
		/// Depends only on ResolutionType; the stored name and the missing-reference flag do not
		/// affect it.
		/// </summary>
		public override bool IsMissing
		{ 
			get{return mobjResolutionType == null;}
		}
		#endregion IsMissing

		#region IsImplied
		public override bool IsImplied
		{ 
			get
			{
				// The same pattern is used for the classification flags below: the resolved type's
				// answer when one exists, else the base class default.
				if (mobjResolutionType != null) return this.mobjResolutionType.IsImplied;
				return base.IsImplied;
			}
		}
		#endregion IsImplied

		#region IsCommon
		public override bool IsCommon
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.IsCommon;
				return base.IsCommon;
			}
		}
		#endregion IsCommon
		
		#region IsMapped
		public override bool IsMapped
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.IsMapped;
				return base.IsMapped;
			}
		}
		#endregion IsMapped

		#region IsSource
		public override bool IsSource
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.IsSource;
				return base.IsSource;
			}
		}
		#endregion IsSource

		#region IsCode
		public override bool IsCode
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.IsCode;
				// Unresolved, this returns base.IsCode.
				return base.IsCode;
			}
		}
		#endregion IsCode

		#region IsActiveX
		public override bool IsActiveX
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.IsActiveX;
				return base.IsActiveX;
			}
		}
		#endregion IsActiveX
		
		#region Name
		public override string Name
		{ 
			get
			{
				// Unresolved, only the last dot segment is kept: "A.B.C" gives "C", and a null or
				// empty name gives an empty string.
				if (mobjResolutionType != null) return this.mobjResolutionType.Name;
				else return GetName(this.mstrMissingTypeName, null);
			}
		}

		/// <summary>
		/// Prefers the last segment of strFullName, falls back to strName when the full name is
		/// null or empty, and otherwise returns an empty string.
		/// </summary>
		private string GetName(String strFullName, String strName)
		{
			if (!string.IsNullOrEmpty(strFullName))
			{
				string[] arrClassParts = strFullName.Split('.');
				return arrClassParts[arrClassParts.Length - 1];
			}
			else if (!string.IsNullOrEmpty(strName)) return strName;
			else return string.Empty;
		}

		private string GetNamespace(string strFullName)
		{
			if (!string.IsNullOrEmpty(strFullName))
			{
				// Splits on every dot, so each dot in the name counts as a namespace separator.
				string[] arrClassParts = strFullName.Split('.');
				if (arrClassParts.Length > 1)
				{
					// Joins all segments except the last: the parts "A", "B", "C" give "A.B".
					return String.Join(".", arrClassParts, 0, arrClassParts.Length - 1);
				}
			}
			return string.Empty;
		}
		#endregion Name

		#region FullName
		public override string FullName
		{ 
			get
			{
				// Never returns null: the resolved name first, then the stored name, then an empty
				// string.
				if (this.mobjResolutionType != null) return this.mobjResolutionType.FullName;
				else if (!string.IsNullOrEmpty(this.mstrMissingTypeName)) return this.mstrMissingTypeName;
				else return string.Empty;

			}
		}
		#endregion FullName

		#region ToString
		public override string ToString()
		{
			// Resolved, the text comes from the resolved type's own ToString, which may differ
			// from its FullName.
			if (this.mobjResolutionType != null) return this.mobjResolutionType.ToString();
			else return this.FullName;
		}
		#endregion ToString

		#region GetGenericArguments
		public override DOMType[] GetGenericArguments()
		{
			// The construction-time type arguments are used only while unresolved; after
			// resolution the resolved type's arguments replace them.
			if (mobjResolutionType != null) return this.mobjResolutionType.GetGenericArguments();
			else return this.marrTypeArguments;
		}
		#endregion GetGenericArguments

		#region MakeGenericType
		public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
		{
			// Without a resolution there is nothing to instantiate, so null is returned and
			// callers must check for it.
			if (mobjResolutionType != null) return this.mobjResolutionType.MakeGenericType(arrTypeArguments);
			return null;
		}
		#endregion MakeGenericType

		#region IsGenericTypeDefinition
		public override bool IsGenericTypeDefinition
		{ 
			// The kind flags from here on are false while unresolved and copy the resolved type
			// afterwards.
			get { return mobjResolutionType != null && this.mobjResolutionType.IsGenericTypeDefinition; }
		}
		#endregion IsGenericTypeDefinition

		#region IsGenericParameter
		public override bool IsGenericParameter
		{ 
			get { return false; }
		}
		#endregion IsGenericParameter

		#region IsGenericType
		public override bool IsGenericType
		{ 
			get
			{ 
				return false;
			}
		}
		#endregion IsGenericType

		#region IsNested
		public override bool IsNested
		{ 
			get
			{ 
				return mobjResolutionType != null && this.mobjResolutionType.IsNested;
			}
		}
		#endregion IsNested

		#region IsEnum
		public override bool IsEnum
		{ 
			get { return mobjResolutionType != null && this.mobjResolutionType.IsEnum; }
		}
		#endregion IsEnum

		#region IsClass
		public override bool IsClass
		{ 
			get { return mobjResolutionType != null && this.mobjResolutionType.IsClass; }
		}
		#endregion IsClass

		#region IsValueType
		public override bool IsValueType
		{ 
			get{return mobjResolutionType != null && this.mobjResolutionType.IsValueType;}
		}
		#endregion IsValueType
		
		#region DeclaringType
		public override DOMType DeclaringType
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.DeclaringType;
				return null;
			}
		}
		#endregion DeclaringType
		
		#region IsVoid
		public override bool IsVoid
		{ 
			get{return mobjResolutionType != null && this.mobjResolutionType.IsVoid;}
		}
		#endregion IsVoid
		#region BaseType
		public override DOMType BaseType
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.BaseType;
				return null;;
			}
			set
			{
				// Writes through to the resolved type, so the change lands on that shared object
				// and not on this proxy. Unresolved, assignment throws NotSupportedException.
				if (mobjResolutionType != null) this.mobjResolutionType.BaseType = value;
				else throw new NotSupportedException();
			}
		}
		#endregion BaseType

		#region IsInterface
		public override bool IsInterface
		{ 
			get { return mobjResolutionType != null && this.mobjResolutionType.IsInterface; }
		}
		#endregion IsInterface
		#region IsDelegate
		public override bool IsDelegate
		{ 
			get { return mobjResolutionType != null && this.mobjResolutionType.IsDelegate; }
		}
		#endregion IsDelegate
		#region IsArray
		public override bool IsArray
		{ 
			get{return mobjResolutionType != null && this.mobjResolutionType.IsArray;}
		}
		#endregion IsArray

		#region Assembly
		public override DOMAssembly Assembly
		{ 
			get
			{
				if (mobjResolutionType != null) return this.mobjResolutionType.Assembly;
				// An unresolved type reports the placeholder assembly held by the mappings instead
				// of null.
				return Mappings.UknownAssembly;
			}
		}
		#endregion Assembly

		#region GetConstructors
		public override DOMMethod[] GetConstructors()
		{
			// Member lookups return empty arrays (or null for single lookups) while unresolved, so
			// callers can enumerate without checking for null.
			if (mobjResolutionType != null) return this.mobjResolutionType.GetConstructors();
			return new DOMMethod[0];
		}

		public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetConstructors(enmBindingFlags);
			return new DOMMethod[0];
		}
		#endregion GetConstructors

		#region GetMethods
		public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetMethods(enmBindingFlags);
			return new DOMMethod[0];
		}

		public override DOMMethod GetMethod(string strMethodName)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetMethod(strMethodName);
			return null;
		}
		#endregion GetMethods

		#region GetElementType
		public override DOMType GetElementType()
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetElementType();
			return null;
		}
		#endregion GetElementType

		#region GetInterfaces
		public override DOMType[] GetInterfaces()
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetInterfaces();
			return new DOMType[0];
		}
		#endregion GetInterfaces
		
		#region GetEvent
		public override DOMEvent GetEvent(string strEventName)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetEvent(strEventName);
			return null;
		}
		#endregion GetEvent

		#region GetFields
		public override DOMField[] GetFields(BindingFlags enmBindingFlags)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetFields(enmBindingFlags);
			return new DOMField[0];
		}
		#endregion GetFields
		
		#region GetNestedTypes
		public override DOMType[] GetNestedTypes()
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetNestedTypes();
			return new DOMType[0];
		}
		#endregion GetNestedTypes

		#region GetProperties
		public override DOMProperty[] GetProperties()
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetProperties();
			return new DOMProperty[0];
		}
		#endregion GetProperties

		#region GetEvents
		public override DOMEvent[] GetEvents()
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetEvents();
			return new DOMEvent[0];
		}
		#endregion GetEvents

		#region GetProperties
		public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetProperties(enmBindingFlags);
			return new DOMProperty[0];
		}
		#endregion GetProperties

		
		#region IsAssignableFrom
		public override bool IsAssignableFrom(DOMType objDOMType)
		{
			// object.Equals returns true for the same instance and otherwise calls this object's
			// Equals, so a match here succeeds even while unresolved. Any other argument is
			// assignable only through the resolved type.
			if (object.Equals(this, objDOMType)) return true;
			return this.mobjResolutionType != null && this.mobjResolutionType.IsAssignableFrom(objDOMType);
		}
		#endregion IsAssignableFrom
		
		#region GetEnumValues
		public override System.Array GetEnumValues()
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetEnumValues();
			// Unlike the array lookups above, this returns null while unresolved, so callers must
			// check for null.
			return null;
		}
		#endregion GetEnumValues

		#region GetEnumValueName
		public override string GetEnumValueName(object objEnumValue)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetEnumValueName(objEnumValue);
			return null;
		}
		#endregion GetEnumValueName
		
		#region GetHashCode
		public override int GetHashCode()
		{
			// The hash follows the resolved type once one is assigned and uses the FullName string
			// before that. The value can therefore change when ResolutionType is set.
			if (mobjResolutionType != null) return this.mobjResolutionType.GetHashCode();
			return this.FullName.GetHashCode();
		}
		#endregion GetHashCode

		#region GetEvents
		public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
		{
			if (mobjResolutionType != null) return this.mobjResolutionType.GetEvents(enmBindingFlags);
			// Unresolved, this delegates to the parameterless overload, which then also sees no
			// resolution and returns an empty array.
			return this.GetEvents();
		}
		#endregion GetEvents

		#region IsInterop
		public override bool IsInterop
		{ 
			get
			{
				return mobjResolutionType != null && this.mobjResolutionType.IsInterop;
			}
		}
		#endregion IsInterop

		#region IsPublic
		public override bool IsPublic
		{ 
			get
			{
				// The only access flag that is true while unresolved: a missing type counts as
				// public, while private, protected, internal and protected internal all report
				// false.
				return this.mobjResolutionType == null || this.mobjResolutionType.IsPublic;
			}
		}
		#endregion IsPublic
		#region IsPrivate
		public override bool IsPrivate
		{ 
			get
			{
				return this.mobjResolutionType != null && this.mobjResolutionType.IsPrivate;
			}
		}
		#endregion IsPrivate
		#region IsProtected
		public override bool IsProtected
		{ 
			get
			{
				return this.mobjResolutionType != null && this.mobjResolutionType.IsProtected;
			}
		}
		#endregion IsProtected
		#region IsInternal
		public override bool IsInternal
		{ 
			get
			{
				return this.mobjResolutionType != null && this.mobjResolutionType.IsInternal;
			}
		}
		#endregion IsInternal
		#region IsProtectedInternal
		public override bool IsProtectedInternal
		{ 
			get
			{
				return this.mobjResolutionType != null && this.mobjResolutionType.IsProtectedInternal;
			}
		}
		#endregion IsProtectedInternal

		#region Fields
		/// <summary>
		/// Both are fixed at construction. The name is used only while unresolved, and the array is
		/// never null.
		/// </summary>
		private readonly String mstrMissingTypeName;
		private readonly DOMType[] marrTypeArguments;
		#endregion Fields
	}
}
