using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using System.Collections;
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Resolves assemblies.
	/// </summary>
    internal class ILAssemblyResolver :BaseAssemblyResolver
	{
        /// <summary>
        /// The ASM name to asm assembly mapping.
        /// </summary>
		private readonly IDictionary<string, AssemblyDefinition> mobjCache;

        /// <summary>
        /// The mappings instance.
        /// </summary>
		private readonly ILMappings mobjILMappings;

        #region ILAssemblyResolver Members

        /// <summary>
        /// Initializes a new instance of the <see cref="ILAssemblyResolver"/> class.
        /// </summary>
        /// <param name="objILMappings">The Mappings instance.</param>
		public ILAssemblyResolver(ILMappings objILMappings)
			:
				base()
		{
			this.mobjCache = new Dictionary<string, AssemblyDefinition>();
			this.mobjILMappings = objILMappings;
		}	

        #endregion ILAssemblyResolver Members

        #region IAssemblyResolver Members

        #region Resolve

        /// <summary>
        /// Resolves an <see cref="AssemblyDefinition"/> from a given <see cref="AssemblyNameReference"/>.
        /// </summary>
        /// <param name="name">The <see cref="AssemblyNameReference"/> to resolve.</param>
        /// <returns>The <see cref="AssemblyDefinition"/> matching the <see cref="AssemblyNameReference"/>.</returns>
        public override AssemblyDefinition Resolve(AssemblyNameReference name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            AssemblyDefinition objAssemblyDefinition;
            // Cached by full name, so a name resolved once, including a placeholder, is returned
            // on every later request.
            if (this.mobjCache.TryGetValue(name.FullName, out objAssemblyDefinition))
            {
                return objAssemblyDefinition;
            }

            // Assemblies already loaded by the mappings come first, so the same definition is
            // shared instead of being read again.
            if (!this.TryGetLoadedAssembly(name.FullName, out objAssemblyDefinition))
            {
                try
                {
                    objAssemblyDefinition = base.Resolve(name);
                }
                catch
                {
                    //HACK: Sometimes the assembly loading fails (for SOME reason) - Therefore will create it manually.
                    AssemblyNameDefinition objAssemblyName = new AssemblyNameDefinition(name.Name, name.Version);
                    objAssemblyName.PublicKeyToken = name.PublicKeyToken;
                    objAssemblyName.Culture = name.Culture;
                    objAssemblyDefinition = AssemblyDefinition.CreateAssembly(objAssemblyName, "MissingModule", ModuleKind.Dll);                	
                }
            }

        	// Successful and placeholder results are both cached, so a failing name is not
        	// retried.
        	this.mobjCache[name.FullName] = objAssemblyDefinition;
            return objAssemblyDefinition;
        }

		/// <summary>
		/// Tries the get assembly from loaded assemblies.
		/// </summary>
		/// <param name="strAssemblyName">Name of the assembly.</param>
		/// <param name="objAssembly">The obj assembly.</param>
		/// <returns></returns>
		private bool TryGetLoadedAssembly(string strAssemblyName, out AssemblyDefinition objAssembly)
		{
			ILAssembly objILAssembly = this.mobjILMappings.GetLoadedAssembly(strAssemblyName) as ILAssembly;
			if (objILAssembly != null)
			{
				objAssembly = objILAssembly.Assembly;
				// An entry may hold only a module; its owning assembly is used then, and a missing
				// module counts as not loaded.
				if (objAssembly == null)
				{
					ModuleDefinition objModule = objILAssembly.Module;
					if (objModule != null)
					{
						objAssembly = objModule.Assembly;
						return (objAssembly != null);
					}
					return false;
				}
				return true;
			}
			objAssembly = null;
			return false;
		}
		#endregion Resolve
		#region Register

		/// <summary>
		/// Registers an assembly.
		/// </summary>
		/// <param name="assembly">The assembly to register.</param>
		protected void RegisterAssembly(AssemblyDefinition assembly)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
			string strFullName = assembly.Name.FullName;
			// The first registration wins; a later assembly with the same full name is ignored.
			if (this.mobjCache.ContainsKey(strFullName))
			{
				return;
			}
			this.mobjCache[strFullName] = assembly;
		}

		#endregion Register

        #endregion IAssemblyResolver Members
    }
}
