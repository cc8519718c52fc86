using System;
using System.Collections.Generic;
using System.Reflection;
using Gizmox.SoldeLia.Migration.Common.Providers;
using System.Linq;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Represents an assembly.
	/// </summary>
	internal class CLRAssembly : DOMAssembly
	{
		/// <summary>
		/// Private field used by <see cref="Assembly" />
		/// </summary>
		private readonly Assembly mobjAssembly;

		/// <summary>
		/// private field used by <see cref="GetTypes"/>
		/// </summary>
		private Dictionary<Type, DOMType> mobjTypes;

		/// <summary>
		/// Ctor
		/// </summary>
		internal CLRAssembly(DOMMappings objMappings, DOMAssemblyType enmAssemblyType, Assembly objAssembly) : base(objMappings, enmAssemblyType)
		{
			if(objAssembly == null)
			{
				throw new ArgumentNullException("objAssembly");
			}

			this.mobjAssembly = objAssembly;
		}

		/// <summary>
		/// Gets the assembly element that owns this instance.
		/// </summary>
		public override DOMType OwnerElement
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the location of the assembly file module.
		/// </summary>
		public override string AssemblyFile
		{
			get
			{
				return  this.mobjAssembly.CodeBase;
			}
		}

		/// <summary>
		/// Gets the runtime instance of the element.
		/// </summary>
		public override object Instance
		{
			get
			{
				return this.mobjAssembly;
			}
		}

		/// <summary>
		/// Returns an instance of a DOM type that represent the type name requested.
		/// </summary>
		public override DOMType GetType(string strTargetTypeName, DOMElement objContext)
		{
			Type objSourceType = this.mobjAssembly.GetType(strTargetTypeName);
			if(objSourceType != null)
			{
				return this.GetType(objSourceType);
			}

			return null;
		}

		/// <summary>
		/// Gets the full name of the assembly, which also includes its version number, culture, and public key.
		/// </summary>
		public override string FullName
		{
			get { return mobjAssembly.FullName; }
		}

		/// <summary>
		/// Gets the Microsoft .Net assembly instance.
		/// </summary>
		internal Assembly Assembly
		{
			get { return this.mobjAssembly; }
		}

		/// <summary>
		/// Returns the types defined in this assembly.
		/// </summary>
		public override DOMType[] GetTypes()
		{
			this.EnsureTypes();

			return this.mobjTypes.Values.ToArray();
		}

		/// <summary>
		/// Loads the visible types of the assembly on first use.
		/// </summary>
		private void EnsureTypes()
		{
			if(this.mobjTypes == null)
			{
				this.mobjTypes = new Dictionary<Type, DOMType>();

				//Get all visible types in this assembly
				Type[] objTypes = GetAssemblyTypes(this.mobjAssembly);
				foreach(Type objType in objTypes)
				{
					//Check if it's a visible type
					if(IsVisible(objType))
					{
						// Only visible types are cached here; generic definitions outside this set
						// are added on demand by GetType(Type).
						this.mobjTypes[objType] = new CLRType(this.Mappings, objType);
					}
				}
			}
		}

		private static Type[] GetAssemblyTypes(Assembly objAssembly)
		{
			try
			{
				return objAssembly.GetTypes();
			}
			catch (System.Reflection.ReflectionTypeLoadException objFullTypeLoadException)
			{
				// When some types fail to load, GetTypes throws and the exception carries the
				// types that did load, with null in place of each failed one.
				Type[] arrLoadedTypes = objFullTypeLoadException.Types;
				List<Type> objLoadedTypeList = new List<Type>();
				foreach (Type objType in arrLoadedTypes)
				{
					if (objType != null)
					{
						// Reading IsNested forces resolution of the declaring type; a type that
						// throws here is dropped so later reflection on it cannot fail.
						try
						{
							// ReSharper disable UnusedVariable
							bool blnIsNested = objType.IsNested;
							// ReSharper restore UnusedVariable
							objLoadedTypeList.Add(objType);
						}
						catch 
						{
						}
					}
				}
				// A partially loadable assembly still yields its usable types instead of none.
				return objLoadedTypeList.ToArray();
			}
			
		}

		/// <summary>
		/// Check if an instance of Type is visible from this assembly.
		/// </summary>
		private static bool IsVisible(Type objType)
		{
			//For nested types, we'll check the types declaring type visibility
			if(objType.IsNestedFamily || objType.IsNestedPublic)
			{
				// A protected or public nested type counts as visible exactly when its declaring
				// type does; other nested types fall through to IsPublic, which is false for them.
				return IsVisible(objType.DeclaringType);
			}

			return objType.IsPublic;
		}

		/// <summary>
		/// Returns the hash code of the underlying assembly.
		/// </summary>
		public override int GetHashCode()
		{
			return this.mobjAssembly.GetHashCode();
		}

        /// <summary>
        ///     Returns the display name of the underlying assembly.
        /// </summary>
        public override string ToString()
        {
            return mobjAssembly.ToString();
        }


		/// <summary>
		/// Gets the code base of the assembly.
		/// </summary>
		public override string CodeFile
		{
			get { return this.mobjAssembly.CodeBase; }
		}

		/// <summary>
		/// Returns the DOM type that represents the given runtime type.
		/// </summary>
		internal DOMType GetType(Type objCLRType)
		{
			// The cache must exist before the lookups below, which read and write it.
			EnsureTypes();

			if (objCLRType == null)
			{
				return null;
			}
			if (objCLRType.IsGenericParameter)
			{
				return Mappings.GetGenericArgumentType(objCLRType);
			}
			else if (objCLRType.IsGenericType && objCLRType.IsGenericTypeDefinition)
			{
				DOMType objType;
				if (!mobjTypes.TryGetValue(objCLRType, out objType))
				{
					// Generic definitions are cached so every constructed form of one definition
					// maps back to the same DOM type.
					mobjTypes[objCLRType] = objType = new CLRType(this.Mappings, objCLRType);
				}
				return objType;
			}
			else if (objCLRType.IsGenericType && !objCLRType.IsGenericTypeDefinition)
			{
				// A constructed generic such as List<int> is built from its cached definition plus
				// each argument mapped in turn; if the definition maps to null, null is returned.
				DOMType objType = GetType(objCLRType.GetGenericTypeDefinition());
				if (objType != null)
				{
					List<DOMType> objArguments = new List<DOMType>();
					foreach (Type objArgument in objCLRType.GetGenericArguments())
					{
						// An argument that cannot be mapped is added as null rather than skipped,
						// so argument positions stay aligned.
						objArguments.Add(GetType(objArgument));
					}
					objType = objType.MakeGenericType(objArguments.ToArray());
				}
				return objType;
			}
			else if (objCLRType.IsArray)
			{
				// Arrays, by-ref and pointer types are built from their element type; any unmapped
				// element makes the whole result null.
				DOMType objType = GetType(objCLRType.GetElementType());
				if (objType != null)
				{
					objType = objType.MakeArrayType();
				}
				return objType;
			}
			else if (objCLRType.IsByRef)
			{
				DOMType objType = GetType(objCLRType.GetElementType());
				if (objType != null)
				{
					objType = objType.MakeByRefType();
				}
				return objType;
			}
			else if (objCLRType.IsPointer)
			{
				DOMType objType = GetType(objCLRType.GetElementType());
				if (objType != null)
				{
					objType = objType.MakePointerType();
				}
				return objType;
			}
			else
			{
				DOMType objType;
				// Types not in the cache, such as non-visible or foreign types, give null.
				mobjTypes.TryGetValue(objCLRType, out objType);
				return objType;
			}
		}
	}
}
