using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Base for every assembly model. The assembly type is set at construction and drives IsCode
	/// and IsSource, so changing it later changes how the assembly is classified.
	/// </summary>
	abstract class DOMAssembly : DOMElement 
	{
		#region C'Tor/D'Tor...
		public DOMAssembly(DOMMappings objMappings, DOMAssemblyType enmAssemblyType) :base(objMappings)
		{
			this.menmAssemblyType = enmAssemblyType;
		}
		#endregion C'Tor/D'Tor

		#region GetType...
		/// <summary>
		/// Gets a type defined in this assembly by its name
		/// </summary>
		/// <param name="strTargetTypeName">The name of the type to retrieve.</param>
		/// <param name="objContext">The type context element.</param>
		/// <returns>If successful, returns the type uniquly identified by strTypeName, otherwise, returns null.</returns>
		public abstract DOMType GetType(string strTargetTypeName, DOMElement objContext);
	
		/// <summary>
		/// Gets all types defined in this assembly
		/// </summary>
		/// <returns>The types defined in this assembly.</returns>
		public abstract DOMType[] GetTypes();
		#endregion GetType...

		#region AssemblyType
		private DOMAssemblyType menmAssemblyType;
		public DOMAssemblyType AssemblyType
		{ 
			get{return this.menmAssemblyType;}
			set{this.menmAssemblyType=value;}
		}
		#endregion AssemblyType

		#region Language
		/// <summary>
		/// Unknown unless a subclass knows the source language of the assembly.
		/// </summary>
		public virtual DOMCodeLanguage Language
		{ 
			get{return DOMCodeLanguage.Unknown;}
		}
		#endregion Language

		#region ShortName
		private string mstrShortName;
		public string ShortName
		{ 
			get
			{
				// The short name is derived once from FullName and cached, so it assumes FullName
				// does not change after first use.
				if (mstrShortName == null)
				{
					mstrShortName = DOMMappings.GetShortAssemblyName(this.FullName);
				}

				return mstrShortName;
			}
		}
		#endregion ShortName



		#region GetGlobalProperty
		/// <summary>
		/// Gets a global property which is ohter then the default properties
		/// </summary>
		/// <param name="strProperty">The name of the property to retrieve</param>
		/// <returns>The property object or null if the property does not exist</returns>
		public override string GetGlobalProperty(String strProperty)
		{
			return this.Mappings.GetGlobalProperty(strProperty);
		}
		#endregion GetGlobalProperty

		#region AssemblyFile
		/// <summary>
		/// Gets the full path of the file on the disk that the current element described
		/// </summary>
		public abstract String AssemblyFile { get; }
		#endregion AssemblyFile

		#region AssemblyReferences
		/// <summary>
		/// Gets all other assembly objects that this assemby refers to.
		/// </summary>
		public virtual DOMAssembly[] AssemblyReferences
		{ 
			// A fresh empty array on each call; subclasses that can read references override this.
			get{return new DOMAssembly[0];}
		}
		#endregion AssemblyReferences

		#region GetSuggestedAssemblyType
		/// <summary>
		/// Asks the mappings for the type they suggest for this assembly; this does not change
		/// AssemblyType.
		/// </summary>
		public DOMAssemblyType GetSuggestedAssemblyType()
		{
			return this.Mappings.GetAssemblyType(this.FullName);
		}
		#endregion GetSuggestedAssemblyType

		#region IsCode
		public override bool IsCode
		{ 
			get{return this.menmAssemblyType == DOMAssemblyType.Code;}
		}
		#endregion IsCode
		
		#region IsSource
		public override bool IsSource
		{ 
			get{return this.menmAssemblyType == DOMAssemblyType.Source;}
		}
		#endregion IsSource

		#region MappingSolution
		public override DOMMappingSolution MappingSolution
		{ 
			// Assemblies carry no mapping solution of their own.
			get{return DOMMappingSolution.Empty;}
		}
		#endregion MappingSolution

		#region ToString()
		public override String ToString() 
		{
			return this.FullName;
		}
		#endregion ToString()
	}
}
