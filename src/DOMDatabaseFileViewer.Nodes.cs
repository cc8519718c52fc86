/*
 * Builds a lazily filled tree of folder and file nodes over a DOMDatabase folder hierarchy. A
 * folder node starts with one placeholder child so the tree draws an expander for it. On the first
 * call, Load swaps that placeholder for real children through LoadNodes, and later calls leave the
 * children as they are. Folder nodes create subfolder nodes, which are lazy in turn, and file
 * nodes, which never get children.
 */
namespace Gizmox.SoldeLia.Migration.Common {
	using System;
	using System.Collections;
	using System.Windows.Forms;
	
	internal partial class DOMDatabaseFileViewer : Form, IComparer {
		public class DOMDatabaseFileViewerNode : TreeNode {
			/// <summary>
			/// Setting true adds a single placeholder only when the node has no children; setting
			/// false removes every child, loaded or not.
			/// </summary>
			protected bool HasNodes {
				get { return (this.Nodes.Count > 0); }
				set {
					if (value) {
						if (this.Nodes.Count == 0) this.Nodes.Add(new DOMDatabaseFileViewerEmptyNode());
					} else {
						this.Nodes.Clear();
					} // if
				} // set
			} // HasNodes
			protected bool IsLoaded {
				get {
					// Counts as not loaded only when the sole child is the placeholder; a node
					// with no children or with real children counts as loaded, so Load skips it.
					return ((this.Nodes.Count != 1) || !(this.Nodes[0] is DOMDatabaseFileViewerEmptyNode));
				} // get
			} // IsLoaded

			internal void Load() {
				if (!this.IsLoaded) {
					// The placeholder must be removed first, or it would stay as a blank entry
					// beside the real children.
					this.Nodes.Clear();
					this.LoadNodes();
				} // if
			} // Load

			/// <summary>
			/// The base adds nothing; subclasses add their children here, and this runs at most
			/// once per node through Load.
			/// </summary>
			protected virtual void LoadNodes() {
			} // LoadNodes
		} // DOMDatabaseFileViewerNode

		/// <summary>
		/// Used purely as a marker: only its type is checked, never its content.
		/// </summary>
		public class DOMDatabaseFileViewerEmptyNode : TreeNode {
		} // DOMDatabaseFileViewerEmptyNode

		public class DOMDatabaseFileViewerFolderNode : DOMDatabaseFileViewerNode {
			private DOMDatabaseFolder mobjFolder;
			public DOMDatabaseFolder Folder {
				get { return mobjFolder; }
				set { mobjFolder = value; }
			} // Folder
			protected override void LoadNodes() {
				// Subfolders are added before files, and each new subfolder holds only its own
				// placeholder, so one expand loads just one level.
				foreach (DOMDatabaseFolder objFolder in mobjFolder.Folders) this.CreateSubFolderNode(objFolder);
				foreach (DOMDatabaseFile objFile in mobjFolder.Files) this.LoadFile(objFile);
			} // LoadNodes
			internal DOMDatabaseFileViewerFolderNode(DOMDatabaseFolder objFolder) {
				mobjFolder = objFolder;
				// Encoded spaces are shown as spaces, e.g. "My%20Docs" appears as "My Docs".
				Text = mobjFolder.Name.Replace("%20", " ");
				ImageKey = SelectedImageKey = "Folder";
				// Every folder gets an expander up front, even an empty one, which simply yields
				// no children once loaded.
				HasNodes = true;
			} // DOMDatabaseFileViewerFolderNode
			private void CreateSubFolderNode(DOMDatabaseFolder objFolder) {
				DOMDatabaseFileViewerFolderNode treeViewSubFolder = new DOMDatabaseFileViewerFolderNode(objFolder);
				this.Nodes.Add(treeViewSubFolder);
			} // CreateSubFolderNode
			private void LoadFile(DOMDatabaseFile objFile) {
				DOMDatabaseFileViewerFileNode objDOMDatabaseFileViewerFileNode = new DOMDatabaseFileViewerFileNode(objFile);
				this.Nodes.Add(objDOMDatabaseFileViewerFileNode);
			} // LoadFile
		} // DOMDatabaseFileViewerFolderNode

		public class DOMDatabaseFileViewerFileNode : DOMDatabaseFileViewerNode {
			private DOMDatabaseFile mobjFile;
			public DOMDatabaseFile File {
				get { return mobjFile; }
				set { mobjFile = value; }
			} // File
			public DOMDatabaseFileViewerFileNode(DOMDatabaseFile objFile) {
				mobjFile = objFile;
				ImageKey = SelectedImageKey = "File";
				Text = objFile.Name;
			} // DOMDatabaseFileViewerFileNode
		} // DOMDatabaseFileViewerFileNode
	} // DOMDatabaseFileViewer
}
