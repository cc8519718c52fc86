using System;
using System.CodeDom.Compiler;
using System.IO;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;
using Microsoft.CSharp;

namespace AssessmentTool.Tests
{
	/// <summary>
	/// Two small assemblies compiled into a temp folder: a WinForms app that shows a modal dialog,
	/// calls a P/Invoke and uses a static field, and a class library it references.
	/// </summary>
	internal static class Samples
	{
		internal const string LibrarySource = @"
namespace SampleLib
{
	public class Store
	{
		public static int Count;
		public event System.EventHandler Changed;
		public string this[int intIndex] { get { return intIndex.ToString(); } }
		public string Name { get; set; }
		public virtual void Save(string strPath, int intMode) { System.IO.File.WriteAllText(strPath, Name); Changed(this, null); }
		public T Convert<T, U>(U objValue) { return default(T); }
	}
}";

		internal const string AppSource = @"
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace SampleApp
{
	public class MainForm : Form
	{
		[DllImport(""libc"")] private static extern int getpid();
		private static int Opened;
		public void Open()
		{
			Opened = getpid();
			new Form().ShowDialog();
			SampleLib.Store objStore = new SampleLib.Store();
			objStore.Changed += OnChanged;
			objStore.Save(""x"", 1);
			objStore.Save(""y"", 2);
		}
		private void OnChanged(object sender, EventArgs e) { }
		[STAThread] private static void Main() { Application.Run(new MainForm()); }
	}
	public class MainStore : SampleLib.Store
	{
		public override void Save(string strPath, int intMode) { }
	}
}";

		private static readonly Lazy<string[]> mobjFiles = new Lazy<string[]>(Compile);

		/// <summary>
		/// The app and the library, in that order.
		/// </summary>
		internal static string[] Files
		{
			get { return mobjFiles.Value; }
		}

		internal static string NewFolder()
		{
			string strFolder = Path.Combine(Path.GetTempPath(), "assessment-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			return strFolder;
		}

		private static string[] Compile()
		{
			string strFolder = NewFolder();
			string strLibrary = CompileOne(Path.Combine(strFolder, "SampleLib.dll"), LibrarySource, "System.dll");
			string strApp = CompileOne(Path.Combine(strFolder, "SampleApp.exe"), AppSource, "System.dll", "System.Windows.Forms.dll", strLibrary);
			return new string[] { strApp, strLibrary };
		}

		internal static string CompileOne(string strFile, string strSource, params string[] arrReferences)
		{
			CompilerParameters objParameters = new CompilerParameters(arrReferences, strFile);
			objParameters.GenerateExecutable = strFile.EndsWith(".exe");
			CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(objParameters, strSource);
			if (objResults.Errors.HasErrors)
			{
				throw new InvalidOperationException(objResults.Errors[0].ToString());
			}
			return strFile;
		}

		/// <summary>
		/// Analyses both samples as the wizard's steps do: a fresh database with deferred loading,
		/// the files loaded by path as code, then LoadTypes of each.
		/// </summary>
		internal static ILMappings Analyse()
		{
			ILMappings objMappings = new ILMappings(NewFolder(), "Samples", true, true);
			foreach (string strFile in Files)
			{
				DOMAssembly objAssembly = objMappings.LoadAssemblyByPath(strFile);
				objAssembly.AssemblyType = DOMAssemblyType.Code;
			}
			foreach (DOMAssembly objAssembly in objMappings.Assemblies)
			{
				objMappings.Database.LoadTypes(objAssembly);
			}
			return objMappings;
		}
	}
}
