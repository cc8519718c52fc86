/*
 * Shows a sequence of DOMDatabaseType items in a list dialog with type and assembly columns, and
 * returns the item the user picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Gizmox.VSMigraionIntegration.Windows;

namespace Gizmox.SoldeLia.Migration.Common
{
    internal partial class DOMDatabaseTypesViewer : ListDialog
    {
        public DOMDatabaseTypesViewer()
            : base()
        {
            InitializeComponent();
            AddColumn("Type", "DisplayName", 150);
            AddColumn("Assembly", "Assembly", 100);
        }

        /// <summary>
        /// Shows the given types as a list dialog
        /// </summary>
        /// <param name="objTypes"></param>
        public DOMDatabaseType ShowDialog(string strTitle, IEnumerable<DOMDatabaseType> objTypes)
        {
            // ToArray reads the sequence once and throws on null. The as cast gives null whenever
            // the base dialog returns anything other than a DOMDatabaseType.
            return base.ShowDialog(strTitle, objTypes.ToArray()) as DOMDatabaseType;
        }
    }
}
