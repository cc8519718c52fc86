/*
 * Offers a modal picker that lists an array of objects in a virtual-mode list view and returns the
 * one the user double-clicks. Callers add columns with AddColumn, which stores each column's
 * property name in its Tag, and then call the ShowDialog overload that takes a title and the
 * objects. A double-click stores the chosen row and closes the dialog with OK. The stored choice
 * is returned only for OK and is then cleared, so the same dialog can be shown again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Gizmox.VSMigraionIntegration.Controls;

namespace Gizmox.VSMigraionIntegration.Windows
{
	/// <summary>
	/// Summary description for ListDialog.
	/// </summary>
	internal class ListDialog : System.Windows.Forms.Form
	{
        #region Controls
        private ExtendedListView mobjObjectList;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Members

        /// <summary>
        /// Holds the row chosen by a double-click until the ShowDialog overload reads it and clears
        /// it.
        /// </summary>
        private object mobjSelectedObect;
        #endregion

        #region Construction
        public ListDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        #endregion

        #region Methods

        public object ShowDialog(string strTitle, object[] objObjects)
        {

            object objResult = null;

            Text = strTitle;

            // Starts from Cancel so that only a double-click, which sets OK, makes the call return
            // a selection; closing the window any other way returns null.
            this.DialogResult = DialogResult.Cancel;

            this.mobjObjectList.Objects = objObjects;

            if (this.ShowDialog() == DialogResult.OK)
            {
                objResult = this.mobjSelectedObect;
            }

            // Cleared on every exit so that a later showing cannot return a choice left over from
            // an earlier one.
            this.mobjSelectedObect = null;

            return objResult;
        }

        /// <summary>
        /// Column text is the header, the Tag holds the property name, and the width is in pixels.
        /// </summary>
        public void AddColumn(string strText, string strProperty, int intWidth)
        {
            ColumnHeader objColumnHeader = new ColumnHeader();
            objColumnHeader.Text = strText;
            objColumnHeader.Tag = strProperty;
            objColumnHeader.Width = intWidth;

            this.mobjObjectList.Columns.Add(objColumnHeader);
        }

        #endregion

        private void OnListDialogDoubleClick(object sender, EventArgs e)
        {
            
        }

        private void mobjObjectList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; a double-click with nothing
            // selected leaves the dialog open.
            if (mobjObjectList.SelectedObjects.Length > 0)
            {
                this.mobjSelectedObect = this.mobjObjectList.SelectedObjects[0];
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only when disposing explicitly, before
            // the base releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListDialog));
            this.mobjObjectList = new Gizmox.VSMigraionIntegration.Controls.ExtendedListView();
            this.SuspendLayout();
            // 
            // mobjObjectList
            // 
            this.mobjObjectList.AllowColumnReorder = true;
            this.mobjObjectList.CheckBoxBindingProperty = "";
            this.mobjObjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjObjectList.FullRowSelect = true;
            this.mobjObjectList.GridLines = true;
            this.mobjObjectList.HideSelection = false;
            this.mobjObjectList.Location = new System.Drawing.Point(5, 5);
            this.mobjObjectList.MultiSelect = false;
            this.mobjObjectList.Name = "mobjObjectList";
            this.mobjObjectList.Size = new System.Drawing.Size(482, 278);
            this.mobjObjectList.TabIndex = 0;
            this.mobjObjectList.UseCompatibleStateImageBehavior = false;
            this.mobjObjectList.View = System.Windows.Forms.View.Details;
            this.mobjObjectList.VirtualMode = true;
            this.mobjObjectList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mobjObjectList_MouseDoubleClick);
            // 
            // ListDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 288);
            this.Controls.Add(this.mobjObjectList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "ListDialog";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "[Title]";
            this.DoubleClick += new System.EventHandler(this.OnListDialogDoubleClick);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
