/*
 * Provides a window where the user builds a DOMDatabaseQuery from query items, runs it, and
 * browses the matching types in a results viewer. Each query item appears as a TreeView node whose
 * Tag holds the item object, so the selection handlers can get back from a node to its item.
 * Adding an item creates the chosen item type by reflection, opens DOMDatabaseQueryItemEditor
 * modally, then appends the item to the query's QueryItems and to the tree. Adding and removing
 * clear the results viewer. While the form is open, it subscribes in OnLoad and unsubscribes in
 * OnClosing to the database Log event to show its messages in the status bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mono.Cecil;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Editor form for building and executing DOM database queries.
    /// </summary>
    internal class DOMDatabaseQueryEditor : Form
	{
		/// <summary>
		/// Holds the designer-created image list and context menu so they are released when the
		/// form is disposed.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel mobjQueryPanel;
		private System.Windows.Forms.Panel mobjButtonsPanel;
		private System.Windows.Forms.MenuStrip mobjMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem mobjFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mobjExitToolStripMenuItem;
		private System.Windows.Forms.Panel mobjMainPanel;
		private System.Windows.Forms.Panel mobjResultsViewerPanel;
		private DOMDatabaseResultsViewer mobjResultsViewer;
		private System.Windows.Forms.Splitter mobjSplitter;
		private System.Windows.Forms.StatusStrip mobjStatusStrip;
		private System.Windows.Forms.Button mobjExecuteButton;
		private System.Windows.Forms.Button mobjRemoveButton;
		private System.Windows.Forms.Button mobjAddButton;
		private ContextMenuStrip mobjAddMenu;
		private ToolStripStatusLabel mobjStatusLabel;
        private ImageList mobjIcons;
        private Button mobjExploreDatabaseButton;
        private TreeView mobjQueryItemList;
        private Button mobjEditButton;
        private Button mobjFilesButton;
        /// <summary>
        /// Both stay null when the parameterless constructor is used, which is why the
        /// database-dependent handlers test mobjDOMDatabase before using it.
        /// </summary>
        private DOMDatabase mobjDOMDatabase;
        private DOMDatabaseQuery mobjDOMQuery;

        /// <summary>
        /// Set on the first Add click so the context menu items are built only once; without it,
        /// each click would append a duplicate set.
        /// </summary>
        private bool mblnAddMenuInitialize = false;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Managed components are disposed only on explicit disposal, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DOMDatabaseQueryEditor));
            this.mobjQueryPanel = new System.Windows.Forms.Panel();
            this.mobjQueryItemList = new System.Windows.Forms.TreeView();
            this.mobjIcons = new System.Windows.Forms.ImageList(this.components);
            this.mobjButtonsPanel = new System.Windows.Forms.Panel();
            this.mobjFilesButton = new System.Windows.Forms.Button();
            this.mobjEditButton = new System.Windows.Forms.Button();
            this.mobjExploreDatabaseButton = new System.Windows.Forms.Button();
            this.mobjExecuteButton = new System.Windows.Forms.Button();
            this.mobjRemoveButton = new System.Windows.Forms.Button();
            this.mobjAddButton = new System.Windows.Forms.Button();
            this.mobjMenuStrip = new System.Windows.Forms.MenuStrip();
            this.mobjFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mobjExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mobjMainPanel = new System.Windows.Forms.Panel();
            this.mobjResultsViewerPanel = new System.Windows.Forms.Panel();
            this.mobjResultsViewer = new Gizmox.SoldeLia.Migration.Common.DOMDatabaseResultsViewer();
            this.mobjSplitter = new System.Windows.Forms.Splitter();
            this.mobjStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mobjStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mobjAddMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mobjQueryPanel.SuspendLayout();
            this.mobjButtonsPanel.SuspendLayout();
            this.mobjMenuStrip.SuspendLayout();
            this.mobjMainPanel.SuspendLayout();
            this.mobjResultsViewerPanel.SuspendLayout();
            this.mobjStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjQueryPanel
            // 
            this.mobjQueryPanel.Controls.Add(this.mobjQueryItemList);
            this.mobjQueryPanel.Controls.Add(this.mobjButtonsPanel);
            this.mobjQueryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjQueryPanel.Location = new System.Drawing.Point(5, 5);
            this.mobjQueryPanel.Name = "mobjQueryPanel";
            this.mobjQueryPanel.Padding = new System.Windows.Forms.Padding(2);
            this.mobjQueryPanel.Size = new System.Drawing.Size(644, 192);
            this.mobjQueryPanel.TabIndex = 1;
            // 
            // mobjQueryItemList
            // 
            this.mobjQueryItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjQueryItemList.HideSelection = false;
            this.mobjQueryItemList.ImageIndex = 0;
            this.mobjQueryItemList.ImageList = this.mobjIcons;
            this.mobjQueryItemList.Location = new System.Drawing.Point(2, 2);
            this.mobjQueryItemList.Name = "mobjQueryItemList";
            this.mobjQueryItemList.SelectedImageIndex = 0;
            this.mobjQueryItemList.Size = new System.Drawing.Size(532, 188);
            this.mobjQueryItemList.TabIndex = 1;
            this.mobjQueryItemList.DoubleClick += new System.EventHandler(this.OnQueryItemListDoubleClick);
            // 
            // mobjIcons
            // 
            this.mobjIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjIcons.ImageStream")));
            this.mobjIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.mobjIcons.Images.SetKeyName(0, "Project");
            this.mobjIcons.Images.SetKeyName(1, "Exception");
            this.mobjIcons.Images.SetKeyName(2, "Ok");
            this.mobjIcons.Images.SetKeyName(3, "Field");
            this.mobjIcons.Images.SetKeyName(4, "Class");
            this.mobjIcons.Images.SetKeyName(5, "Event");
            this.mobjIcons.Images.SetKeyName(6, "Interface");
            this.mobjIcons.Images.SetKeyName(7, "Folder");
            this.mobjIcons.Images.SetKeyName(8, "Method");
            this.mobjIcons.Images.SetKeyName(9, "Property");
            this.mobjIcons.Images.SetKeyName(10, "Unkown");
            this.mobjIcons.Images.SetKeyName(11, "Solution");
            this.mobjIcons.Images.SetKeyName(12, "cs");
            this.mobjIcons.Images.SetKeyName(13, "vb");
            this.mobjIcons.Images.SetKeyName(14, "Namespace");
            this.mobjIcons.Images.SetKeyName(15, "BaseTypes");
            this.mobjIcons.Images.SetKeyName(16, "Valid");
            this.mobjIcons.Images.SetKeyName(17, "Warning");
            this.mobjIcons.Images.SetKeyName(18, "Error");
            this.mobjIcons.Images.SetKeyName(19, "Message");
            this.mobjIcons.Images.SetKeyName(20, "UserControl");
            this.mobjIcons.Images.SetKeyName(21, "Control");
            this.mobjIcons.Images.SetKeyName(22, "Form");
            this.mobjIcons.Images.SetKeyName(23, "DerivedTypes");
            // 
            // mobjButtonsPanel
            // 
            this.mobjButtonsPanel.Controls.Add(this.mobjFilesButton);
            this.mobjButtonsPanel.Controls.Add(this.mobjEditButton);
            this.mobjButtonsPanel.Controls.Add(this.mobjExploreDatabaseButton);
            this.mobjButtonsPanel.Controls.Add(this.mobjExecuteButton);
            this.mobjButtonsPanel.Controls.Add(this.mobjRemoveButton);
            this.mobjButtonsPanel.Controls.Add(this.mobjAddButton);
            this.mobjButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mobjButtonsPanel.Location = new System.Drawing.Point(534, 2);
            this.mobjButtonsPanel.Name = "mobjButtonsPanel";
            this.mobjButtonsPanel.Size = new System.Drawing.Size(108, 188);
            this.mobjButtonsPanel.TabIndex = 0;
            // 
            // mobjFilesButton
            // 
            this.mobjFilesButton.Location = new System.Drawing.Point(21, 118);
            this.mobjFilesButton.Name = "mobjFilesButton";
            this.mobjFilesButton.Size = new System.Drawing.Size(75, 23);
            this.mobjFilesButton.TabIndex = 6;
            this.mobjFilesButton.Text = "Files";
            this.mobjFilesButton.UseVisualStyleBackColor = true;
            this.mobjFilesButton.Click += new System.EventHandler(this.mobjFilesButton_Click);
            // 
            // mobjEditButton
            // 
            this.mobjEditButton.Location = new System.Drawing.Point(21, 59);
            this.mobjEditButton.Name = "mobjEditButton";
            this.mobjEditButton.Size = new System.Drawing.Size(75, 23);
            this.mobjEditButton.TabIndex = 5;
            this.mobjEditButton.Text = "Edit";
            this.mobjEditButton.UseVisualStyleBackColor = true;
            this.mobjEditButton.Click += new System.EventHandler(this.OnEditButtonClick);
            // 
            // mobjExploreDatabaseButton
            // 
            this.mobjExploreDatabaseButton.Location = new System.Drawing.Point(21, 88);
            this.mobjExploreDatabaseButton.Name = "mobjExploreDatabaseButton";
            this.mobjExploreDatabaseButton.Size = new System.Drawing.Size(75, 23);
            this.mobjExploreDatabaseButton.TabIndex = 4;
            this.mobjExploreDatabaseButton.Text = "Explore";
            this.mobjExploreDatabaseButton.UseVisualStyleBackColor = true;
            this.mobjExploreDatabaseButton.Click += new System.EventHandler(this.OnExploreDatabaseButtonClick);
            // 
            // mobjExecuteButton
            // 
            this.mobjExecuteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.mobjExecuteButton.Location = new System.Drawing.Point(21, 166);
            this.mobjExecuteButton.Name = "mobjExecuteButton";
            this.mobjExecuteButton.Size = new System.Drawing.Size(75, 23);
            this.mobjExecuteButton.TabIndex = 3;
            this.mobjExecuteButton.Text = "Execute";
            this.mobjExecuteButton.UseVisualStyleBackColor = true;
            this.mobjExecuteButton.Click += new System.EventHandler(this.OnExecuteClick);
            // 
            // mobjRemoveButton
            // 
            this.mobjRemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.mobjRemoveButton.Location = new System.Drawing.Point(21, 30);
            this.mobjRemoveButton.Name = "mobjRemoveButton";
            this.mobjRemoveButton.Size = new System.Drawing.Size(75, 23);
            this.mobjRemoveButton.TabIndex = 1;
            this.mobjRemoveButton.Text = "Remove";
            this.mobjRemoveButton.UseVisualStyleBackColor = true;
            this.mobjRemoveButton.Click += new System.EventHandler(this.OnRemoveQueryItemClick);
            // 
            // mobjAddButton
            // 
            this.mobjAddButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.mobjAddButton.Location = new System.Drawing.Point(21, 0);
            this.mobjAddButton.Name = "mobjAddButton";
            this.mobjAddButton.Size = new System.Drawing.Size(75, 23);
            this.mobjAddButton.TabIndex = 0;
            this.mobjAddButton.Text = "Add";
            this.mobjAddButton.UseVisualStyleBackColor = true;
            this.mobjAddButton.Click += new System.EventHandler(this.OnAddClick);
            // 
            // mobjMenuStrip
            // 
            this.mobjMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjFileToolStripMenuItem});
            this.mobjMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mobjMenuStrip.Name = "mobjMenuStrip";
            this.mobjMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mobjMenuStrip.Size = new System.Drawing.Size(654, 24);
            this.mobjMenuStrip.TabIndex = 2;
            this.mobjMenuStrip.Text = "menuStrip1";
            // 
            // mobjFileToolStripMenuItem
            // 
            this.mobjFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjExitToolStripMenuItem});
            this.mobjFileToolStripMenuItem.Name = "mobjFileToolStripMenuItem";
            this.mobjFileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.mobjFileToolStripMenuItem.Text = "File";
            // 
            // mobjExitToolStripMenuItem
            // 
            this.mobjExitToolStripMenuItem.Name = "mobjExitToolStripMenuItem";
            this.mobjExitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.mobjExitToolStripMenuItem.Text = "Exit";
            this.mobjExitToolStripMenuItem.Click += new System.EventHandler(this.OnExitClick);
            // 
            // mobjMainPanel
            // 
            this.mobjMainPanel.Controls.Add(this.mobjResultsViewerPanel);
            this.mobjMainPanel.Controls.Add(this.mobjSplitter);
            this.mobjMainPanel.Controls.Add(this.mobjQueryPanel);
            this.mobjMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjMainPanel.Location = new System.Drawing.Point(0, 24);
            this.mobjMainPanel.Name = "mobjMainPanel";
            this.mobjMainPanel.Padding = new System.Windows.Forms.Padding(5);
            this.mobjMainPanel.Size = new System.Drawing.Size(654, 449);
            this.mobjMainPanel.TabIndex = 3;
            // 
            // mobjResultsViewerPanel
            // 
            this.mobjResultsViewerPanel.Controls.Add(this.mobjResultsViewer);
            this.mobjResultsViewerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjResultsViewerPanel.Location = new System.Drawing.Point(5, 200);
            this.mobjResultsViewerPanel.Name = "mobjResultsViewerPanel";
            this.mobjResultsViewerPanel.Padding = new System.Windows.Forms.Padding(2);
            this.mobjResultsViewerPanel.Size = new System.Drawing.Size(644, 244);
            this.mobjResultsViewerPanel.TabIndex = 3;
            // 
            // mobjResultsViewer
            // 
            this.mobjResultsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjResultsViewer.ImageIndex = 0;
            this.mobjResultsViewer.ImageList = this.mobjIcons;
            this.mobjResultsViewer.Location = new System.Drawing.Point(2, 2);
            this.mobjResultsViewer.Name = "mobjResultsViewer";
            this.mobjResultsViewer.SelectedImageIndex = 0;
            this.mobjResultsViewer.Size = new System.Drawing.Size(640, 240);
            this.mobjResultsViewer.TabIndex = 0;
            // 
            // mobjSplitter
            // 
            this.mobjSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjSplitter.Location = new System.Drawing.Point(5, 197);
            this.mobjSplitter.Name = "mobjSplitter";
            this.mobjSplitter.Size = new System.Drawing.Size(644, 3);
            this.mobjSplitter.TabIndex = 2;
            this.mobjSplitter.TabStop = false;
            // 
            // mobjStatusStrip
            // 
            this.mobjStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjStatusLabel});
            this.mobjStatusStrip.Location = new System.Drawing.Point(0, 473);
            this.mobjStatusStrip.Name = "mobjStatusStrip";
            this.mobjStatusStrip.Size = new System.Drawing.Size(654, 22);
            this.mobjStatusStrip.TabIndex = 4;
            this.mobjStatusStrip.Text = "statusStrip1";
            // 
            // mobjStatusLabel
            // 
            this.mobjStatusLabel.Name = "mobjStatusLabel";
            this.mobjStatusLabel.Size = new System.Drawing.Size(42, 17);
            this.mobjStatusLabel.Text = "Ready.";
            // 
            // mobjAddMenu
            // 
            this.mobjAddMenu.Name = "mobjAddMenu";
            this.mobjAddMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // DOMDatabaseQueryEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 495);
            this.Controls.Add(this.mobjMainPanel);
            this.Controls.Add(this.mobjMenuStrip);
            this.Controls.Add(this.mobjStatusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mobjMenuStrip;
            this.Name = "DOMDatabaseQueryEditor";
            this.Text = "Query Editor - Build Explorer";
            this.mobjQueryPanel.ResumeLayout(false);
            this.mobjButtonsPanel.ResumeLayout(false);
            this.mobjMenuStrip.ResumeLayout(false);
            this.mobjMenuStrip.PerformLayout();
            this.mobjMainPanel.ResumeLayout(false);
            this.mobjResultsViewerPanel.ResumeLayout(false);
            this.mobjStatusStrip.ResumeLayout(false);
            this.mobjStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        
        /// <summary>
        /// Initialize a new instance of the DOMDatabaseQueryEditor class.
        /// </summary>
        public DOMDatabaseQueryEditor()
        {
            // Leaves the database and query unset, so nothing is loaded into the tree.
            InitializeComponent();
        }

        /// <summary>
        /// Initialize a new instance of the DOMDatabaseQueryEditor class.
        /// </summary>
        /// <param name="objDOMDatabase"></param>
        public DOMDatabaseQueryEditor(DOMDatabase objDOMDatabase)
            : this(objDOMDatabase, objDOMDatabase.CreateQuery())
        {

        }

        /// <summary>
        /// Initialize a new instance of the DOMDatabaseQueryEditor class.
        /// </summary>
        /// <param name="objDOMDatabase"></param>
        /// <param name="objDOMQuery"></param>
        public DOMDatabaseQueryEditor(DOMDatabase objDOMDatabase, DOMDatabaseQuery objDOMQuery)
        {
            // Must run before LoadQuery, which fills mobjQueryItemList and would fail if the tree
            // view had not been created yet.
            InitializeComponent();
            mobjDOMDatabase = objDOMDatabase;
            mobjDOMQuery = objDOMQuery;
            LoadQuery(objDOMQuery);
        }

        /// <summary>
        /// OnLoad implementation, register to the database log event, if available.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (mobjDOMDatabase != null)
            {
                // Subscribing here pairs with the unsubscription in OnClosing, so the database
                // does not keep calling a closed form.
                mobjDOMDatabase.Log += new DOMDatabaseLogHandler(OnDatabaseLog);
            }
        }

        private void OnDatabaseLog(object sender, DOMDatabaseLogEventArgs args)
        {
            // Each log message replaces the previous status text rather than being appended.
            mobjStatusLabel.Text = args.Message;
        }

        /// <summary>
        /// OnClosing intercept, unregister from the database log event if available.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (mobjDOMDatabase != null)
            {
                // A new delegate instance still removes the earlier handler because delegates
                // compare equal when their target and method match.
                mobjDOMDatabase.Log -= new DOMDatabaseLogHandler(OnDatabaseLog);
            }
        }

        /// <summary>
        /// Load a specific query.
        /// </summary>
        /// <param name="objDOMQuery"></param>
        private void LoadQuery(DOMDatabaseQuery objDOMQuery)
        {
            // Clearing first means a reload does not duplicate nodes that are already shown.
            mobjQueryItemList.Nodes.Clear();

            foreach (DOMDatabaseQueryItem objQueryItem in objDOMQuery.QueryItems)
            {
                LoadQueryItem(objQueryItem);
            }
        }

        private void LoadQueryItem(DOMDatabaseQueryItem objQueryItem)
        {
            // The node keeps the item itself in Tag; its text comes from the item's ToString, so
            // it must be recomputed after edits (see RefereshItem).
            TreeNode item = new TreeNode();
            item.Tag = objQueryItem;
            item.Text = objQueryItem.ToString();
            mobjQueryItemList.Nodes.Add(item);
        }

        /// <summary>
        /// OnExitClick implementation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExitClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnQueryItemListDoubleClick(object sender, EventArgs e)
        {
            EditCurrentSelectedElement();
        }

        /// <summary>
        /// Edit the current selected query element.
        /// </summary>
        private void EditCurrentSelectedElement()
        {
            // GetSelectedQueryElements returns at most one element, so only the selected node's
            // element is edited.
            IDOMDatabaseQueryElement[] objQueryElements = GetSelectedQueryElements();

            if (objQueryElements.Length > 0)
            {
                DOMDatabaseQueryItemEditor objEditor = new DOMDatabaseQueryItemEditor(objQueryElements[0]);
                objEditor.ShowDialog();
                // Runs however the dialog was closed, so the node text always reflects the item's
                // current ToString.
                RefereshItem(objQueryElements[0]);
            }
        }

        private void RefereshItem(IDOMDatabaseQueryElement objQueryItem)
        {
            foreach (TreeNode item in mobjQueryItemList.Nodes)
            {
                IDOMDatabaseQueryElement currentQueryItem = item.Tag as IDOMDatabaseQueryElement;

                // Reference comparison: only the node holding this exact object is updated, not a
                // node whose item merely looks the same.
                if ((currentQueryItem != null) && (currentQueryItem == objQueryItem))
                {
                    item.Text = objQueryItem.ToString();
                }
            }
        }

        /// <summary>
        /// OnAddClick implementation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddClick(object sender, EventArgs e)
        {
            EnsureAddMenu();
            mobjAddMenu.Show(mobjAddButton, new Point(0, mobjAddButton.Height));
        }

        private void EnsureAddMenu()
        {
            // The menu is built lazily on the first Add click, not in the constructor.
            if (!mblnAddMenuInitialize)
            {
                mblnAddMenuInitialize = true;
                // The menu order follows these calls; each type is later instantiated with the
                // query as its only constructor argument.
                AddMenuItem(typeof(DOMDatabaseMethodQueryItem));
                AddMenuItem(typeof(DOMDatabaseMemberQueryItem));
                AddMenuItem(typeof(DOMDatabaseCastQueryItem));
                AddMenuItem(typeof(DOMDatabaseAssignableFromQueryItem));
                AddMenuItem(typeof(DOMDatabaseEventQueryItem));
                AddMenuItem(typeof(DOMDatabaseIndexerMemberQueryItem));
                AddMenuItem(typeof(DOMDatabaseTypeArgumentsQueryItem));
                AddMenuItem(typeof(DOMDatabaseTypeNameQueryItem));
            }
        }

        private void AddMenuItem(Type objQueryItemType)
        {
            // The menu text is the type's short name, and Tag keeps the Type so
            // OnAddQueryItemClicked can create an instance from it.
            ToolStripMenuItem item = new ToolStripMenuItem(objQueryItemType.Name);
            item.Tag = objQueryItemType;
            item.Click += new EventHandler(OnAddQueryItemClicked);
            mobjAddMenu.Items.Add(item);
        }

        private void OnAddQueryItemClicked(object sender, EventArgs e)
        {
            if (mobjDOMQuery != null)
            {
                ToolStripMenuItem objItem = (ToolStripMenuItem)sender;
                // Activator.CreateInstance needs a public constructor on the type that takes the
                // query; the as cast yields null for a type that is not a DOMDatabaseQueryItem,
                // and then nothing is added.
                DOMDatabaseQueryItem objQueryItem = Activator.CreateInstance((Type)objItem.Tag, new object[] { mobjDOMQuery }) as DOMDatabaseQueryItem;

                if (objQueryItem != null)
                {
                    //Show the editor dialog.
                    DOMDatabaseQueryItemEditor objEditor = new DOMDatabaseQueryItemEditor(objQueryItem);
                    // The dialog result is not checked, so the item is added however the dialog
                    // closes.
                    objEditor.ShowDialog();

                    //Clear the results because we changed the query.
                    mobjResultsViewer.Clear();

                    //Add the new query item.
                    mobjDOMQuery.QueryItems.Add(objQueryItem);
                    // The item is added to the query first and to the tree second, so both lists
                    // hold it in the same order.
                    LoadQueryItem(objQueryItem);
                }
            }

        }

        /// <summary>
        /// On Remove query item implementation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRemoveQueryItemClick(object sender, EventArgs e)
        {
            // Holds zero or one element, taken from the selected node.
            IDOMDatabaseQueryElement[] objQueryItems = GetSelectedQueryElements();

            if (objQueryItems.Length > 0)
            {
                //Clear the results because we changed the query.
                mobjResultsViewer.Clear();

                // Elements whose IsQuery is true are skipped, and so are elements that are not
                // DOMDatabaseQueryItem instances.
                foreach (IDOMDatabaseQueryElement objQueryElement in objQueryItems)
                {
                    //We cannot remove the root query from the list.
                    if (!objQueryElement.IsQuery)
                    {
                        DOMDatabaseQueryItem objQueryItem = objQueryElement as DOMDatabaseQueryItem;

                        if (objQueryItem != null)
                        {
                            //Remove it from the query.
                            mobjDOMQuery.QueryItems.Remove(objQueryItem);
                        }
                    }
                }
            }

            // Removes the selected tree node after the query update; this step runs whether or not
            // an element was found.
            RemoveSelectedQueryListItems();
        }

        /// <summary>
        /// On execute click implementation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExecuteClick(object sender, EventArgs e)
        {
            try
            {
                // Execute runs on the UI thread, and its result replaces the viewer contents.
                mobjResultsViewer.Load(mobjDOMQuery.Execute());
                // Counts only the viewer's top-level nodes; for example, three root nodes give
                // "Found 3 matching types."
                mobjStatusLabel.Text = String.Format("Found {0} matching types.", mobjResultsViewer.Nodes.Count);
            }
            catch (Exception objException)
            {
                // A failure leaves the query unchanged; the short message goes to the status bar
                // and the full exception text, including the stack trace, goes to a message box.
                mobjStatusLabel.Text = objException.Message;
                MessageBox.Show(objException.ToString());
            }
        }

        /// <summary>
        /// Remove selected query list items.
        /// </summary>
        private void RemoveSelectedQueryListItems()
        {
            // With no selection, nothing is removed.
            if (mobjQueryItemList.SelectedNode != null)
            {
                mobjQueryItemList.SelectedNode.Remove();
            }
        }

        /// <summary>
        /// Get selected query elements.
        /// </summary>
        /// <returns></returns>
        private IDOMDatabaseQueryElement[] GetSelectedQueryElements()
        {
            List<IDOMDatabaseQueryElement> objList = new List<IDOMDatabaseQueryElement>();

            if (mobjQueryItemList.SelectedNode != null)
            {
                // A node whose Tag is not a query element yields an empty array, which the callers
                // treat as no selection.
                IDOMDatabaseQueryElement objQueryItem = mobjQueryItemList.SelectedNode.Tag as IDOMDatabaseQueryElement;

                if (objQueryItem != null)
                {
                    objList.Add(objQueryItem);
                }
            }

            return objList.ToArray();
        }

        private void OnExploreDatabaseButtonClick(object sender, EventArgs e)
        {
            if (mobjDOMDatabase != null)
            {
                // Does nothing when the form was built without a database.
                mobjDOMDatabase.ShowViewer();
            }
        }

        private void OnEditButtonClick(object sender, EventArgs e)
        {
            EditCurrentSelectedElement();
        }

        private void mobjFilesButton_Click(object sender, EventArgs e)
        {
            if (mobjDOMDatabase != null)
            {
                // Like Explore, this passes the request to the database and is a no-op without
                // one.
                mobjDOMDatabase.ShowFileViewer();
            }
        }

    }
}
