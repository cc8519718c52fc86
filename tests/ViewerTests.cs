/*
 * Xunit tests that drive the assessment tool's database viewer, its list controls and its error
 * dialog as real WinForms forms. Tests that need data analyse the sample through Samples.Analyse,
 * open a DOMDatabaseViewer over the resulting database, walk its tree with the node helpers and
 * read named controls. The list tests build an ExtendedListView of DirectoryInfo rows on a bare
 * form. Protected ListView handlers are called through reflection. Modal windows are handled by a
 * timer that runs inside their message loop and closes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;
using Gizmox.VSMigraionIntegration.Controls;
using Gizmox.VSMigraionIntegration.Windows;
using Xunit;

namespace AssessmentTool.Tests
{
	public class ViewerTests
	{
		/// <summary>
		/// Loads a node's children as expanding it does, but throws where the tree would show a message box.
		/// </summary>
		private static TreeNode[] Children(TreeNode objNode)
		{
			((DOMDatabaseViewer.DOMDatabaseViewerNode)objNode).Load();
			// Nodes is read only after Load, so the array holds the node's loaded children.
			return objNode.Nodes.Cast<TreeNode>().ToArray();
		}

		private static TreeNode Child(TreeNode objNode, string strText)
		{
			// The match is exact and case-sensitive. First throws when no child matches, which
			// fails the test at that step.
			return Children(objNode).First(objChild => objChild.Text == strText);
		}

		private static TreeNode Assembly(TreeView objTree, string strName)
		{
			// Only top-level nodes are searched, and the name must be followed by a comma, so
			// "SampleLib" does not match a node whose text starts "SampleLibX,".
			return objTree.Nodes.Cast<TreeNode>().First(objNode => objNode.Text.StartsWith(strName + ","));
		}

		private static string Names(IEnumerable<DOMDatabaseType> objTypes)
		{
			// Ordinal sorting keeps the joined string independent of database order and culture;
			// for example "<Module>" sorts before "MainForm" because '<' is below 'M'.
			return string.Join(",", objTypes.Select(objType => objType.Name).OrderBy(strName => strName, StringComparer.Ordinal));
		}

		private static string Names(IEnumerable<DOMDatabaseMember> objMembers)
		{
			return string.Join(",", objMembers.Select(objMember => objMember.Name).OrderBy(strName => strName, StringComparer.Ordinal));
		}

		private static void RaiseOnListView(ListView objList, string strMethod, EventArgs objArgs)
		{
			// The handlers are protected, so they are found on ListView with NonPublic and
			// Instance binding flags. Invoke still dispatches virtually, so an ExtendedListView
			// override runs. A misspelled name makes GetMethod return null, and the Invoke call
			// then throws.
			typeof(ListView).GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objList, new object[] { objArgs });
		}

		[Fact]
		public void TheViewerOpensOverAnAnalysedDatabaseAndListsItsAssemblies()
		{
			// The inner using disposes the viewer before the mappings whose database it shows.
			using (ILMappings objMappings = Samples.Analyse())
			using (DOMDatabaseViewer objViewer = new DOMDatabaseViewer(objMappings.Database))
			{
				objViewer.Show();
				// Controls are found by designer name with a recursive search, so renaming one
				// breaks these lookups.
				TreeView objTree = (TreeView)objViewer.Controls.Find("mobjDatabaseTree", true)[0];
				TreeView objInspector = (TreeView)objViewer.Controls.Find("mobjInspectorTree", true)[0];
				Assert.NotNull(Assembly(objTree, "SampleApp"));

				// The base and derived types folders lead, then methods, properties, events and fields;
				// accessors sit under their property.
				TreeNode objStore = Child(Child(Assembly(objTree, "SampleLib"), "SampleLib"), "Store");
				// Each child is reduced to the first letter of its node class name once
				// "DOMDatabaseViewer" is removed. "TTMMMPPEFFF" stands for eleven children: two
				// folders, three methods, two properties, one event and three fields.
				string strKinds = string.Concat(Children(objStore).Select(objNode => objNode.GetType().Name.Replace("DOMDatabaseViewer", "")[0]));
				Assert.Equal("TTMMMPPEFFF", strKinds);
				// Nodes[1] can be indexed directly because Children has already loaded objStore.
				Assert.Equal("Derived Types", objStore.Nodes[1].Text);
				Assert.Equal("MainStore", objStore.Nodes[1].Nodes[0].Text);
				Assert.Equal(new[] { "get_Name() : String", "set_Name(String) : Void" }, Children(Child(objStore, "Name : String")).Select(objNode => objNode.Text));

				// Selecting a node updates the description panel and the inspector, and the checks
				// read them straight away.
				objTree.SelectedNode = Child(objStore, "Save(String, Int32) : Void");
				Control objDescription = objViewer.Controls.Find("mobjDatabaseDescriptionPanel", true)[0];
				// Each panel row is a control whose labels, in order, give a caption and then its
				// value.
				Assert.Contains(objDescription.Controls.Cast<Control>(), objRow => objRow.Controls.Cast<Control>().Select(objLabel => objLabel.Text).SequenceEqual(new[] { "Declaring Type:", "Store" }));
				TreeNode objParameters = objInspector.Nodes.Cast<TreeNode>().Single(objNode => objNode.Text == "Parameters");
				Assert.Equal(new[] { "strPath : System.String", "intMode : System.Int32" }, objParameters.Nodes.Cast<TreeNode>().Select(objNode => objNode.Text));
				// "Referancing" is spelled as the inspector spells it, because the match is exact.
				TreeNode objReferencing = objInspector.Nodes.Cast<TreeNode>().Single(objNode => objNode.Text == "Referancing");
				Assert.Contains(Children(objReferencing), objNode => objNode.Text.StartsWith("SampleApp.MainForm ["));

				// The base types folder leads, also among the many members of a framework type.
				TreeNode objControl = Child(Child(Assembly(objTree, "System.Windows.Forms"), "System.Windows.Forms"), "Control");
				// Control has many members, but the base types folder is still at index 0.
				Assert.Equal("Base Types", Children(objControl)[0].Text);
				objViewer.Close();
			}
		}

		[Fact]
		public void AViewsListShowsItsRowsSortsByAColumnAndADoubleClickSelectsThePick()
		{
			using (ILMappings objMappings = Samples.Analyse())
			using (DOMDatabaseViewer objViewer = new DOMDatabaseViewer(objMappings.Database))
			{
				objViewer.Show();
				List<string> objSeen = new List<string>();
				// Produces the column headers joined by "|", then ": ", then the row texts in
				// display order, read through Items by index; for example "Member|Type: a; b".
				Func<ListView, string> Snapshot = objList => string.Join("|", objList.Columns.Cast<ColumnHeader>().Select(objColumn => objColumn.Text)) + ": " + string.Join("; ", Enumerable.Range(0, objList.VirtualListSize).Select(intIndex => objList.Items[intIndex].Text));

				// The list is modal, so a timer works it from inside its loop and closes it whatever happens.
				using (Timer objTimer = new Timer())
				{
					// The tick runs on the UI thread while the modal dialog pumps messages, and it
					// returns until the dialog is open.
					objTimer.Interval = 100;
					objTimer.Tick += delegate
					{
						ListDialog objDialog = Application.OpenForms.OfType<ListDialog>().FirstOrDefault();
						if (objDialog == null)
						{
							return;
						}
						// Stopping first keeps a later tick from running the steps again or acting
						// on a closed dialog.
						objTimer.Stop();
						try
						{
							ExtendedListView objList = (ExtendedListView)objDialog.Controls[0];
							objSeen.Add(objDialog.Text);
							objSeen.Add(Snapshot(objList));
							// The first click on column 0 sorts ascending and marks it ▲. The
							// second click reverses the order and marks it ▼.
							RaiseOnListView(objList, "OnColumnClick", new ColumnClickEventArgs(0));
							objSeen.Add(Snapshot(objList));
							RaiseOnListView(objList, "OnColumnClick", new ColumnClickEventArgs(0));
							objSeen.Add(Snapshot(objList));
							// The row is picked by its index in the virtual list, and the
							// double-click then selects it in the tree.
							objList.SelectedIndices.Add(Enumerable.Range(0, objList.VirtualListSize).First(intIndex => objList.Items[intIndex].Text == "getpid() : Int32"));
							RaiseOnListView(objList, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
						}
						catch (Exception objException)
						{
							// Any exception is recorded, so the count check prints it instead of
							// losing it.
							objSeen.Add(objException.ToString());
						}
						finally
						{
							// The dialog is closed here only if the double-click has not already
							// closed it.
							if (objDialog.Visible)
							{
								objDialog.Close();
							}
						}
					};
					objTimer.Start();
					MenuStrip objMenu = (MenuStrip)objViewer.Controls.Find("menuStrip1", true)[0];
					ToolStripMenuItem objMembers = (ToolStripMenuItem)((ToolStripMenuItem)objMenu.Items["viewsToolStripMenuItem"]).DropDownItems["membersToolStripMenuItem"];
					// PerformClick returns only after the modal dialog closes, so every timer step
					// has run before the asserts below.
					objMembers.DropDownItems["dllImportMembersToolStripMenuItem"].PerformClick();
				}

				// The four entries are the title and three snapshots. An exception adds a fifth,
				// and the message lists every entry.
				Assert.True(objSeen.Count == 4, string.Join(Environment.NewLine, objSeen));
				Assert.Equal("Dll Import Members", objSeen[0]);
				string[] arrRows = objSeen[1].Substring("Member|Type: ".Length).Split(new[] { "; " }, StringSplitOptions.None);
				Assert.Contains("getpid() : Int32", arrRows);
				// The expected order uses a current-culture comparison.
				string[] arrAscending = arrRows.OrderBy(strRow => strRow, StringComparer.CurrentCulture).ToArray();
				Assert.Equal("Member \u25B2|Type: " + string.Join("; ", arrAscending), objSeen[2]);
				Assert.Equal("Member \u25BC|Type: " + string.Join("; ", Enumerable.Reverse(arrAscending)), objSeen[3]);

				TreeView objTree = (TreeView)objViewer.Controls.Find("mobjDatabaseTree", true)[0];
				// The tree's FullPath uses a backslash separator, so the pick lands under
				// SampleApp and then MainForm.
				Assert.EndsWith(@"\SampleApp\MainForm\getpid() : Int32", objTree.SelectedNode.FullPath);
				Assert.False(Application.OpenForms.OfType<ListDialog>().Any());
				objViewer.Close();
			}
		}

		/// <summary>
		/// A list of folders by name on a shown form, with the given columns' tags.
		/// </summary>
		private static ExtendedListView FolderList(Form objForm, params string[] arrTags)
		{
			ExtendedListView objList = new ExtendedListView();
			foreach (string strTag in arrTags)
			{
				// A null tag gives an "Untagged" header whose Tag stays null.
				objList.Columns.Add(new ColumnHeader { Text = strTag ?? "Untagged", Tag = strTag });
			}
			objForm.Controls.Add(objList);
			objForm.Show();
			return objList;
		}

		[Fact]
		public void AListSortsValuesThatRunIntoTheirRowNumbersAndAnUntaggedColumnDoesNotSort()
		{
			using (Form objForm = new Form())
			using (Timer objTimer = new Timer())
			{
				// Column 0 is untagged and column 1 sorts by Name.
				ExtendedListView objList = FolderList(objForm, null, "Name");
				// "C1" in row 1 and "C" in row 11 would read alike with their row numbers after them.
				DirectoryInfo[] arrFolders = new[] { "C1", "B2", "B3", "B4", "B5", "B6", "B7", "B8", "B9", "B10", "C" }.Select(strName => new DirectoryInfo(strName)).ToArray();
				objList.Objects = arrFolders;
				// A failed sort shows its error in a message box, which the timer notes and closes.
				List<string> objShown = new List<string>();
				objTimer.Interval = 100;
				objTimer.Tick += delegate
				{
					// Any open form other than the test form is treated as an error box: its title
					// is noted and it is closed.
					foreach (Form objOpen in Application.OpenForms.Cast<Form>().Where(objOpen => objOpen != objForm).ToArray())
					{
						objShown.Add(objOpen.Text);
						objOpen.Close();
					}
				};
				objTimer.Start();
				// Clicking the untagged column must neither fail nor sort. The Name click then
				// gives the final order.
				RaiseOnListView(objList, "OnColumnClick", new ColumnClickEventArgs(0));
				RaiseOnListView(objList, "OnColumnClick", new ColumnClickEventArgs(1));
				Assert.Empty(objShown);
				// Current-culture order puts "B10" before "B2" and "C" before "C1".
				Assert.Equal(arrFolders.Select(objFolder => objFolder.Name).OrderBy(strName => strName, StringComparer.CurrentCulture), objList.Objects.Cast<DirectoryInfo>().Select(objFolder => objFolder.Name));
			}
		}

		[Fact]
		public void CheckedObjectsHoldTheBoundChecksAndTheUsersOwn()
		{
			using (Form objForm = new Form())
			{
				ExtendedListView objList = FolderList(objForm, "Name");
				objList.CheckBoxes = true;
				// With a virtual list, the check state comes from each object's Exists, so only
				// the temp folder starts checked.
				objList.CheckBoxBindingProperty = "Exists";
				DirectoryInfo objThere = new DirectoryInfo(Path.GetTempPath());
				// The "gone" path is expected not to exist.
				DirectoryInfo objGone = new DirectoryInfo(Path.Combine(Samples.NewFolder(), "gone"));
				objList.Objects = new object[] { objThere, objGone };
				Assert.Equal(new object[] { objThere }, objList.CheckedObjects);

				// Without the virtual list the native check box sets the item's Checked.
				objList.UseVirtualList = false;
				// Objects is set again after the virtual list is switched off.
				objList.Objects = new object[] { objThere, objGone };
				// A user's check on the second row is added to the bound check on the first.
				objList.Items[1].Checked = true;
				Assert.Equal(new object[] { objThere, objGone }, objList.CheckedObjects);
			}
		}

		[Fact]
		public void AnItemWithoutAnImageStillDrawsBesideTheSmallImages()
		{
			using (Form objForm = new Form())
			using (Bitmap objBitmap = new Bitmap(100, 20))
			using (Graphics objGraphics = Graphics.FromImage(objBitmap))
			{
				ExtendedListView objList = FolderList(objForm, "Name");
				objList.SmallImageList = new ImageList();
				// The image list holds a single image keyed "Folder".
				objList.SmallImageList.Images.Add("Folder", new Bitmap(16, 16));
				objList.Objects = new object[] { new DirectoryInfo("NoImage") };
				// The test has no assert; it passes as long as drawing the item into the 100 by 20
				// bitmap does not throw.
				RaiseOnListView(objList, "OnDrawItem", new DrawListViewItemEventArgs(objGraphics, objList.Items[0], new Rectangle(0, 0, 100, 20), 0, ListViewItemStates.Default));
			}
		}

		[Fact]
		public void EachClassifiedListHoldsOnlyItsOwnKindOfTypesAndMembers()
		{
			using (ILMappings objMappings = Samples.Analyse())
			{
				DOMDatabase objDatabase = objMappings.Database;
				// Code types are the analysed assemblies' own; framework types are common, or source for Windows Forms.
				Assert.Equal("<Module>,MainForm,MainStore,Store", Names(objDatabase.CodeTypes));
				Assert.Contains(objDatabase.CommonTypes, objType => objType.Name == "Object");
				Assert.DoesNotContain(objDatabase.CommonTypes, objType => objType.IsCode || objType.IsSource);
				Assert.Contains(objDatabase.SourceTypes, objType => objType.Name == "Form");
				Assert.DoesNotContain(objDatabase.SourceTypes, objType => objType.IsCode || objType.IsCommon);

				// A list of two flags holds the members that have both, not either.
				Assert.True(objDatabase.DllImportMembers.Count() > 1);
				// Many members are DLL imports, but getpid alone is also accessed directly from
				// code.
				Assert.Equal("getpid", Names(objDatabase.DirectCodeAccessedDllImportMembers));
				Assert.True(objDatabase.StaticFields.Count() > 2);
				// Of the static fields, only Count and Opened are code fields.
				Assert.Equal("Count,Opened", Names(objDatabase.StaticCodeFields));
				Assert.DoesNotContain(objDatabase.StaticFields, objMember => objMember.Kind != DOMDatabaseEntityKind.Field);
			}
		}

		[Fact]
		public void TheErrorDialogShowsAnExceptionsMessageAndItsFullText()
		{
			// The outer exception wraps an inner one, so its full text differs from its message.
			Exception objException = new InvalidOperationException("Saving failed", new IOException("Disk full"));
			using (ErrorDialog objDialog = new ErrorDialog(objException))
			{
				objDialog.Show();
				// The message label shows the outer Message only.
				Assert.Equal("Saving failed", objDialog.Controls.Find("mobjLabelMessageLable", true)[0].Text);
				string strText = objDialog.Controls.Find("mobjErrorMessageData", true)[0].Text;
				// The data box shows ToString, which includes the inner exception's type and
				// message.
				Assert.Equal(objException.ToString(), strText);
				Assert.Contains("System.IO.IOException: Disk full", strText);

				// Clicking the close button hides the dialog.
				WizardFormTests.FindButton(objDialog, "mobjCloseButton").PerformClick();
				Assert.False(objDialog.Visible);
			}
		}
	}
}
