using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;
using Xunit;

namespace AssessmentTool.Tests
{
	public class QueryTests
	{
		/// <summary>
		/// The sample types one result group holds, sorted and joined, so framework types do not
		/// get in the way.
		/// </summary>
		private static string SampleTypes(DOMDatabaseQuery objQuery, int intGroup)
		{
			DOMDatabaseGroupResults objGroup = objQuery.Execute().Groups.ElementAt(intGroup);
			return string.Join(",", objGroup.Where(objType => objType.Namespace.StartsWith("Sample")).Select(objType => objType.ToString()).Distinct().OrderBy(strName => strName));
		}

		[Fact]
		public void TheEditorExecutesTheQueryAndListsEachTypeWithTheItemsItMatches()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				// The items are added by the calls the editor's Add menu stands for.
				DOMDatabaseQuery objQuery = objMappings.Database.CreateQuery();
				objQuery.AddIsNamed(null, "Main%");
				objQuery.AddHasMethod("Save", "System.String", "System.Int32");
				objQuery.AddHasEvent("Changed", "System.EventHandler");
				objQuery.AddHasMember("Name", "System.String", true, true);
				objQuery.AddHasMethod("Nothing");
				Assert.Equal("SampleApp.MainForm,SampleApp.MainStore", SampleTypes(objQuery, 0));
				Assert.Equal("SampleApp.MainStore,SampleLib.Store", SampleTypes(objQuery, 1));
				Assert.Equal("SampleLib.Store", SampleTypes(objQuery, 2));
				Assert.Equal("SampleLib.Store", SampleTypes(objQuery, 3));
				Assert.Equal("", SampleTypes(objQuery, 4));

