/*
 * Tests the reflection-based mappings provider against a small assembly compiled from source the
 * first time it is needed. CompileSample writes that assembly to a fresh temp folder and hooks
 * AssemblyResolve so that later loads by its simple name find the file. NewMappings forces the
 * compile, writes the given XML sections into a mappings file and builds a CLRMappings over it.
 * The tests then load the sample, fetch its types by full name, and check method names, override
 * links, IL references, assembly modes, type mappings and the database report.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;
using Microsoft.CSharp;
using Xunit;

namespace AssessmentTool.Tests
{
	/// <summary>
	/// The reflection-based provider: a mappings file read by CLRMappings, a sample assembly
	/// compiled into a temp folder and loaded by name, and its types, methods and code.
	/// </summary>
	public class CLRMappingsTests
	{
		/// <summary>
		/// The simple name the compiled file carries, and the name the resolve handler compares
		/// requested names against.
		/// </summary>
		private const string SampleAssemblyName = "ClrProviderSample";

		/// <summary>
		/// Derived overrides a virtual method with a base call and reads a field of a nested type,
		/// Base adds a non-virtual method, and ToString overrides a framework method, so the
		/// override and IL tests each have a case.
		/// </summary>
		private const string SampleSource = @"
namespace ClrSample.Core
{
	public class Base
	{
		public virtual int Compute(string s) { return s.Length; }
		public void Plain() { }
	}
	public class Derived : Base
	{
		public override int Compute(string s) { return new Inner().Count + base.Compute(s); }
		public override string ToString() { return ""Derived""; }
		public class Inner { public int Count; }
	}
}";

		/// <summary>
		/// The sample is compiled once; Assembly.Load finds it by name through AssemblyResolve.
		/// </summary>
		private static readonly Lazy<string> mobjSampleFile = new Lazy<string>(CompileSample);

		private static string CompileSample()
		{
			string strFile = Path.Combine(NewFolder(), SampleAssemblyName + ".dll");
			CompilerParameters objParameters = new CompilerParameters(new string[] { "System.dll" }, strFile);
			CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(objParameters, SampleSource);
			// Warnings are ignored and only the first error's text is thrown; because the Lazy
			// caches that exception, every later test fails with it.
			if (objResults.Errors.HasErrors)
			{
				throw new InvalidOperationException(objResults.Errors[0].ToString());
			}
			// Registered once, since the Lazy runs this method once; any other name returns null,
			// which leaves that assembly to the runtime's other resolution.
			AppDomain.CurrentDomain.AssemblyResolve += (objSender, objArgs) =>
				new AssemblyName(objArgs.Name).Name == SampleAssemblyName ? Assembly.LoadFrom(strFile) : null;
			return strFile;
		}

		private static string NewFolder()
		{
			// The N format gives 32 hex digits without hyphens, so each call makes a folder that
			// no other test shares.
			string strFolder = Path.Combine(Path.GetTempPath(), "clr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			return strFolder;
		}

		/// <summary>
		/// Writes the given sections into a mappings file and reads it with a new CLRMappings
		/// whose database (deferred loading) sits beside it.
		/// </summary>
		private static CLRMappings NewMappings(string strSections)
		{
			// Compiles the sample on first use, so the assembly entries below can load it.
			_ = mobjSampleFile.Value;
			string strFolder = NewFolder();
			string strMappingsFile = Path.Combine(strFolder, "Mappings.xml");
			// The sections are wrapped in one root element; an empty string gives an empty
			// Mappings element, which the override test uses.
			File.WriteAllText(strMappingsFile, "<Mappings>" + strSections + "</Mappings>");
			return new CLRMappings(strMappingsFile, strFolder, "clr", true, true);
		}

		private static DOMType GetSampleType(CLRMappings objMappings, string strName)
		{
			// Single throws unless exactly one type has this full name, so a load that is missing
			// or duplicated fails here.
			return objMappings.GetTypes("ClrSample.Core." + strName, null).Single();
		}

		[Fact]
		public void LoadCodeAssembly_IndexesTypesMethodsAndCode_AndTheDatabaseReportsThem()
		{
			CLRMappings objMappings = NewMappings(
				"<Namepsaces><Namespace ValueA=\"ClrSample.Core\" ValueB=\"ClrSample.Web\" /></Namepsaces>" +
				"<Types><Type ValueA=\"ClrSample.Core.Base\" ValueB=\"ClrSample.Web.Base\" /></Types>" +
				"<Assemblies><Assembly Value=\"mscorlib\" Mode=\"Common\" /></Assemblies>");
			objMappings.LoadCodeAssembly(SampleAssemblyName);

			DOMType objDerived = GetSampleType(objMappings, "Derived");
			Assert.Equal(DOMAssemblyType.Code, objDerived.Assembly.AssemblyType);
			Assert.Equal("ClrSample.Core", objMappings.GetNamespace("ClrSample.Core").FullName);

			DOMMethod objCompute = objDerived.GetMethod("Compute");
			DOMMethod objBaseCompute = GetSampleType(objMappings, "Base").GetMethod("Compute");
			Assert.IsType<CLRMethod>(objCompute);
			// The full name is the type, two colons, the method name, the parameter types in
			// parentheses, a colon and the return type.
			Assert.Equal("ClrSample.Core.Derived::Compute(System.String):System.Int32", objCompute.FullName);
			// Same checks identity: the override link returns the very object that GetMethod gives
			// for Base.Compute.
			Assert.Same(objBaseCompute, objCompute.GetOverridedMethod());

			// The IL references the base method and a field of a nested public type.
			DOMCode objCode = objCompute.GetCode();
			Assert.Contains(objCode, objInstruction => objInstruction.Entity == objBaseCompute);
			Assert.Contains(objCode, objInstruction => objInstruction.Entity is DOMField &&
				((DOMField)objInstruction.Entity).DeclaringType.FullName == "ClrSample.Core.Derived+Inner");

			DOMDatabase objDatabase = objMappings.Database;
			objDatabase.LoadTypes(objDerived.Assembly);
			Assert.Contains(objDatabase.CodeTypes, objType => objType.Name == "Derived");
			DOMDatabaseReport objReport = objDatabase.CreateReport(null);
			Assert.Contains(objReport.TotalReportEntities, objEntity => objEntity.Entity is DOMDatabaseType && ((DOMDatabaseType)objEntity.Entity).Name == "Derived");
		}

		[Theory]
		[InlineData("ClrSample.Core.Base", "System.Text.StringBuilder")]
		[InlineData("System.Text.StringBuilder", "ClrSample.Core.Base")]
		public void TypeMapping_IsReadInEitherOrder(string strValueA, string strValueB)
		{
			CLRMappings objMappings = NewMappings(
				"<Types><Type ValueA=\"" + strValueA + "\" ValueB=\"" + strValueB + "\" /></Types>" +
				"<Assemblies><Assembly Value=\"" + SampleAssemblyName + "\" Mode=\"Source\" /><Assembly Value=\"mscorlib\" Mode=\"Target\" /></Assemblies>");

			// The sample is the Source assembly and mscorlib the Target, so both rows map Base to
			// StringBuilder, whichever attribute holds which name.
			DOMType objTarget = objMappings.GetTargetType(GetSampleType(objMappings, "Base"));

			Assert.NotNull(objTarget);
			Assert.Equal("System.Text.StringBuilder", objTarget.FullName);
		}

		[Theory]
		[InlineData("target", "Target")]
		[InlineData("", "Source")]
		public void AssemblyMode_IsTakenFromTheEntry_ElseFromTheAssemblyName(string strMode, string strExpected)
		{
			// A lower-case target still gives Target, and an empty Mode gives Source for this
			// sample.
			CLRMappings objMappings = NewMappings(
				"<Assemblies><Assembly Value=\"" + SampleAssemblyName + "\" Mode=\"" + strMode + "\" /></Assemblies>");

			Assert.Equal(strExpected, objMappings.Assemblies.Single().AssemblyType.ToString());
		}

		[Fact]
		public void GetOverridedMethod_FollowsTheBaseDefinition_AndIsNullForASlotsOwnDeclaration()
		{
			CLRMappings objMappings = NewMappings(string.Empty);
			objMappings.LoadCodeAssembly(SampleAssemblyName);
			DOMType objBase = GetSampleType(objMappings, "Base");

			// ToString's base definition is in mscorlib, so the link crosses into another
			// assembly.
			DOMMethod objOverrided = GetSampleType(objMappings, "Derived").GetMethod("ToString").GetOverridedMethod();

			Assert.Equal("System.Object::ToString():System.String", objOverrided.FullName);
			// Compute on Base opens its own virtual slot and Plain is not virtual, so neither has
			// an overridden method.
			Assert.Null(objBase.GetMethod("Compute").GetOverridedMethod());
			Assert.Null(objBase.GetMethod("Plain").GetOverridedMethod());
		}
	}
}
