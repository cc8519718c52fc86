/*
 * Builds the type model from .NET assemblies read with Mono.Cecil, and exposes the P/Invoke entry
 * point and module of an imported method. ILMappings keeps the loaded assemblies, an index of
 * types keyed by reduced full name, and one namespace object per namespace seen. The load paths
 * shown here end in LoadAssembly(DOMAssembly), which indexes the types, records the assembly and
 * adds its folder to the lazily created resolver. Lookups check the loaded list by short name
 * before reading anything new. Type references are unwrapped through arrays, by-ref and pointers
 * before the owning assembly resolves them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Mono.Cecil;
using CIL = Mono.Cecil.Cil;


namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Reads the entry point and module straight from the Cecil P/Invoke record of the method.
	/// </summary>
	internal class ILMethodDllImportInfo : DOMMethodDllImportInfo
	{
		readonly PInvokeInfo mobjPInvoke;

		internal ILMethodDllImportInfo(ILMethod objILMethod, PInvokeInfo objPInvokeInfo)
			: base(objILMethod)
		{
			mobjPInvoke = objPInvokeInfo;
		}

		public override string EntryPoint
		{
			get { return mobjPInvoke.EntryPoint; }
		}

		public override string Module
		{
			get { return mobjPInvoke.Module.ToString(); }
		}
	}

	internal class ILMappings : DOMMappings
	{
		private readonly DOMDatabase mobjDatabase;
		private ILAssemblyResolver mobjAssemblyResolver = null;

		/// <summary>
		/// Chains to the protected constructor with a new database, so the four target assemblies
		/// load while this object is built.
		/// </summary>
		public ILMappings(string strDatabasePath, string strDatabaseName, bool blnForceNewDatabase, bool blnDefferedDatabaseLoading)
			: this(new DOMDatabase(strDatabasePath, strDatabaseName, blnForceNewDatabase, blnDefferedDatabaseLoading))
		{
		}

		private List<DOMAssembly> mobjLoadedAssemblies = new List<DOMAssembly>();
		private Dictionary<string, List<DOMType>> mobjTypesByFullName = new Dictionary<string, List<DOMType>>();
		private Dictionary<string, DOMNamespace> mobjNamespaces = new Dictionary<string, DOMNamespace>();

		/// <summary>
		/// The type index, namespace map and loaded list come from field initializers, which run
		/// before this body, so loading targets here can register types. The four embedded targets
		/// load as Target assemblies in this order.
		/// </summary>
		protected ILMappings(DOMDatabase objDatabase)
		{
			this.mobjDatabase = objDatabase;

			this.LoadTargetAssemblyFromTargets("Gizmox.SoldeLia.Common.dll");
			this.LoadTargetAssemblyFromTargets("Gizmox.SoldeLia.Forms.dll");
			this.LoadTargetAssemblyFromTargets("Gizmox.SoldeLia.Forms.Extended.dll");
			this.LoadTargetAssemblyFromTargets("Gizmox.SoldeLia.Forms.Help.dll");
		}

		private void LoadTargetAssemblyFromTargets(string strResourceName)
		{
			Stream objStream = typeof(ILMappings).Assembly.GetManifestResourceStream(string.Format(@"Gizmox.SoldeLia.Migration.Common.Targets.{0}", strResourceName));
			// A missing resource is skipped silently, leaving that target unloaded.
			if (objStream != null)
			{
				ILAssembly objILAssembly = this.CreateILAssembly(AssemblyDefinition.ReadAssembly(objStream), DOMAssemblyType.Target);
			}
		}

		public override IEnumerable<DOMAssembly> LoadedAssemblies
		{
			get { return this.mobjLoadedAssemblies; }
		}

		public DOMAssembly LoadCommonAssembly(string strAssemblyName)
		{
			return LoadAssembly(strAssemblyName, @"Common");
		}

		public DOMAssembly LoadSourceAssembly(string strAssemblyName)
		{
			return LoadAssembly(strAssemblyName, @"Source");
		}

		public DOMAssembly LoadTargetAssembly(string strAssemblyName)
		{
			return LoadAssembly(strAssemblyName, @"Target");
		}

		public DOMAssembly LoadCodeAssembly(string strAssemblyName)
		{
			return this.LoadAssembly(strAssemblyName, @"Code");
		}
        
		public DOMAssembly LoadAssemblyByPath(string strAssemblyPath)
		{
			return this.GetAssemblyByPath(strAssemblyPath);
		}



		public override DOMAssembly GetAssemblyByName(string strAssemblyName)
		{
			return this.LoadAssembly(strAssemblyName, string.Empty);
		}



		/// <summary>
		/// An assembly already loaded with the same short name is returned whatever the mode, so
		/// the first load fixes its assembly type. Mode text is matched case-insensitively. An
		/// empty or unknown mode, as GetAssemblyByName passes, falls back to GetAssemblyType.
		/// Example: LoadSourceAssembly("Foo") with no Foo loaded resolves Foo and registers it as
		/// Source, or returns null when the resolver returns null.
		/// </summary>
		private DOMAssembly LoadAssembly(string strAssemblyName, string strMode)
		{
			DOMAssembly objDOMAssemblyResult = null;

			objDOMAssemblyResult = this.GetLoadedAssembly(strAssemblyName);
			if (objDOMAssemblyResult == null)
			{
				bool blnIsCommonMode = strMode.Equals(@"Common", StringComparison.InvariantCultureIgnoreCase);
				bool blnIsSourceMode = strMode.Equals(@"Source", StringComparison.InvariantCultureIgnoreCase);
				bool blnIsTargetMode = strMode.Equals(@"Target", StringComparison.InvariantCultureIgnoreCase);
				bool blnIsCodeMode = strMode.Equals(@"Code", StringComparison.InvariantCultureIgnoreCase);
                   
				
				DOMAssemblyType enmAssemblyType = DOMAssemblyType.Unknown;
				// At most one flag can be true because the four mode words differ, so the order of
				// these checks does not matter.
				if (blnIsCodeMode) enmAssemblyType = DOMAssemblyType.Code;
				if (blnIsTargetMode) enmAssemblyType = DOMAssemblyType.Target;
				if (blnIsSourceMode) enmAssemblyType = DOMAssemblyType.Source;
				if (blnIsCommonMode) enmAssemblyType = DOMAssemblyType.Common;
				if (enmAssemblyType == DOMAssemblyType.Unknown) enmAssemblyType = this.GetAssemblyType(strAssemblyName);
				objDOMAssemblyResult = CreateILAssembly(strAssemblyName, enmAssemblyType);
				
			}

			return objDOMAssemblyResult;
		}

		/// <summary>
		/// Types are indexed before the assembly joins the loaded list. The folder of a file-based
		/// assembly is added to the resolver's search directories so its dependencies can be found.
		/// An Unknown assembly type is replaced with the assembly's own suggestion at the end.
		/// </summary>
		protected void LoadAssembly(DOMAssembly objAssembly)
		{
			foreach (DOMType objType in objAssembly.GetTypes())
			{
				this.RegisterType(objType);
			}

			this.mobjLoadedAssemblies.Add(objAssembly);

			//Assemblies that are loaded create the search directory
			string strAssemblyPath = objAssembly.AssemblyFile;
			if (!string.IsNullOrEmpty(strAssemblyPath))
			{
				string strAssemblyDirectory = Path.GetDirectoryName(strAssemblyPath);
				AssemblyResolver.AddSearchDirectory(strAssemblyDirectory);
			}

			if (objAssembly.AssemblyType == DOMAssemblyType.Unknown)
			{
				objAssembly.AssemblyType = objAssembly.GetSuggestedAssemblyType();
			}
		}

		private void RegisterType(DOMType objType)
		{
			List<DOMType> objEntries = null;

			// Types without a full name are not indexed. The key is the name reduced by
			// DOMType.GetTypeWithoutGenerics, the same reduction GetTypes applies, so all types
			// reducing to one key share a list, and registering a type twice adds it twice.
			if (objType.FullName != null)
			{
				string strTypeFullName = DOMType.GetTypeWithoutGenerics(objType.FullName);
				if (!this.mobjTypesByFullName.TryGetValue(strTypeFullName, out objEntries))
				{
					this.mobjTypesByFullName[strTypeFullName] = objEntries = new List<DOMType>();
				}

				objEntries.Add(objType);
				// The type is already in the index before this block, so a failure while deriving
				// the namespace affects only the namespace map.
				try
				{
                    

					string strNamespaceName = DOMType.GetTypeNamespace(strTypeFullName);
					if (strNamespaceName == null) strNamespaceName = string.Empty;
					// One namespace object per name; a null namespace is stored under the empty
					// string, matching GetNamespace.
					if (!this.mobjNamespaces.ContainsKey(strNamespaceName))
					{
						this.mobjNamespaces[strNamespaceName] = new DOMNamespace(this, strNamespaceName);
					}
				}
				catch (Exception e)
				{
					
					System.Windows.Forms.MessageBox.Show(e.ToString());
				}
                
                
			}
		}


		/// <summary>
		/// Returns a new array on each call, empty when nothing matches, so callers never get null
		/// or the internal list.
		/// </summary>
		public override DOMType[] GetTypes(string strFullName, DOMElement objContext)
		{
			List<DOMType> objEntries = null;

			if (this.mobjTypesByFullName.TryGetValue(DOMType.GetTypeWithoutGenerics(strFullName), out objEntries))
			{
				return objEntries.ToArray();
			}
			
			return new DOMType[]{};
		}

		private DOMAssembly GetLoadedAssembly(AssemblyDefinition objAssemblyDefinition)
		{
			if (objAssemblyDefinition != null) return GetLoadedAssembly(objAssemblyDefinition.FullName);
			return null;
		}

		private DOMAssembly GetLoadedAssembly(TypeReference objTypeReference)
		{
			if (objTypeReference != null) return GetLoadedAssembly(GetAssemblyName(objTypeReference));
			return null;
		}

		/// <summary>
		/// A scope that is an assembly reference gives its full name, and a module definition gives
		/// its assembly's full name or null. Any other scope, such as a module reference, gives
		/// null.
		/// </summary>
		private string GetAssemblyName(TypeReference objTypeReference)
		{
			AssemblyNameReference objAssemblyNameReference = objTypeReference.Scope as AssemblyNameReference;
			if (objAssemblyNameReference != null)
			{
				return objAssemblyNameReference.FullName;
			}

			ModuleDefinition objModuleDefinition = objTypeReference.Scope as ModuleDefinition;
			if (objModuleDefinition != null)
			{
				if (objModuleDefinition.Assembly != null)
				{
					return objModuleDefinition.Assembly.FullName;
				}
				return null;
			}
			return null;
		}

		private DOMAssembly GetLoadedAssembly(AssemblyName objAssemblyName)
		{
			if (objAssemblyName != null) return GetLoadedAssembly(objAssemblyName.FullName);
			return null;
		}

		private DOMAssembly GetLoadedAssembly(AssemblyNameDefinition objAssemblyName)
		{
			if (objAssemblyName != null) return GetLoadedAssembly((objAssemblyName as AssemblyNameReference).FullName);
			return null;
		}

		private DOMAssembly GetLoadedAssembly(ModuleDefinition objModuleDefinition)
		{
			if (objModuleDefinition != null) return GetLoadedAssembly(objModuleDefinition.Assembly);
			return null;
		}

		/// <summary>
		/// Linear, case-insensitive match on the short name, so version, culture and key in
		/// strAssemblyName are ignored and the first loaded match wins.
		/// </summary>
		internal DOMAssembly GetLoadedAssembly(string strAssemblyName)
		{
			string strShortName = DOMMappings.GetShortAssemblyName(strAssemblyName);
			foreach (DOMAssembly objAssembly in this.mobjLoadedAssemblies)
			{
				if (string.Equals(objAssembly.ShortName, strShortName, StringComparison.InvariantCultureIgnoreCase))
				{
					return objAssembly;
				}
			}
			return null;

		}

		protected override void Dispose()
		{
			base.Dispose();

			//Free an databse to physically close it
			DOMDatabase objDatabase = this.mobjDatabase;
			if (objDatabase != null) ((IDisposable)objDatabase).Dispose();
		}

		/// <summary>
		/// Returns a snapshot copy, unlike LoadedAssemblies, which exposes the live list.
		/// </summary>
		public DOMAssembly[] Assemblies
		{
			get { return this.mobjLoadedAssemblies.ToArray(); }
		}

		public override DOMDatabase Database
		{
			get { return this.mobjDatabase; }
		}

		public override DOMNamespace GetNamespace(string strNamespace)
		{
			if (strNamespace == null) strNamespace = string.Empty;
			DOMNamespace objNamespace = null;
			this.mobjNamespaces.TryGetValue(strNamespace, out objNamespace);
			return objNamespace;
		}

		public override bool IsMappedType(DOMType objType)
		{
			return this.GetTargetType(objType) != null;
		}

		/// <summary>
		/// Array, by-ref and pointer references are unwrapped, their element type is resolved
		/// recursively and then wrapped again; if the element resolves to null, the result is null.
		/// Example: a by-ref to int[] resolves int, then makes an array type, then a by-ref type.
		/// Generic parameters are resolved by name only, and other references by the assembly
		/// owning their scope, which is loaded if needed. Invalid references give null, and
		/// non-Cecil objects go to the base mappings.
		/// </summary>
		public override DOMType GetType(object objTypeObject, DOMElement objContext)
		{
			DOMType objResultType = null;

			if (objTypeObject != null)
			{
				TypeReference objTypeReference = objTypeObject as TypeReference;
				if (objTypeReference != null)
				{
					if (ILType.IsValidType(objTypeReference))
					{
						if (objTypeReference.IsArray)
						{
							objResultType = this.GetType(((TypeSpecification)objTypeReference).ElementType, objContext);
							if (objResultType != null) objResultType = objResultType.MakeArrayType();
						}
						else if (objTypeReference.IsByReference)
						{
							objResultType = this.GetType(((TypeSpecification)objTypeReference).ElementType, objContext);
							if (objResultType != null) objResultType = objResultType.MakeByRefType();
						}
						else if (objTypeReference.IsPointer)
						{
							objResultType = this.GetType(((TypeSpecification)objTypeReference).ElementType, objContext);
							if (objResultType != null) objResultType = objResultType.MakePointerType();
						}
						else
						{
							GenericParameter objGenericParameter = objTypeReference as GenericParameter;
							if (objGenericParameter != null)
							{
								return this.GetGenericArgumentType(objGenericParameter.Name);
							}
							// A reference whose assembly cannot be found or loaded falls through
							// and returns null.
							ILAssembly objILAssembly = this.GetAssembly(objTypeReference) as ILAssembly;
							if (objILAssembly != null)
							{
								return objILAssembly.GetType(objTypeReference, objContext);
							}
						}
					}
					else
					{
						return null;
					}
				}
				else
				{
					objResultType = base.GetType(objTypeObject, objContext);
				}
			}
			
			return objResultType;
		}

        


		/// <summary>
		/// An assembly not yet loaded is created as Unknown, which LoadAssembly then replaces with
		/// the assembly's suggested type.
		/// </summary>
		private DOMAssembly GetAssembly(TypeReference objTypeReference)
		{
			DOMAssembly objResultAssembly = null;
			if ((objTypeReference != null) && ILType.IsValidType(objTypeReference))
			{
				objResultAssembly = this.GetLoadedAssembly(objTypeReference);
				if (objResultAssembly == null)
				{
					objResultAssembly = this.CreateILAssembly(objTypeReference, DOMAssemblyType.Unknown);
				}
			}
			return objResultAssembly;
		}

		/// <summary>
		/// Returns null when the file does not exist. If an assembly with that name is already
		/// loaded, it is returned and the newly read file is not indexed.
		/// </summary>
		private DOMAssembly GetAssemblyByPath(string strAssemblyPath)
		{
			DOMAssembly objResultAssembly = null;

			//Check if file exist
			if (File.Exists(strAssemblyPath))
			{
				ReaderParameters objReaderParams = new ReaderParameters();
				// Using the shared resolver lets the reader find dependencies in folders added by
				// earlier loads.
				objReaderParams.AssemblyResolver = this.AssemblyResolver;
				AssemblyDefinition objAssemblyDefinition = AssemblyDefinition.ReadAssembly(strAssemblyPath, objReaderParams);
				if (objAssemblyDefinition != null)
				{
					objResultAssembly = this.GetLoadedAssembly(objAssemblyDefinition);
					if (objResultAssembly == null)
					{
						objResultAssembly = this.CreateILAssembly(objAssemblyDefinition, this.GetAssemblyType(objAssemblyDefinition.FullName));
					}
				}
			}
			return objResultAssembly;
		}

		private ILAssembly CreateILAssembly(AssemblyDefinition objAssembly, DOMAssemblyType enmAssemblyType)
		{
			ILAssembly objILAssembly = new ILAssembly(this, enmAssemblyType, objAssembly);
			this.LoadAssembly(objILAssembly);
			return objILAssembly;
		}

		private ILAssembly CreateILAssembly(ModuleDefinition objModule, DOMAssemblyType enmAssemblyType)
		{
			ILAssembly objILAssembly = new ILAssembly(this, enmAssemblyType, objModule);
			this.LoadAssembly(objILAssembly);
			return objILAssembly;
		}

		private DOMAssembly CreateILAssembly(TypeReference objTypeReference, DOMAssemblyType enmAssemblyType)
		{
			return CreateILAssembly(GetAssemblyName(objTypeReference), enmAssemblyType);
		}

		/// <summary>
		/// A name the resolver cannot find comes back as a missing-module placeholder.
		/// </summary>
		private DOMAssembly CreateILAssembly(string strAssemblyName, DOMAssemblyType enmAssemblyType)
		{
			//Firs resolve the assembly by name
			AssemblyDefinition objAssemblyDefinition = this.AssemblyResolver.Resolve(AssemblyNameReference.Parse(strAssemblyName));
			// Only a found definition is indexed and added to the loaded list; otherwise the
			// result is null.
			if (objAssemblyDefinition != null) return this.CreateILAssembly(objAssemblyDefinition, enmAssemblyType);
			return null;
		}



		/// <summary>
		/// strMessage is a composite format string, so literal braces in it must be doubled.
		/// </summary>
		public override void Log(string strMessage, params object[] objArguments)
		{
			Console.WriteLine(string.Format(strMessage, objArguments));
		}

		/// <summary>
		/// Only ILType instances yield an assembly, read from the type itself; any other type gives
		/// null.
		/// </summary>
		public override DOMAssembly GetAssembly(DOMType objType)
		{
			ILAssembly objILAssembly = null;

			ILType objILType = objType as ILType;
			if (objILType != null)
			{
				return objType.Assembly;
			}
			return objILAssembly;
		}

		/// <summary>
		/// Type instances go through GetType(Type, ...), which returns null here. Cecil type
		/// references resolve as types, other member references through their declaring type's
		/// member lookup, and anything else through the base mappings.
		/// </summary>
		public override DOMEntity GetEntityFromObject(object objInstance, DOMElement objContext)
		{
			Type objType = objInstance as Type;
			if (objType != null)
			{
				DOMType objDOMType = this.GetType(objType, objContext);
				if (objDOMType != null) return objDOMType;

				return null;
			}

			MemberReference objMemberReference = objInstance as MemberReference;
			if (objMemberReference != null)
			{
				TypeReference objTypeReference = objMemberReference as TypeReference;
				if (objTypeReference != null)
				{
					return this.GetType(objTypeReference, objContext);
				}


				DOMType objDOMType = this.GetType(objMemberReference.DeclaringType, objContext);
				if (objDOMType != null) return objDOMType.GetMemberEntityFromInstance(objMemberReference);

				return null;
			}

			return base.GetEntityFromObject(objInstance, objContext);
		}

		public override DOMType GetType(Type objType, DOMElement objContext)
		{
			return null;
		}

		/// <summary>
		/// Created on first use through the virtual factory, so a derived class can supply its own
		/// resolver; every later read returns this one instance.
		/// </summary>
		public ILAssemblyResolver AssemblyResolver
		{
			get
			{
				if (this.mobjAssemblyResolver == null)
				{
					this.mobjAssemblyResolver = this.CreateAssemblyResolver();
				}
				return this.mobjAssemblyResolver;
			}
		}

		protected virtual ILAssemblyResolver CreateAssemblyResolver()
		{
			return new ILAssemblyResolver(this);
		}
        
	}

}
