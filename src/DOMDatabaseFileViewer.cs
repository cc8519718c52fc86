/*
 * Shows a DOMDatabase project folder as a tree on the left and type names in a list on the right.
 * OnLoad adds the root folder node, expanding a folder runs that node's lazy Load, and selecting a
 * node fills the list. A selected file lists its own types, while a selected folder lists the
 * types of the files directly inside it. The expand and select handlers report exceptions in a
 * message box.
 */
namespace Gizmox.SoldeLia.Migration.Common {
	using System;
	using System.Collections;
	using System.Windows.Forms;
	// Partial
	partial class DOMDatabaseFileViewer : Form, IComparer {
		/// <summary>
		/// Set only by the constructor that takes a database; with the parameterless one it stays
		/// null and the tree stays empty.
		/// </summary>
		private readonly DOMDatabase mobjDOMDatabase;
		public DOMDatabaseFileViewer() {
			this.InitializeComponent();
		} // DOMDatabaseFileViewer

		public DOMDatabaseFileViewer(DOMDatabase objDOMDatabase) {
			this.InitializeComponent();
			mobjDOMDatabase = objDOMDatabase;
		} // DOMDatabaseFileViewer

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Layout is suspended while the tree is cleared and refilled so it is redrawn once at
			// the end.
			mobjFolderTree.SuspendLayout();
			mobjFolderTree.Nodes.Clear();
			mobjFolderTree.Sorted = true;
			// The form itself is the comparer the tree uses once Sorted is on.
			mobjFolderTree.TreeViewNodeSorter = this;

			if (mobjDOMDatabase != null) mobjFolderTree.Nodes.Add(new DOMDatabaseFileViewerFolderNode(mobjDOMDatabase.ProjetFolder));
			mobjFolderTree.ResumeLayout();
		} // OnLoad
		public int Compare(object x, object y) {
			return 1;
		} // Compare
		/// <summary>
		/// Runs before the children are shown, so the placeholder is already replaced by real nodes
		/// when the folder opens.
		/// </summary>
		private void mobjFolderTree_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
			try {
				DOMDatabaseFileViewerFolderNode objDOMDatabaseFileViewerFolderNode = e.Node as DOMDatabaseFileViewerFolderNode;
				if (objDOMDatabaseFileViewerFolderNode != null) {
					objDOMDatabaseFileViewerFolderNode.Load();
					objDOMDatabaseFileViewerFolderNode.ImageKey = "FolderOpen";
				} // if
			} catch (Exception exp) {
				MessageBox.Show(exp.ToString());
			} // try
		} // mobjFolderTree_BeforeExpand
		private void mobjFolderTree_AfterSelect(object sender, TreeViewEventArgs e) {
			try {
				mobjTypesList.SuspendLayout();
				// Cleared first so the list holds only the current selection; a node that is
				// neither file nor folder leaves it empty.
				mobjTypesList.Items.Clear();

				DOMDatabaseFileViewerFileNode objDOMDatabaseFileViewerFileNode = e.Node as DOMDatabaseFileViewerFileNode;
				if (objDOMDatabaseFileViewerFileNode != null) {
					foreach (DOMDatabaseType type in objDOMDatabaseFileViewerFileNode.File.Types) mobjTypesList.Items.Add(type.Name).ImageKey = "Type";
				} else {
					DOMDatabaseFileViewerFolderNode objDOMDatabaseFileViewerFolderNode = e.Node as DOMDatabaseFileViewerFolderNode;
					if (objDOMDatabaseFileViewerFolderNode != null) {
						// Only files directly in the folder are scanned; types in subfolders are
						// not listed.
						foreach (DOMDatabaseFile file in objDOMDatabaseFileViewerFolderNode.Folder.Files) foreach (DOMDatabaseType type in file.Types) mobjTypesList.Items.Add(type.Name).ImageKey = "Type";
					} // if
				} //if
				mobjTypesList.ResumeLayout();
			} catch (Exception exp) {
				MessageBox.Show(exp.ToString());
			} // try
		} // mobjFolderTree_AfterSelect
		/// <summary>
		/// Puts back the closed-folder icon that BeforeExpand replaced.
		/// </summary>
		private void mobjFolderTree_AfterCollapse(object sender, TreeViewEventArgs e) {
			DOMDatabaseFileViewerFolderNode treeFolderObjectNode = e.Node as DOMDatabaseFileViewerFolderNode;
			if (treeFolderObjectNode != null) {
				treeFolderObjectNode.ImageKey = "Folder";
			} // if
		} // mobjFolderTree_AfterCollapse
	} // DOMDatabaseFileViewer
}
