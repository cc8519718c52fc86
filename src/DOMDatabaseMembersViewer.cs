using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.VSMigraionIntegration.Windows;
using System.Collections;

namespace Gizmox.SoldeLia.Migration.Common 
{
    /// <summary>
    /// Represnets a viewer for DOM database members
    /// </summary>
    internal class DOMDatabaseMembersViewer : ListDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "DOMDatabaseMembersViewer";
        }

        public DOMDatabaseMembersViewer()
        {
            InitializeComponent();
            // The second argument is the member property shown in each column; columns appear in
            // the order added.
            this.AddColumn("Member", "DisplayName", 150);            
            this.AddColumn("Type", "DeclaringType", 100);            
        }

        public DOMDatabaseMember ShowDialog(string strTitle, IEnumerable<DOMDatabaseMember> objMembers)
        {
            // The whole sequence is materialised before showing; the result is null when the
            // dialog yields nothing or a non-member.
            return base.ShowDialog(strTitle, objMembers.ToArray()) as DOMDatabaseMember;
        }
    }
}
