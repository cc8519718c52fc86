using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Reflection;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Represents a mapped source and target types from a XML file or from the database.
	/// </summary>
	internal class CLRMappings : DOMMappings
	{
		//Holds a database for the mappings queries
		private readonly DOMDatabase mobjDatabase;
		/// <summary>
		/// Each pair is stored in both directions, so a lookup works from either side. A later pair
		/// that reuses a name overwrites the earlier entry for that name.
		/// </summary>
		private Dictionary<string, string> mobjNamespaceMappings = new Dictionary<string, string>();
		/// <summary>
		/// Type pairs are stored both ways, just like namespace pairs, so a source name finds its
		/// target and a target name finds its source.
		/// </summary>
		private Dictionary<string, string> mobjTypeMappings = new Dictionary<string, string>();
		/// <summary>
		/// These role lists are filled only when the mode names a role. An assembly whose role is
		/// resolved automatically is loaded but is not added to any of them.
		/// </summary>
		private List<DOMAssembly> mobjSourceAssemblies = new List<DOMAssembly>();
		private List<DOMAssembly> mobjCommonAssemblies = new List<DOMAssembly>();
		/// <summary>
		/// GetTargetType searches this list in insertion order, and the first assembly that holds
		/// the mapped name wins.
		/// </summary>
		private List<DOMAssembly> mobjTargetAssemblies = new List<DOMAssembly>();
		private List<DOMAssembly> mobjCodeAssemblies = new List<DOMAssembly>();
		/// <summary>
		/// Every assembly whose types have been indexed. It serves as a duplicate guard and as the
		/// cache scanned by GetAssembly(Assembly, DOMAssemblyType).
		/// </summary>
		private List<DOMAssembly> mobjLoadedAssemblies = new List<DOMAssembly>();
		/// <summary>
		/// A full name can map to several types when more than one loaded assembly declares it, so
		/// each key holds a list rather than a single type.
		/// </summary>
		private Dictionary<string, List<DOMType>> mobjTypesByFullName = new Dictionary<string, List<DOMType>>();
		/// <summary>
		/// The namespaces of the indexed types, one instance per name; types without a namespace
		/// share the empty-string one.
		/// </summary>
		private Dictionary<string, DOMNamespace> mobjNamespaces = new Dictionary<string, DOMNamespace>();
			
		/// <summary>
		/// Creates a new isntance of the type <see cref="CLRMappings"/> not based on a mappings file.
		/// </summary>
		/// <param name="strDatabasePath">Database's in read-only mode path.</param>
		/// <param name="strDatabaseName">Database's name, if empty database will be built in memory.</param>
		/// <param name="blnForceBuildNewDatabase">True to force build a new database instace.</param>
		/// <param name="blnDefferedDatabaseLoading">True to defer the actual loading of the DOM components into the database.</param>
		public CLRMappings(string strDatabasePath, string strDatabaseName, bool blnForceNewDatabase, bool blnDefferedDatabaseLoading)
		{
			//Build a new databsae
			mobjDatabase = new DOMDatabase(strDatabasePath, strDatabaseName, blnForceNewDatabase, blnDefferedDatabaseLoading);
		}

		/// <summary>
		/// Creates a new isntance of the type <see cref="CLRMappings"/>.
		/// </summary>
		/// <param name="strMappingsFile">Specifies type mapping file.</param>
		/// <param name="strDatabasePath">Database's in read-only mode path.</param>
		/// <param name="strDatabaseName">Database's name, if empty database will be built in memory.</param>
		/// <param name="blnForceBuildNewDatabase">True to force build a new database instace.</param>
		/// <param name="blnDefferedDatabaseLoading">True to defer the actual loading of the DOM components into the database.</param>
		public CLRMappings(string strMappingsFile, string strDatabasePath, string strDatabaseName, bool blnForceNewDatabase, bool blnDefferedDatabaseLoading) : this(strDatabasePath, strDatabaseName, blnForceNewDatabase, blnDefferedDatabaseLoading)
		{
			//Log mappings start processing.
			Log("Reading mapping definitions.");

			//Check if mappings file was defined.
			if (strMappingsFile != null)
			{
				//Load from path.
				Load(strMappingsFile);
			}
		}
		
		/// <summary>
		/// Protected constructor
		/// </summary>
		protected CLRMappings(DOMDatabase objDatabase)
		{
			// This path does not log and reads no mappings file. The caller supplies a database
			// and loads mappings through the public Load methods.
			mobjDatabase = objDatabase;
		}
				
		#region Load Methods

		/// <summary>
		/// Loads mappings from a path.
		/// </summary>
		/// <param name="strMappingsFile"></param>
		private void Load(string strMappingsFile)
		{
			//Load
			this.Load(new XPathDocument(strMappingsFile));
		}

		/// <summary>
		/// Loads mappings from a mappings file.
		/// </summary>
		/// <param name="strMappingsFile"></param>
		private void Load(XPathDocument objXPathDocument)
		{
			//Load
			this.Load(objXPathDocument.CreateNavigator());
		}

		/// <summary>
		/// Loads mappings from a xpath navigator.
		/// </summary>
		/// <param name="strMappingsFile"></param>
		private void Load(XPathNavigator objXPathNavigator)
		{
			//Select mappings; a "Namepsaces" section, the spelling this reader once required, still loads
			this.Load(objXPathNavigator.Select("//Mappings/Namespaces/Namespace|//Mappings/Namepsaces/Namespace|//Mappings/Types/Type|//Mappings/Assemblies/Assembly"));
		}

		/// <summary>
		/// Loads mappings from an XPath iterator.
		/// </summary>
		/// <param name="strMappingsFile"></param>
		private void Load(XPathNodeIterator objXPathNodeIterator)
		{
			//Loop throug all mappings
			foreach (XPathNavigator objXPathNavigator in objXPathNodeIterator)
			{
				//Load into mappings
				this.LoadMapping(objXPathNavigator);
			}
		}
		/// <summary>
		/// Loads a mapping.
		/// </summary>
		/// <param name="objNodeNavigator"></param>
		private void LoadMapping(XPathNavigator objNodeNavigator)
		{
			// Node names other than the three cases are ignored silently. Name matching is case
			// sensitive, as XPath is.
			switch(objNodeNavigator.Name)
			{
				case "Namespace":
					//Load namespace.
					this.LoadMapping(mobjNamespaceMappings, objNodeNavigator.GetAttribute("ValueA", ""), objNodeNavigator.GetAttribute("ValueB", ""));
					break;
				case "Type":
					//Load type.
					this.LoadMapping(mobjTypeMappings, objNodeNavigator.GetAttribute("ValueA", ""), objNodeNavigator.GetAttribute("ValueB", ""));
					break;
				case "Assembly":
					//Load assembly.
					this.LoadAssembly(objNodeNavigator.GetAttribute("Value", ""), objNodeNavigator.GetAttribute("Mode", ""));
					break;
			}
		}

		/// <summary>
		/// Loads a namespace mapping from pair of namespace strings.
		/// </summary>
		/// <param name="strNamespaceA"></param>
		/// <param name="strNamespaceB"></param>
		public void LoadNamespaceMapping(string strNamespaceA, string strNamespaceB)
		{
			//Load namespace mapping
			this.LoadMapping(mobjNamespaceMappings, strNamespaceA, strNamespaceB);
		}

		/// <summary>
		/// Loads a type mapping from pair of type strings.
		/// </summary>
		/// <param name="strNamespaceA"></param>
		/// <param name="strNamespaceB"></param>
		public void LoadTypeMapping(string strTypeA, string strTypeB)
		{
			//Load type mapping
			this.LoadMapping(mobjTypeMappings, strTypeA, strTypeB);
		}

		/// <summary>
		/// Loads a common assembly path into th emappings.
		/// </summary>
		/// <param name="strAssemblyPath"></param>
		public void LoadCommonAssembly(string strAssemblyName)
		{
			// The mode strings must match the comparisons in LoadAssembly, which ignore case.
			this.LoadAssembly(strAssemblyName, "Common");
		}

		/// <summary>
		/// Loads a source assembly path into th emappings.
		/// </summary>
		/// <param name="strAssemblyPath"></param>
		public void LoadSourceAssembly(string strAssemblyName)
		{
			this.LoadAssembly(strAssemblyName, "Source");
		}

		/// <summary>
		/// Loads a target assembly path into th emappings.
		/// </summary>
		/// <param name="strAssemblyPath"></param>
		public void LoadTargetAssembly(string strAssemblyName)
		{
			this.LoadAssembly(strAssemblyName, "Target");
		}

		/// <summary>
		/// Loads a code assembly path into th emappings.
		/// </summary>
		/// <param name="strAssemblyPath"></param>
		public void LoadCodeAssembly(string strAssemblyName)
		{
			this.LoadAssembly(strAssemblyName, "Code");
		}

		/// <summary>
		/// Load a CLR assembly path and maps the types contained in to the mappings and types hashtable.
		/// </summary>
		/// <param name="strAssemblyPath"></param>
		private void LoadAssembly(string strAssemblyName, string strMode)
		{
			//Resolve given mode.
			bool blnCommon = strMode.Equals("Common", StringComparison.InvariantCultureIgnoreCase);
			// strMode cannot be null here. Equals is called on it, and an XPath attribute read
			// returns an empty string rather than null.
			bool blnSource = strMode.Equals("Source", StringComparison.InvariantCultureIgnoreCase);
			bool blnTarget = strMode.Equals("Target", StringComparison.InvariantCultureIgnoreCase);
			bool blnCode = strMode.Equals("Code", StringComparison.InvariantCultureIgnoreCase);
			// Only one flag can be true because each compares against a different literal. Unknown
			// survives only for an unrecognised mode.
			DOMAssemblyType enmDOMAssemblyType = DOMAssemblyType.Unknown;
			if (blnCode)
			{
				enmDOMAssemblyType = DOMAssemblyType.Code;
			}
			if (blnTarget)
			{
				enmDOMAssemblyType = DOMAssemblyType.Target;
			}
			if (blnSource)
			{
				enmDOMAssemblyType = DOMAssemblyType.Source;
			}
			// Common is checked last, so if the literals ever overlapped it would take precedence
			// over the others.
			if (blnCommon)
			{
				enmDOMAssemblyType = DOMAssemblyType.Common;
			}

			//Check if we need to resolve the type automatically.
			if (enmDOMAssemblyType == DOMAssemblyType.Unknown)
			{
				//Resolve type automatically.
				enmDOMAssemblyType = this.GetAssemblyType(strAssemblyName);
			}
			
			//Build assembly.
			DOMAssembly objDOMAssembly = this.GetAssembly(strAssemblyName, enmDOMAssemblyType);

			//Check that assembly was built.
			if (objDOMAssembly != null && !mobjLoadedAssemblies.Contains(objDOMAssembly))
			{
				//Check if we need to classifiy the assembly by the given mode
				if (blnCommon)
				{
					//Load into the common assemblies
					mobjCommonAssemblies.Add(objDOMAssembly);
				}
				else if (blnTarget)
				{
					//Load into the target assemblies
					mobjTargetAssemblies.Add(objDOMAssembly);
				}
				else if (blnSource)
				{
					//Load into the source assemblies
					mobjSourceAssemblies.Add(objDOMAssembly);
				}
				else if (blnCode)
				{
					//Load into the code assemblies
					mobjCodeAssemblies.Add(objDOMAssembly);
				}
				
				//Load all types from assembly.
				this.LoadAssembly(objDOMAssembly);
			}
		}
		
		/// <summary>
		/// Loads all types from an assembly.
		/// </summary>
		/// <param name="objDOMAssembly"></param>
		private void LoadAssembly(DOMAssembly objAssembly)
		{
			//Map all types
			foreach (DOMType objType in objAssembly.GetTypes())
			{
				//Get all types that matches the type name
				List<DOMType> objTypes = null;

				//Check if types with the same name exists
				if (!mobjTypesByFullName.TryGetValue(objType.FullName, out objTypes))
				{
					//Build a new list and load into type hash table.
					mobjTypesByFullName[objType.FullName] = objTypes = new List<DOMType>();
				}

				//Add to list
				objTypes.Add(objType);	

				//Register the type's namespace
				string strNamespaceName = objType.Namespace ?? string.Empty;
				if (!mobjNamespaces.ContainsKey(strNamespaceName))
				{
					mobjNamespaces[strNamespaceName] = new DOMNamespace(this, strNamespaceName);
				}
			}
			
			//Add to loaded assemblies list
			mobjLoadedAssemblies.Add(objAssembly);
		}

		/// <summary>
		/// Loads a mapping into a hashtable.
		/// </summary>
		/// <param name="objMappingss">Mapping hashtable.</param>
		/// <param name="strValueA"></param>
		/// <param name="strValueB"></param>
		private void LoadMapping(Dictionary<string, string> objMappingss, string strValueA, string strValueB)
		{
			// A pair is recorded only when both sides are non-empty, so a half-filled definition
			// is dropped without notice.
			if (!string.IsNullOrEmpty(strValueA) && !string.IsNullOrEmpty(strValueB))
			{
				//Load into mapping list.
				objMappingss[strValueA] = strValueB;
				// The reverse entry makes the mapping symmetric. For example, after "A" and "B",
				// looking up "B" gives "A". If both values are equal, one entry is written.
				objMappingss[strValueB] = strValueA;
			}
		}
		#endregion
		
		#region GetTypes
		/// <summary>
		/// Gets all the types that matches the specified type full name.
		/// </summary>
		/// <param name="strFullName">Full name matched type.</param>
		/// <returns>All native types that matches the name. (in most cases a single type will returned)</returns>
		public override DOMType[] GetTypes(string strFullName, DOMElement objContext)
		{
			//Clear types map
			List<DOMType> objTypes = null;

			//Check if types with the name exists
			if (mobjTypesByFullName.TryGetValue(strFullName, out objTypes))
			{
				//Build full types array.
				return objTypes.ToArray();
			}
			
			// When nothing matches, an empty array is returned rather than null, so callers can
			// iterate without a null check.
			return new DOMType[0];
		}
		#endregion

		#region GetNamespace
		/// <summary>
		/// Gets the namespace of the loaded types by its full name, or null if no loaded type has it.
		/// </summary>
		/// <param name="strNamespace">The namespace full name; null is the empty namespace.</param>
		public override DOMNamespace GetNamespace(string strNamespace)
		{
			DOMNamespace objNamespace = null;
			mobjNamespaces.TryGetValue(strNamespace ?? string.Empty, out objNamespace);
			return objNamespace;
		}
		#endregion

		#region Dispose methods
		/// <summary>
		/// Disposes the instance.
		/// </summary>
		protected override void Dispose()
		{
			//Call super dispose
			base.Dispose();

			//Clear database.
			if (mobjDatabase != null)
			{
				((IDisposable)mobjDatabase).Dispose();
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// ToArray returns a snapshot, so assemblies loaded later do not appear in an array already
		/// handed out.
		/// </summary>
		public DOMAssembly[] Assemblies
		{
			get
			{
				return mobjLoadedAssemblies.ToArray();
			}
		}
		/// <summary>
		/// Returns the mapping's database.
		/// </summary>
		public override DOMDatabase Database
		{
			get
			{
				return mobjDatabase;
			}
		}
		#endregion

		#region GetType(Type objType)

		/// <summary>
		/// Returns a type mapping based on a type.
		/// </summary>
		/// <param name="objType">Specifies the .Net type.</param>
		/// <returns>A type mapping is this mapping exists.</returns>
		public override DOMType GetTargetType(DOMType objSourceType)
		{
			//Check that there is a source type.
			if (objSourceType != null)
			{
				//Check if this mapping is of source type.
				if (objSourceType.IsSource)
				{
					//Try to get target type name from this file's type and namespace mappings, then by mapping name.
					string strTargetTypeName;
					string strTargetNamespace;
					if (!mobjTypeMappings.TryGetValue(objSourceType.FullName, out strTargetTypeName))
					{
						if (!string.IsNullOrEmpty(objSourceType.Namespace) && mobjNamespaceMappings.TryGetValue(objSourceType.Namespace, out strTargetNamespace))
						{
							strTargetTypeName = String.Format("{0}.{1}", strTargetNamespace, GetTypeNameWithNesting(objSourceType));
						}
						else
						{
							strTargetTypeName = this.GetTargetTypeName(objSourceType);
						}
					}

					//Check if we have a target type name.
					if (!string.IsNullOrEmpty(strTargetTypeName))
					{
						//Iterate logged target assemblies.
						foreach (DOMAssembly objDOMAssembly in mobjTargetAssemblies)
						{
							//Get type by name.
							DOMType objTargetDOMType = objDOMAssembly.GetType(strTargetTypeName, null);

							//Check that a target type was returned.
							if (objTargetDOMType != null)
							{
								// The first target assembly that contains the name wins, so the
								// load order of target assemblies decides between duplicates.
								return objTargetDOMType;
							}
						}
					}
				}
				else
				{
					// Non-source types (common, target, code or unknown) map to themselves.
					return objSourceType;
				}
			}
			
			//No type could be build.
			return null;
		}

		/// <summary>
		/// Indicates if the given entity type is mapped to another type in the target.
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		public override bool IsMappedType(DOMType objType)
		{
			// Because non-source types return themselves, every non-null non-source type counts as
			// mapped. Null and unresolved source types do not.
			return this.GetTargetType(objType) !=  null;
		}
		#endregion

		#region GetAssembly
		/// <summary>
		/// Gets a DOMAssembly instance based on and assmebly name and application domain.
		/// </summary>
		/// <param name="strAssemblyName">Assembly identity string.</param>
		/// <param name="objAppDomain">Application domain.</param>
		/// <returns>Null if assembly could not have been built. Otherwise DOMAssembly instance.</returns>
		private DOMAssembly GetAssembly(string strAssemblyName, DOMAssemblyType enmAssemblyType)
		{
			// AssemblyName parses the display name and throws on a malformed string.
			AssemblyName objAssemblyName = new AssemblyName(strAssemblyName);
			// Assembly.Load throws when the assembly cannot be found, so a failure surfaces as an
			// exception to the caller.
			Assembly objAssembly = Assembly.Load(objAssemblyName);
			if (objAssembly != null)
			{
				// This creates a new wrapper on every call without checking the cache. The
				// Contains check in the caller is what prevents its types from being indexed
				// twice.
				return new CLRAssembly(this, enmAssemblyType, objAssembly);
			}
			return null;
		}
		#endregion

		#region Log
		/// <summary>
		/// Logs a wrning message.
		/// </summary>
		/// <param name="strMessage"></param>
		/// <param name="objArugments"></param>
		public override void Log(string strMessage, params object[] objArguments)
		{
			// The message is a composite format string, so a literal brace in it must be doubled
			// or string.Format throws.
			Console.WriteLine(string.Format(strMessage, objArguments));
		}
		#endregion

		#region GetAssembly
        /// <summary>
        /// Returns null for any type that is not a CLRType or that has no reflection Type behind
        /// it.
        /// </summary>
        public override DOMAssembly GetAssembly(DOMType objType)
		{
			CLRAssembly objCLRAssembly = null;
			if (objType is CLRType)
			{
				Type objCLRType = ((CLRType)objType).Type;
				if (objCLRType != null)
				{
					// The role comes from the assembly's full name. The wrapper is taken from the
					// cache or created and indexed there.
					objCLRAssembly = this.GetAssembly(objCLRType.Assembly, this.GetAssemblyType(objCLRType.Assembly));
				}
			}
			return objCLRAssembly;
		}

		private DOMAssemblyType GetAssemblyType(Assembly objAssembly)
		{
			if (objAssembly != null)
			{
				// Resolution is by display name only, and a null assembly yields Unknown.
				return this.GetAssemblyType(objAssembly.FullName);
			}
			return DOMAssemblyType.Unknown;
		}
        #endregion

        #region GetAssembly
        internal CLRAssembly GetAssembly(Type objType)
        {
            // objType must not be null, because its Assembly is read directly.
            return this.GetAssembly(objType.Assembly, this.GetAssemblyType(objType.Assembly));
        }

        /// <summary>
        /// Try to get an assembly from internal collection. If not found build and append to collection.
        /// </summary>
        /// <param name="enmAssemblyType"></param>
        /// <param name="strAssemblyName"></param>
        /// <param name="strAssemblyCultureInfo"></param>
        /// <param name="strAssemblyPublicKeyToken"></param>
        protected CLRAssembly GetAssembly(Assembly objAssembly, DOMAssemblyType enmAssemblyType)
        {
            //Try to get assembly from cache.
            CLRAssembly objCLRAssembly = null;
            // This is a linear scan that compares reflection assemblies by reference. The cost
            // grows with the number of loaded assemblies.
            foreach (DOMAssembly objAsmyblyCompareTo in mobjLoadedAssemblies)
            {
                if (objAsmyblyCompareTo is CLRAssembly && objAssembly == ((CLRAssembly)objAsmyblyCompareTo).Assembly)
                {
                    objCLRAssembly = (CLRAssembly)objAsmyblyCompareTo;
                    break;
                }
            }
            //Not found?
            if (objCLRAssembly == null)
            {
                //Create new assembly object.
                objCLRAssembly = new CLRAssembly(this, enmAssemblyType, objAssembly);

                // Indexing a new wrapper adds it to the loaded list, so later calls for the same
                // assembly find it in the scan above. It is not added to any role list.
                LoadAssembly(objCLRAssembly);
            }

            //Return native type wrapper: assembly
            return objCLRAssembly;
        }
		#endregion

		#region GetEntityFromObject
		/// <summary>
		/// Gets a mappings common entity from an assembly dynamic object instance.
		/// </summary>
		/// <param name="objInstance"></param>
		/// <param name="strAssemblyName"></param>
		/// <returns></returns>
		public override DOMEntity GetEntityFromObject(object objInstance, DOMElement objContext)
		{
			//Cast to CLR type.
			Type objType = objInstance as Type;

			//Check if object is a type.
			if (objType != null)
			{
				// Returns null rather than falling back to the base lookup when the type cannot be
				// wrapped.
				DOMType objDOMType = this.GetType(objType, objContext);

				if (objDOMType != null)
				{
					return objDOMType;
				}

				//Type not found.
				return null;
			}
			
			//Cast to CLR member.
			MemberInfo objMemberInfo = objInstance as MemberInfo;

			//Check if object is a type.
			if (objMemberInfo != null)
			{
				//Member wrapper.
				CLRType objCLRType = this.GetType(objMemberInfo.DeclaringType, objContext) as CLRType;

				//Check if member exists.
				if (objCLRType != null)
				{
					//Get member code reference.
					return objCLRType.GetMemberCodeReference(objMemberInfo);	
				}

				//Member not found.
				return null;
			}
			
			//Call sper method.
			return base.GetEntityFromObject(objInstance, objContext);
		}
		#endregion

		#region GetTypes
		/// <summary>
		/// Gets the native Type from a reflection type.
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		public override DOMType GetType(Type objType, DOMElement objContext)
		{
			//Try to find native type.
			DOMType objDOMType = null;

			//Check if valid type.
			if (objType != null)
			{
                //Check if we are dealing with a generics paremters.
                if (!objType.IsGenericParameter)
                {
                    //Get native accelbmy wrapper.
                    CLRAssembly objDOMAssembly = this.GetAssembly(objType.Assembly, this.GetAssemblyType(objType.Assembly));
                    // The cache lookup either finds or creates a wrapper and never returns null,
                    // so this check only guards against changes to that behaviour.
                    if (objDOMAssembly != null)
                    {
                        //Get native type wrapper.
                        objDOMType = objDOMAssembly.GetType(objType);
                    }
                }
                else
                {
                    // Generic parameters have no declaring assembly to wrap, so they are resolved
                    // through the generic argument path instead.
                    return this.GetGenericArgumentType(objType);
                }
			}
			
			//Retuen native type wrapper: assembly
			return objDOMType;
		}
		#endregion
	}
}
