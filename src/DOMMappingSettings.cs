/*
 * Builds the whole mapping model from an XML resource embedded in the assembly and answers lookups
 * against it; the instance itself is the namespace dictionary, keyed by namespace name. The
 * constructor first reads the Solution elements into a table of definitions keyed by Id. It then
 * walks the NamespacesMapping elements, creating namespace, type and member settings and attaching
 * solutions resolved from that table. Queries translate names between mapped namespaces and types,
 * report a type's category, and pick a solution for a DOM element, preferring one configured for
 * that exact entity over a generic one chosen from the element's flags.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Describes a set of rules for mapping a type to other types and members.
	/// </summary>
	internal class DOMMappingSettings : Dictionary<string, DOMMappingNamespaceSettings>
	{
		#region Fields

		/// <summary>
		/// Solution definitions by Id; a later Solution element with the same Id replaces the
		/// earlier one.
		/// </summary>
		private readonly Dictionary<string, DOMMappingSolutionDefinition> mobjSolutionDefinitions =
			new Dictionary<string, DOMMappingSolutionDefinition>();

		#endregion

		#region Ctor

		/// <summary>
		/// GetMappingConfigurations throws DOMException when the resource is absent or unreadable,
		/// so construction fails instead of producing an empty model. Loading namespaces before
		/// solutions would make every Solution attribute resolve to null, and the entries would
		/// silently stay without one.
		/// </summary>
		public DOMMappingSettings()
		{
			// Load settings
			var objMappingConfig = this.GetMappingConfigurations();

			// Load solutions (must be done first, so every type will be able to use it)
			foreach (var xmlSolution in this.GetMappingElements(objMappingConfig, "Solutions", "Solution"))
			{
				this.LoadSolution(xmlSolution);
			}

			// Load namespace
			foreach (var xmlNamespace in this.GetMappingElements(objMappingConfig, "NamespacesMappings", "NamespacesMapping"))
			{
				this.LoadNamespace(xmlNamespace);
			}
		}

		/// <summary>
		/// Elements without a Name are ignored, and repeated elements for one name merge into the
		/// same namespace entry.
		/// </summary>
		private void LoadNamespace(XmlElement objNamespaceMapping)
		{
			var strName = objNamespaceMapping.GetAttribute("Name");

			if (!string.IsNullOrEmpty(strName))
			{
				var objNamespace = this.GetOrCreateNamespace(strName);

				if (objNamespace != null)
				{
					foreach (var xmlType in this.GetElements(objNamespaceMapping, "TypeMapping"))
					{
						this.LoadType(xmlType, objNamespace);
					}

					var strMapping = objNamespaceMapping.GetAttribute("Mapping");

					// A Mapping attribute links the two namespaces both ways and creates the
					// target entry if needed. Name="A" Mapping="B" gives A.Mapping = B and
					// B.Mapping = A, so GetMappedNamespace answers from either side. If several
					// namespaces name the same target, the target points back to the last one
					// loaded.
					if (!string.IsNullOrEmpty(strMapping))
					{
						var objMapping = this.GetOrCreateNamespace(strMapping);
						if (objMapping != null)
						{
							objNamespace.Mapping = objMapping;
							objMapping.Mapping = objNamespace;
						}
					}
				}
			}
		}

		/// <summary>
		/// Types are created or reused in the given namespace. A resolvable Solution attribute
		/// replaces any solution set by an earlier element of the same name, while an unresolvable
		/// one leaves it unchanged.
		/// </summary>
		private void LoadType(XmlElement objTypeMapping, DOMMappingNamespaceSettings objNamespaceSettings)
		{
			var strName = objTypeMapping.GetAttribute("Name");

			if (!string.IsNullOrEmpty(strName))
			{
				var objTypeSettings = objNamespaceSettings.GetOrCreateType(strName);
				if (objTypeSettings != null)
				{
					var objSolution = this.GetSolutionByElement(objTypeMapping);

					if (objSolution != null)
					{
						objTypeSettings.SetSolution(objSolution);
					}

					foreach (var xmlMember in GetElements(objTypeMapping, "MethodMapping|PropertyMapping|EventMapping|FieldMapping"))
					{
						this.LoadMember(xmlMember, objTypeSettings);
					}
				}
			}
		}

		/// <summary>
		/// Methods, properties, events and fields of one type share a single name table. If a name
		/// is already taken by another kind, the GetOrCreate call returns null and the element is
		/// skipped: a PropertyMapping "Text" followed by a MethodMapping "Text" leaves only the
		/// property entry, and the method's solution is not applied.
		/// </summary>
		private void LoadMember(XmlElement objMemberMapping, DOMMappingTypeSettings objTypeSettings)
		{
			var strName = objMemberMapping.GetAttribute("Name");

			if (!string.IsNullOrEmpty(strName))
			{
				DOMMappingTypeMemberSettings objMemberSettings = null;

				switch (objMemberMapping.Name)
				{
					case "MethodMapping":
						objMemberSettings = objTypeSettings.GetOrCreateMethod(strName);
						break;

					case "PropertyMapping":
						objMemberSettings = objTypeSettings.GetOrCreateProperty(strName);
						break;

					case "EventMapping":
						objMemberSettings = objTypeSettings.GetOrCreateEvent(strName);
						break;

					case "FieldMapping":
						objMemberSettings = objTypeSettings.GetOrCreateField(strName);
						break;
				}

				if (objMemberSettings != null)
				{
					var objSolution = this.GetSolutionByElement(objMemberMapping);
					if (objSolution != null)
					{
						objMemberSettings.SetSolution(objSolution);
					}
				}
			}
		}

		/// <summary>
		/// A missing Solution attribute reads as an empty string, which never matches because
		/// LoadSolution rejects empty Ids. Complexity defaults to 1, and DOMMappingSolution swaps
		/// any value outside 1 to 5 for the definition's own. With a definition of complexity 4, no
		/// attribute gives 1 and Complexity="9" gives 4.
		/// </summary>
		private DOMMappingSolution GetSolutionByElement(XmlElement objElement)
		{
			// Get reference to solution
			var objSolutionDefinition = this.GetSolutionDefinitionById(objElement.GetAttribute("Solution"));

			if (objSolutionDefinition != null)
			{
				var intComplexity = this.ParseInteger(objElement.GetAttribute("Complexity"), 1);
				return new DOMMappingSolution(objSolutionDefinition, intComplexity);
			}
			return null;
		}
		
		private IEnumerable<XmlElement> GetElements(XmlElement objElement, string strSubElementName)
		{
			var objSubElements = new List<XmlElement>();
			foreach (var objNode in objElement.SelectNodes(strSubElementName))
			{
				var objSubElement = objNode as XmlElement;
				if (objSubElement != null)
				{
					objSubElements.Add(objSubElement);
				}
			}
			return objSubElements;
		}

		/// <summary>
		/// Only an empty or missing value gets the default. Text that does not parse makes
		/// int.TryParse write 0 into the result, so "abc" gives 0, not the default.
		/// </summary>
		private int ParseInteger(string strValue, int intDefaultValue)
		{
			var intResult = intDefaultValue;
			if (!string.IsNullOrEmpty(strValue))
			{
				int.TryParse(strValue, out intResult);
			}
			return intResult;
		}

		/// <summary>
		/// Returns null for an unknown Id. Callers pass GetAttribute results or literals, never
		/// null, which Dictionary.TryGetValue would reject.
		/// </summary>
		private DOMMappingSolutionDefinition GetSolutionDefinitionById(string strSolutionId)
		{
			DOMMappingSolutionDefinition objSolutionDefinition = null;
			this.mobjSolutionDefinitions.TryGetValue(strSolutionId, out objSolutionDefinition);
			return objSolutionDefinition;
		}

		/// <summary>
		/// A solution needs both an Id and non-empty inner text, which becomes its description. Its
		/// complexity is stored as parsed, with no 1 to 5 check.
		/// </summary>
		private void LoadSolution(XmlElement objSolution)
		{
			var strId = objSolution.GetAttribute("Id");
			var strDescription = objSolution.InnerText;
			var intComplexity = this.ParseInteger(objSolution.GetAttribute("Complexity"), 1);
			if (!string.IsNullOrEmpty(strId) && !string.IsNullOrEmpty(strDescription))
			{
				this.mobjSolutionDefinitions[strId] =
					new DOMMappingSolutionDefinition(strDescription, intComplexity);
			}
		}
		
		/// <summary>
		/// The leading // finds a DOMMappingSettings element at any depth, then takes the named
		/// elements from its named section.
		/// </summary>
		private IEnumerable<XmlElement> GetMappingElements(XmlDocument objMappingConfig, string strSectionName, string strElementName)
		{
			var objMappingElements = new List<XmlElement>();
			var objNodes = objMappingConfig.SelectNodes(string.Format("//DOMMappingSettings/{0}/{1}", strSectionName, strElementName));
			foreach (var objNode in objNodes)
			{
				var objElement = objNode as XmlElement;
				if (objElement != null)
				{
					objMappingElements.Add(objElement);
				}
			}
			return objMappingElements;
		}

		/// <summary>
		/// Any failure, including the missing-resource case, is rethrown as DOMException carrying
		/// the inner exception's message. The stream is disposed once loading completes.
		/// </summary>
		private XmlDocument GetMappingConfigurations()
		{
			var objStream = typeof(DOMMappingSettings).Assembly.GetManifestResourceStream("Gizmox.SoldeLia.Migration.Common.Model.DOMMappingSettings.xml");
			try
			{
				if (objStream != null)
				{
					using (objStream)
					{
						var objDoc = new XmlDocument();
						// Clearing the resolver stops the load from fetching external DTDs or
						// entities.
						objDoc.XmlResolver = null;
						objDoc.Load(objStream);
						return objDoc;
					}
				}
				throw new Exception("Could not load mapping configuration.");
			}
			catch (Exception objEx)
			{
				throw new DOMException(objEx.Message, objEx);
			}
		}

		/// <summary>
		/// Creates and stores an empty entry on a miss, so the result is never null and callers add
		/// to the dictionary as a side effect.
		/// </summary>
		private DOMMappingNamespaceSettings GetOrCreateNamespace(string strNamespace)
		{
			DOMMappingNamespaceSettings objNamespace;
			if (!this.TryGetValue(strNamespace, out objNamespace))
			{
				this[strNamespace] = objNamespace = new DOMMappingNamespaceSettings(strNamespace);
			}
			return objNamespace;
		}
		
		/// <summary>
		/// Resolves "Namespace.TypeName" to type settings and creates the namespace and type
		/// entries when absent, so GetMappedType and GetTypeCategory add empty entries for names
		/// they have not seen before. Returns null only when the string cannot be split.
		/// </summary>
		private DOMMappingTypeSettings GetType(string strType)
		{
			string strNamespace;
			string strTypeName;

			if (!string.IsNullOrEmpty(strType) && TryGetTypeParts(strType, out strNamespace, out strTypeName))
			{
				var objNamespace = GetOrCreateNamespace(strNamespace);

				if (objNamespace != null)
				{
					var objType = objNamespace.GetOrCreateType(strTypeName);

					if (objType != null)
					{
						return objType;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Splits at the last period: "System.Windows.Forms.Form" gives "System.Windows.Forms" and
		/// "Form". A string with no period, with its only period at the start, or ending in a
		/// period yields false with both outputs null.
		/// </summary>
		private bool TryGetTypeParts(string strType, out string strNamespace, out string strTypeName)
		{
			if (!string.IsNullOrEmpty(strType))
			{
				var intPeriodIndex = strType.LastIndexOf('.');
				if (intPeriodIndex > 0)
				{
					strNamespace = strType.Substring(0, intPeriodIndex);
					strTypeName = strType.Substring(intPeriodIndex + 1);
					if (!string.IsNullOrEmpty(strNamespace) && !string.IsNullOrEmpty(strTypeName))
					{
						return true;
					}
				}
			}

			strNamespace = null;
			strTypeName = null;
			return false;
		}

		/// <summary>
		/// Looks up without creating entries. Succeeds only when the namespace exists and has a
		/// namespace counterpart with a non-empty name.
		/// </summary>
		internal bool GetMappedNamespace(string strNamespaceA, out string strNamespaceB)
		{
			DOMMappingNamespaceSettings objNamespace;

			if (this.TryGetValue(strNamespaceA, out objNamespace))
			{
				var objMapping = objNamespace.Mapping as DOMMappingNamespaceSettings;

				if (objMapping != null)
				{
					strNamespaceB = objMapping.Name;
					return !string.IsNullOrEmpty(strNamespaceB);
				}
			}
			strNamespaceB = null;
			return false;
		}

		/// <summary>
		/// Succeeds when the type's Mapping is another type settings entry, and returns that
		/// entry's full dotted name.
		/// </summary>
		internal bool GetMappedType(string strType, out string strTargetType)
		{
			var objType = this.GetType(strType);
			if (objType != null)
			{
				var objMapping = objType.Mapping as DOMMappingTypeSettings;
				if (objMapping != null)
				{
					strTargetType = objMapping.FullName;
					return true;
				}
			}
			strTargetType = null;
			return false;
		}

		/// <summary>
		/// Returns None when the type string cannot be split. Otherwise it returns the stored
		/// Category, which for an entry never assigned one is the enum's default value.
		/// </summary>
		internal DOMEntityCategory GetTypeCategory(string strType)
		{
			var objType = this.GetType(strType);
			if (objType != null)
			{
				return objType.Category;
			}
			return DOMEntityCategory.None;
		}

		/// <summary>
		/// Never returns null. The configured solution of the element's entity wins unless it is
		/// empty, then the generic solution, then Empty.
		/// </summary>
		internal DOMMappingSolution GetElementSolution(DOMElement objElement)
		{
			//First try get the "normal" solution
			var objEntity = this.GetElementEntity(objElement);

			if (objEntity != null)
			{
				var objSolution = objEntity.Solution;

				if (objSolution != null && !objSolution.IsEmpty)
				{
					return objSolution;
				}
			}

			// Only if normal solution not found - try to get a generic solution
			var objGenericSolution = this.GetElementGenericSolution(objElement);

			if (objGenericSolution != null)
			{
				return objGenericSolution;
			}

			return DOMMappingSolution.Empty;
		}

		/// <summary>
		/// Type checks run in order and the first match returns, even when its generic Id has no
		/// definition: a missing type with no GenericUnresolvedType entry yields null without
		/// testing the later flags. The ActiveX, COM, interop, file and registry checks apply only
		/// to unmapped types, and COM and interop share one Id. A member with no specific match
		/// defers to its declaring type's generic solution.
		/// </summary>
		private DOMMappingSolution GetElementGenericSolution(DOMElement objElement)
		{
			if (objElement != null)
			{
				var objType = objElement as DOMType;
				if (objType != null)
				{
					var blnMapped = objType.IsMapped;
					var blnIsNotMapped = !blnMapped;

					if (objType.IsMissing)
					{
						return this.GetGenericSolutionById("GenericUnresolvedType");
					}
					if (objType.IsSource && !objType.IsMapped)
					{
						return this.GetGenericSolutionById("GenericUnmappedSourceType");
					}
					if (objType.IsActiveX)
					{
						if (blnIsNotMapped)
						{
							return this.GetGenericSolutionById("GenericMissingActiveXType");
						}
					}
					if (objType.IsCOM)
					{
						if (blnIsNotMapped)
						{
							return this.GetGenericSolutionById("GenericMissingComType");
						}
					}
					if (objType.IsInterop)
					{
						if (blnIsNotMapped)
						{
							return this.GetGenericSolutionById("GenericMissingComType");
						}
					}
					if (objType.IsFileSystemRelated)
					{
						if (blnIsNotMapped)
						{
							return this.GetGenericSolutionById("GenericFileAPIsElements");
						}
					}
					if (objType.IsRegistryRelated)
					{
						if (blnIsNotMapped)
						{
							return this.GetGenericSolutionById("GenericRegistryAPIsElements");
						}
					}
				}
				else
				{
					var objField = objElement as DOMField;
					var objMethod = objElement as DOMMethod;
					var objMember = objElement as DOMMember;

					if (objMember != null)
					{
						var objDeclaringType = objMember.DeclaringType;

						if (objDeclaringType != null)
						{
							if (objMember.IsMissing && objDeclaringType.IsMissing)
							{
								return this.GetGenericSolutionById("GenericMissingMemberOfMissingType");
							}
							if (objMember.IsMissing && !objDeclaringType.IsMissing)
							{
								return this.GetGenericSolutionById("GenericMissingMember");
							}
							if (objMember.IsSource && !objMember.IsMapped)
							{
								return this.GetGenericSolutionById("GenericUnmappedSourceMember");
							}
							if (objField != null)
							{
								if (objField.IsStatic)
								{
									return this.GetGenericSolutionById("GenericStaticField");
								}
							}
							if (objMethod != null)
							{
								if (objMethod.IsShowModalDialog)
								{
									return this.GetGenericSolutionById("GenericShowModalDialogMethod");
								}
								if (objMethod.IsDllImport)
								{
									return this.GetGenericSolutionById("GenericDllImportMethod");
								}
							}

							//Returing declaring type generic solution
							return this.GetElementGenericSolution(objDeclaringType);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The solution carries the definition's own complexity. Even a value outside 1 to 5
		/// survives, since the constructor's fallback is that same value.
		/// </summary>
		private DOMMappingSolution GetGenericSolutionById(string strSolutionId)
		{
			var objSolutionDefinition = this.GetSolutionDefinitionById(strSolutionId);
			if (objSolutionDefinition != null)
			{
				return new DOMMappingSolution(objSolutionDefinition, objSolutionDefinition.Complexity);
			}
			return null;
		}

		/// <summary>
		/// Types are found by namespace and then by name; a type with no namespace gets null. A
		/// member is found in its declaring type's entry only if the entry's kind agrees with the
		/// member's first true flag among event, property, method and field; with none of those
		/// flags set, any entry is accepted. A method with no accepted entry falls back to the
		/// entry of its OwnerMember.
		/// </summary>
		private DOMMappingEntitySettings GetElementEntity(DOMElement objElement)
		{
			var objType = objElement as DOMType;
			if (objType != null)
			{
				var strNamespace = objType.Namespace;
				if (!string.IsNullOrEmpty(strNamespace))
				{
					DOMMappingNamespaceSettings objMappingNamespace;
					if (TryGetValue(strNamespace, out objMappingNamespace))
					{
						return objMappingNamespace.GetElementByName(objType.Name);
					}
				}
			}
			else
			{
				var objMember = objElement as DOMMember;
				if (objMember != null)
				{
					var objMappingType = GetElementEntity(objMember.DeclaringType) as DOMMappingTypeSettings;
					if (objMappingType != null)
					{
						var objMappingMember = objMappingType.GetElementByName(objMember.Name);
						if (objMappingMember != null)
						{
							var blnValid = true;
							if (objMember.IsEvent)
							{
								if (!(objMappingMember is DOMMappingTypeEventSettings))
								{
									blnValid = false;
								}
							}
							else if (objMember.IsProperty)
							{
								if (!(objMappingMember is DOMMappingTypePropertySettings))
								{
									blnValid = false;
								}
							}
							else if (objMember.IsMethod)
							{
								if (!(objMappingMember is DOMMappingTypeMethodSettings))
								{
									blnValid = false;
								}
							}
							else if (objMember.IsField)
							{
								if (!(objMappingMember is DOMMappingTypeFieldSettings))
								{
									blnValid = false;
								}
							}

							if (blnValid)
							{
								return objMappingMember;
							}
						}
					}

					if (objMember.IsMethod)
					{
						var objMethod = objMember as DOMMethod;
						if (objMethod != null)
						{
							var objOwnerMember = objMethod.OwnerMember;
							if (objOwnerMember != null)
							{
								return GetElementEntity(objOwnerMember);
							}
						}
					}
				}
			}
			return null;
		}
		#endregion
	}
}
