using System;


using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Gizmox.SoldeLia.Migration.Common
{
	#region Delegates

	internal delegate void DOMDatabaseQueryLogHandler(object sender, DOMDatabaseQueryLogEventArgs args);
	#endregion

	#region Interfaces & abstracts

	internal interface IDOMDatabaseResultsFilter
	{
		bool IsTypeResultsFiltered(DOMDatabaseTypeResults objTypeResults);
	}

	#endregion
	#region Query interfaces

    internal interface IDOMDatabaseQueryElement
	{
        bool IsQuery
		{
			get;
		}
	}
	#endregion

	#region Enums

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMDatabaseEntityKind
	{
		Unknown = 0,
		Property,
		Event,
		Field,
		Enum,
		Method,
		Type,
		Variable,
		Parameter,
		Code,
		MemberVariable,
		CodeReference,
		CodeInstuction,
		CodeParameter,
		CodeError,
		Attribute,
		AttributeArgument
	}

	/// <summary>
	/// Bit values that combine, for example Files | Registry = 3; a long base leaves room for
	/// values above 32 bits.
	/// </summary>
	internal enum DOMEntityCategory : long
	{
		None = 0,
		Files = 1,
		Registry = 2,
		DataSets = 4
	}

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMTypeStatus
	{
		Common,
		Source,
		Mapped,
		Absent,
		Missing,
		Unknown
	}

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMAssemblyType
	{
		Unknown,
		Source,
		Code,
		Target,
		Common,
		Missing,
		Special
	}

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMTypeKind
	{
		UserControl,
		Form,
		Control,
		AxControl,
		ComObject,
		Other,
		Unknown,
	}

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMDatabaseTypeKind
	{
		Unknown,
		Class,
		Interface,
		Delegate,
		Enum,
		Struct,
	}

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMDatabaseModifiers : long
	{
		None = 0,
		Public = 1,
		Protected = 2,
		Internal = 4,
		Private = 8,
		Abstract = 16,
		Const = 32,
		Override = 64,
		Readonly = 128,
		Sealed = 256,
		Static = 512,
		Virtual = 1024,
		InvariantStatic = 2048,
		CanRead = 4096,
		CanWrite = 8192,
		HasParams = 16384,
		IsArray = 32768,
		IsPointer = 65536,
		IsByRef = 131072,
		IsNullable = 262144,
		IsMissing = 524288,
		IsImplied = 1048576,
		IsMissingReference = 2097152,
		IsDllImport = 4194304,
		IsComImport = 8388608,
		IsActiveX = 16777216,
		IsSource = 33554432,
		IsCode = 67108864,
		IsMapped = 134217728,
		IsCommon = 268435456,
		IsProblematicModalCode = 536870912,
		IsDirectCodeAccess = 1073741824,
		/// <summary>
		/// From this flag on, values pass the Int32 range, which is why the enum is based on long;
		/// a column or variable of type int would silently lose these bits.
		/// </summary>
		IsValueType = 2147483648,
		IsRegistyEntity = 4294967296,
		IsFileEntity = 8589934592,

	}


    internal interface IDOMDatabaseReportClient
    {

		void Log(string strMessage);

		/// <summary>
		/// Call this before SetProgress so that progress values fall inside the range.
		/// </summary>
		void SetProgressRange(int intMinimumValue, int intMaximumValue);

		void SetProgress(int intProgress);

	}

	#endregion


	#region DOMType
	#region Enums

	/// <summary>
	/// Starts at 1, so a default of 0 is not any entity type.
	/// </summary>
	internal enum DOMEntityType
	{
		Type = 1,
		Method = 2,
		Property = 3,
		Field = 4,
		Event = 5,
	}
	#endregion

	#endregion


	#region DOMDatabaseQueryNameComparison

	/// <summary>
	/// Match modes combine, for example IgnoreCase | StartsWith = 5; the Add*Prefix bits match
	/// accessor names built by putting get_, set_, add_ or remove_ in front.
	/// </summary>
	[Flags]
	internal enum DOMDatabaseQueryNameComparison
	{
		Normal = 0,
		IgnoreCase = 1,
		EndsWith = 2,
		StartsWith = 4,
		Contains = 8,
		AddGetPrefix = 16,
		AddSetPrefix = 32,
		AddAddPrefix = 64,
		AddRemovePrefix = 128
	}

	#endregion


	#region DOMDatabaseStatus

	//Importante - We can add members only as they are saved to a string value.
	// if we change value, all scripts that refers to the value should be changed te
	internal enum DOMDatabaseStatus
	{
		Unkown,
		Unmapped,
		Loading,
		Loaded,
		Mapped,
		Mapping
	}

	#endregion
}