				using (DOMDatabaseQueryEditor objEditor = new DOMDatabaseQueryEditor(objMappings.Database, objQuery))
				{
					objEditor.Show();
					WizardFormTests.FindButton(objEditor, "mobjExecuteButton").PerformClick();
					TreeView objResults = (TreeView)objEditor.Controls.Find("mobjResultsViewer", true)[0];
					TreeNode objStore = objResults.Nodes.Cast<TreeNode>().Single(objNode => objNode.Text.StartsWith("SampleLib.Store("));
					// Store answers the method, the event and the property, each search reading it
					// back as its own instance.
					Assert.Equal("SampleLib.Store(3/5)", objStore.Text);
					objStore.Expand();
					Assert.Equal(new string[] { "Save (Method) [LocalValid]", "Changed (Event) [LocalValid]", "Name (Member) [LocalValid]", "[NotSet].Main% (Type Name) [Invalid]", "Nothing (Method) [Invalid]" }, objStore.Nodes.Cast<TreeNode>().Select(objNode => objNode.Text));
					objEditor.Close();
				}
			}
		}

		[Fact]
		public void TheFileViewerListsTheFoldersDownToEachAnalysedAssemblyAndTheTypesDeclaredInIt()
		{
			using (ILMappings objMappings = Samples.Analyse())
			using (DOMDatabaseFileViewer objViewer = new DOMDatabaseFileViewer(objMappings.Database))
			{
				objViewer.Show();
				TreeView objTree = (TreeView)objViewer.Controls.Find("mobjFolderTree", true)[0];
				ListView objTypes = (ListView)objViewer.Controls.Find("mobjTypesList", true)[0];
				foreach (string strFile in Samples.Files)
				{
					// Each folder of the assembly's path is a node under the single root.
					TreeNode objNode = objTree.Nodes.Cast<TreeNode>().Single();
					foreach (string strItem in strFile.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
					{
						objNode.Expand();
						objNode = objNode.Nodes.Cast<TreeNode>().Single(objChild => objChild.Text == strItem);
					}

					// Selecting the file lists the types declared in it; <Module>, named alike in
					// every assembly, is stored once and left aside.
					objTree.SelectedNode = objNode;
					string strTypes = string.Join(",", objTypes.Items.Cast<ListViewItem>().Select(objItem => objItem.Text).Where(strText => strText != "<Module>").OrderBy(strText => strText));
					Assert.Equal(strFile.EndsWith(".exe") ? "MainForm,MainStore" : "Store", strTypes);
				}
				objViewer.Close();
			}
		}

		/// <summary>
		/// Names are matched against every stored name, members' included: % marks the open end,
		/// ^ ignores case, and =, ?, + and - also take the set_, get_, add_ or remove_ accessor of
		/// the name. The member type tells an accessor (void) from its property or event.
		/// </summary>
		[Theory]
		[InlineData("Main%", null, "SampleApp.MainForm")]
		[InlineData("%pen", null, "SampleApp.MainForm")]
		[InlineData("%ave%", null, "SampleApp.MainStore,SampleLib.Store")]
		[InlineData("save", null, "")]
		[InlineData("save^", null, "SampleApp.MainStore,SampleLib.Store")]
		[InlineData("%AVE^", null, "SampleApp.MainStore,SampleLib.Store")]
		[InlineData("=Name", "System.Void", "SampleLib.Store")]
		[InlineData("?Name", "System.Void", "")]
		[InlineData("?Name", "System.String", "SampleLib.Store")]
		[InlineData("+Changed", "System.Void", "SampleLib.Store")]
		[InlineData("-Changed", "System.Void", "SampleLib.Store")]
		[InlineData("Changed", "System.Void", "")]
		public void ANameMatchesAsItsMarksSay(string strName, string strMemberType, string strExpected)
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabaseQuery objQuery = objMappings.Database.CreateQuery();
				DOMDatabaseQueryName objName = strName;
				objQuery.AddHasMember(objName, strMemberType, false, false);
				Assert.Equal(strExpected, SampleTypes(objQuery, 0));
				// The item editor shows the name as text and reads it back the same way.
				Assert.Equal(objName.Comparison, ((DOMDatabaseQueryName)(string)objName).Comparison);
			}
		}

		[Fact]
		public void AClearedNameIsNotSetAndItemsWithoutANameStillCompare()
		{
			// The item editor's grid reads a cleared name through the converter.
			Assert.Null(TypeDescriptor.GetConverter(typeof(DOMDatabaseQueryName)).ConvertFrom(""));
			Assert.True(new DOMDatabaseMemberQueryItem(null).Equals(new DOMDatabaseMemberQueryItem(null)));
			DOMDatabaseMemberQueryItem objNamed = new DOMDatabaseMemberQueryItem(null);
			objNamed.Name = "Name";
			Assert.False(new DOMDatabaseMemberQueryItem(null).Equals(objNamed));
		}

		[Fact]
		public void AMethodItemIgnoringParameterTypesStillNeedsTheirCount()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabaseQuery objQuery = objMappings.Database.CreateQuery();
				objQuery.AddHasMethod("Save", "System.Int32", "System.Int32");
				objQuery.AddHasMethod("Save", "System.Int32", "System.Int32").IgnoreParametersType = true;
				objQuery.AddHasMethod("Save", "System.Int32").IgnoreParametersType = true;
				Assert.Equal("", SampleTypes(objQuery, 0));
				Assert.Equal("SampleApp.MainStore,SampleLib.Store", SampleTypes(objQuery, 1));
				Assert.Equal("", SampleTypes(objQuery, 2));
			}
		}

		[Fact]
		public void MethodItemsThatDifferOnlyInTheirNameComparisonAreSearchedApart()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabaseQuery objQuery = objMappings.Database.CreateQuery();
				objQuery.AddHasMethod("Changed").IgnoreParameters = true;
				objQuery.AddHasMethod("%Changed").IgnoreParameters = true;
				Assert.Equal("SampleLib.Store", SampleTypes(objQuery, 0));
				// MainForm's OnChanged ends with the name.
				Assert.Equal("SampleApp.MainForm,SampleLib.Store", SampleTypes(objQuery, 1));
			}
		}

		[Theory]
		[InlineData(false, "*.T,*.U", "SampleLib.Store")]
		[InlineData(false, "*.U,*.T", "")]
		[InlineData(true, "System.Int32,System.Int32", "SampleLib.Store")]
		[InlineData(true, "System.Int32", "")]
		public void TypeArgumentsMatchAGenericMethodInTheirOrder(bool blnIgnoreArgumentsType, string strArguments, string strExpected)
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabaseQuery objQuery = objMappings.Database.CreateQuery();
				// Store.Convert<T, U>: a method's arguments are its generic parameters.
				DOMDatabaseMethodQueryItem objMethod = objQuery.AddHasMethod("Convert");
				objMethod.IgnoreParameters = true;
				objMethod.IgnoreArgumentsType = blnIgnoreArgumentsType;
				foreach (string strArgument in strArguments.Split(','))
				{
					objMethod.AddArgument(strArgument);
				}
				Assert.Equal(strExpected, SampleTypes(objQuery, 0));
			}
		}

		[Fact]
		public void IndexersAreLoadedAndAPrivateOneIsFoundOnlyFromItsOwnType()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabase objDatabase = objMappings.Database;
				DOMDatabaseType objStore = objDatabase.GetDatabaseType("SampleLib.Store");
				// Stored as the database stores an indexer: the name ".indexer" and its parameters.
				DOMDatabaseMember objIndexer = objStore.CreateMember(".indexer", objDatabase.GetDatabaseType("System.String"), DOMDatabaseEntityKind.Property, DOMDatabaseModifiers.Private | DOMDatabaseModifiers.CanRead, null, -1, null);
				objIndexer.CreateParameter("lngKey", objDatabase.GetDatabaseType("System.Int64"), 0);

				DOMDatabaseQuery objQuery = objDatabase.CreateQuery();
				objQuery.AddHasReadOnlyIndexer("System.String", "System.Int64").Context = objStore;
				objQuery.AddHasReadOnlyIndexer("System.String", "System.Int64").Context = objDatabase.GetDatabaseType("SampleApp.MainForm");
				// The sample's own public indexer is loaded as one.
				objQuery.AddHasReadOnlyIndexer("System.String", "System.Int32");
				Assert.Equal("SampleLib.Store", SampleTypes(objQuery, 0));
				Assert.Equal("", SampleTypes(objQuery, 1));
				Assert.Equal("SampleLib.Store", SampleTypes(objQuery, 2));
			}
		}
	}
}
