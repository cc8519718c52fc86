/*
 * Shows a query element in a property grid inside a small dialog, so edits in the grid are applied
 * directly to that element. The Close button is both the accept and the cancel button, so Enter
 * and Escape also close it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Modal dialog that edits a query element in a property grid.
    /// </summary>
    internal class DOMDatabaseQueryItemEditor : Form
    {
        private System.Windows.Forms.PropertyGrid mobjPropertyGrid;
        private System.Windows.Forms.Button mobjCloseButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="DOMDatabaseQueryItemEditor"/> class.
        /// </summary>
        /// <param name="objQueryElement">The query element to edit.</param>
        public DOMDatabaseQueryItemEditor(IDOMDatabaseQueryElement objQueryElement)
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, because the grid field is null until then.
            this.mobjPropertyGrid.SelectedObject = objQueryElement;
        }

        private void InitializeComponent()
        {
            this.mobjPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.mobjCloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mobjPropertyGrid
            // 
            this.mobjPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mobjPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.mobjPropertyGrid.Name = "mobjPropertyGrid";
            this.mobjPropertyGrid.Size = new System.Drawing.Size(400, 400);
            // 
            // mobjCloseButton
            // 
            this.mobjCloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mobjCloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mobjCloseButton.Location = new System.Drawing.Point(317, 408);
            this.mobjCloseButton.Name = "mobjCloseButton";
            this.mobjCloseButton.Size = new System.Drawing.Size(75, 23);
            this.mobjCloseButton.Text = "Close";
            // 
            // DOMDatabaseQueryItemEditor
            // 
            this.AcceptButton = this.mobjCloseButton;
            this.CancelButton = this.mobjCloseButton;
            this.ClientSize = new System.Drawing.Size(400, 440);
            this.Controls.Add(this.mobjPropertyGrid);
            this.Controls.Add(this.mobjCloseButton);
            this.MinimizeBox = false;
            this.Name = "DOMDatabaseQueryItemEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Query Item";
            this.ResumeLayout(false);
        }
    }
}
