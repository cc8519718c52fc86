/*
 * Shows a DOMDatabase in a Windows Forms window with three panes. The left tree lists assemblies,
 * then namespaces, then types, then members. Nodes built by the nested classes fill their children
 * only when first expanded: each starts with a placeholder child, and OnDatabaseTreeBeforeExpand
 * calls Load to swap it for real nodes. Selecting a node asks it to rebuild the description panel
 * at the bottom and the inspector tree on the right. Menu handlers pass the type or member
 * returned by a database query to FocusType or FocusMember, which walk and load the tree down to
 * the matching node and select it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// The form is also the IComparer that the left tree uses as its node sorter, so Compare below
    /// sets the order of sibling nodes everywhere in that tree.
    /// </summary>
    internal class DOMDatabaseViewer : Form, IComparer
    {
        /// <summary>
        /// Set only by the constructor that takes a database. With the parameterless constructor it
        /// stays null and OnLoad leaves the tree empty.
        /// </summary>
        private readonly DOMDatabase mobjDOMDatabase;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main browsing tree. Its BeforeExpand drives lazy loading and its AfterSelect refills the
        /// other two panes.
        /// </summary>
        private TreeView mobjDatabaseTree;
        private ImageList mobjIcons;
        /// <summary>
        /// Rows of labels describing the selected node. The contents are disposed and rebuilt on
        /// each selection.
        /// </summary>
        private Panel mobjDatabaseDescriptionPanel;
        private Splitter splitter1;
        /// <summary>
        /// Details of the selected node: variables, parameters, instructions, references and
        /// errors. Its BeforeExpand uses the same handler as the main tree, so reference nodes in
        /// it also load lazily.
        /// </summary>
        private TreeView mobjInspectorTree;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem viewsToolStripMenuItem;
        private ToolStripMenuItem typesToolStripMenuItem;
        private ToolStripMenuItem codeTypesToolStripMenuItem;
        private ToolStripMenuItem sourceTypesToolStripMenuItem;
        private ToolStripMenuItem commonTypesToolStripMenuItem;
        private ToolStripMenuItem activeXTypesToolStripMenuItem;
        private ToolStripMenuItem comTypesToolStripMenuItem;
        private ToolStripMenuItem membersToolStripMenuItem;
        private ToolStripMenuItem dllImportMembersToolStripMenuItem;
        private ToolStripMenuItem staticMembersToolStripMenuItem;
        private ToolStripMenuItem staticCodeFieldsToolStripMenuItem;
        private ToolStripMenuItem problematicModalDialogMethodsToolStripMenuItem;
        private ToolStripMenuItem mappedSourceTypesToolStripMenuItem;
        private ToolStripMenuItem unmappedSourceTypesToolStripMenuItem;
        private ToolStripMenuItem directCodeAccessedTypesToolStripMenuItem;
        private ToolStripMenuItem directCodeAccessedMembersToolStripMenuItem;
        private ToolStripMenuItem directCodeAccessedDllImportMembersToolStripMenuItem;
        private ToolStripMenuItem directCodeAccessedComTypesToolStripMenuItem;
        private ToolStripMenuItem mappedMembersToolStripMenuItem;
        private ToolStripMenuItem unmappedMembersToolStripMenuItem;
        private ToolStripMenuItem missingTypesToolStripMenuItem;
        /// <summary>
        /// The Missing Members entry of the Members menu. Its Click is bound to
        /// missingMembersToolStripMenuItem_Click.
        /// </summary>
        private ToolStripMenuItem mToolStripMenuItem;

        /// <summary>
        /// Base for every lazily loaded node in both trees. It holds an optional entity, uses a
        /// placeholder child to mark unloaded content, and has virtual hooks for loading children,
        /// filling the description panel and filling the inspector tree.
        /// </summary>
        public class DOMDatabaseViewerNode : TreeNode
        {

            private readonly DOMDatabaseEntity mobjDOMDatabaseEntity;

            /// <summary>
            /// Colour is set only for an entity with a declaring type, so types and assemblies keep
            /// the default colour. Implied is tested before missing, so an entity that is both is
            /// red. A missing entity is DeepSkyBlue when it is a missing reference and red
            /// otherwise.
            /// </summary>
            protected DOMDatabaseViewerNode(DOMDatabaseEntity objEntity)
            {
                if (objEntity != null)
                {
                    this.mobjDOMDatabaseEntity = objEntity;

                    if (objEntity.DeclaringType != null)
                    {
                        if (objEntity.IsImplied)
                        {
                            ForeColor = Color.Red;
                        }
                        else if (objEntity.IsMissing)
                        {
                            if (objEntity.IsMissingReference)
                            {
                                ForeColor = Color.DeepSkyBlue;
                            }
                            else
                            {
                                ForeColor = Color.Red;
                            }
                        }
                    }
                }
            }

            public DOMDatabaseEntity Entity
            {
                get
                {
                    return mobjDOMDatabaseEntity;
                }
            }

            /// <summary>
            /// Setting true adds one placeholder only if there are no children yet, which makes the
            /// tree draw an expand button before any real children exist. Setting false removes
            /// every child, including real ones.
            /// </summary>
            protected bool HasNodes
            {
                get
                {
                    return Nodes.Count > 0;
                }
                set
                {

                    if (value)
                    {
                        if (Nodes.Count == 0)
                        {
                            Nodes.Add(new DOMDatabaseViewerEmptyNode());
                        }
                    }
                    else
                    {
                        Nodes.Clear();
                    }
                }
            }

            /// <summary>
            /// False only when the single child is the placeholder. A node that never got a
            /// placeholder, or whose LoadNodes added nothing, therefore counts as loaded and is
            /// never loaded again.
            /// </summary>
            protected bool IsLoaded
            {
                get
                {
                    return !((Nodes.Count == 1) && (Nodes[0] is DOMDatabaseViewerEmptyNode));
                }
            }

            /// <summary>
            /// Calling this more than once does no harm: the placeholder is removed before
            /// LoadNodes runs, so a second call finds the node loaded and returns. The Get*Node
            /// lookups call it before scanning children, so a search works even on nodes the user
            /// never expanded.
            /// </summary>
            public void Load()
            {
                if (!IsLoaded)
                {
                    Nodes.Clear();
                    LoadNodes();
                }
            }

            /// <summary>
            /// Default adds nothing. Subclasses that set HasNodes override this to build their
            /// children.
            /// </summary>
            protected virtual void LoadNodes()
            {

            }

            /// <summary>
            /// Entry point used by the form on selection. It empties the panel, then builds a
            /// description helper over the panel's controls and passes it, together with this
            /// node's modifier text, to the protected overload.
            /// </summary>
            internal void FillDescription(Control.ControlCollection objDescriptionControls)
            {
                // Runs from the end because disposing a child control removes it from its parent's
                // collection. Walking forward would shift the indexes and skip every other
                // control.
                for (int intIndex = objDescriptionControls.Count - 1; intIndex >= 0; intIndex--)
                {
                    objDescriptionControls[intIndex].Dispose();
                }
                objDescriptionControls.Clear();
                // FillModifierEnum is virtual, so subclasses such as enum values and events can
                // add a suffix to the modifier text before the description is drawn.
                FillDescription(new DOMDatabaseViewerDescription(objDescriptionControls), FillModifierEnum());
            }

            /// <summary>
            /// Builds the short modifier text shown in blue at the start of a description. With no
            /// entity (assembly, namespace and folder nodes) it returns an empty string.
            /// </summary>
            protected virtual string FillModifierEnum()
            {
                if (mobjDOMDatabaseEntity != null)
                {
                    string strModifier = string.Empty;

                    DOMDatabaseModifiers enmModifiers = mobjDOMDatabaseEntity.Modifier;
                    // The access words replace each other, so only the last match in the order
                    // Internal, Private, Public, Protected remains. For example,
                    // Protected|Internal gives "Protected ".
                    if ((enmModifiers & DOMDatabaseModifiers.Internal) == DOMDatabaseModifiers.Internal)
                    {
                        strModifier = "Internal ";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Private) == DOMDatabaseModifiers.Private)
                    {
                        strModifier = "Private ";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Public) == DOMDatabaseModifiers.Public)
                    {
                        strModifier = "Public ";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Protected) == DOMDatabaseModifiers.Protected)
                    {
                        strModifier = "Protected ";
                    }
                    // The remaining flags are appended to the access word, so Public|Static gives
                    // "Public Static".
                    if ((enmModifiers & DOMDatabaseModifiers.Static) == DOMDatabaseModifiers.Static)
                    {
                        strModifier += "Static";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Sealed) == DOMDatabaseModifiers.Sealed)
                    {
                        strModifier += "Sealed";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Readonly) == DOMDatabaseModifiers.Readonly)
                    {
                        strModifier += "Readonly";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Override) == DOMDatabaseModifiers.Override)
                    {
                        strModifier += "Override";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Virtual) == DOMDatabaseModifiers.Virtual)
                    {
                        strModifier += "Virtual";
                    }
                    if ((enmModifiers & DOMDatabaseModifiers.Abstract) == DOMDatabaseModifiers.Abstract)
                    {
                        strModifier += "Abstract";
                    }

                    return strModifier;
                }
                return string.Empty;
            }

            /// <summary>
            /// Longer flag list for the Modifiers row of a description. Each word ends with a
            /// space. As in FillModifierEnum, only one access word survives, here followed by every
            /// other set flag in the order tested. For example, Private|Static|IsCode gives
            /// "Private Static IsCode ".
            /// </summary>
            protected virtual string FillModifierString(DOMDatabaseModifiers objDOMDatabaseModifiers)
            {
                string strModifier = string.Empty;

                DOMDatabaseModifiers enmModifiers = objDOMDatabaseModifiers;
                if ((enmModifiers & DOMDatabaseModifiers.Internal) == DOMDatabaseModifiers.Internal)
                {
                    strModifier = "Internal ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Private) == DOMDatabaseModifiers.Private)
                {
                    strModifier = "Private ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Public) == DOMDatabaseModifiers.Public)
                {
                    strModifier = "Public ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Protected) == DOMDatabaseModifiers.Protected)
                {
                    strModifier = "Protected ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Static) == DOMDatabaseModifiers.Static)
                {
                    strModifier += "Static ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Sealed) == DOMDatabaseModifiers.Sealed)
                {
                    strModifier += "Sealed ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Readonly) == DOMDatabaseModifiers.Readonly)
                {
                    strModifier += "Readonly ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Override) == DOMDatabaseModifiers.Override)
                {
                    strModifier += "Override ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Virtual) == DOMDatabaseModifiers.Virtual)
                {
                    strModifier += "Virtual ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Abstract) == DOMDatabaseModifiers.Abstract)
                {
                    strModifier += "Abstract ";
                }

                // Accessor, constant and params flags come next, then the analysis flags from
                // InvariantStatic to IsValueType in a fixed order. A value with none of these
                // flags set gives an empty string.
                if ((enmModifiers & DOMDatabaseModifiers.CanRead) == DOMDatabaseModifiers.CanRead)
                {
                    strModifier += "CanRead ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.CanWrite) == DOMDatabaseModifiers.CanWrite)
                {
                    strModifier += "CanWrite ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.Const) == DOMDatabaseModifiers.Const)
                {
                    strModifier += "Const ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.HasParams) == DOMDatabaseModifiers.HasParams)
                {
                    strModifier += "HasParams ";
                }

                if ((enmModifiers & DOMDatabaseModifiers.InvariantStatic) == DOMDatabaseModifiers.InvariantStatic)
                {
                    strModifier += "InvariantStatic ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsActiveX) == DOMDatabaseModifiers.IsActiveX)
                {
                    strModifier += "IsActiveX ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsArray) == DOMDatabaseModifiers.IsArray)
                {
                    strModifier += "IsArray ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsByRef) == DOMDatabaseModifiers.IsByRef)
                {
                    strModifier += "IsByRef ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsCode) == DOMDatabaseModifiers.IsCode)
                {
                    strModifier += "IsCode ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsComImport) == DOMDatabaseModifiers.IsComImport)
                {
                    strModifier += "IsComImport ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsCommon) == DOMDatabaseModifiers.IsCommon)
                {
                    strModifier += "IsCommon ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsDirectCodeAccess) == DOMDatabaseModifiers.IsDirectCodeAccess)
                {
                    strModifier += "IsDirectCodeAccess ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsDllImport) == DOMDatabaseModifiers.IsDllImport)
                {
                    strModifier += "IsDllImport ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsImplied) == DOMDatabaseModifiers.IsImplied)
                {
                    strModifier += "IsImplied ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsMapped) == DOMDatabaseModifiers.IsMapped)
                {
                    strModifier += "IsMapped ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsMissing) == DOMDatabaseModifiers.IsMissing)
                {
                    strModifier += "IsMissing ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsMissingReference) == DOMDatabaseModifiers.IsMissingReference)
                {
                    strModifier += "IsMissingReference ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsNullable) == DOMDatabaseModifiers.IsNullable)
                {
                    strModifier += "IsNullable ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsPointer) == DOMDatabaseModifiers.IsPointer)
                {
                    strModifier += "IsPointer ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsProblematicModalCode) == DOMDatabaseModifiers.IsProblematicModalCode)
                {
                    strModifier += "IsProblematicModalCode ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsSource) == DOMDatabaseModifiers.IsSource)
                {
                    strModifier += "IsSource ";
                }
                if ((enmModifiers & DOMDatabaseModifiers.IsValueType) == DOMDatabaseModifiers.IsValueType)
                {
                    strModifier += "IsValueType ";
                }


                return strModifier;
            }

            /// <summary>
            /// Hook that builds rows through the helper. The default adds none, so a node without
            /// an override leaves the panel empty after it is cleared.
            /// </summary>
            protected virtual void FillDescription(DOMDatabaseViewerDescription objViewerDescription, string objModifier)
            {

            }

            /// <summary>
            /// Hook for the right-hand tree. The form clears that tree before calling this, so
            /// overrides only add nodes.
            /// </summary>
            internal virtual void FillInspectorTree(TreeNodeCollection objNodes)
            {

            }

            /// <summary>
            /// Adds a "Referance" folder when the entity references others and a "Referancing"
            /// folder when others reference it. Each folder gets its children only when expanded.
            /// Neither folder is added when its array is empty.
            /// </summary>
            protected void FillInspectorDependendcies(TreeNodeCollection objNodes, DOMDatabaseEntity objEntity)
            {
                DOMDatabaseEntityRefernceRecord[] arrReferences = Entity.ReferencedEntities;
                if (arrReferences.Length > 0)
                {
                    DOMDatabaseReferanceNode objReferanceNode = new DOMDatabaseReferanceNode(Entity);
                    objNodes.Add(objReferanceNode);
                }

                DOMDatabaseEntityRefernceRecord[] arrReferancings = Entity.ReferencingEntities;
                if (arrReferancings.Length > 0)
                {
                    DOMDatabaseReferancingNode objReferancingNode = new DOMDatabaseReferancingNode(Entity);
                    objNodes.Add(objReferancingNode);
                }
            }

            /// <summary>
            /// Adds one "Errors" folder with one child per error, using the error's ToString as its
            /// text. Nothing is added when the array is null or empty.
            /// </summary>
            protected void FillInspectorErrorsNode(TreeNodeCollection objNodes, DOMDatabaseEntity objEntity)
            {
                DOMDatabaseCodeError[] arrErrors = objEntity.Errors;
                if (arrErrors != null && arrErrors.Length > 0)
                {
                    TreeNode objErrorsNode = new TreeNode("Errors");
                    objErrorsNode.ImageKey = "Folder";

                    foreach (DOMDatabaseCodeError objError in arrErrors)
                    {
                        TreeNode objErrorNode = new TreeNode(objError.ToString());
                        // The error is kept in Tag so that a double-click in the inspector can
                        // find its source member.
                        objErrorNode.Tag = objError;
                        objErrorNode.ImageKey = "PropertyWrite";
                        objErrorNode.Tag = objError;
                        objErrorsNode.Nodes.Add(objErrorNode);
                    }
                    objNodes.Add(objErrorsNode);
                }
            }

        }

        /// <summary>
        /// Thin builder over a control collection, so node classes can add rows of labels without
        /// touching Windows Forms layout directly.
        /// </summary>
        public class DOMDatabaseViewerDescription
        {

            /// <summary>
            /// Minimum width, in pixels, of the caption label in a label row, so that captions like
            /// "Name:" and "Assembly:" line up when they are short.
            /// </summary>
            private const int mintLabelsWidth = 35;

            private Control.ControlCollection mobjDescriptionControls;

            internal DOMDatabaseViewerDescription(Control.ControlCollection objDescriptionControls)
            {
                this.mobjDescriptionControls = objDescriptionControls;
            }

            /// <summary>
            /// The caption is formatted with the arguments and then gets a colon, so
            /// CreateLabelRow("Name") gives the label "Name:". Callers then add value labels to the
            /// returned row.
            /// </summary>
            public DOMDatabaseViewerDescriptionRow CreateLabelRow(string strLabel, params string[] arrArguments)
            {
                DOMDatabaseViewerDescriptionRow objRow = CreateRow();

                DOMDatabaseViewerDescriptionLabel objRowLabel = objRow.CreateLabel(string.Format("{0}:", string.Format(strLabel, arrArguments)));
                objRowLabel.Width = mintLabelsWidth;

                return objRow;
            }


            /// <summary>
            /// Each row is an auto-sizing, left-to-right flow panel docked to the top, with 2-pixel
            /// padding on every side except the bottom.
            /// </summary>
            public DOMDatabaseViewerDescriptionRow CreateRow()
            {
                FlowLayoutPanel objRowLayoutPanel = new FlowLayoutPanel();
                objRowLayoutPanel.Dock = DockStyle.Top;
                objRowLayoutPanel.Padding = new Padding(2, 2, 2, 0);
                objRowLayoutPanel.AutoSize = true;
                objRowLayoutPanel.FlowDirection = FlowDirection.LeftToRight;

                mobjDescriptionControls.Add(objRowLayoutPanel);
                // Docking handles controls from the back of the z-order first, so bringing each
                // new row to the front stacks it below the rows added before it. Rows therefore
                // read top to bottom in the order they are created.
                objRowLayoutPanel.BringToFront();

                return new DOMDatabaseViewerDescriptionRow(objRowLayoutPanel.Controls);
            }

        }

        /// <summary>
        /// Wraps one row's control collection. Labels and links appear left to right in the order
        /// they are added.
        /// </summary>
        public class DOMDatabaseViewerDescriptionRow
        {

            private Control.ControlCollection mobjDescriptionRowControls;

            internal DOMDatabaseViewerDescriptionRow(Control.ControlCollection objDescriptionRowControls)
            {
                this.mobjDescriptionRowControls = objDescriptionRowControls;
            }

            /// <summary>
            /// The text is passed through string.Format, so any braces in it are read as format
            /// items. The label has zero margin and 2 pixels of vertical padding, and adjacent
            /// labels touch unless a LeftSpace or RightSpace is set.
            /// </summary>
            public DOMDatabaseViewerDescriptionLabel CreateLabel(string strText, params string[] arrArguments)
            {
                Label objDescriptionLabel = new Label();
                objDescriptionLabel.AutoSize = true;
                objDescriptionLabel.Text = string.Format(strText, arrArguments);
                objDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                objDescriptionLabel.Padding = new Padding(0, 2, 0, 2);
                objDescriptionLabel.Margin = new Padding(0);

                mobjDescriptionRowControls.Add(objDescriptionLabel);

                return new DOMDatabaseViewerDescriptionLabel(objDescriptionLabel);
            }

            /// <summary>
            /// Same layout as CreateLabel but adds a LinkLabel. Because LinkLabel derives from
            /// Label, the same wrapper class handles it.
            /// </summary>
            public DOMDatabaseViewerDescriptionLabel CreateLink(string strText, params string[] arrArguments)
            {
                LinkLabel objDescriptionLink = new LinkLabel();
                objDescriptionLink.AutoSize = true;
                objDescriptionLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                objDescriptionLink.Text = string.Format(strText, arrArguments);
                objDescriptionLink.Padding = new Padding(0, 2, 0, 2);
                objDescriptionLink.Margin = new Padding(0);

                mobjDescriptionRowControls.Add(objDescriptionLink);
                return new DOMDatabaseViewerDescriptionLabel(objDescriptionLink);
            }

        }

        /// <summary>
        /// Exposes only the few label properties that descriptions change, so callers never hold
        /// the Windows Forms control itself.
        /// </summary>
        public class DOMDatabaseViewerDescriptionLabel
        {
            private Label mobjDescriptionRowLabel;

            internal DOMDatabaseViewerDescriptionLabel(Label objDescriptionRowLabel)
            {
                mobjDescriptionRowLabel = objDescriptionRowLabel;
            }

            /// <summary>
            /// The getter returns the current width. The setter only raises the minimum width and
            /// keeps the minimum height, so an auto-sized label can still grow wider than the
            /// value.
            /// </summary>
            public int Width
            {
                get
                {
                    return this.mobjDescriptionRowLabel.Width;
                }
                set
                {
                    mobjDescriptionRowLabel.MinimumSize = new Size(value, mobjDescriptionRowLabel.MinimumSize.Height);
                }
            }

            public string Text
            {
                get
                {
                    return this.mobjDescriptionRowLabel.Text;
                }
                set
                {
                    mobjDescriptionRowLabel.Text = value;
                }
            }

            public Color ForeColor
            {

                get
                {
                    return this.mobjDescriptionRowLabel.ForeColor;
                }
                set
                {
                    mobjDescriptionRowLabel.ForeColor = value;
                }
            }

            public Color BackColor
            {

                get
                {
                    return this.mobjDescriptionRowLabel.BackColor;
                }
                set
                {
                    mobjDescriptionRowLabel.BackColor = value;
                }
            }


            /// <summary>
            /// Gets/Sets the text's right space.
            /// </summary>
            public int RightSpace
            {
                get
                {
                    return this.mobjDescriptionRowLabel.Padding.Right;
                }
                set
                {
                    // Padding is a struct, so changing one side means building a new value from
                    // the other three sides of the current one.
                    Padding objPadding = this.mobjDescriptionRowLabel.Padding;
                    this.mobjDescriptionRowLabel.Padding = new Padding(objPadding.Left, objPadding.Top, value, objPadding.Bottom);
                }
            }
            public int LeftSpace
            {
                get
                {
                    return this.mobjDescriptionRowLabel.Padding.Left;
                }
                set
                {
                    Padding objPadding = this.mobjDescriptionRowLabel.Padding;
                    this.mobjDescriptionRowLabel.Padding = new Padding(value,objPadding.Top,  objPadding.Right, objPadding.Bottom);
                }
            }
        }


        /// <summary>
        /// Represent a placeholder node of a node that is not loaded yet.
        /// </summary>
        public class DOMDatabaseViewerEmptyNode : TreeNode
        {
            public DOMDatabaseViewerEmptyNode()
            {
            }
        }

        /// <summary>
        /// Represent an assembly node.
        /// </summary>
        public class DOMDatabaseViewerAssemblyNode : DOMDatabaseViewerNode
        {


            /// <summary>
            /// The original assembly we are presenting.
            /// </summary>
            private readonly DOMDatabaseAssembly mobjAssembly;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerAssemblyNode(DOMDatabaseAssembly objAssembly)
                : base(null)
            {
                // The base gets no entity, so assembly nodes are never coloured, have no modifier
                // text, and report a null Entity.
                this.mobjAssembly = objAssembly;
                Text = this.mobjAssembly.Name;
                // Only a placeholder is added here. Namespace and type nodes are built on first
                // expansion.
                HasNodes = true;

                SelectedImageKey = this.ImageKey = "Project";
            }

            /// <summary>
            /// Groups the assembly's types by namespace, then adds one namespace node per group,
            /// with its type nodes already attached. A namespace node exists only if at least one
            /// of its types passes the filter.
            /// </summary>
            protected override void LoadNodes()
            {
                Dictionary<string, List<DOMDatabaseViewerTypeNode>> nodesPerNamespace = new Dictionary<string, List<DOMDatabaseViewerTypeNode>>();
                foreach (var type in this.mobjAssembly.Types)
                {
                    // Array and implied types are left out of the tree. GetTypeNode therefore
                    // never finds them and focusing them does nothing.
                    if (!type.IsArray && !type.IsImplied)
                    {
                        List<DOMDatabaseViewerTypeNode> nodes;
                        if (!nodesPerNamespace.TryGetValue(type.Namespace, out nodes))
                        {
                            nodes = new List<DOMDatabaseViewerTypeNode>();
                            nodesPerNamespace[type.Namespace] = nodes;
                        }
                        nodes.Add(new DOMDatabaseViewerTypeNode(type));
                    }

                }

                // Insertion order does not matter here because the tree is sorted by the form's
                // comparer.
                foreach (var pair in nodesPerNamespace)
                {
                    this.Nodes.Add(new DOMDatabaseViewerNamespaceNode(pair.Key, pair.Value));
                }
            }

            /// <summary>
            /// An assembly description is a single "Name:" row. The modifier argument is ignored.
            /// </summary>
            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription, string objModifier)
            {
                DOMDatabaseViewerDescriptionRow objRow = objViewerDescription.CreateLabelRow("Name");
                DOMDatabaseViewerDescriptionLabel objRowLabel = objRow.CreateLabel(mobjAssembly.Name);
            }


            /// <summary>
            /// Gets the node's assembly.
            /// </summary>
            public DOMDatabaseAssembly Assembly
            {
                get
                {
                    return this.mobjAssembly;
                }
            }


        }

        public class DOMDatabaseViewerTypesNode : DOMDatabaseViewerNode
        {

            /// <summary>
            /// Folder node used for "Base Types" and "Derived Types". It has no entity and its
            /// children are added at once, so it is never lazily loaded.
            /// </summary>
            public DOMDatabaseViewerTypesNode(string strName, string strImageKey, List<DOMDatabaseViewerTypeNode> objTypeNodes)

                : base(null)
            {
                Text = strName;

                SelectedImageKey = this.ImageKey = strImageKey;

                foreach (DOMDatabaseViewerTypeNode mobjDatabaseType in objTypeNodes)
                {
                    Nodes.Add(mobjDatabaseType);
                }
            }
        }

        /// <summary>
        /// Groups type nodes by namespace. The namespace string is kept separately from Text so
        /// GetNamespaceNode can match on it exactly, using an invariant culture comparison.
        /// </summary>
        public class DOMDatabaseViewerNamespaceNode : DOMDatabaseViewerNode
        {

            /// <summary>
            /// The original namespace.
            /// </summary>
            private readonly string mstrNamespace;

            /// <summary>
            /// Ctor
            /// </summary>
            public DOMDatabaseViewerNamespaceNode(string strNamespace, List<DOMDatabaseViewerTypeNode> objTypeNodes)
                : base(null)
            {
                // Children are added directly, so a namespace node counts as loaded and Load does
                // nothing for it.
                mstrNamespace = strNamespace;
                Text = strNamespace;

                SelectedImageKey = this.ImageKey = "Namespace";

                foreach (DOMDatabaseViewerTypeNode mobjDatabaseType in objTypeNodes)
                {
                    Nodes.Add(mobjDatabaseType);
                }
            }

            /// <summary>
            /// Shows the namespace in one "Namespace:" row, taken from the node text, which equals
            /// the namespace.
            /// </summary>
            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription, string objModifier)
            {
                DOMDatabaseViewerDescriptionRow objRow = objViewerDescription.CreateLabelRow("Namespace");
                DOMDatabaseViewerDescriptionLabel objRowLabel = objRow.CreateLabel(Text);
            }

            public string Namespace
            {
                get
                {
                    return mstrNamespace;
                }
            }

        }


        /// <summary>
        /// Represent a type node.
        /// </summary>
        public class DOMDatabaseViewerTypeNode : DOMDatabaseViewerNode
        {


            /// <summary>
            /// The original type we are presenting.
            /// </summary>
            private readonly DOMDatabaseType mobjDatabaseType;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerTypeNode(DOMDatabaseType objDatabaseType)
                : base(objDatabaseType)
            {
                // The node text is the type's display name, and a placeholder is added because
                // base types, derived types and members are loaded on expansion.
                this.mobjDatabaseType = objDatabaseType;
                Text = objDatabaseType.DisplayName;
                HasNodes = true;

                string strImageKey = string.Empty;
                // The image key is the kind name plus access words, with Static left out for
                // types. For example, an internal class gives "ClassInternal" and an internal
                // struct gives "StructInternal"; both keys appear in the form's image list.
                switch (objDatabaseType.TypeKind)
                {
                    case DOMDatabaseTypeKind.Interface:
                        strImageKey = "Interface";
                        strImageKey += GetModiferImageKey(objDatabaseType.Modifier, true);
                        break;
                    case DOMDatabaseTypeKind.Enum:
                        strImageKey = "Enum";
                        strImageKey += GetModiferImageKey(objDatabaseType.Modifier, true);
                        break;
                    case DOMDatabaseTypeKind.Struct:
                        strImageKey = "Struct";
                        strImageKey += GetModiferImageKey(objDatabaseType.Modifier, true);
                        break;
                    case DOMDatabaseTypeKind.Class:
                        strImageKey = "Class";
                        strImageKey += GetModiferImageKey(objDatabaseType.Modifier, true);
                        break;
                    case DOMDatabaseTypeKind.Delegate:
                        strImageKey = "Delegate";
                        strImageKey += GetModiferImageKey(objDatabaseType.Modifier, true);
                        break;
                    // An unknown kind uses the plain class image with no modifier suffix.
                    case DOMDatabaseTypeKind.Unknown:
                    default:
                        strImageKey = "Class";
                        break;
                }
                SelectedImageKey = this.ImageKey = strImageKey;
            }

            /// <summary>
            /// True when the type lists any base type ids or derived type ids.
            /// </summary>
            private static bool GetHasNodes(DOMDatabaseType objDatabaseType)
            {
                return objDatabaseType.BaseTypeIds.Length > 0 || objDatabaseType.DerivedTypeIds.Length > 0;
            }


            /// <summary>
            /// Gets the node's type.
            /// </summary>
            public DOMDatabaseType Type
            {
                get
                {
                    return mobjDatabaseType;
                }
            }

            /// <summary>
            /// Builds the children in this order: a Base Types folder, a Derived Types folder,
            /// member nodes, then method nodes. Each folder is added only when its array is not
            /// empty, and the form's comparer then reorders the siblings.
            /// </summary>
            protected override void LoadNodes()
            {
                DOMDatabaseType[] arrBaseTypes = mobjDatabaseType.BaseTypes;
                if (arrBaseTypes.Length > 0)
                {
                    List<DOMDatabaseViewerTypeNode> objTypeNodes = new List<DOMDatabaseViewerTypeNode>();
                    foreach (DOMDatabaseType objDatabaseType in arrBaseTypes)
                    {
                        // Each related type gets a new node of its own, so the same type can
                        // appear in several places with its own lazy children.
                        objTypeNodes.Add(new DOMDatabaseViewerTypeNode(objDatabaseType));
                    }
                    Nodes.Add(new DOMDatabaseViewerTypesNode("Base Types", "BaseTypes", objTypeNodes));
                }

                DOMDatabaseType[] arrDerivedTypes = mobjDatabaseType.DerivedTypes;
                if (arrDerivedTypes.Length > 0)
                {
                    List<DOMDatabaseViewerTypeNode> objTypeNodes = new List<DOMDatabaseViewerTypeNode>();
                    foreach (DOMDatabaseType objDatabaseType in arrDerivedTypes)
                    {
                        objTypeNodes.Add(new DOMDatabaseViewerTypeNode(objDatabaseType));
                    }
                    Nodes.Add(new DOMDatabaseViewerTypesNode("Derived Types", "DerivedTypes", objTypeNodes));
                }

                // For an enum type, every member becomes an enum value node whatever its kind.
                // Otherwise properties and events get their own node types, and any other kind
                // falls through to a field node.
                foreach (DOMDatabaseMember objMember in mobjDatabaseType.Members)
                {
                    if (mobjDatabaseType.TypeKind == DOMDatabaseTypeKind.Enum)
                    {
                        Nodes.Add(new DOMDatabaseViewerEnumValueNode(objMember));
                    }
                    else if (objMember.Kind == DOMDatabaseEntityKind.Property)
                    {
                        Nodes.Add(new DOMDatabaseViewerPropertyNode(objMember));
                    }
                    else if (objMember.Kind == DOMDatabaseEntityKind.Event)
                    {
                        Nodes.Add(new DOMDatabaseViewerEventNode(objMember));
                    }
                    else
                    {
                        Nodes.Add(new DOMDatabaseViewerFieldNode(objMember));
                    }
                }
                // Methods come from a separate collection from Members, so every method appears
                // once here as a direct child.
                foreach (DOMDatabaseMethod objMember in mobjDatabaseType.Methods)
                {
                    Nodes.Add(new DOMDatabaseViewerMethodNode(objMember));
                }
            }

            /// <summary>
            /// The first row reads like a declaration: blue modifiers, the type name, then a colon
            /// and green base type names. It is followed by Name, an optional Type Properties row,
            /// Assembly and Modifiers rows.
            /// </summary>
            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription, string strModifier)
            {
                DOMDatabaseViewerDescriptionRow objTypeRow = objViewerDescription.CreateRow();

                FillModifierDescriptions(objTypeRow, strModifier);

                objTypeRow.CreateLabel(mobjDatabaseType.Name);

                FillInheritanceDescription(objTypeRow);

                DOMDatabaseViewerDescriptionRow objNameRow = objViewerDescription.CreateLabelRow("Name");
                objNameRow.CreateLabel(mobjDatabaseType.DisplayName);

                // The Type Properties row is added only when the type is ActiveX or COM-imported.
                string strTypePropertiesDescription = FillPropertiesDescription;
                if (!string.IsNullOrEmpty(strTypePropertiesDescription))
                {
                    DOMDatabaseViewerDescriptionRow objTypePropertiesRow = objViewerDescription.CreateLabelRow("Type Properties");
                    objTypePropertiesRow.CreateLabel(strTypePropertiesDescription);
                }

                DOMDatabaseViewerDescriptionRow objAssemblyRow = objViewerDescription.CreateLabelRow("Assembly");
                objAssemblyRow.CreateLabel(mobjDatabaseType.Assembly.Name);

                DOMDatabaseViewerDescriptionRow objModifiersRow = objViewerDescription.CreateLabelRow("Modifiers");
                objModifiersRow.CreateLabel(FillModifierString(mobjDatabaseType.Modifier));


            }

            /// <summary>
            /// Returns "ActivX" for an ActiveX type and " ComImport " for a COM-imported type. The
            /// second test replaces the first result, so a type that is both shows only the COM
            /// text.
            /// </summary>
            private string FillPropertiesDescription
            {
                get
                {
                    string strPropertiesDescription = string.Empty;

                    if (mobjDatabaseType.IsActiveX)
                    {
                        strPropertiesDescription = "ActivX";
                    }
                    if (mobjDatabaseType.IsComImport)
                    {
                        strPropertiesDescription = " ComImport ";
                    }

                    return strPropertiesDescription;
                }
            }

            /// <summary>
            /// With base types A and B the row gains ":", "A", ",", "B". Each name is green with a
            /// 5-pixel left gap, and the flag suppresses the comma only before the first name.
            /// </summary>
            private void FillInheritanceDescription(DOMDatabaseViewerDescriptionRow objTypeRow)
            {
                DOMDatabaseType[] arrBaseTypes = mobjDatabaseType.BaseTypes;
                if (arrBaseTypes.Length > 0)
                {
                    objTypeRow.CreateLabel(":");
                    Boolean blnNoComma = true;
                    foreach (DOMDatabaseType objBaseType in arrBaseTypes)
                    {
                        if (!blnNoComma)
                        {
                            objTypeRow.CreateLabel(",");
                        }

                        DOMDatabaseViewerDescriptionLabel objBaseTypeLabel = objTypeRow.CreateLabel(objBaseType.Name);
                        objBaseTypeLabel.ForeColor = Color.Green;
                        objBaseTypeLabel.LeftSpace = 5;
                        blnNoComma = false;
                    }
                }
            }

            /// <summary>
            /// The modifier label gets a 5-pixel right gap to separate it from the type name.
            /// Member nodes use 2 pixels.
            /// </summary>
            private void FillModifierDescriptions(DOMDatabaseViewerDescriptionRow objTypeRow, string strModifier)
            {
                DOMDatabaseViewerDescriptionLabel objModifierRowLabel = objTypeRow.CreateLabel(strModifier);
                objModifierRowLabel.ForeColor = Color.Blue;
                objModifierRowLabel.RightSpace = 5;
            }

            /// <summary>
            /// Types show only reference folders and errors in the inspector, with no variables or
            /// instructions.
            /// </summary>
            internal override void FillInspectorTree(TreeNodeCollection objNodes)
            {
                FillInspectorDependendcies(objNodes, mobjDatabaseType);
                FillInspectorErrorsNode(objNodes, mobjDatabaseType);
            }

        }

        /// <summary>
        /// Represent a property node.
        /// </summary>
        public class DOMDatabaseViewerPropertyNode : DOMDatabaseViewerNode
        {


            /// <summary>
            /// The original property we are presenting.
            /// </summary>
            private readonly DOMDatabaseMember mobjTypeMember;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerPropertyNode(DOMDatabaseMember objTypeMember)
                : base(objTypeMember)
            {
                // The image key adds "Read" and/or "Write" to "Property", giving for example
                // "PropertyReadWrite" for a property with both accessors. A placeholder is added
                // because accessor methods load on expansion.
                this.mobjTypeMember = objTypeMember;
                Text = objTypeMember.DisplayName;
                HasNodes = true;

                string strImageKey = "Property";

                if (mobjTypeMember.CanRead)
                {
                    strImageKey += "Read";
                }
                if (mobjTypeMember.CanWrite)
                {
                    strImageKey += "Write";
                }

                SelectedImageKey = this.ImageKey = strImageKey;
            }

            /// <summary>
            /// Each accessor method becomes a method node under the property. These are not direct
            /// children of the type node, so GetMemberNode cannot find them.
            /// </summary>
            protected override void LoadNodes()
            {
                foreach (DOMDatabaseMethod objMethod in mobjTypeMember.Methods)
                {
                    Nodes.Add(new DOMDatabaseViewerMethodNode(objMethod));
                }
            }

            /// <summary>
            /// Member descriptions share one layout: a declaration row of modifiers and display
            /// name, then Declaring Type, Assembly and Modifiers rows. The declaring type is read
            /// without a null check, so it must be set for any member node that is selected.
            /// </summary>
            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription,
                                                    string strModifier)
            {
                DOMDatabaseViewerDescriptionRow objTypeRow = objViewerDescription.CreateRow();

                FillModifierDescriptions(objTypeRow, strModifier);

                objTypeRow.CreateLabel(mobjTypeMember.DisplayName);

                DOMDatabaseViewerDescriptionRow objDeclaringTypeRow = objViewerDescription.CreateLabelRow("Declaring Type");
                objDeclaringTypeRow.CreateLabel(mobjTypeMember.DeclaringType.Name);


                DOMDatabaseViewerDescriptionRow objAssemblyRow = objViewerDescription.CreateLabelRow("Assembly");
                objAssemblyRow.CreateLabel(mobjTypeMember.DeclaringType.Assembly.Name);

                DOMDatabaseViewerDescriptionRow objModifiersRow = objViewerDescription.CreateLabelRow("Modifiers");
                objModifiersRow.CreateLabel(FillModifierString(mobjTypeMember.Modifier));
            }

            protected override string FillModifierString(DOMDatabaseModifiers objDOMDatabaseModifiers)
            {
                return base.FillModifierString(objDOMDatabaseModifiers);
            }

            private void FillModifierDescriptions(DOMDatabaseViewerDescriptionRow objTypeRow, string strModifier)
            {
                DOMDatabaseViewerDescriptionLabel objModifierRowLabel = objTypeRow.CreateLabel(strModifier);
                objModifierRowLabel.ForeColor = Color.Blue;
                objModifierRowLabel.RightSpace = 2;
            }


            internal override void FillInspectorTree(TreeNodeCollection objNodes)
            {
                FillInspectorDependendcies(objNodes, mobjTypeMember);
                FillInspectorErrorsNode(objNodes, mobjTypeMember);


            }
        }

        /// <summary>
        /// Represent an enum value node.
        /// </summary>
        public class DOMDatabaseViewerEnumValueNode : DOMDatabaseViewerNode
        {

            private readonly DOMDatabaseMember mobjTypeMember;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerEnumValueNode(DOMDatabaseMember objTypeMember)
                : base(objTypeMember)
            {
                // Enum values have no children. The image key is "EnumValue" plus access and
                // static words from GetModiferImageKey.
                this.mobjTypeMember = objTypeMember;
                Text = objTypeMember.DisplayName;

                string strImageKey = "EnumValue";
                strImageKey += GetModiferImageKey(objTypeMember.Modifier);

                SelectedImageKey = ImageKey = strImageKey;
            }

            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription,
                                                    string strModifier)
            {
                DOMDatabaseViewerDescriptionRow objTypeRow = objViewerDescription.CreateRow();

                FillModifierDescriptions(objTypeRow, strModifier);

                objTypeRow.CreateLabel(mobjTypeMember.DisplayName);

                DOMDatabaseViewerDescriptionRow objDeclaringTypeRow = objViewerDescription.CreateLabelRow("Declaring Type");
                objDeclaringTypeRow.CreateLabel(mobjTypeMember.DeclaringType.Name);

                DOMDatabaseViewerDescriptionRow objAssemblyRow = objViewerDescription.CreateLabelRow("Assembly");
                objAssemblyRow.CreateLabel(mobjTypeMember.DeclaringType.Assembly.Name);

                DOMDatabaseViewerDescriptionRow objModifiersRow = objViewerDescription.CreateLabelRow("Modifiers");
                objModifiersRow.CreateLabel(FillModifierString(mobjTypeMember.Modifier));

            }

            protected override string FillModifierString(DOMDatabaseModifiers objDOMDatabaseModifiers)
            {
                return base.FillModifierString(objDOMDatabaseModifiers);
            }

            /// <summary>
            /// Adds a marker to the short modifier text, so a value whose base text is "Public
            /// Static" shows "Public Static Enum".
            /// </summary>
            protected override string FillModifierEnum()
            {
                string value = base.FillModifierEnum();
                return value + " Enum";
            }

            internal override void FillInspectorTree(TreeNodeCollection objNodes)
            {
                FillInspectorDependendcies(objNodes, mobjTypeMember);
                FillInspectorErrorsNode(objNodes, mobjTypeMember);
            }

            private void FillModifierDescriptions(DOMDatabaseViewerDescriptionRow objTypeRow, string strModifier)
            {
                DOMDatabaseViewerDescriptionLabel objModifierRowLabel = objTypeRow.CreateLabel(strModifier);
                objModifierRowLabel.ForeColor = Color.Blue;
                objModifierRowLabel.RightSpace = 2;
            }
        }

        /// <summary>
        /// Represent a field node.
        /// </summary>
        public class DOMDatabaseViewerFieldNode : DOMDatabaseViewerNode
        {


            /// <summary>
            /// The original field we are presenting.
            /// </summary>
            private readonly DOMDatabaseMember mobjTypeMember;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerFieldNode(DOMDatabaseMember objTypeMember)
                : base(objTypeMember)
            {
                // Used for plain fields and for any member kind that is not a property or event.
                // The image key is "Field" plus access and static words, for example
                // "FieldPrivateStatic".
                this.mobjTypeMember = objTypeMember;
                Text = objTypeMember.DisplayName;

                string strImageKey = "Field";
                strImageKey += GetModiferImageKey(objTypeMember.Modifier);


                SelectedImageKey = this.ImageKey = strImageKey;
            }

            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription,
                                                    string strModifier)
            {
                DOMDatabaseViewerDescriptionRow objTypeRow = objViewerDescription.CreateRow();

                FillModifierDescriptions(objTypeRow, strModifier);

                objTypeRow.CreateLabel(mobjTypeMember.DisplayName);

                DOMDatabaseViewerDescriptionRow objDeclaringTypeRow = objViewerDescription.CreateLabelRow("Declaring Type");
                objDeclaringTypeRow.CreateLabel(mobjTypeMember.DeclaringType.Name);

                DOMDatabaseViewerDescriptionRow objAssemblyRow = objViewerDescription.CreateLabelRow("Assembly");
                objAssemblyRow.CreateLabel(mobjTypeMember.DeclaringType.Assembly.Name);

                DOMDatabaseViewerDescriptionRow objModifiersRow = objViewerDescription.CreateLabelRow("Modifiers");
                objModifiersRow.CreateLabel(FillModifierString(mobjTypeMember.Modifier));

            }

            protected override string FillModifierString(DOMDatabaseModifiers objDOMDatabaseModifiers)
            {
                return base.FillModifierString(objDOMDatabaseModifiers);
            }

            private void FillModifierDescriptions(DOMDatabaseViewerDescriptionRow objTypeRow, string strModifier)
            {
                DOMDatabaseViewerDescriptionLabel objModifierRowLabel = objTypeRow.CreateLabel(strModifier);
                objModifierRowLabel.ForeColor = Color.Blue;
                objModifierRowLabel.RightSpace = 2;
            }


            internal override void FillInspectorTree(TreeNodeCollection objNodes)
            {
                FillInspectorDependendcies(objNodes, mobjTypeMember);
                FillInspectorErrorsNode(objNodes, mobjTypeMember);
            }
        }

        /// <summary>
        /// Represent an event node.
        /// </summary>
        public class DOMDatabaseViewerEventNode : DOMDatabaseViewerNode
        {


            /// <summary>
            /// The original event we are presenting.
            /// </summary>
            private readonly DOMDatabaseMember mobjTypeEvent;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerEventNode(DOMDatabaseMember objTypeEvent)
                : base(objTypeEvent)
            {
                // Event nodes always use the "Event" image whatever their modifiers. Their add and
                // remove methods load on expansion.
                this.mobjTypeEvent = objTypeEvent;
                Text = objTypeEvent.DisplayName;
                HasNodes = true;

                string strImageKey = "Event";
                SelectedImageKey = this.ImageKey = strImageKey;
            }

            protected override void LoadNodes()
            {
                foreach (DOMDatabaseMethod objMethod in mobjTypeEvent.Methods)
                {
                    Nodes.Add(new DOMDatabaseViewerMethodNode(objMethod));
                }
            }

            /// <summary>
            /// Adds " Event" to the short modifier text in the same way enum values add " Enum".
            /// </summary>
            protected override string FillModifierEnum()
            {
                string value = base.FillModifierEnum();
                return value + " Event";
            }


            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription,
                                                    string strModifier)
            {
                DOMDatabaseViewerDescriptionRow objTypeRow = objViewerDescription.CreateRow();

                FillModifierDescriptions(objTypeRow, strModifier);

                objTypeRow.CreateLabel(mobjTypeEvent.DisplayName);

                DOMDatabaseViewerDescriptionRow objDeclaringTypeRow = objViewerDescription.CreateLabelRow("Declaring Type");
                objDeclaringTypeRow.CreateLabel(mobjTypeEvent.DeclaringType.Name);

                DOMDatabaseViewerDescriptionRow objAssemblyRow = objViewerDescription.CreateLabelRow("Assembly");
                objAssemblyRow.CreateLabel(mobjTypeEvent.DeclaringType.Assembly.Name);

                DOMDatabaseViewerDescriptionRow objModifiersRow = objViewerDescription.CreateLabelRow("Modifiers");
                objModifiersRow.CreateLabel(FillModifierString(mobjTypeEvent.Modifier));
            }

            protected override string FillModifierString(DOMDatabaseModifiers objDOMDatabaseModifiers)
            {
                return base.FillModifierString(objDOMDatabaseModifiers);
            }

            private void FillModifierDescriptions(DOMDatabaseViewerDescriptionRow objTypeRow, string strModifier)
            {
                DOMDatabaseViewerDescriptionLabel objModifierRowLabel = objTypeRow.CreateLabel(strModifier);
                objModifierRowLabel.ForeColor = Color.Blue;
                objModifierRowLabel.RightSpace = 2;
            }


            internal override void FillInspectorTree(TreeNodeCollection objNodes)
            {
                FillInspectorDependendcies(objNodes, mobjTypeEvent);
                FillInspectorErrorsNode(objNodes, mobjTypeEvent);
            }
        }

        /// <summary>
        /// Represent a method node.
        /// </summary>
        public class DOMDatabaseViewerMethodNode : DOMDatabaseViewerNode
        {


            /// <summary>
            /// The original method we are presenting.
            /// </summary>
            private readonly DOMDatabaseMethod mobjTypeMethod;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseViewerMethodNode(DOMDatabaseMethod objTypeMethod)
                : base(objTypeMethod)
            {
                // Constructors use the "ctor" prefix instead of "Method", and access and static
                // words follow. A private static constructor gives "ctorPrivateStatic".
                this.mobjTypeMethod = objTypeMethod;
                Text = objTypeMethod.DisplayName;

                string strImageKey = "Method";
                if (objTypeMethod.IsConstructor)
                {
                    strImageKey = "ctor";
                }

                strImageKey += GetModiferImageKey(objTypeMethod.Modifier);

                SelectedImageKey = this.ImageKey = strImageKey;
            }

            protected override void FillDescription(DOMDatabaseViewerDescription objViewerDescription,
                                                    string strModifier)
            {
                DOMDatabaseViewerDescriptionRow objTypeRow = objViewerDescription.CreateRow();

                FillModifierDescriptions(objTypeRow, strModifier);

                objTypeRow.CreateLabel(mobjTypeMethod.DisplayName);

                DOMDatabaseViewerDescriptionRow objDeclaringTypeRow = objViewerDescription.CreateLabelRow("Declaring Type");
                objDeclaringTypeRow.CreateLabel(mobjTypeMethod.DeclaringType.Name);

                // The Method Properties row appears only for DllImport methods.
                string strPropertiesDescription = FillPropertiesDescription;
                if (!string.IsNullOrEmpty(strPropertiesDescription))
                {
                    DOMDatabaseViewerDescriptionRow objTypePropertiesRow = objViewerDescription.CreateLabelRow("Method Properties");
                    objTypePropertiesRow.CreateLabel(strPropertiesDescription);
                }

                DOMDatabaseViewerDescriptionRow objAssemblyRow = objViewerDescription.CreateLabelRow("Assembly");
                objAssemblyRow.CreateLabel(mobjTypeMethod.DeclaringType.Assembly.Name);

                DOMDatabaseViewerDescriptionRow objModifiersRow = objViewerDescription.CreateLabelRow("Modifiers");
                objModifiersRow.CreateLabel(FillModifierString(mobjTypeMethod.Modifier));
            }

            protected override string FillModifierString(DOMDatabaseModifiers objDOMDatabaseModifiers)
            {
                return base.FillModifierString(objDOMDatabaseModifiers);
            }

            /// <summary>
            /// Returns " DllImport" or an empty string, and the caller skips the row when it is
            /// empty.
            /// </summary>
            private string FillPropertiesDescription
            {
                get
                {
                    string strPropertiesDescription = string.Empty;

                    if (mobjTypeMethod.IsDllImport)
                    {
                        strPropertiesDescription = " DllImport";
                    }

                    return strPropertiesDescription;
                }
            }

            /// <summary>
            /// Order of the inspector folders: Variables, Parameters, Instructions, then the
            /// reference folders and Errors. The Variables and Parameters folders are always added,
            /// even when they are empty.
            /// </summary>
            internal override void FillInspectorTree(TreeNodeCollection objNodes)
            {
                FillVariables(objNodes);
                FillParameters(objNodes);
                FillInstructions(objNodes);

                FillInspectorDependendcies(objNodes, mobjTypeMethod);
                FillInspectorErrorsNode(objNodes, mobjTypeMethod);
            }

            /// <summary>
            /// Builds an Instructions folder only when the method has code. Each instruction node
            /// is named after its instruction kind and holds optional Target, Member, Parameters
            /// and Errors children.
            /// </summary>
            private void FillInstructions(TreeNodeCollection objNodes)
            {
                DOMDatabaseCode objCode = mobjTypeMethod.Code;
                if (objCode != null)
                {
                    TreeNode objInstructionsNode = new TreeNode("Instructions");
                    objInstructionsNode.ImageKey = "Folder";

                    objNodes.Add(objInstructionsNode);
                    // The code object is enumerated directly, so instructions appear in the order
                    // that enumeration yields them.
                    foreach (DOMDatabaseCodeInstruction objCodeInstruction in objCode)
                    {
                        TreeNode objInstructionNode = new TreeNode("Instruction");
                        objInstructionNode.Text = objCodeInstruction.InstructionKind.ToString();

                        DOMDatabaseCodeReference objCodeReference = objCodeInstruction.TargetReference;
                        if (objCodeReference != null)
                        {
                            TreeNode objCodeReferenceNode = new TreeNode(string.Format("Target: {0}", objCodeReference.ToString()));
                            // The reference is kept in Tag. The double-click handler acts only on
                            // error tags, so double-clicking a reference node does nothing.
                            objCodeReferenceNode.Tag = objCodeReference;

                            objInstructionNode.Nodes.Add(objCodeReferenceNode);
                        }

                        DOMDatabaseCodeReference objMemberReference = objCodeInstruction.MemberReference;
                        if (objMemberReference != null)
                        {
                            TreeNode objMemberReferenceNode = new TreeNode(string.Format("Member: {0}", objMemberReference.ToString()));
                            objMemberReferenceNode.Tag = objMemberReference;

                            objInstructionNode.Nodes.Add(objMemberReferenceNode);
                        }

                        // A Parameters child is added only for a non-null, non-empty array, and
                        // each entry is labelled from its reference's ToString.
                        DOMDatabaseCodeParameter[] arrParameters = objCodeInstruction.Parameters;
                        if (arrParameters != null && arrParameters.Length > 0)
                        {
                            TreeNode objParametersNode = new TreeNode("Parameters");

                            foreach (DOMDatabaseCodeParameter objParameter in arrParameters)
                            {
                                TreeNode objParameterNode = new TreeNode(string.Format("Parameter:{0}", objParameter.Reference.ToString()));
                                objParametersNode.Nodes.Add(objParameterNode);
                            }
                            objInstructionNode.Nodes.Add(objParametersNode);
                        }

                        DOMDatabaseCodeError[] arrErrors = objCodeInstruction.Errors;
                        if (arrErrors != null && arrErrors.Length > 0)
                        {
                            TreeNode objErrorsNode = new TreeNode("Errors");

                            foreach (DOMDatabaseCodeError objError in arrErrors)
                            {
                                TreeNode objErrorNode = new TreeNode(objError.ToString());
                                // Instruction-level errors also keep their error in Tag, so a
                                // double-click on them jumps to the error's source member just
                                // like method-level errors.
                                objErrorNode.Tag = objError;
                                objErrorsNode.Nodes.Add(objErrorNode);
                            }
                            objInstructionNode.Nodes.Add(objErrorsNode);
                        }
                        objInstructionsNode.Nodes.Add(objInstructionNode);
                    }
                }
            }

            /// <summary>
            /// Each parameter node is labelled "name : type". A params array parameter gets "[]"
            /// after the type, so a params string parameter called args reads "args : String[]"
            /// when the type's text is "String".
            /// </summary>
            private void FillParameters(TreeNodeCollection objNodes)
            {
                TreeNode objParametersNode = new TreeNode("Parameters");
                objNodes.Add(objParametersNode);
                objParametersNode.ImageKey = "Folder";
                foreach (DOMDatabaseMethodParameter objTypeParameter in mobjTypeMethod.Parameters)
                {
                    DOMDatabaseMemberParameterNode objParameterNode = new DOMDatabaseMemberParameterNode(objTypeParameter);
                    if (objTypeParameter.IsParamArray)
                    {
                        objParameterNode.Text += " : " + objTypeParameter.ParameterType + "[]";
                    }
                    else
                    {
                        objParameterNode.Text += " : " + objTypeParameter.ParameterType;
                    }
                    objParametersNode.Nodes.Add(objParameterNode);
                }
                // The folder is expanded after being added to the tree, so parameters are visible
                // as soon as a method is selected.
                objParametersNode.Expand();
            }

            /// <summary>
            /// Lists local variables by name, one node each, and expands the folder so they show at
            /// once.
            /// </summary>
            private void FillVariables(TreeNodeCollection objNodes)
            {
                TreeNode objVariablesNode = new TreeNode("Variables");
                objNodes.Add(objVariablesNode);
                objVariablesNode.ImageKey = "Folder";
                foreach (DOMDatabaseMemberVariable objTypeVariable in mobjTypeMethod.Variables)
                {
                    DOMDatabaseMemberVariableNode objMemberVariableNode = new DOMDatabaseMemberVariableNode(objTypeVariable);
                    objVariablesNode.Nodes.Add(objMemberVariableNode);
                }

                objVariablesNode.Expand();
            }

            private void FillModifierDescriptions(DOMDatabaseViewerDescriptionRow objTypeRow, string strModifier)
            {
                DOMDatabaseViewerDescriptionLabel objModifierRowLabel = objTypeRow.CreateLabel(strModifier);
                objModifierRowLabel.ForeColor = Color.Blue;
                objModifierRowLabel.RightSpace = 2;
            }
        }
        /// <summary>
        /// Names a referenced entity. Methods and properties use the full display name so that
        /// overloads or accessors from different types can be told apart, other members use the
        /// short display name, and types use their display name. Any other entity keeps empty text.
        /// </summary>
        public class DOMDatabaseDependendcieEntityNode : DOMDatabaseViewerNode
        {

            private readonly DOMDatabaseEntity mobjEntity;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseDependendcieEntityNode(DOMDatabaseEntity objMemberVariableNode)
                : base(objMemberVariableNode)
            {
                mobjEntity = objMemberVariableNode;
                DOMDatabaseMember objMember = mobjEntity as DOMDatabaseMember;
                if (objMember != null)
                {
                    if (objMember.Kind == DOMDatabaseEntityKind.Method || objMember.Kind == DOMDatabaseEntityKind.Property)
                    {
                        Text = objMember.FullDisplayName;
                    }
                    else
                    {
                        Text = objMember.DisplayName;
                    }
                }
                else
                {
                    DOMDatabaseType objType = mobjEntity as DOMDatabaseType;
                    if (objType != null)
                    {
                        Text = objType.DisplayName;      
                    }
                }
                SelectedImageKey = this.ImageKey = "PropertyWrite";

            }
        }

        /// <summary>
        /// Leaf node for a local variable, labelled with its name. It has no children and never
        /// loads.
        /// </summary>
        public class DOMDatabaseMemberVariableNode : DOMDatabaseViewerNode
        {

            private readonly DOMDatabaseMemberVariable mobjMemberVariableNode;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseMemberVariableNode(DOMDatabaseMemberVariable objMemberVariableNode)
                : base(objMemberVariableNode)
            {
                this.mobjMemberVariableNode = objMemberVariableNode;
                Text = this.mobjMemberVariableNode.Name;
                SelectedImageKey = this.ImageKey = "PropertyWrite";
            }
        }

        public class DOMDatabaseMemberParameterNode : DOMDatabaseViewerNode
        {


            private readonly DOMDatabaseMemberParameter mobjMemberParameter;


            /// <summary>
            /// Ctor
            /// </summary>
            internal DOMDatabaseMemberParameterNode(DOMDatabaseMemberParameter objMemberParameter)
                : base(objMemberParameter)
            {
                mobjMemberParameter = objMemberParameter;
                Text = mobjMemberParameter.Name;
                SelectedImageKey = this.ImageKey = "PropertyWrite";
            }
        }


        /// <summary>
        /// One entity that references the inspected one, with its count in the text, for example
        /// "Foo.Bar() [3 references]" when ToString gives "Foo.Bar()". Expanding it lists the
        /// entities that reference this one in turn, so chains can be followed one level at a time.
        /// </summary>
        public class DOMDatabaseReferancingTypeNode : DOMDatabaseViewerNode
        {

            private readonly int mintReferenceCount;

            public int ReferenceCount
            {
                get
                {
                    return mintReferenceCount;
                }
            }

            public DOMDatabaseReferancingTypeNode(DOMDatabaseEntity objEntity, int intReferenceCount)
                : base(objEntity)
            {
                this.mintReferenceCount = intReferenceCount;
                Text = string.Format("{0} [{1} references]", objEntity.ToString(), intReferenceCount);
                HasNodes = true;
            }

            /// <summary>
            /// Reuses the grouping helper with this node's own entity, so each level is built only
            /// when opened.
            /// </summary>
            protected override void LoadNodes()
            {
                FillReferancingTypes(Entity, Nodes);
            }
        }

        /// <summary>
        /// Mirror of the referencing node for outgoing references. Expanding it lists what this
        /// entity references.
        /// </summary>
        public class DOMDatabaseReferanceTypeNode : DOMDatabaseViewerNode
        {


            private readonly int mintReferenceCount;

            public int ReferenceCount
            {
                get
                {
                    return mintReferenceCount;
                }
            }

            public DOMDatabaseReferanceTypeNode(DOMDatabaseEntity objEntity, int intReferenceCount)
                : base(objEntity)
            {
                this.mintReferenceCount = intReferenceCount;
                Text = string.Format("{0} [{1} refernces]", objEntity.ToString(), intReferenceCount);
                HasNodes = true;
            }

            protected override void LoadNodes()
            {
                FillReferancs(Entity, Nodes);
            }
        }

        /// <summary>
        /// Folder under an inspected entity. On expansion it fills itself with that entity's
        /// referencing entities, grouped by declaring type.
        /// </summary>
        public class DOMDatabaseReferancingNode : DOMDatabaseViewerNode
        {
            public DOMDatabaseReferancingNode(DOMDatabaseEntity objEntity)
                : base(objEntity)
            {
                Text = "Referancing";
                HasNodes = true;
            }


            protected override void LoadNodes()
            {
                FillReferancingTypes(Entity, Nodes);
            }
        }

        /// <summary>
        /// Folder under an inspected entity. On expansion it fills itself with the entities it
        /// references, grouped by declaring type.
        /// </summary>
        public class DOMDatabaseReferanceNode : DOMDatabaseViewerNode
        {
            public DOMDatabaseReferanceNode(DOMDatabaseEntity objEntity)
                : base(objEntity)
            {
                Text = "Referance";
                HasNodes = true;
            }

            protected override void LoadNodes()
            {
                FillReferancs(Entity, Nodes);
            }
        }

        /// <summary>
        /// Groups each referencing entity under a plain node for its declaring type, or for itself
        /// when it has no declaring type. Groups are keyed by ToString, so two entities with the
        /// same text share one group. Records with a null reference are skipped.
        /// </summary>
        private static void FillReferancingTypes(DOMDatabaseEntity objEntity, TreeNodeCollection objNodes)
        {
            DOMDatabaseEntityRefernceRecord[] arrRecords = objEntity.ReferencingEntities;
            if (arrRecords.Length > 0)
            {
                foreach (DOMDatabaseEntityRefernceRecord objRecord in arrRecords)
                {
                    DOMDatabaseEntity objReference = objRecord.Reference;
                    if (objReference != null)
                    {
                        TreeNode objParentReference = null;
                        DOMDatabaseEntity rootEntity = objReference.DeclaringType;
                        if (rootEntity == null)
                        {
                            rootEntity = objReference;
                        }
                        // The group key and text are both the root's ToString. The root entity is
                        // kept in Tag, and the group is reused when later records share that root.
                        if (objNodes.ContainsKey(rootEntity.ToString()))
                        {
                            objParentReference = objNodes[objNodes.IndexOfKey(rootEntity.ToString())];
                        }
                        else
                        {
                            objParentReference = objNodes.Add(rootEntity.ToString(), rootEntity.ToString());
                            objParentReference.Tag = rootEntity;
                        }


                        DOMDatabaseReferancingTypeNode objRefTypeNode = new DOMDatabaseReferancingTypeNode(objReference, objRecord.ReferenceCount);
                        objRefTypeNode.Tag = objReference;
                        objParentReference.Nodes.Add(objRefTypeNode);

                    }
                }

                // A second pass adds each group's total to its text. For example, a group holding
                // nodes with 3 and 2 references becomes "Foo [5 references]". The pass runs over
                // every node in the collection, so the collection must hold only the groups just
                // built.
                foreach (TreeNode objNode in objNodes)
                {
                    int intCount = 0;
                    foreach (TreeNode objRefNode in objNode.Nodes)
                    {
                        DOMDatabaseReferancingTypeNode refTypeNode = objRefNode as DOMDatabaseReferancingTypeNode;
                        if (refTypeNode != null)
                        {
                            intCount += refTypeNode.ReferenceCount;
                        }
                    }
                    objNode.Text = string.Format("{0} [{1} references]", objNode.Text, intCount);
                }
            }
        }


        /// <summary>
        /// Same grouping and totals as FillReferancingTypes, but it reads ReferencedEntities and
        /// builds DOMDatabaseReferanceTypeNode children, so expanding a child follows outgoing
        /// references.
        /// </summary>
        private static void FillReferancs(DOMDatabaseEntity objEntity, TreeNodeCollection objNodes)
        {
            DOMDatabaseEntityRefernceRecord[] arrRecords = objEntity.ReferencedEntities;
            if (arrRecords.Length > 0)
            {
                foreach (DOMDatabaseEntityRefernceRecord objRecord in arrRecords)
                {
                    DOMDatabaseEntity objReference = objRecord.Reference;
                    if (objReference != null)
                    {
                        TreeNode objParentReference = null;
                        DOMDatabaseEntity rootEntity = objReference.DeclaringType;
                        if (rootEntity == null)
                        {
                            rootEntity = objReference;
                        }
                        if (objNodes.ContainsKey(rootEntity.ToString()))
                        {
                            objParentReference = objNodes[objNodes.IndexOfKey(rootEntity.ToString())];
                        }
                        else
                        {
                            objParentReference = objNodes.Add(rootEntity.ToString(), rootEntity.ToString());
                            objParentReference.Tag = rootEntity;
                        }


                        DOMDatabaseReferanceTypeNode objRefTypeNode = new DOMDatabaseReferanceTypeNode(objReference, objRecord.ReferenceCount);
                        objRefTypeNode.Tag = objReference;
                        objParentReference.Nodes.Add(objRefTypeNode);
                    }
                }

                foreach (TreeNode objNode in objNodes)
                {
                    int intCount = 0;
                    foreach (TreeNode objRefNode in objNode.Nodes)
                    {
                        DOMDatabaseReferanceTypeNode refTypeNode = objRefNode as DOMDatabaseReferanceTypeNode;
                        if (refTypeNode != null)
                        {
                            intCount += refTypeNode.ReferenceCount;
                        }
                    }
                    objNode.Text = string.Format("{0} [{1} references]", objNode.Text, intCount);
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DOMDatabaseViewer()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public DOMDatabaseViewer(DOMDatabase objDOMDatabase)
        {
            // The database is stored after InitializeComponent. Nothing reads it until OnLoad
            // fills the tree.
            InitializeComponent();
            this.mobjDOMDatabase = objDOMDatabase;
        }

        /// <summary>
        /// Fills the tree with one lazily loaded node per assembly. Layout is suspended around the
        /// changes so the tree is not redrawn for each one.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            mobjDatabaseTree.SuspendLayout();

            mobjDatabaseTree.Nodes.Clear();
            // Sorting is turned on and the form becomes the comparer before any node is added, so
            // every node added later, including lazily loaded children, is kept in the order
            // Compare defines.
            mobjDatabaseTree.Sorted = true;
            mobjDatabaseTree.TreeViewNodeSorter = this;

            if (this.mobjDOMDatabase != null)
            {
                foreach (DOMDatabaseAssembly objAssembly in this.mobjDOMDatabase.Assemblies)
                {
                    mobjDatabaseTree.Nodes.Add(new DOMDatabaseViewerAssemblyNode(objAssembly));
                }
            }
            mobjDatabaseTree.ResumeLayout();

        }

        public DOMDatabase Database
        {
            get
            {
                return this.mobjDOMDatabase;
            }
        }

        /// <summary>
        /// Rebuilds both detail panes for the selected node. Any exception from a node's fill
        /// methods is shown in a message box instead of escaping the event.
        /// </summary>
        private void OnDatabaseTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                DOMDatabaseViewerNode objNode = e.Node as DOMDatabaseViewerNode;
                if (objNode != null)
                {
                    mobjDatabaseDescriptionPanel.SuspendLayout();
                    objNode.FillDescription(mobjDatabaseDescriptionPanel.Controls);
                    mobjDatabaseDescriptionPanel.ResumeLayout();

                    mobjInspectorTree.SuspendLayout();
                    mobjInspectorTree.Nodes.Clear();
                    objNode.FillInspectorTree(mobjInspectorTree.Nodes);
                    mobjInspectorTree.ResumeLayout();

                }
                else
                {
                    // A node that is not a viewer node only clears the description. The inspector
                    // tree keeps its previous contents.
                    mobjDatabaseDescriptionPanel.Controls.Clear();
                }

            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.ToString());
            }
        }

        /// <summary>
        /// Swaps the placeholder for real children just before a node opens. The inspector tree
        /// uses the same handler, so its reference folders load the same way.
        /// </summary>
        private void OnDatabaseTreeBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                DOMDatabaseViewerNode objNode = e.Node as DOMDatabaseViewerNode;
                if (objNode != null)
                {
                    objNode.Load();
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.ToString());
            }
        }

        /// <summary>
        /// Orders siblings by kind first: methods, then properties, then events, then fields. Nodes
        /// of the same kind, and pairs involving any other node type such as namespaces or enum
        /// values, fall back to comparing their text. For example, a field "A" sorts after a method
        /// "Z".
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            DOMDatabaseViewerNode nodex = x as DOMDatabaseViewerNode;
            DOMDatabaseViewerNode nodey = y as DOMDatabaseViewerNode;

            if (nodex != null && nodey != null)
            {
                // The two folder nodes sort before any other node, "Base Types" first by text. A
                // node must compare equal to itself: Mono's sort throws otherwise.
                if (nodex is DOMDatabaseViewerTypesNode && nodey is DOMDatabaseViewerTypesNode)
                {
                    return nodex.Text.CompareTo(nodey.Text);
                }
                else if (nodex is DOMDatabaseViewerTypesNode)
                {
                    return -1;
                }
                else if (nodey is DOMDatabaseViewerTypesNode)
                {
                    return 1;
                }
                else if (nodex is DOMDatabaseViewerMethodNode && nodey is DOMDatabaseViewerPropertyNode)
                {
                    return -1;
                }
                else if (nodex is DOMDatabaseViewerMethodNode && nodey is DOMDatabaseViewerEventNode)
                {
                    return -1;
                }
                else if (nodex is DOMDatabaseViewerMethodNode && nodey is DOMDatabaseViewerFieldNode)
                {
                    return -1;
                }
                else if (nodex is DOMDatabaseViewerPropertyNode && nodey is DOMDatabaseViewerEventNode)
                {
                    return -1;
                }
                else if (nodex is DOMDatabaseViewerPropertyNode && nodey is DOMDatabaseViewerMethodNode)
                {
                    return 1;
                }
                else if (nodex is DOMDatabaseViewerPropertyNode && nodey is DOMDatabaseViewerFieldNode)
                {
                    return -1;
                }
                else if (nodex is DOMDatabaseViewerEventNode && nodey is DOMDatabaseViewerPropertyNode)
                {
                    return 1;
                }
                else if (nodex is DOMDatabaseViewerEventNode && nodey is DOMDatabaseViewerMethodNode)
                {
                    return 1;
                }
                else if (nodex is DOMDatabaseViewerEventNode && nodey is DOMDatabaseViewerFieldNode)
                {
                    return -1;
                }
                else if (nodex is DOMDatabaseViewerFieldNode && nodey is DOMDatabaseViewerPropertyNode)
                {
                    return 1;
                }
                else if (nodex is DOMDatabaseViewerFieldNode && nodey is DOMDatabaseViewerMethodNode)
                {
                    return 1;
                }
                else if (nodex is DOMDatabaseViewerFieldNode && nodey is DOMDatabaseViewerEventNode)
                {
                    return 1;
                }

                // Ordinal-free string CompareTo is used here, so this comparison follows the
                // current culture's rules.
                return (nodex).Text.CompareTo(nodey.Text);
            }

            // Nodes that are not viewer nodes, such as the plain group nodes, compare as equal.
            return 0;
        }

        /// <summary>
        /// Keeps the static flag, which types leave out and members include.
        /// </summary>
        private static string GetModiferImageKey(DOMDatabaseModifiers enmModifier)
        {
            return GetModiferImageKey(enmModifier, false);
        }

        /// <summary>
        /// Builds an image key suffix by appending Protected, Internal, Private and, unless
        /// ignored, Static, in that order. Public adds nothing. For example, Private|Static gives
        /// "PrivateStatic", so a method gets "MethodPrivateStatic".
        /// </summary>
        private static string GetModiferImageKey(DOMDatabaseModifiers enmModifier, bool blnIgnoreStatic)
        {
            string strModifierImageKey = string.Empty;
            if ((enmModifier & DOMDatabaseModifiers.Protected) == DOMDatabaseModifiers.Protected)
            {
                strModifierImageKey += "Protected";
            }
            if ((enmModifier & DOMDatabaseModifiers.Internal) == DOMDatabaseModifiers.Internal)
            {
                strModifierImageKey += "Internal";
            }
            if ((enmModifier & DOMDatabaseModifiers.Private) == DOMDatabaseModifiers.Private)
            {
                strModifierImageKey += "Private";
            }
            if (!blnIgnoreStatic)
            {
                if ((enmModifier & DOMDatabaseModifiers.Static) == DOMDatabaseModifiers.Static)
                {
                    strModifierImageKey += "Static";
                }
            }

            return strModifierImageKey;
        }

        /// <summary>
        /// Jumps from an error in the inspector to the member named by its source reference. Nodes
        /// with other tags, or errors without a source, do nothing.
        /// </summary>
        private void mobjInspectorTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                DOMDatabaseCodeError objCodeError = e.Node.Tag as DOMDatabaseCodeError;
                if (objCodeError != null)
                {
                    DOMDatabaseCodeReference objCodeReference = objCodeError.Source;
                    if (objCodeReference != null)
                    {
                        DOMDatabaseMember objMember = objCodeReference.Member;
                        FocusMember(objMember);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the type's node, expands its ancestors and selects it. Selecting raises
        /// AfterSelect, which refills the detail panes. Does nothing when the type is null or has
        /// no node in the tree.
        /// </summary>
        private void FocusType(DOMDatabaseType objDatabaseType)
        {
            DOMDatabaseViewerTypeNode node = GetTypeNode(objDatabaseType);
            if (node != null)
            {
                node.EnsureVisible();
                mobjDatabaseTree.SelectedNode = node;
            }
        }

        /// <summary>
        /// Finds the declaring type's node, loads its children, then selects the member node, which
        /// refills the panes through AfterSelect. Members nested under properties or events, and
        /// types with no node, are not found, and the selection stays as it was.
        /// </summary>
        private void FocusMember(DOMDatabaseMember objDatabaseMember)
        {
            if (objDatabaseMember != null)
            {
                DOMDatabaseViewerTypeNode objTypeNode = GetTypeNode(objDatabaseMember.DeclaringType);

                if (objTypeNode != null)
                {
                    DOMDatabaseViewerNode objMemberNode = GetMemberNode(objTypeNode, objDatabaseMember);
                    if (objMemberNode != null)
                    {
                        objMemberNode.EnsureVisible();
                        mobjDatabaseTree.SelectedNode = objMemberNode;
                    }
                }

            }
        }
        /// <summary>
        /// Same steps as FocusType, used by the Missing Types menu entry.
        /// </summary>
        private void MissingTypes(DOMDatabaseType objDatabaseType)
        {
            DOMDatabaseViewerTypeNode node = GetTypeNode(objDatabaseType);
            if (node != null)
            {
                node.EnsureVisible();
                mobjDatabaseTree.SelectedNode = node;
            }
        }

        /// <summary>
        /// Same steps as FocusMember, used by the Missing Members menu entry.
        /// </summary>
        private void MissingMembers(DOMDatabaseMember objDatabaseMember)
        {
            if (objDatabaseMember != null)
            {
                DOMDatabaseViewerTypeNode objTypeNode = GetTypeNode(objDatabaseMember.DeclaringType);

                if (objTypeNode != null)
                {
                    DOMDatabaseViewerNode objMemberNode = GetMemberNode(objTypeNode, objDatabaseMember);
                    if (objMemberNode != null)
                    {
                        objMemberNode.EnsureVisible();
                        mobjDatabaseTree.SelectedNode = objMemberNode;
                    }
                }

            }
        }

        /// <summary>
        /// Walks assembly, then namespace, then type, loading each level on the way. Any missing
        /// step returns null.
        /// </summary>
        private DOMDatabaseViewerTypeNode GetTypeNode(DOMDatabaseType objDatabaseType)
        {
            if (objDatabaseType != null)
            {
                DOMDatabaseViewerAssemblyNode objAssemblyNode = GetAssemblyNode(objDatabaseType.Assembly);
                if (objAssemblyNode != null)
                {
                    DOMDatabaseViewerNamespaceNode objNamespaceNode = GetNamespaceNode(objAssemblyNode, objDatabaseType.Namespace);
                    if (objNamespaceNode != null)
                    {
                        return GetTypeNode(objNamespaceNode, objDatabaseType);
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Compares entities by reference among the type node's direct children only, after making
        /// sure they are loaded.
        /// </summary>
        private DOMDatabaseViewerNode GetMemberNode(DOMDatabaseViewerTypeNode objTypeNode, DOMDatabaseMember objDatabaseMember)
        {
            if( objTypeNode != null && objDatabaseMember != null)
            {
                objTypeNode.Load();
                foreach (TreeNode objNode in objTypeNode.Nodes)
                {
                    DOMDatabaseViewerNode objMemberNode = objNode as DOMDatabaseViewerNode;
                    if (objMemberNode != null && objMemberNode.Entity == objDatabaseMember)
                    {
                        return objMemberNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the top level of the main tree, where OnLoad puts one node per assembly,
        /// matching by reference.
        /// </summary>
        private DOMDatabaseViewerAssemblyNode GetAssemblyNode(DOMDatabaseAssembly objDatabaseAssembly)
        {
            if( objDatabaseAssembly != null)
            {
                foreach (TreeNode objNode in mobjDatabaseTree.Nodes)
                {
                    DOMDatabaseViewerAssemblyNode objMemberNode = objNode as DOMDatabaseViewerAssemblyNode;
                    if (objMemberNode != null && objMemberNode.Assembly == objDatabaseAssembly)
                    {
                        return objMemberNode;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Loads the assembly node first so its namespace nodes exist, then matches the namespace
        /// text exactly.
        /// </summary>
        private DOMDatabaseViewerNamespaceNode GetNamespaceNode(DOMDatabaseViewerAssemblyNode objAssemblyNode, string strNamespace)
        {
            if (  objAssemblyNode != null && strNamespace != null)
            {
                objAssemblyNode.Load();
                foreach (TreeNode objNode in objAssemblyNode.Nodes)
                {
                    DOMDatabaseViewerNamespaceNode objMemberNode = objNode as DOMDatabaseViewerNamespaceNode;
                    if (objMemberNode != null && string.Equals(objMemberNode.Namespace, strNamespace, StringComparison.InvariantCulture))
                    {
                        return objMemberNode;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Loads the namespace node and matches type nodes by reference to the database type. Base
        /// and derived type folders are not searched.
        /// </summary>
        private DOMDatabaseViewerTypeNode GetTypeNode(DOMDatabaseViewerNamespaceNode objNamespaceNode, DOMDatabaseType objDatabaseType)
        {
            if (objNamespaceNode != null && objDatabaseType != null)
            {
                objNamespaceNode.Load();
                foreach (TreeNode objNode in objNamespaceNode.Nodes)
                {
                    DOMDatabaseViewerTypeNode objMemberNode = objNode as DOMDatabaseViewerTypeNode;
                    if (objMemberNode != null && objMemberNode.Type == objDatabaseType)
                    {
                        return objMemberNode;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Each menu handler passes the database's query result straight to FocusType or
        /// FocusMember. A null result leaves the selection unchanged.
        /// </summary>
        private void OnCodeTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowCodeTypes());

        }

        private void OnSourceTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowSourceTypes());
        }

        private void OnCommonTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowCommonTypes());
        }

        private void OnActiveXTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowActiveXTypes());
        }
        private void OnComTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowComImportTypes());
        }

        private void OnExitMenuItemClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Member queries go through FocusMember, which finds the member's declaring type first and
        /// then the member under it.
        /// </summary>
        private void OnDllImportMembersMenuItemClick(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowDllImportMembers());
        }



        private void OnStaticFieldsMenuItemClick(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowStaticFields());
        }
        private void OnStaticCodeFieldsMenuItemClick(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowStaticCodeFields());
        }
        private void OnProblematicModalDialogMethodsMenuItemClick(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowProblematicModalDialogMethods());
        }
        private void OnMappedSourceTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowMappedSourceTypes());
        }
        private void OnUnmappedSourceTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowUnmappedSourceTypes());
        }

        private void OnDirectCodeAccessedTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowDirectCodeAccessedTypes());
        }

        private void OnDirectCodeAccessedMembersMenuItemClick(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowDirectCodeAccessedMembers());
        }

        private void OnDirectCodeAccessedDllImportMembersMenuItemClick(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowDirectCodeAccessedDllImportMembers());
        }

        private void OnDirectCodeAccessedComTypesMenuItemClick(object sender, EventArgs e)
        {
            FocusType(mobjDOMDatabase.ShowDirectCodeAccessedComImportTypes());
        }

        private void mappedMembersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowMappedSourceMembers());
        }

        private void unmappedMembersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FocusMember(mobjDOMDatabase.ShowUnmappedSourceMembers());
        }



        /// <summary>
        /// Missing-entity queries go through MissingTypes and MissingMembers, which do the same
        /// search and selection as the focus helpers.
        /// </summary>
        private void missingTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MissingTypes(mobjDOMDatabase.ShowMissingTypes());
        }

        private void missingMembersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MissingMembers(mobjDOMDatabase.ShowMissingMembers());
        }

        /// <summary>
        /// Disposes the components container, which owns the image list, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form: a menu strip, the main tree docked left, a splitter, the inspector tree
        /// filling the rest, and an auto-sizing description panel docked bottom with a maximum
        /// height of 200 pixels. Both trees share one image list whose key names must match the
        /// strings the node classes build, such as "ClassInternal" or "PropertyRead". Menu items
        /// are bound to the handlers above, and both trees' BeforeExpand events are bound to the
        /// lazy loader.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DOMDatabaseViewer));
            this.mobjDatabaseTree = new System.Windows.Forms.TreeView();
            this.mobjIcons = new System.Windows.Forms.ImageList(this.components);
            this.mobjDatabaseDescriptionPanel = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.mobjInspectorTree = new System.Windows.Forms.TreeView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.typesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.codeTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sourceTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mappedSourceTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unmappedSourceTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commonTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activeXTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directCodeAccessedTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directCodeAccessedComTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.membersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dllImportMembersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.staticMembersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.staticCodeFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.problematicModalDialogMethodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directCodeAccessedMembersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directCodeAccessedDllImportMembersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mappedMembersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unmappedMembersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.missingTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjDatabaseTree
            // 
            this.mobjDatabaseTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.mobjDatabaseTree.HideSelection = false;
            this.mobjDatabaseTree.ImageIndex = 0;
            this.mobjDatabaseTree.ImageList = this.mobjIcons;
            this.mobjDatabaseTree.Location = new System.Drawing.Point(5, 29);
            this.mobjDatabaseTree.Name = "mobjDatabaseTree";
            this.mobjDatabaseTree.SelectedImageIndex = 0;
            this.mobjDatabaseTree.Size = new System.Drawing.Size(347, 432);
            this.mobjDatabaseTree.TabIndex = 0;
            this.mobjDatabaseTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnDatabaseTreeBeforeExpand);
            this.mobjDatabaseTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnDatabaseTreeAfterSelect);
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
            this.mobjIcons.Images.SetKeyName(9, "PropertyReadWrite");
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
            this.mobjIcons.Images.SetKeyName(24, "Enum");
            this.mobjIcons.Images.SetKeyName(25, "EnumValue");
            this.mobjIcons.Images.SetKeyName(26, "Struct");
            this.mobjIcons.Images.SetKeyName(27, "StructInternal");
            this.mobjIcons.Images.SetKeyName(28, "ClassInternal");
            this.mobjIcons.Images.SetKeyName(29, "EnumInternal");
            this.mobjIcons.Images.SetKeyName(30, "InterfaceInternal");
            this.mobjIcons.Images.SetKeyName(31, "DelegateInternal");
            this.mobjIcons.Images.SetKeyName(32, "Delegate");
            this.mobjIcons.Images.SetKeyName(33, "MethodPublicVirtual");
            this.mobjIcons.Images.SetKeyName(34, "ctor");
            this.mobjIcons.Images.SetKeyName(35, "MethodStatic");
            this.mobjIcons.Images.SetKeyName(36, "ctorPrivate");
            this.mobjIcons.Images.SetKeyName(37, "ctorPrivateStatic");
            this.mobjIcons.Images.SetKeyName(38, "MethodPrivateStatic");
            this.mobjIcons.Images.SetKeyName(39, "MethodInternalStatic");
            this.mobjIcons.Images.SetKeyName(40, "FieldStatic");
            this.mobjIcons.Images.SetKeyName(41, "FieldPrivateStatic");
            this.mobjIcons.Images.SetKeyName(42, "FieldInternalStatic");
            this.mobjIcons.Images.SetKeyName(43, "ctorProtected");
            this.mobjIcons.Images.SetKeyName(44, "ctorInternal");
            this.mobjIcons.Images.SetKeyName(45, "MethodProtected");
            this.mobjIcons.Images.SetKeyName(46, "FieldPrivate");
            this.mobjIcons.Images.SetKeyName(47, "PropertyRead");
            this.mobjIcons.Images.SetKeyName(48, "PropertyWrite");
            // 
            // mobjDatabaseDescriptionPanel
            // 
            this.mobjDatabaseDescriptionPanel.AutoSize = true;
            this.mobjDatabaseDescriptionPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mobjDatabaseDescriptionPanel.Location = new System.Drawing.Point(5, 461);
            this.mobjDatabaseDescriptionPanel.MaximumSize = new System.Drawing.Size(0, 200);
            this.mobjDatabaseDescriptionPanel.Name = "mobjDatabaseDescriptionPanel";
            this.mobjDatabaseDescriptionPanel.Size = new System.Drawing.Size(705, 0);
            this.mobjDatabaseDescriptionPanel.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(352, 29);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 432);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // mobjInspectorTree
            // 
            this.mobjInspectorTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjInspectorTree.HideSelection = false;
            this.mobjInspectorTree.ImageIndex = 0;
            this.mobjInspectorTree.ImageList = this.mobjIcons;
            this.mobjInspectorTree.Location = new System.Drawing.Point(355, 29);
            this.mobjInspectorTree.Name = "mobjInspectorTree";
            this.mobjInspectorTree.SelectedImageIndex = 0;
            this.mobjInspectorTree.Size = new System.Drawing.Size(355, 432);
            this.mobjInspectorTree.TabIndex = 3;
            this.mobjInspectorTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.mobjInspectorTree_NodeMouseDoubleClick);
            this.mobjInspectorTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnDatabaseTreeBeforeExpand);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(5, 5);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(705, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.OnExitMenuItemClick);
            // 
            // viewsToolStripMenuItem
            // 
            this.viewsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.typesToolStripMenuItem,
            this.membersToolStripMenuItem});
            this.viewsToolStripMenuItem.Name = "viewsToolStripMenuItem";
            this.viewsToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.viewsToolStripMenuItem.Text = "Views";
            // 
            // typesToolStripMenuItem
            // 
            this.typesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.codeTypesToolStripMenuItem,
            this.sourceTypesToolStripMenuItem,
            this.mappedSourceTypesToolStripMenuItem,
            this.unmappedSourceTypesToolStripMenuItem,
            this.commonTypesToolStripMenuItem,
            this.activeXTypesToolStripMenuItem,
            this.comTypesToolStripMenuItem,
            this.directCodeAccessedTypesToolStripMenuItem,
            this.directCodeAccessedComTypesToolStripMenuItem,
            this.missingTypesToolStripMenuItem});
            this.typesToolStripMenuItem.Name = "typesToolStripMenuItem";
            this.typesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.typesToolStripMenuItem.Text = "Types";
            // 
            // codeTypesToolStripMenuItem
            // 
            this.codeTypesToolStripMenuItem.Name = "codeTypesToolStripMenuItem";
            this.codeTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.codeTypesToolStripMenuItem.Text = "Code Types";
            this.codeTypesToolStripMenuItem.Click += new System.EventHandler(this.OnCodeTypesMenuItemClick);
            // 
            // sourceTypesToolStripMenuItem
            // 
            this.sourceTypesToolStripMenuItem.Name = "sourceTypesToolStripMenuItem";
            this.sourceTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.sourceTypesToolStripMenuItem.Text = "Source Types";
            this.sourceTypesToolStripMenuItem.Click += new System.EventHandler(this.OnSourceTypesMenuItemClick);
            // 
            // mappedSourceTypesToolStripMenuItem
            // 
            this.mappedSourceTypesToolStripMenuItem.Name = "mappedSourceTypesToolStripMenuItem";
            this.mappedSourceTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.mappedSourceTypesToolStripMenuItem.Text = "Mapped Source Types";
            this.mappedSourceTypesToolStripMenuItem.Click += new System.EventHandler(this.OnMappedSourceTypesMenuItemClick);
            // 
            // unmappedSourceTypesToolStripMenuItem
            // 
            this.unmappedSourceTypesToolStripMenuItem.Name = "unmappedSourceTypesToolStripMenuItem";
            this.unmappedSourceTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.unmappedSourceTypesToolStripMenuItem.Text = "Unmapped Source Types";
            this.unmappedSourceTypesToolStripMenuItem.Click += new System.EventHandler(this.OnUnmappedSourceTypesMenuItemClick);
            // 
            // commonTypesToolStripMenuItem
            // 
            this.commonTypesToolStripMenuItem.Name = "commonTypesToolStripMenuItem";
            this.commonTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.commonTypesToolStripMenuItem.Text = "Common Types";
            this.commonTypesToolStripMenuItem.Click += new System.EventHandler(this.OnCommonTypesMenuItemClick);
            // 
            // activeXTypesToolStripMenuItem
            // 
            this.activeXTypesToolStripMenuItem.Name = "activeXTypesToolStripMenuItem";
            this.activeXTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.activeXTypesToolStripMenuItem.Text = "ActiveX Types";
            this.activeXTypesToolStripMenuItem.Click += new System.EventHandler(this.OnActiveXTypesMenuItemClick);
            // 
            // comTypesToolStripMenuItem
            // 
            this.comTypesToolStripMenuItem.Name = "comTypesToolStripMenuItem";
            this.comTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.comTypesToolStripMenuItem.Text = "Com Types";
            this.comTypesToolStripMenuItem.Click += new System.EventHandler(this.OnComTypesMenuItemClick);
            // 
            // directCodeAccessedTypesToolStripMenuItem
            // 
            this.directCodeAccessedTypesToolStripMenuItem.Name = "directCodeAccessedTypesToolStripMenuItem";
            this.directCodeAccessedTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.directCodeAccessedTypesToolStripMenuItem.Text = "Direct Code Accessed Types";
            this.directCodeAccessedTypesToolStripMenuItem.Click += new System.EventHandler(this.OnDirectCodeAccessedTypesMenuItemClick);
            // 
            // directCodeAccessedComTypesToolStripMenuItem
            // 
            this.directCodeAccessedComTypesToolStripMenuItem.Name = "directCodeAccessedComTypesToolStripMenuItem";
            this.directCodeAccessedComTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.directCodeAccessedComTypesToolStripMenuItem.Text = "Direct Code Accessed Com Types";
            this.directCodeAccessedComTypesToolStripMenuItem.Click += new System.EventHandler(this.OnDirectCodeAccessedComTypesMenuItemClick);
            // 
            // membersToolStripMenuItem
            // 
            this.membersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dllImportMembersToolStripMenuItem,
            this.staticMembersToolStripMenuItem,
            this.staticCodeFieldsToolStripMenuItem,
            this.problematicModalDialogMethodsToolStripMenuItem,
            this.directCodeAccessedMembersToolStripMenuItem,
            this.directCodeAccessedDllImportMembersToolStripMenuItem,
            this.mappedMembersToolStripMenuItem,
            this.unmappedMembersToolStripMenuItem,
            this.mToolStripMenuItem});
            this.membersToolStripMenuItem.Name = "membersToolStripMenuItem";
            this.membersToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.membersToolStripMenuItem.Text = "Members";
            // 
            // dllImportMembersToolStripMenuItem
            // 
            this.dllImportMembersToolStripMenuItem.Name = "dllImportMembersToolStripMenuItem";
            this.dllImportMembersToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.dllImportMembersToolStripMenuItem.Text = "Dll Import Members";
            this.dllImportMembersToolStripMenuItem.Click += new System.EventHandler(this.OnDllImportMembersMenuItemClick);
            // 
            // staticMembersToolStripMenuItem
            // 
            this.staticMembersToolStripMenuItem.Name = "staticMembersToolStripMenuItem";
            this.staticMembersToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.staticMembersToolStripMenuItem.Text = "Static Fields";
            this.staticMembersToolStripMenuItem.Click += new System.EventHandler(this.OnStaticFieldsMenuItemClick);
            // 
            // staticCodeFieldsToolStripMenuItem
            // 
            this.staticCodeFieldsToolStripMenuItem.Name = "staticCodeFieldsToolStripMenuItem";
            this.staticCodeFieldsToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.staticCodeFieldsToolStripMenuItem.Text = "Static Code Fields";
            this.staticCodeFieldsToolStripMenuItem.Click += new System.EventHandler(this.OnStaticCodeFieldsMenuItemClick);
            // 
            // problematicModalDialogMethodsToolStripMenuItem
            // 
            this.problematicModalDialogMethodsToolStripMenuItem.Name = "problematicModalDialogMethodsToolStripMenuItem";
            this.problematicModalDialogMethodsToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.problematicModalDialogMethodsToolStripMenuItem.Text = "Problematic Modal Dialog Methods";
            this.problematicModalDialogMethodsToolStripMenuItem.Click += new System.EventHandler(this.OnProblematicModalDialogMethodsMenuItemClick);
            // 
            // directCodeAccessedMembersToolStripMenuItem
            // 
            this.directCodeAccessedMembersToolStripMenuItem.Name = "directCodeAccessedMembersToolStripMenuItem";
            this.directCodeAccessedMembersToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.directCodeAccessedMembersToolStripMenuItem.Text = "Direct Code Accessed Members";
            this.directCodeAccessedMembersToolStripMenuItem.Click += new System.EventHandler(this.OnDirectCodeAccessedMembersMenuItemClick);
            // 
            // directCodeAccessedDllImportMembersToolStripMenuItem
            // 
            this.directCodeAccessedDllImportMembersToolStripMenuItem.Name = "directCodeAccessedDllImportMembersToolStripMenuItem";
            this.directCodeAccessedDllImportMembersToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.directCodeAccessedDllImportMembersToolStripMenuItem.Text = "Direct Code Accessed  Dll Import Members";
            this.directCodeAccessedDllImportMembersToolStripMenuItem.Click += new System.EventHandler(this.OnDirectCodeAccessedDllImportMembersMenuItemClick);
            // 
            // mappedMembersToolStripMenuItem
            // 
            this.mappedMembersToolStripMenuItem.Name = "mappedMembersToolStripMenuItem";
            this.mappedMembersToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.mappedMembersToolStripMenuItem.Text = "Mapped Members";
            this.mappedMembersToolStripMenuItem.Click += new System.EventHandler(this.mappedMembersToolStripMenuItem_Click);
            // 
            // unmappedMembersToolStripMenuItem
            // 
            this.unmappedMembersToolStripMenuItem.Name = "unmappedMembersToolStripMenuItem";
            this.unmappedMembersToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.unmappedMembersToolStripMenuItem.Text = "Unmapped Members";
            this.unmappedMembersToolStripMenuItem.Click += new System.EventHandler(this.unmappedMembersToolStripMenuItem_Click);
            // 
            // missingTypesToolStripMenuItem
            // 
            this.missingTypesToolStripMenuItem.Name = "missingTypesToolStripMenuItem";
            this.missingTypesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.missingTypesToolStripMenuItem.Text = "Missing Types";
            this.missingTypesToolStripMenuItem.Click += new System.EventHandler(this.missingTypesToolStripMenuItem_Click);
            // 
            // mToolStripMenuItem
            // 
            this.mToolStripMenuItem.Name = "mToolStripMenuItem";
            this.mToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.mToolStripMenuItem.Text = "Missing Members";
            this.mToolStripMenuItem.Click += new System.EventHandler(this.missingMembersToolStripMenuItem_Click);
            // 
            // DOMDatabaseViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 466);
            this.Controls.Add(this.mobjInspectorTree);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.mobjDatabaseTree);
            this.Controls.Add(this.mobjDatabaseDescriptionPanel);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "DOMDatabaseViewer";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "Database Viewer - Build Explorer";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
