namespace Gizmox.SoldeLia.Migration.Common {
	partial class DOMDatabaseFileViewer {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DOMDatabaseFileViewer));
			this.mobjFolderTree = new System.Windows.Forms.TreeView();
			this.mobjIcons = new System.Windows.Forms.ImageList(this.components);
			this.mobjTypesList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.SuspendLayout();
			// 
			// mobjFolderTree
			// 
			this.mobjFolderTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.mobjFolderTree.ImageIndex = 0;
			this.mobjFolderTree.ImageList = this.mobjIcons;
			this.mobjFolderTree.Location = new System.Drawing.Point(5, 5);
			this.mobjFolderTree.Name = "mobjFolderTree";
			this.mobjFolderTree.SelectedImageIndex = 0;
			this.mobjFolderTree.Size = new System.Drawing.Size(282, 468);
			this.mobjFolderTree.TabIndex = 0;
			this.mobjFolderTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.mobjFolderTree_AfterCollapse);
			this.mobjFolderTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.mobjFolderTree_BeforeExpand);
			this.mobjFolderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mobjFolderTree_AfterSelect);
			// 
			// mobjIcons
			// 
			this.mobjIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjIcons.ImageStream")));
			this.mobjIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.mobjIcons.Images.SetKeyName(0, "Folder");
			this.mobjIcons.Images.SetKeyName(1, "File");
			this.mobjIcons.Images.SetKeyName(2, "Type");
			// 
			// mobjTypesList
			// 
			this.mobjTypesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.mobjTypesList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjTypesList.Location = new System.Drawing.Point(290, 5);
			this.mobjTypesList.Name = "mobjTypesList";
			this.mobjTypesList.ShowGroups = false;
			this.mobjTypesList.Size = new System.Drawing.Size(439, 468);
			this.mobjTypesList.SmallImageList = this.mobjIcons;
			this.mobjTypesList.TabIndex = 1;
			this.mobjTypesList.UseCompatibleStateImageBehavior = false;
			this.mobjTypesList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Types";
			this.columnHeader1.Width = 346;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(287, 5);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 468);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// DOMDatabaseFileViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(734, 478);
			this.Controls.Add(this.mobjTypesList);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.mobjFolderTree);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DOMDatabaseFileViewer";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Text = "Files Viewer - Build Explorer";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TreeView mobjFolderTree;
		private System.Windows.Forms.ImageList mobjIcons;
		private System.Windows.Forms.ListView mobjTypesList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Splitter splitter1;
	}
}
