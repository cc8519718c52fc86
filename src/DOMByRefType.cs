/*
 * Represents the by-reference form of another DOMType by wrapping an element type and forwarding
 * nearly every query to it. Only the identity members differ: Name and FullName gain a trailing
 * "&", IsByRef and IsArray report true, IsPointer and IsNested report false, and no nested types
 * are exposed. The element type is fixed at construction, and its Mappings are handed to the base.
 * Code-context lookups go through the element type's IDOMCodeContext implementation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMByRefType : DOMType
	{
		/// <summary>
		/// The wrapped type that every forwarded member reads from. It cannot be null, because the
		/// constructor dereferences it for Mappings.
		/// </summary>
		private readonly DOMType mobjElementType;
		/// <summary>
		/// Lazily built caches for Name and FullName; null means not yet computed.
		/// </summary>
		private string mstrName = null;
		private string mstrFullName = null;

		/// <summary>
		/// Passes the element's Mappings to the base, so a null element type throws before the
		/// field is assigned.
		/// </summary>
		internal DOMByRefType(DOMType objElementType) : base(objElementType.Mappings)
		{
			this.mobjElementType = objElementType;
		}

		public override string Namespace
		{
			get { return mobjElementType.Namespace; }
		}

		public override bool IsCOM
		{
			get { return mobjElementType.IsCOM; }
		}

		public override IEnumerable<string> GetEnumNames()
		{
			return mobjElementType.GetEnumNames();
		}

		public override DOMMethod GetDeledateMethod()
		{
			return mobjElementType.GetDeledateMethod();
		}

		public override DOMTypeComInfo COMInfo
		{
			get { return mobjElementType.COMInfo; }
		}

		public override object Instance
		{
			get { return mobjElementType.Instance; }
		}

		public override bool IsNestedPrivate
		{
			get { return mobjElementType.IsNestedPrivate; }
		}

		public override bool IsNestedProtected
		{
			get { return mobjElementType.IsNestedProtected; }
		}

		public override string Name
		{
			get
			{
				// Built once on first read and cached, so later changes to the element's Name are
				// not reflected. For an element named Int32 this yields Int32&.
				if (mstrName == null)
				{
					mstrName = string.Format("{0}&", mobjElementType.Name);
				}
				return mstrName;
			}
		}

		public override bool IsPointer
		{
			// A by-ref type is never reported as a pointer, whatever the element type is.
			get { return false; }
		}

		public override string FullName
		{
			get
			{
				// Same one-time caching as Name, applied to the full name: System.Int32 becomes
				// System.Int32&.
				if (mstrFullName == null)
				{
					mstrFullName = string.Format("{0}&", mobjElementType.FullName);
				}
				return mstrFullName;
			}
		}
		
		public override bool IsNested
		{
			// Reported false even when the element type is nested; the element's own IsNested is
			// not consulted.
			get { return false; }
		}
		
		public override bool IsCommon
		{
			get { return mobjElementType.IsCommon; }
		}

		public override bool IsImplied
		{
			get { return mobjElementType.IsImplied; }
		}

		public override bool IsActiveX
		{
			get { return mobjElementType.IsActiveX; }
		}

		public override bool IsMapped
		{
			get { return mobjElementType.IsMapped; }
		}

		public override bool IsMissing
		{
			get { return mobjElementType.IsMissing; }
		}

		public override DOMMappingSolution MappingSolution
		{
			get { return mobjElementType.MappingSolution; }
		}

		public override bool IsSource 
		{
			get { return mobjElementType.IsSource; }
		}

		public override bool IsCode 
		{
			get { return mobjElementType.IsCode; }
		}

		/// <summary>
		/// The element type must implement IDOMCodeContext, otherwise the cast throws
		/// InvalidCastException. Lookups therefore resolve in the element's context, not the
		/// wrapper's.
		/// </summary>
		protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			return ((IDOMCodeContext)mobjElementType).GetMember(objMemberReference);
		}

		/// <summary>
		/// Scope resolution is likewise delegated through the element's IDOMCodeContext.
		/// </summary>
		protected override DOMType GetContextScopeType()
		{
			return ((IDOMCodeContext)mobjElementType).ScopeType;
		}

		protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return ((IDOMCodeContext)mobjElementType).GetType(objTypeReference);
		}

		public override bool IsInterop 
		{
			get { return mobjElementType.IsInterop; }
		}

		public override bool IsEnum 
		{
			get { return mobjElementType.IsEnum; }
		}

		public override bool IsClass 
		{
			get { return mobjElementType.IsClass; }
		}

		public override bool IsValueType
		{
			get { return mobjElementType.IsValueType; }
		}

		public override DOMType DeclaringType 
		{
			get { return mobjElementType.DeclaringType; }
		}

		public override bool IsVoid 
		{
			get { return mobjElementType.IsVoid; }
		}

		public override DOMType BaseType
		{
			// The getter returns the element type itself, while the setter writes through to the
			// element's own BaseType.
			get { return this.mobjElementType; }
			set { mobjElementType.BaseType = value; }
		}

		public override bool IsInterface
		{
			get { return mobjElementType.IsInterface; }
		}

		public override bool IsDelegate
		{
			get { return mobjElementType.IsDelegate; }
		}
		
		public override bool IsArray 
		{
			get { return true; }
		}

		public override bool IsByRef 
		{
			get { return true; }
		}

		public override DOMAssembly Assembly 
		{
			get { return mobjElementType.Assembly; }
		}

		public override DOMMethod[] GetConstructors()
		{
			return mobjElementType.GetConstructors();
		}

		public override DOMMethod[] GetConstructors(BindingFlags enmBindingFlags)
		{
			return mobjElementType.GetConstructors(enmBindingFlags);
		}

		public override DOMMethod[] GetMethods(BindingFlags enmBindingFlags)
		{
			return mobjElementType.GetMethods(enmBindingFlags);
		}

		public override DOMMethod GetMethod(string strMethodName)
		{
			return mobjElementType.GetMethod(strMethodName);
		}

		public override DOMType GetElementType()
		{
			// Unwraps one level: for Int32& this returns the Int32 type object.
			return mobjElementType;
		}

		public override DOMType[] GetInterfaces()
		{
			return mobjElementType.GetInterfaces();
		}

		public override DOMEvent GetEvent(string strEventName)
		{
			return mobjElementType.GetEvent(strEventName);
		}

		public override DOMField[] GetFields(BindingFlags enmBindingFlags)
		{
			return mobjElementType.GetFields(enmBindingFlags);
		}

		public override DOMType[] GetNestedTypes()
		{
			// Returns a new empty array on each call instead of forwarding, so the element's
			// nested types are not visible through the wrapper.
			return new DOMType[0];
		}

		public override DOMProperty[] GetProperties()
		{
			return mobjElementType.GetProperties();
		}

		public override bool IsAssignableFrom(DOMType objDOMType)
		{
			// Only another by-ref type can be assigned, and then its element type is tested
			// against this element type. For example, int& accepts int& when int accepts int,
			// while a plain int or null gives false.
			if ((objDOMType != null) && (objDOMType.IsByRef))
			{
				return mobjElementType.IsAssignableFrom(objDOMType.GetElementType());
			}

			return false;
		}

		public override Array GetEnumValues()
		{
			return mobjElementType.GetEnumValues();
		}

		public override string GetEnumValueName(object objEnumValue)
		{
			return mobjElementType.GetEnumValueName(objEnumValue);
		}

		public override DOMProperty[] GetProperties(BindingFlags enmBindingFlags)
		{
			return mobjElementType.GetProperties(enmBindingFlags);
		}

		public override DOMEntity GetMemberEntityFromInstance(object objInstance)
		{
			return mobjElementType.GetMemberEntityFromInstance(objInstance);
		}

		public override DOMEvent[] GetEvents()
		{
			return mobjElementType.GetEvents();
		}

		public override DOMEvent[] GetEvents(BindingFlags enmBindingFlags)
		{
			return mobjElementType.GetEvents(enmBindingFlags);
		}

		public override string ToString()
		{
			// Uses the cached FullName, so the text always ends in "&".
			return this.FullName;
		}

		public override DOMType[] GetGenericArguments()
		{
			return mobjElementType.GetGenericArguments();
		}

		public override DOMType MakeGenericType(DOMType[] arrTypeArguments)
		{
			return mobjElementType.MakeGenericType(arrTypeArguments);
		}

		public override bool IsGenericTypeDefinition
		{
			get { return mobjElementType.IsGenericTypeDefinition; }
		}

		public override bool IsGenericParameter
		{
			get { return mobjElementType.IsGenericParameter; }
		}

		public override bool IsGenericType
		{
			get { return mobjElementType.IsGenericType; }
		}

		public override bool IsPublic
		{
			get { return mobjElementType.IsPublic; }
		}

		public override bool IsPrivate
		{
			get { return mobjElementType.IsPrivate; }
		}

		public override bool IsProtected
		{
			get { return mobjElementType.IsProtected; }
		}

		public override bool IsInternal
		{
			get { return mobjElementType.IsInternal; }
		}

		public override bool IsProtectedInternal
		{
			get { return mobjElementType.IsProtectedInternal; }
		}

	}
}
