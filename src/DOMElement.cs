using System;
using System.Linq;
using System.Text;
using Gizmox.SoldeLia.Migration.Common.Providers;
using System.Diagnostics.CodeAnalysis;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Caches IsMapped, MappingSolution and Category on first read. The caches are never reset, so
	/// later changes to the mappings are not seen by elements already queried.
	/// </summary>
	internal abstract class DOMElement : DOMEntity, IDOMCodeContext
	{

		#region Private Members

		/// <summary>
		/// Once citing the containing mapping solution
		/// </summary>
		private DOMMappingSolution mobjMappingSolution;

		/// <summary>
		/// Caches the is mapped property
		/// </summary>
		private bool? mblnIsMapped = null;

		/// <summary>
		/// Cached value of the entity category.
		/// </summary>
		private DOMEntityCategory? menmEntityCategory = null;

		#endregion

		#region Construction

		/// <summary>
		/// Inherited constructor.
		/// </summary>
		public DOMElement(DOMMappings objMappings) : base(objMappings)
		{
		}

		#endregion

		#region Properties

		#region OwnerElement/Instance/FullName

		/// <summary>
		/// Gets the owning element containing the element
		/// </summary>
		public abstract DOMType OwnerElement
		{
			get;
		}

		/// <summary>
		/// Gets the underlying object which the element wraps
		/// </summary>
		public abstract object Instance
		{
			get;
		}

		/// <summary>
		/// Gets the full name of the element
		/// </summary>
		public abstract string FullName
		{
			get;
		}

		#endregion

		/// <summary>
		/// Gets if the element is mapped.
		/// </summary>
		public virtual bool IsMapped
		{
			// The result is computed once per instance and kept even if the mappings change
			// afterwards.
			get
			{
				//Validate cached value.
				if (mblnIsMapped == null)
				{
					//Set mapped flag.
					mblnIsMapped = Mappings.IsMappedElement(this);
				}

				//Return cached value.
				return (bool)mblnIsMapped;
			}
		}

		/// <summary>
		/// Gets the specific mapping solution the element is part of
		/// </summary>
		public virtual DOMMappingSolution MappingSolution
		{
			// A null result is not cached, so the lookup is repeated on every read until it
			// returns a solution.
			get
			{
				//Validate we have citing cached yet
				if(mobjMappingSolution == null)
				{
					//Cache it
					mobjMappingSolution = Mappings.GetMappingSolution(this);
				}
				return mobjMappingSolution;
			}
		}

		#region Entity Categories
		/// <summary>
		/// Gets the category of the entity. See the DOMEntityCategory eumerator for values information.
		/// </summary>
		public DOMEntityCategory Category
		{
			get
			{

				// IsCommon is read only once. A subclass whose IsCommon changes later still keeps
				// the first category.
				if(menmEntityCategory == null)
				{

					//If entity is common - pull the category using the public method in the DOM mappings.
					if(IsCommon)
						menmEntityCategory = Mappings.GetEntityCategory(this);

					//Otherwise (not common) - set as none.
					else
						menmEntityCategory = DOMEntityCategory.None;

				}

				//Return nullable value.
				return (DOMEntityCategory)menmEntityCategory;

			}
		}

		/// <summary>
		/// Gets if the element is file system related.
		/// </summary>
		public bool IsFileSystemRelated
		{
			get
			{
				// The category is treated as a flag set, so an element can be file system,
				// registry and dataset related at once.
				return (Category & DOMEntityCategory.Files) == DOMEntityCategory.Files;
			}
		}

		/// <summary>
		/// Gets if the element is registry related.
		/// </summary>
		public bool IsRegistryRelated
		{
			get
			{
				return (Category & DOMEntityCategory.Registry) == DOMEntityCategory.Registry;
			}
		}

		/// <summary>
		/// Gets if the element is dataset related.
		/// </summary>
		public bool IsDataSetsRelated
		{
			get
			{
				return (Category & DOMEntityCategory.DataSets) == DOMEntityCategory.DataSets;
			}
		}
		#endregion

		#region IsSource/IsCode/IsCommon

		/// <summary>
		/// Gets a boolean value indicating if the member is a source member.
		/// </summary>
		public virtual bool IsSource
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a boolean value indicating if the element is code related.
		/// </summary>
		public virtual bool IsCode
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a boolean value indicating if the element is common between projects.
		/// </summary>
		public virtual bool IsCommon
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region GetHashCode
		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			//Set as full name or prior base.
			string strFullName = this.FullName;
			// Elements with equal FullName hash alike. Equals is not overridden, so equal hashes
			// do not make two elements equal. A null FullName falls back to the object's identity
			// hash.
			if (strFullName != null)
				return strFullName.GetHashCode();

			//Return base has code.
			return base.GetHashCode();
		}
		#endregion

		#region IsReportable
		/// <summary>
		/// Gets a boolean value indicating whether we should report on the element in case of errors.
		/// </summary>
		public virtual bool IsReportable
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region IsImplied
		/// <summary>
		/// Gets a boolean value indicating areference to an implied missing method signature.
		/// </summary>
		public virtual bool IsImplied
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region Code Text Location
		/// <summary>
		/// Gets the element's line within the code file in mono cecil format
		/// </summary>
		public virtual int CodeLine
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// Gets the element's column within the code file in mono cecil format
		/// </summary>
		public virtual int CodeColumn
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// Gets the element's code file within the source
		/// </summary>
		public virtual string CodeFile
		{
			get
			{
				return "";
			}
		} 
		/// <summary>
		/// Gets the element's code file folder within the source
		/// </summary>
		public virtual string CodePath
		{
			get
			{
				return "";
			}
		}
		#endregion

		#region IsMissing
		/// <summary>
		/// Gets a boolean value indicating if this is a missing code element.
		/// </summary>
		public virtual bool IsMissing
		{
			get
			{
				return false;
			}
		}
		#endregion

		#endregion

		#region Methods

		#region ToString
		/// <summary>
		/// Returns a string representing the element and (optionally) it's owner type
		/// </summary>
		/// <param name="blnDisplayOwner"></param>
		/// <returns></returns>
		public virtual string ToDisplayString(bool blnDisplayOwner)
		{
			return ToString();
		}

		/// <summary>
		/// Returns a diplay string (without owner)
		/// </summary>
		/// <returns></returns>
		public string ToDisplayString()
		{
			return ToDisplayString(false);
		}

		/// <summary>
		/// creates a display name for the type
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		public static string ToDisplayTypeString(DOMType objType)
		{
			//Validate no null
			if (objType != null)
			{
				//Check for ignored type
				string strResult = objType.Name;
				// A name starting with "?:" marks an ignored type and is shown only as "?". A null
				// type is shown as "?null" so the two cases stay distinguishable.
				if (strResult.StartsWith("?:"))
				{
					return "?";
				}
				else
				{
					return objType.GetDisplayName();
				}
			}
			else
			{
				return "?null";
			}
		}

		#endregion

		#region IDOMCodeContext

		#region IDOMCodeContext Members

		/// <summary>
		/// Gets the context member
		/// </summary>
		/// <param name="objMemberReference">The references member</param>
		/// <returns></returns>
		DOMResults IDOMCodeContext.GetMember(DOMMemberReference objMemberReference)
		{
			//Get the member in context
			return GetContextMember(objMemberReference);
		}

		/// <summary>
		/// Gets the member in context
		/// </summary>
		/// <param name="objMemberReference">THe referenced member</param>
		/// <returns></returns>
		protected virtual DOMResults GetContextMember(DOMMemberReference objMemberReference)
		{
			//NA - We will need to do the getting on the actual member level
			return null;
		}

		#endregion

		#region IDOMCodeContext.GetType

		/// <summary>
		/// Gets the type from the current context
		/// </summary>
		/// <param name="objTypeReference">The type reference</param>
		/// <returns>Return tge type in context or NULL if not context exists.</returns>
		DOMResults IDOMCodeContext.GetType(DOMTypeReference objTypeReference)
		{
			return GetContextType(objTypeReference);
		}

		/// <summary>
		/// Gets the context type.
		/// Override it to implement.
		/// </summary>
		/// <param name="objTypeReference">The type reference</param>
		/// <returns></returns>
		protected virtual DOMResults GetContextType(DOMTypeReference objTypeReference)
		{
			return null;
		}

		#endregion

		#region IDOMCodeContext.ScopeType

		/// <summary>
		/// Gets the current scope type
		/// </summary>
		DOMType IDOMCodeContext.ScopeType
		{
			get
			{
				return GetContextScopeType();
			}
		}

		/// <summary>
		/// Gets the current scope type.
		/// Override to implement
		/// </summary>
		/// <returns>NULL if the member has no scope type, otherwise the current scope</returns>
		protected virtual DOMType GetContextScopeType()
		{
			return null;
		}

		#endregion

		#region IDOMCodeContext.GetMissingMember

		/// <summary>
		/// Gets/creates a missing member on this context element specified by member name and type arguments
		/// Override to implement.
		/// </summary>
		/// <param name="strMemberName"></param>
		/// <param name="arrTypeArguments"></param>
		/// <returns></returns>
		DOMMissingMember IDOMCodeContext.GetMissingMember(string strMemberName, DOMType[] arrTypeArguments)
		{
			//Get the missing member
			return GetContextMissingMember(strMemberName, arrTypeArguments);
		}

		/// <summary>
		/// Gets/creates a missing member on this context element specified by method name and type arguments & parameters
		/// Override to implement.
		/// </summary>
		/// <param name="strMemberName"></param>
		/// <param name="arrTypeArguments"></param>
		/// <returns></returns>
		protected virtual DOMMissingMember GetContextMissingMember(string strMemberName, DOMType[] arrTypeArguments)
		{
			//Default - none;
			return null;

		}

		#endregion

		#region GetMissingMethod

		/// <summary>
		/// Gets/creates a missing method on this context element specified by member name and type arguments & parameters
		/// </summary>
		/// <param name="strMemberName"></param>
		/// <param name="arrTypeArguments"></param>
		/// <returns></returns>
		DOMMissingMember IDOMCodeContext.GetMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
		{
			//Get the missing member
			return GetContextMissingMethod(strMethodName, arrParameters, arrTypeArguments);
		}

		/// <summary>
		/// Gets/creates a missing method on this context element specified by method name and type arguments & parameters
		/// Override to implement.
		/// </summary>
		/// <param name="strMemberName"></param>
		/// <param name="arrTypeArguments"></param>
		/// <returns></returns>
		protected virtual DOMMissingMember GetContextMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
		{
			//Default - none;
			return null;
		}
		#endregion

		#endregion

		#region Element Casting

		/// <summary>
		/// Removes all enclosing <> from the value.
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		public static string GetValueOrEmptyStringWithGenericRemoval(string strValue)
		{
			// Keeps only the text outside angle brackets, at any nesting depth. For example,
			// "List<Dictionary<int,string>>" becomes "List" and "A<T>.B<U>" becomes "A.B". A null
			// value yields an empty string.
			strValue = GetValueOrEmptyString(strValue);

			if(strValue.Contains('<'))
			{
				int offset = 0;
				int depth = 0;
				int length = strValue.Length;
				StringBuilder builder = new StringBuilder();
				for(int i = 0; i < length; i++)
				{
					bool append = false;
					switch(strValue[i])
					{
						case '<':
							// An opening bracket at depth zero ends a plain segment. That segment
							// is appended up to, but not including, the bracket.
							if(depth == 0)
								append = true;
							depth++;
							break;
						case '>':
							depth--;
							// Once the outermost bracket closes, the next segment starts here. The
							// leading '>' is removed later by Trim.
							if(depth == 0)
								offset = i;
							break;
						default:
							// The last character also ends a segment, so trailing text after the
							// final '>' is kept.
							append |= (i == length - 1);
							break;
					}
					if(append)
					{
						// The segment ends at the last character, so it is included. A segment
						// ending at '<' stops before it. A size of 0 or less appends nothing.
						int end = (strValue[i] == '<') ? i : i + 1;
						int size = end - offset;
						if(size > 0)
							builder.Append(strValue.Substring(offset, size).Trim('<', '>', ' '));
					}
				}
				return builder.ToString();
			}
			return strValue;
		}

		/// <summary>
		/// Gets a value from a string or an empty string if the string is null
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		public static string GetValueOrEmptyString(string strValue)
		{
			//If the value is null - return the epmty string
			if(strValue == null)
				return String.Empty;
			//Return the orignal value
			return strValue;
		}
		#endregion

		#region Generic Arguments

		/// <summary>
		/// Gets a type argument in current context by name
		/// </summary>
		/// <param name="strArgumentName"></param>
		/// <returns></returns>
		public virtual DOMType GetContextTypeArgumentByName(string strArgumentName)
		{
			return null;
		}
		#endregion

		#region Element casting

		/// <summary>
		/// Gets if the element is source element
		/// </summary>
		/// <param name="objElement">The DOM element</param>
		/// <returns>Indicator if source element</returns>
		public static bool IsSourceElement(DOMElement objElement)
		{
			//No element
			if(objElement == null)
				return false;

			//Return if source element
			return objElement.IsSource;
		}


		/// <summary>
		/// Gets if the element is code element
		/// </summary>
		/// <param name="objElement">The DOM element</param>
		/// <returns>Indicator if code element</returns>
		internal static bool IsCodeElement(DOMElement objElement)
		{
			//No element
			if(objElement == null)
				return false;

			//Return if code element
			return objElement.IsCode;
		}

		#endregion

		#region IsAssignable
		/// <summary>
		/// Gets a boolean value indicating that the element can be assigned
		/// </summary>
		public virtual bool IsAssignable
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region GetElementFromElement
		/// <summary>
		/// Handles the special case where the element returned may be a return type
		/// and in such case we must return the type's return element (in case it is a member)
		/// so migration will not fail to recognize the element.
		/// </summary>
		/// <param name="objDOMEntity"></param>
		/// <returns></returns>
		public static DOMElement GetElementFromElement(DOMEntity objDOMEntity)
		{
			//Try getting the return type
			DOMReturnType objReturn = objDOMEntity as DOMReturnType;
			// A return type stands in for the element it returns, so migration matches the member
			// rather than the type. A member is preferred to a member element.
			if(objReturn != null)
			{
				//Get either a method or a member as the return element
				DOMMember objMember = objReturn.ReturningElement as DOMMember;
				if (objMember != null)
				{
					//Return the return type
					return objMember;
				}
				
				//Not a member - but a member element
				DOMMemberElement objMemberElement = objReturn.ReturningElement as DOMMemberElement;
				if(objMemberElement != null)
				{
					//Return the member element
					return objMemberElement;
				}
			}

			//Return the element as it is..
			return objDOMEntity as DOMElement;
		}
		#endregion

		#region Global Properties
		/// <summary>
		/// Gets a global property value by name
		/// </summary>
		/// <param name="strProperty">The property to look for</param>
		/// <returns></returns>
		public virtual string GetGlobalProperty(string strProperty)
		{
			//Default - no global property
			return null;
		}
		#endregion
		#endregion
	}
}
