/*
 * Tests the report built from an analysed database: its progress callbacks, how entities and their
 * reference counts are sorted into invalid, warning and valid, the manual and automatic
 * percentages and saving lines, the saved HTML with its images, and the wizard's report step.
 * RecordingClient and LineRecorder capture what the report sends to a client and to a renderer, so
 * the tests can inspect it afterwards. Most tests analyse the two shared samples, but the
 * breakdown test compiles its own one-class assembly so that each reference count is known. The
 * wizard test walks the form to its report step, checks validation, then checks the zip archive
 * and the mail written into an Outbox folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Analyzer;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;
using Gizmox.SoldeLia.Migration.Common.Wizards.Assesment;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace AssessmentTool.Tests
{
	public class ReportTests
	{
		private class RecordingClient : IDOMDatabaseReportClient
		{
			internal readonly List<string> Messages = new List<string>();
			/// <summary>
			/// Only the latest range maximum and progress are kept; -1 shows that no call came.
			/// </summary>
			internal int Maximum = -1;
			internal int Progress = -1;

			public void Log(string strMessage) { Messages.Add(strMessage); }
			public void SetProgressRange(int intMinimumValue, int intMaximumValue) { Maximum = intMaximumValue; }
			public void SetProgress(int intProgress) { Progress = intProgress; }
		}

		/// <summary>
		/// Collects every text the report writes, dropping class and indentation, so the saving
		/// lines can be parsed as plain strings.
		/// </summary>
		private class LineRecorder : DOMDatabaseReport.UnorderedListRenderer
		{
			internal readonly List<string> Lines = new List<string>();

			public override void WriteItem(string strItemText) { Lines.Add(strItemText); }
			public override void WriteItem(string strItemText, string strClass) { Lines.Add(strItemText); }
			public override void WriteItem(string strItemText, int intIndntationLeft) { Lines.Add(strItemText); }
			public override void WriteLine(string strLineText) { Lines.Add(strLineText); }
			public override void Flush() { }
		}

		/// <summary>
		/// UseAll uses one P/Invoke, one static field and one private method exactly once each,
		/// giving each a reference count of one.
		/// </summary>
		private const string KnownSource = @"
namespace Known
{
	public class K
	{
		[System.Runtime.InteropServices.DllImport(""libc"")] private static extern int getpid();
		private static int S;
		private void Plain() { }
		public void UseAll() { S = getpid(); Plain(); }
	}
}";

		[Fact]
		public void CreateReportCategorisesTheEntitiesAndReportsProgress()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				RecordingClient objClient = new RecordingClient();
				DOMDatabaseReport objReport = objMappings.Database.CreateReport(objClient);

				// Progress is reported up to twice the entity count and ends exactly at that
				// maximum.
				Assert.Equal(2 * objReport.TotalReportEntitiesCount, objClient.Maximum);
				Assert.Equal(objClient.Maximum, objClient.Progress);
				Assert.Equal("Done generating report.", objClient.Messages.Last());
				Assert.Contains(objReport.InvalidReportEntities, objEntity => objEntity.Entity.ToString().Contains("getpid"));
			}
		}

		[Fact]
		public void TheBreakdownIsTheShareOfEachCategorysReferences()
		{
			string strFile = Samples.CompileOne(Path.Combine(Samples.NewFolder(), "Known.dll"), KnownSource, "System.dll");
			using (ILMappings objMappings = new ILMappings(Samples.NewFolder(), "Known", true, true))
			{
				DOMAssembly objAssembly = objMappings.LoadAssemblyByPath(strFile);
				objAssembly.AssemblyType = DOMAssemblyType.Code;
				objMappings.Database.LoadTypes(objAssembly);
				DOMDatabaseReport objReport = objMappings.Database.CreateReport(null);

				// Each member is used once by UseAll: the P/Invoke is invalid, the static field a
				// warning, the plain method valid.
				Assert.Equal(1, objReport.InvalidReportEntities.Single(objEntity => objEntity.Entity.ToString().Contains("getpid")).ReferenceCount);
				// Matches only text that starts with the field name S followed by a space.
				Assert.Equal(1, objReport.WarningReportEntities.Single(objEntity => objEntity.Entity.ToString().StartsWith("S ")).ReferenceCount);
				Assert.Contains(objReport.ValidEntities, objEntity => objEntity.Entity.ToString().Contains("Plain"));

				double dblTotal = objReport.InvalidReportEntitiesReferenceCount + objReport.WarningReportEntitiesReferenceCount + objReport.ValidEntitiesReferenceCount;
				// Example: counts of 1, 1 and 1 give 100 × 2 / 3 = 66.666..., rounded to 66.67
				// manual, which leaves 33.33 automatic.
				double dblManual = System.Math.Round(100 * (objReport.InvalidReportEntitiesReferenceCount + objReport.WarningReportEntitiesReferenceCount) / dblTotal, 2);
				Assert.Equal(dblManual, objReport.ManualWorkPrecentage);
				Assert.Equal(100 - dblManual, objReport.AutomaticWorkPrecentage);

				// The project's saving weighs each complexity's saving by its share of the manual
				// work, and automatic work saves 96%.
				LineRecorder objLines = new LineRecorder();
				objReport.RenderReportSavingIndicators(objLines);
				// Each matching line adds its share times its saving; shares of 60 and 40 saving
				// 50 and 25 give (3000 + 1000) / 100 = 40.
				double dblComplexity = objLines.Lines.Select(strLine => Regex.Match(strLine, @"^([\d.]+)% of the manual work is .* saves you ([\d.]+)%")).Where(objMatch => objMatch.Success).Sum(objMatch => double.Parse(objMatch.Groups[1].Value) * double.Parse(objMatch.Groups[2].Value)) / 100;
				// With 66.67 manual, 33.33 automatic and 40: (2666.8 + 3199.68) / 100 = 58.6648,
				// shown as 58.66.
				Assert.Equal(string.Format("Upgrading this project will save you {0}% compared to rewriting.", System.Math.Round((objReport.ManualWorkPrecentage * dblComplexity + objReport.AutomaticWorkPrecentage * 96) / 100, 2)), objLines.Lines.Last());
			}
		}

		[Fact]
		public void SaveWritesReportHtmWhoseImagesExist()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				string strFolder = Path.Combine(Samples.NewFolder(), "Report");
				// The Report subfolder does not exist yet; Save writes into it and returns the
				// path of Report.htm.
				string strFile = objMappings.Database.CreateReport(null).Save(strFolder);

				Assert.Equal(Path.Combine(strFolder, "Report.htm"), strFile);
				// Every src value, in single or double quotes, is taken as a path relative to the
				// report folder and must exist there.
				string[] arrImages = Regex.Matches(File.ReadAllText(strFile), "src=[\"']([^\"']+)[\"']").Cast<Match>().Select(objMatch => objMatch.Groups[1].Value).ToArray();
				Assert.Contains("AssessmentToolWhiteLogo.png", arrImages);
				Assert.All(arrImages, strImage => Assert.True(File.Exists(Path.Combine(strFolder, strImage)), strImage));
			}
		}

		[Fact]
		public void TheReportStepNeedsItsDetailsThenSendsTheZippedReportToTheMailHelper()
		{
			using (CompiledAssessmentForm objForm = new CompiledAssessmentForm())
			{
				objForm.Show();
				Button objNext = WizardFormTests.FindButton(objForm, "mobjNextButton");
				// Goes from the welcome step to assembly selection, where Next stays disabled
				// until assemblies are added.
				objNext.PerformClick();
				((SelectAssembliesStep)objForm.CurrentStep).AddAssemblies(Samples.Files);
				// Three more clicks reach the report step; the cast below throws if the number of
				// steps differs.
				objNext.PerformClick();
				objNext.PerformClick();
				objNext.PerformClick();
				ReportStep objStep = (ReportStep)objForm.CurrentStep;
				// The error provider is private, so it is read by reflection to see which fields
				// are marked.
				ErrorProvider objErrors = (ErrorProvider)typeof(ReportStep).GetField("mobjErrorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objStep);
				TextBox objCompany = (TextBox)objStep.Controls.Find("mobjCompanyTextBox", true)[0];
				TextBox objFullName = (TextBox)objStep.Controls.Find("mobjFullNameTextBox", true)[0];
				ComboBox objCountry = (ComboBox)objStep.Controls.Find("mobjContryCombo", true)[0];
				objFullName.Text = "A User";
				((TextBox)objStep.Controls.Find("mobjEmailTextBox", true)[0]).Text = "user@example.com";
				objCountry.SelectedIndex = 0;
				((TextBox)objStep.Controls.Find("mobjTelephoneTextBox", true)[0]).Text = "555 0100";

				// Company is missing: only it is marked, and nothing is saved.
				((Button)objStep.Controls.Find("mobjShowReport", true)[0]).PerformClick();
				// The empty company field gets an error while the filled full name and country do
				// not, and no Report folder is written.
				Assert.NotEqual("", objErrors.GetError(objCompany));
				Assert.Equal("", objErrors.GetError(objFullName));
				Assert.Equal("", objErrors.GetError(objCountry));
				Assert.False(Directory.Exists(Path.Combine(objStep.MigrationDataDir, "Report")));

				objCompany.Text = "A Company";
				((Button)objStep.Controls.Find("mobjSendReportButton", true)[0]).PerformClick();
				Assert.Equal("", objErrors.GetError(objCompany));
				Assert.Equal("555 0100", objStep.CurrentReport.Details.Telephone);
				string strArchive = Path.Combine(objStep.MigrationDataDir, "Report.zip");
				using (ZipFile objZip = new ZipFile(strArchive))
				{
					// Entries are compared by file name only, so folder prefixes inside the
					// archive do not matter.
					string[] arrNames = objZip.Cast<ZipEntry>().Select(objEntry => Path.GetFileName(objEntry.Name)).ToArray();
					Assert.Contains("Report.htm", arrNames);
					Assert.Contains("AssessmentToolWhiteLogo.png", arrNames);
				}

				string strOutbox = Path.Combine(objStep.MigrationDataDir, "Outbox");
				// The helper writes the mail as it goes, so the wait lasts until its attachment is named.
				for (int intTry = 0; intTry < 100 && !(Directory.Exists(strOutbox) && Directory.GetFiles(strOutbox, "*.eml").Any(strFile => File.ReadAllText(strFile).Contains("Report.zip"))); intTry++)
				{
					// At most 100 waits of 100 ms, about ten seconds; after that the Single below
					// fails if no mail, or more than one, was written.
					Thread.Sleep(100);
				}
				string strMail = File.ReadAllText(Directory.GetFiles(strOutbox, "*.eml").Single());
				Assert.Contains("To: sales@vendor.example", strMail);
				// Quotes are stripped because the attachment header may quote the file name.
				Assert.Contains("filename=Report.zip", strMail.Replace("\"", ""));

				// Changed details are sent in a new archive.
				objCompany.Text = "Another Company";
				((Button)objStep.Controls.Find("mobjSendReportButton", true)[0]).PerformClick();
				// The second send rewrites Report.zip at the same path, and its page carries the
				// new company.
				using (ZipFile objZip = new ZipFile(strArchive))
				using (StreamReader objReader = new StreamReader(objZip.GetInputStream(objZip.Cast<ZipEntry>().Single(objEntry => objEntry.Name.EndsWith("Report.htm")))))
				{
					Assert.Contains("Company: Another Company", objReader.ReadToEnd());
				}
				objForm.Close();
			}
		}
	}
}
