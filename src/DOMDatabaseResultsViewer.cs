/*
 * Shows database query results as a tree with one top-level node per type result, ordered from
 * most to fewest valid items. Children are built only on demand: each expandable node starts with
 * a single placeholder child, and OnBeforeExpand asks the node to replace that placeholder with
 * its real children on the first expansion. A type node expands into its local valid, inherited
 * valid and invalid query items, each marked with an icon key and its category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace Gizmox.SoldeLia.Migration.Common
{
    internal class DOMDatabaseResultsViewer : TreeView, IComparer<DOMDatabaseTypeResults>
    {
        private IContainer components;

        DOMDatabaseResults mobjResults;

        public DOMDatabaseResultsViewer()
        {       
        }

        public void Load(DOMDatabaseResults objResults)
        {
            // The field is set before any node is built, so Results returns these results even if
            // building the nodes throws.
            mobjResults = objResults;

            // Layout is suspended so the clear and the many adds repaint once instead of once per
            // node.
            SuspendLayout();
            
            Nodes.Clear();
            foreach (DOMDatabaseTypeResults objTypeResults in GetSortedResults(mobjResults))
            {
                Nodes.Add(new DOMDatabaseResultsViewerTypeNode(objTypeResults));
            }

            ResumeLayout();
        }

        private IEnumerable<DOMDatabaseTypeResults> GetSortedResults(DOMDatabaseResults objResults)
        {
            // Sorting a copy leaves the caller's results object in its original order.
            List<DOMDatabaseTypeResults> objList = new List<DOMDatabaseTypeResults>(objResults);
            // The viewer is its own comparer; see Compare for the descending order.
            objList.Sort(this);
            return objList;
        }

        public DOMDatabaseResults Results
        {
            get
            {
                return mobjResults;
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);

            // Only nodes derived from the lazy-loading base class take part in this; any other
            // node expands as it is.
            DOMDatabaseResultsViewerTreeNode objTreeNode = e.Node as DOMDatabaseResultsViewerTreeNode;
            
            if (objTreeNode != null)
            {
                objTreeNode.DoLoadNodes();
            }
        }

        private class DOMDatabaseResultsViewerTreeNode : TreeNode
        {
            public virtual void LoadNodes()
            {
            }

            internal void DoLoadNodes()
            {
                // A leading placeholder means the children were never loaded. Once it is removed,
                // later expansions skip the reload. If LoadNodes then adds nothing, the node is
                // left with no children.
                if (Nodes.Count > 0 && Nodes[0] is DOMDatabaseResultsViewerEmptyNode)
                {
                    Nodes.Clear();
                    // Called after the clear, so the real children replace the placeholder rather
                    // than sitting beside it.
                    LoadNodes();
                }
            }
        }

        private class DOMDatabaseResultsViewerEmptyNode : TreeNode
        {
            public DOMDatabaseResultsViewerEmptyNode()
            {
                Text = "Loading...";
            }
        }

        private class DOMDatabaseResultsViewerTypeNode : DOMDatabaseResultsViewerTreeNode
        {
            private readonly DOMDatabaseTypeResults mobjTypeResults;

            public DOMDatabaseResultsViewerTypeNode(DOMDatabaseTypeResults objTypeResults)
            {
                mobjTypeResults = objTypeResults;

                Text = mobjTypeResults.ToString();
                ImageKey = SelectedImageKey = "Class";
                // The placeholder makes the node show an expand button before any children are
                // built.
                Nodes.Add(new DOMDatabaseResultsViewerEmptyNode());
            }

            public override void LoadNodes()
            {
                // The base method is empty; the call keeps the override chain intact.
                base.LoadNodes();

                // Children are added in a fixed order: local valid items first, then inherited
                // valid items, then invalid items.
                foreach (DOMDatabaseQueryItem objQueryItem in mobjTypeResults.ValidItems)
                {
                    Nodes.Add(new DOMDatabaseResultsViewerQueryItemNode(objQueryItem, DOMDatabaseResultsViewerQueryItemNodeType.LocalValid));
                }

                foreach (DOMDatabaseQueryItem objQueryItem in mobjTypeResults.InheritedValidItems) 
                {
                    Nodes.Add(new DOMDatabaseResultsViewerQueryItemNode(objQueryItem, DOMDatabaseResultsViewerQueryItemNodeType.InheritedValid));
                }

                foreach (DOMDatabaseQueryItem objQueryItem in mobjTypeResults.ActualInvalidItems) 
                {
                    Nodes.Add(new DOMDatabaseResultsViewerQueryItemNode(objQueryItem, DOMDatabaseResultsViewerQueryItemNodeType.Invalid));
                }
            }

            public DOMDatabaseTypeResults TypeResults
            {
                get
                {
                    return mobjTypeResults;
                }
            }
        }

        private class DOMDatabaseResultsViewerInheritedTypesNode : DOMDatabaseResultsViewerTreeNode
        {
            private readonly DOMDatabaseTypeResults mobjTypeResults;

            public DOMDatabaseResultsViewerInheritedTypesNode(DOMDatabaseTypeResults objTypeResults)
            {
                mobjTypeResults = objTypeResults;
    
                Text = "Base Types";
                ImageKey = SelectedImageKey = "BaseTypes";
                Nodes.Add(new DOMDatabaseResultsViewerEmptyNode());
            }

            public override void LoadNodes()
            {
                base.LoadNodes();
                
                // Each inherited type becomes a full type node, so it can be expanded lazily in
                // turn.
                foreach (DOMDatabaseTypeResults objTypeResults in mobjTypeResults.InheritedTypeResults)
                {
                    Nodes.Add(new DOMDatabaseResultsViewerTypeNode(objTypeResults));
                }
            }

            public DOMDatabaseTypeResults TypeResults
            {
                get
                {
                    return mobjTypeResults;
                }
            }
        }

        private enum DOMDatabaseResultsViewerQueryItemNodeType
        {
            LocalValid,
            InheritedValid,
            Invalid
        }

        private class DOMDatabaseResultsViewerQueryItemNode : DOMDatabaseResultsViewerTreeNode
        {
            private readonly DOMDatabaseQueryItem mobjQueryItem;
            private readonly DOMDatabaseResultsViewerQueryItemNodeType menmNodeType;

            public DOMDatabaseResultsViewerQueryItemNode(DOMDatabaseQueryItem objQueryItem, DOMDatabaseResultsViewerQueryItemNodeType enmNodeType)
            {
                mobjQueryItem = objQueryItem;
                menmNodeType = enmNodeType;

                // Both valid categories share the same icon; only Invalid gets a different one.
                switch(enmNodeType)
                {
                    case DOMDatabaseResultsViewerQueryItemNodeType.Invalid:
                        ImageKey = SelectedImageKey = "Exception";
                        break;
                    default:
                        ImageKey = SelectedImageKey = "Ok";
                        break;
                }

                // The category is written as its enum name, so an item whose text is Foo shows as
                // Foo [InheritedValid].
                Text = string.Format("{0} [{1}]", objQueryItem.ToString(), enmNodeType);
            }
        }

        int IComparer<DOMDatabaseTypeResults>.Compare(DOMDatabaseTypeResults x, DOMDatabaseTypeResults y)
        {
            // The operands are swapped to sort in descending order: with x at 3 and y at 5 this
            // returns 1, so y comes first. List.Sort is not stable, so types with equal counts may
            // come out in any order.
            return y.ValidItemsCount.CompareTo(x.ValidItemsCount);
        }

        /// <summary>
        /// Only the nodes are removed; the stored results stay, so Results still returns the last
        /// loaded value.
        /// </summary>
        internal void Clear()
        {
            SuspendLayout();

            Nodes.Clear();

            ResumeLayout();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
