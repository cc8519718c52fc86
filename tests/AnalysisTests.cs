/*
 * Tests that run the assessment analyzer over the sample assemblies and check what it stores. The
 * first test drives the wizard form through its steps by clicking Next in order, and reads the
 * database off the step it ends on. The other tests build ILMappings themselves, over a new folder
 * or through Samples.Analyse, and query their types or database. Each form and mapping is disposed
 * by its using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Analyzer;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;
using Gizmox.SoldeLia.Migration.Common.Wizards.Assesment;
using Xunit;

namespace AssessmentTool.Tests
{
	public class AnalysisTests
	{
		[Fact]
		public void TheWizardAnalysesTheChosenAssembliesIntoTheDatabase()
		{
			// The form is shown first, so its controls are live before the Next button is clicked.
			using (CompiledAssessmentForm objForm = new CompiledAssessmentForm())
			{
				objForm.Show();
				Button objNext = WizardFormTests.FindButton(objForm, "mobjNextButton");
				// The first click leaves the opening step; Next is enabled only once assemblies
				// have been added.
				objNext.PerformClick();
				((SelectAssembliesStep)objForm.CurrentStep).AddAssemblies(Samples.Files);
				Assert.True(objNext.Enabled);

				objNext.PerformClick();
				ListView objRoles = (ListView)objForm.Controls.Find("mobjAssemblyList", true)[0];
				// A row's text is the full assembly name, so matching on the name plus a comma
				// keeps SampleApp from matching a longer name. Single throws if no row or several
				// rows match.
				Func<string, string> GetRole = strName => objRoles.Items.Cast<ListViewItem>().Single(objItem => objItem.Text.StartsWith(strName + ",")).SubItems[1].Text;
				Assert.Equal("Open", GetRole("SampleApp"));
				Assert.Equal("Open", GetRole("SampleLib"));
				Assert.Equal("Closed", GetRole("System.Windows.Forms"));
				Assert.Equal("Common", GetRole("mscorlib"));

				// Collecting moves on by itself, through the report's generation to its summary.
				objNext.PerformClick();
				Assert.IsType<ReportSummaryStep>(objForm.CurrentStep);
				// The summary step hands back the database that collecting filled.
				DOMDatabase objDatabase = objForm.CurrentStep.CurrentDatabase;
				Assert.Contains(objDatabase.CodeTypes, objType => objType.Name == "MainForm");
				Assert.Contains(objDatabase.CodeTypes, objType => objType.Name == "Store");
				Assert.Contains(objDatabase.DllImportMembers, objMember => objMember.Name == "getpid");
				Assert.Contains(objDatabase.StaticFields, objMember => objMember.Name == "Opened");
				Assert.Contains(objDatabase.ProblematicModalDialogMethods, objMember => objMember.Name == "Open");
				objForm.Close();
			}
		}

		[Theory]
		[InlineData("System.Windows.Forms, Version=4.0.0.0, Culture=neutral", "Source")]
		[InlineData("Microsoft.VisualStudio.Shell", "Source")]
		[InlineData("System.Drawing", "Common")]
		[InlineData("Microsoft.CSharp", "Common")]
		[InlineData("mscorlib", "Common")]
		[InlineData("SampleLib", "Source")]
		public void FrameworkAssembliesAreCommonButWindowsFormsAndOthersAreSource(string strAssemblyName, string strExpected)
		{
			using (ILMappings objMappings = new ILMappings(Samples.NewFolder(), "Roles", true, true))
			{
				// The role enum is compared by its name. Windows Forms with a version still reads
				// as Source.
				Assert.Equal(strExpected, objMappings.GetAssemblyType(strAssemblyName).ToString());
			}
		}

		[Fact]
		public void AReferenceThatCannotBeFoundBecomesAMissingModule()
		{
			// The app alone, without the library it references.
			string strApp = Path.Combine(Samples.NewFolder(), "SampleApp.exe");
			// The test takes Samples.Files[0] to be the app. Copied alone, its reference to
			// SampleLib has nothing to resolve to in its folder.
			File.Copy(Samples.Files[0], strApp);
			using (ILMappings objMappings = new ILMappings(Samples.NewFolder(), "Missing", true, true))
			{
				DOMAssembly objApp = objMappings.LoadAssemblyByPath(strApp);
				objApp.AssemblyType = DOMAssemblyType.Code;
				objMappings.Database.LoadTypes(objApp);

				// Asking by full name still returns an assembly, with a lower-cased short name,
				// while its types are listed as missing.
				DOMAssembly objLibrary = objMappings.GetAssemblyByName("SampleLib, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
				Assert.Equal("samplelib", objLibrary.ShortName);
				Assert.Contains(objMappings.Database.MissingTypes, objType => objType.Name == "Store");
			}
		}

		[Fact]
		public void APointerIsNoArrayAndAnArrayTakesNoPointer()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMType objInt = objMappings.GetType("System.Int32", null);
				Assert.False(objInt.MakePointerType().IsArray);
				// An array of int accepts another array of int but not a pointer to int.
				Assert.False(objInt.MakeArrayType().IsAssignableFrom(objInt.MakePointerType()));
				Assert.True(objInt.MakeArrayType().IsAssignableFrom(objInt.MakeArrayType()));
			}
		}

		[Fact]
		public void AMissingMemberIsListedAsMissingWhateverItsTypeIs()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMType objStore = objMappings.GetType("SampleLib.Store", null);
				DOMMissingMember objGone = new DOMMissingMember(objStore, "Gone", objMappings.GetType("System.Int32", null), null);
				// The true argument lets the lookup add the unknown member, which then shows up as
				// missing even though it has a known type.
				objMappings.Database.LoadType(objStore).GetMemberByEntity(objGone, true);
				Assert.Contains(objMappings.Database.MissingMembers, objMember => objMember.Name == "Gone");
			}
		}

		[Fact]
		public void ACodeDependencyIsStoredOncePerPairWithItsCount()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabaseMethod objOpen = objMappings.Database.CodeTypes.Single(objType => objType.Name == "MainForm").Methods.Single(objMember => objMember.Name == "Open");
				// The code names Store through several members and a variable: one row for the
				// pair, counted each time.
				DOMDatabaseCodeReferenceRecord objStore = objOpen.Reference.ReferencedCodes.Single(objRecord => objRecord.Reference.Member == null && objRecord.Reference.Type.Name == "Store");
				Assert.True(objStore.ReferenceCount > 1);
			}
		}
	}
}
