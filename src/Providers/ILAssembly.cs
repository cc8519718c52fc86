/*
 * Implements the assembly model over a Mono.Cecil assembly or a bare module. Types are created
 * lazily: EnsureTypes walks the module's top-level types once, and LoadType recurses into nested
 * types and registers each as an ILType in a list and in a dictionary keyed by full name. Lookups
 * by name string and by Cecil TypeReference both read that dictionary. The TypeReference path
 * unwraps generic instances, arrays, by-ref and pointer references to their element type, resolves
 * that type, and then rebuilds the wrapper with the matching Make...Type call. Referenced
 * assemblies are also resolved once and cached.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	class ILAssembly : DOMAssembly 
	{
		#region C'Tor
		internal ILAssembly(ILMappings objMappings, DOMAssemblyType enmAssemblyType, ModuleDefinition objModuleDefinition) : 
			base(objMappings, enmAssemblyType)
		{
			// In this path only the module is stored, so mobjAssembly stays null and FullName uses
			// the module's file path.
			if (objModuleDefinition == null) throw new System.ArgumentNullException("objModuleDefinition");
			this.mobjModuleDefinition = objModuleDefinition;
		}

		internal ILAssembly(ILMappings objMappings, DOMAssemblyType enmAssemblyType, AssemblyDefinition objAssembly) : 
			base(objMappings, enmAssemblyType)
		{
			if (objAssembly == null) throw new System.ArgumentNullException("objAssembly");

			this.mobjAssembly = objAssembly;
			if (this.mobjAssembly != null)
			{
				this.mobjModuleDefinition = this.mobjAssembly.MainModule;
				if (this.mobjModuleDefinition != null)
				{
					// An assembly whose main module is named "MissingModule" is flagged as
					// missing; if the main module is null the flag stays false.
					mblnIsMissingAssembly = this.mobjModuleDefinition.Name == "MissingModule";
				}
			}
		}
		#endregion C'Tor

		#region AssemblyReferences
		/// <summary>
		/// Null until first read, then holds the resolved list for the lifetime of the object.
		/// </summary>
		private DOMAssembly[] marrAssemblyReferences;
		public override DOMAssembly[] AssemblyReferences
		{ 
			get
			{
				if (marrAssemblyReferences == null)
				{
					List<DOMAssembly> objList = new List<DOMAssembly>();
					var objModuleDefinition = this.Module;
					if (objModuleDefinition != null)
					{
						foreach (AssemblyNameReference objAssemblyNameReference in objModuleDefinition.AssemblyReferences)
						{
							// Each reference is looked up by its full name. A lookup that throws
							// or returns null is skipped, so unresolved references are absent from
							// the array, and the shortened result is still cached.
							try
							{
								DOMAssembly objAssembly = Mappings.GetAssemblyByName(objAssemblyNameReference.FullName);
								if (objAssembly != null)
								{
									objList.Add(objAssembly);
								}
							}
							catch {}
						}
					}
					marrAssemblyReferences = objList.ToArray();
				}
				return marrAssemblyReferences;
			}
		}
		#endregion AssemblyReferences

		#region AssemblyFile
		public override String AssemblyFile 
		{ 
			get
			{
				// Prefers the assembly's main module path, then the stored module's path, and
				// returns null if neither is available.
				if (this.mobjAssembly != null && this.mobjAssembly.MainModule != null) return this.mobjAssembly.MainModule.FullyQualifiedName;
				else if (this.mobjModuleDefinition != null) return this.mobjModuleDefinition.FullyQualifiedName;
				else return null;
			}
		}
		#endregion AssemblyFile

		#region GetType...
		/// <summary>
		/// Gets a type defined in this assembly by its name
		/// </summary>
		/// <param name="strTypeName">The name of the type to retrieve.</param>
		/// <param name="objContext">The type context element.</param>
		/// <returns>If successful, returns the type uniquly identified by strTypeName, otherwise, returns null.</returns>
		public override DOMType GetType(string strTypeName, DOMElement objContext)
		{
			DOMType objDOMType = null;
			if (!string.IsNullOrEmpty(strTypeName))
			{
				// One trailing modifier is stripped per call, and the method recurses on the rest.
				// For example, "System.Int32*&" strips "&", then "*", looks up "System.Int32", and
				// returns the by-ref of a pointer to it. A null inner result stays null.
				if (strTypeName.EndsWith("*"))
				{
					objDOMType = this.GetType(strTypeName.Substring(0, strTypeName.Length - 1), objContext);
					if (objDOMType != null) objDOMType = objDOMType.MakePointerType();
				}
				else if (strTypeName.EndsWith("&"))
				{
					objDOMType = this.GetType(strTypeName.Substring(0, strTypeName.Length - 1), objContext);
					if (objDOMType != null) objDOMType = objDOMType.MakeByRefType();
				}
				else if (strTypeName.EndsWith("?"))
				{
					objDOMType = this.GetType(strTypeName.Substring(0, strTypeName.Length - 1), objContext);
					if (objDOMType != null) objDOMType = objDOMType.MakeNullableType();
				}
				else
				{
					// Plain names must match a dictionary key exactly, and a miss returns null.
					// Only types already registered by EnsureTypes or by later LoadType calls can
					// be found.
					EnsureTypes();
					ILType objILType = null;
					this.mobjTypesByTypeName.TryGetValue(strTypeName, out objILType);
					objDOMType = objILType;
				}
			}
			return objDOMType;
		}

		/// <summary>
		/// Keyed by the Cecil FullName of each registered type reference, and shared by both
		/// GetType overloads and LoadType, so each full name maps to one ILType.
		/// </summary>
		private Dictionary<string, ILType> mobjTypesByTypeName = new Dictionary<string, ILType>();
	
		/// <summary>
		/// Gets all types defined in this assembly
		/// </summary>
		/// <returns>The types defined in this assembly.</returns>
		public override DOMType[] GetTypes()
		{
			EnsureTypes();
			// Returns a new array, so callers cannot change the cached list through it.
			return this.mobjTypes.ToArray();
		}

		#region EnsureTypes
		private void EnsureTypes()
		{
			// A null list marks "not loaded yet", so the module is walked only once. Types added
			// later by GetTypeImp go into the same list.
			if (mobjTypes == null)
			{
				mobjTypes = new List<DOMType>();
				if (this.mobjModuleDefinition != null)
				{
					foreach (TypeDefinition objTypeDefinition in this.mobjModuleDefinition.Types)
					{
						if (ILType.IsValidType(objTypeDefinition))
						{
							LoadType(mobjTypes, objTypeDefinition);
						}
					}
				}
			}
		}

		/// <summary>
		/// Nested types are registered before their declaring type, so in the list they come first.
		/// A full name that is already registered reuses the existing ILType, and an invalid
		/// reference returns null. Non-definition references are registered without any nested
		/// walk.
		/// </summary>
		private DOMType LoadType(List<DOMType> objTypes, TypeReference objTypeReference)
		{
			ILType objILType = null;
			if (ILType.IsValidType(objTypeReference))
			{
				var objTypeDefinition = objTypeReference as TypeDefinition;
				if (objTypeDefinition != null)
				{
					foreach (TypeDefinition objTypeDefinitionNested in objTypeDefinition.NestedTypes)
					{
						LoadType(objTypes, objTypeDefinitionNested);
					}
				}
				if (!this.mobjTypesByTypeName.TryGetValue(objTypeReference.FullName, out objILType))
				{
					objILType = new ILType(this, objTypeReference);
					this.mobjTypesByTypeName.Add(objTypeReference.FullName, objILType);
					objTypes.Add(objILType);
				}
			}
			return objILType;
		}
		#endregion EnsureTypes
		#endregion GetType...


		#region OwnerElement
		public override DOMType OwnerElement
		{ 
			// An assembly is at the top of the element tree, so it has no owner.
			get{return null;}
		}
		#endregion OwnerElement

		#region Instance
		public override object Instance
		{ 
			get
			{
				if (this.mobjAssembly != null) return this.mobjAssembly;
				else return this.mobjModuleDefinition;
			}
		}
		#endregion Instance
		
		#region Name
		public override String FullName
		{ 
			get
			{
				// With the assembly-based constructor this is the assembly's display name;
				// otherwise it is the module's file path.
				if (this.mobjAssembly != null) return this.mobjAssembly.FullName;
				else return this.mobjModuleDefinition.FullyQualifiedName;
			}
		}
		#endregion Name


		#region Assembly
		public AssemblyDefinition Assembly
		{ 
			get
			{
				if (this.mobjAssembly != null) return this.mobjAssembly;
				else if (this.mobjModuleDefinition != null)
				{
					// Errors while reading the module's assembly are swallowed, and the getter
					// then returns null.
					try
					{
						return this.mobjModuleDefinition.Assembly;
					}
					catch {}
				}
				return null;
			}
		}
		#endregion Assembly
		
		#region Module
		public ModuleDefinition Module
		{ 
			get
			{
				if (this.mobjModuleDefinition != null) return this.mobjModuleDefinition;
				else if (this.mobjAssembly != null) 
				{
					try
					{
						return this.mobjAssembly.MainModule;
					}
					catch {}
				}
				return null;
			}
		}
		#endregion Module
		
		internal DOMType GetType(TypeReference objTypeReference, DOMElement objContext)
		{
			DOMType objDOMType = null;

			if (objTypeReference != null)
			{
				// For a reference such as List<int>, the open List`1 is resolved in this assembly.
				// Each argument is resolved through Mappings, which may reach other assemblies,
				// and MakeGenericType then closes the type. A reference that reports being a
				// generic instance but is not a GenericInstanceType gives null.
				if (objTypeReference.IsGenericInstance)
				{
					objDOMType = GetType(objTypeReference.GetElementType(), objContext);
					if (objDOMType != null)
					{
						var objGenericInstanceType = objTypeReference as GenericInstanceType;
						if (objGenericInstanceType != null)
						{
							var objTypes = new List<DOMType>();
							foreach (TypeReference objTypeReferenceGenericArgument in objGenericInstanceType.GenericArguments)
							{
								// Argument results are added as returned, so a null argument type
								// is passed on to MakeGenericType inside the array.
								objTypes.Add(this.Mappings.GetType(objTypeReferenceGenericArgument, objContext));
							}
							objDOMType = objDOMType.MakeGenericType(objTypes.ToArray());
						}
						else
						{
							objDOMType = null;
						}
					}
				}
				else if (objTypeReference.IsArray)
				{
					objDOMType = GetType(objTypeReference.GetElementType(), objContext);
					if (objDOMType != null) objDOMType = objDOMType.MakeArrayType();
				}
				else if (objTypeReference.IsByReference)
				{
					objDOMType = GetType(objTypeReference.GetElementType(), objContext);
					if (objDOMType != null) objDOMType = objDOMType.MakeByRefType();
				}
				else if (objTypeReference.IsPointer)
				{
					// Reading the pointer's element type is guarded. If it throws or returns null,
					// the pointer reference itself is resolved as a plain type by GetTypeImp.
					TypeReference objElementType = null;
					try
					{
						objElementType = objTypeReference.GetElementType();
					}
					catch {}
					if (objElementType != null)
					{
						objDOMType = GetType(objElementType, objContext);
						if (objDOMType != null) objDOMType = objDOMType.MakePointerType();
					}
					else
					{
						objDOMType = GetTypeImp(objTypeReference, objContext);
					}
				}
				else
				{
					objDOMType = GetTypeImp(objTypeReference, objContext);
				}
			}
			return objDOMType;
		}

		private DOMType GetTypeImp(TypeReference objTypeReference, DOMElement objContext)
		{
			DOMType objDOMType = null;

			if (objTypeReference != null)
			{
				var objGenericParameter = objTypeReference as GenericParameter;
				if (objGenericParameter != null)
				{
					// Generic parameters are resolved by name alone (for example "T") through the
					// mappings, not through this assembly's types.
					objDOMType = Mappings.GetGenericArgumentType(objGenericParameter.Name);
				}
				else
				{
					EnsureTypes();
					objDOMType = GetType(objTypeReference.FullName, objContext);
					if (objDOMType == null)
					{
						// A reference that is not yet known is registered in this assembly's list
						// and dictionary, so later name lookups and GetTypes calls include it.
						objDOMType = LoadType(mobjTypes, objTypeReference);
					}
				}
			}

			return objDOMType;
		}

		#region ToString
		public override string ToString()
		{
			return this.FullName;
		}
		#endregion ToString

		private readonly AssemblyDefinition mobjAssembly;
		private readonly ModuleDefinition mobjModuleDefinition;
		/// <summary>
		/// Null until EnsureTypes runs. Afterwards it keeps growing as GetTypeImp registers new
		/// references.
		/// </summary>
		private List<DOMType> mobjTypes;
		private readonly bool mblnIsMissingAssembly;
	}
}
