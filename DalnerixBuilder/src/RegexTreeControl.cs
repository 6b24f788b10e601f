/*
 * A WinForms user control that shows a regex pattern from a linked text box as a tree of parsed
 * elements, and lets the user edit, cut, copy, paste, delete and undo through that tree. MakeTree
 * clears the tree and starts a background worker, which parses the box text (a second time when
 * backreferences need it) and builds the node array. The completion handler then adds those nodes
 * on the UI thread, restores the saved expansion and refreshes the buttons. A tagged node holds an
 * Element whose Start and End span ties it to the text, so selecting a node selects that text.
 * Edits go through the regex box control and menu handler supplied by the Box setter, and parse
 * state held statically in Backreference and Expression is shared between runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using RegDecoder;

namespace Dalnerix.Builder
{
	public class RegexTreeControl : UserControl
	{
		/// <summary>
		/// The whitespace check box is built in code after InitializeComponent, so it joins the
		/// toolbar after the four designer buttons.
		/// </summary>
		public RegexTreeControl()
		{
            InitializeComponent();

            chkShowWhitespace = new CheckBox();
            chkShowWhitespace.Text = "Show Whitespace";
            chkShowWhitespace.CheckedChanged += new EventHandler(ShowWS_CheckedChanged);
            // ToolStrip cannot hold a CheckBox directly, so it is wrapped in a
            // ToolStripControlHost.
            host = new ToolStripControlHost(chkShowWhitespace);
            host.ToolTipText = "Show any ignored whitespace";
            toolStrip.Items.Add(host);
		}

        /// <summary>
        /// Chooses whether DeleteNode also puts the removed text on the clipboard. Cut does and
        /// Delete does not, and only Delete can open the editor for a named group's label.
        /// </summary>
        enum EditNodeType { Delete, Cut };

        /// <summary>
        /// Filled by DoWork on the worker thread and attached to the tree by the completion
        /// handler, so it carries the parse result between the two threads.
        /// </summary>
        TreeNode[] AllNodes;
        /// <summary>
        /// Set by DoWork and read by the completion handler to decide whether the tree keeps its
        /// image list.
        /// </summary>
        bool AllNodesOK = false;
        BuilderMenuHandler builderMenuHandler;
        CheckBox chkShowWhitespace;
        IContainer components;
        BackgroundWorker DecodeWorker;
        /// <summary>
        /// While false, MakeTree does nothing and the tree keeps whatever nodes it already has.
        /// </summary>
        bool enableUpdate;
        ToolStripButton btnCollapse;
        ToolStripButton btnDelete;
        ToolStripButton btnExpand;
        ToolStripButton btnEdit;
        ToolStripControlHost host;
        ImageList imageList;
        ContextMenuStrip InsertMenu;
        ToolStripMenuItem mnCopy;
        ToolStripMenuItem mnCut;
        ToolStripMenuItem mnDelete;
        ToolStripMenuItem mnEdit;
        ToolStripMenuItem mnEnclose;
        ToolStripMenuItem mnInsertAbove;
        ToolStripMenuItem mnInsertBelow;
        ToolStripMenuItem mnPaste;
        ToolStripMenuItem mnPasteBelow;
        ToolStripMenuItem mnRedo;
        ToolStripMenuItem mnReplace;
        ToolStripMenuItem mnShow;
        ToolStripMenuItem mnUndo;
        SetOptionsControl optionsControl;
        RegexBoxControl RegBoxControl;
        TextBox RegexBox;
        public TreeView RegTree;
        /// <summary>
        /// exp is the raw parse result. sexp is its Stringify form, which supplies both the tree
        /// nodes and the text returned by MakeRegex.
        /// </summary>
        Expression exp;
        Expression sexp;
        /// <summary>
        /// Expansion snapshot written by SaveNodeExpansion and read by RestoreNodeExpansion after
        /// each completed parse.
        /// </summary>
        ArrayList SavedNodes;
        ShowDetailForm showDetail;
        ToolStrip toolStrip;
        ToolStripSeparator toolStripSeparator3;
        ToolStripSeparator toolStripSeparator4;
        ToolStripSeparator toolStripSeparator5;
        ToolStripSeparator toolStripSeparator8;
        ToolTip toolTip1;
        public ContextMenuStrip TreeContextMenu;

        /// <summary>
        /// Only the designer's component container is disposed here; the base call disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            RegTree.CollapseAll();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            RegTree.ExpandAll();
        }

        /// <summary>
        /// The snapshot copies only text, expansion and children, never Tag, so it is fit only for
        /// restoring expansion.
        /// </summary>
        private TreeNode CloneNode(TreeNode Node)
        {
            TreeNode tn = new TreeNode();
            tn.Text = Node.Text;
            if (Node.IsExpanded)
                tn.Expand();
            else
                tn.Collapse();
            // Recursing copies the whole subtree, so the snapshot mirrors the full shape of the
            // tree.
            foreach (TreeNode child in Node.Nodes)
                tn.Nodes.Add(CloneNode(child));
            return tn;
        }

        /// <summary>
        /// Returns one snapshot per top-level node, in tree order, because SetExpansion later pairs
        /// old and new nodes by index.
        /// </summary>
        private ArrayList CloneNodes(TreeNodeCollection Nodes)
        {
            ArrayList Result = new ArrayList();
            TreeNode tn;
            foreach (TreeNode Node in Nodes)
            {
                tn = CloneNode(Node);
                if (Node.IsExpanded)
                    tn.Expand();
                else
                    tn.Collapse();
                Result.Add(tn);
            }
            return Result;
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            Control MouseControl = (Control)sender;
            // When tooltips are off, the tooltip text is left untouched.
            if (ShowToolTips)
            {
                // Forces "ToolTip.Popup" event to fire for a new tooltip text
                string Tip = toolTip1.GetToolTip(MouseControl);
                toolTip1.SetToolTip(MouseControl, "");
                toolTip1.SetToolTip(MouseControl, Tip);
            }
        }

        /// <summary>
        /// Runs on the worker thread and writes exp, sexp, AllNodes and AllNodesOK for the
        /// completion handler to use. It reads the box text and the two option flags.
        /// </summary>
        private void DecodeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The flag is static and could still be set from an earlier run, so it is cleared
            // before the first parse.
            Backreference.NeedsSecondPass = false;

            exp = new Expression(RegexBox.Text, 0, 
                optionsControl.IgnorePatternWhitespace, optionsControl.ECMAScript, DecodeWorker);

            // A backreference that needs a second pass makes the whole pattern parse again, after
            // InitializeSecondPass has prepared the shared backreference state.
            if (Backreference.NeedsSecondPass)
            {
                Backreference.InitializeSecondPass();
                exp = new Expression(RegexBox.Text, 0,
                    optionsControl.IgnorePatternWhitespace, optionsControl.ECMAScript, DecodeWorker);
            }

            // A cancelled parse leaves sexp and AllNodes from the previous run in place, and
            // e.Cancel tells the completion handler to add nothing.
            if (exp.Cancel) 
            {
                e.Cancel = true;
            }
            else
            {

                // The current option flags are copied onto the stringified expression so that its
                // output and nodes reflect them.
                sexp = exp.Stringify();

                sexp.IgnoreWhitespace = optionsControl.IgnorePatternWhitespace;
                sexp.IsECMA = optionsControl.ECMAScript;

                // The nodes are built here, off the UI thread, and are attached to the tree only
                // in the completion handler.
                AllNodes = sexp.GetNodes();

                AllNodesOK = true;
                // Only top-level nodes are checked. If every one has selected image 2, or there
                // are none, the tree is shown without icons.
                foreach (TreeNode topNode in AllNodes)
                {
                    if (topNode.SelectedImageIndex != 2)
                    {
                        AllNodesOK = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. An exception from DoWork is reported and leaves the tree empty,
        /// because MakeTree already cleared it.
        /// </summary>
        private void DecodeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                Utility.ExpressoError("Error in background worker thread\n" + e.Error.ToString());
            else if (!e.Cancelled)
            {
                if (AllNodesOK)
                    RegTree.ImageList = null;
                else
                    RegTree.ImageList = imageList;
                RegTree.Nodes.AddRange(AllNodes);
                // Expansion is restored only after the nodes are in RegTree, since the restore
                // walks RegTree.Nodes.
                RestoreNodeExpansion();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Removes the element's half-open span from the box text and returns it. For example,
        /// Start 2 and End 5 on "abcdefg" return "cde" and leave "abfg".
        /// </summary>
        private string Delete(Element element)
        {
            int Start = element.Start;
            int End = element.End;
            int Len = End - Start;
            if (Len > 0)
            {
                // The text is saved both before and after the removal, so undo restores exactly
                // the removed span. A zero-length element saves nothing and returns "".
                RegBoxControl.UndoSave();
                string Result = RegexBox.Text.Substring(Start, End - Start);
                RegexBox.Text = RegexBox.Text.Remove(Start, End - Start);
                RegBoxControl.UndoSave();
                return Result;
            }
            else
                return "";
        }

        /// <summary>
        /// With an element selected there are three cases: a branch of an alternation, the third
        /// child of a conditional, or anything else. An untagged node is a group label, and Delete
        /// on a named or single-quoted group's label opens the group editor instead of deleting.
        /// </summary>
        private void DeleteNode(EditNodeType editType)
        {
            TreeNode Node = RegTree.SelectedNode;
            if (Node != null)
            {
                TreeNode nParent = Node.Parent;
                if (Node.Tag != null) //选中的是一个元素
                {
                    string deletedText;
                    Element selectedElement = (Element)Node.Tag;
                    if (nParent != null)
                    {
                        // The type name of the parent's base element, compared as a string, picks
                        // which special case applies.
                        string ParentType = ((Element)nParent.Tag).GetBaseElement().GetType().Name;
                        // Removing one branch of an alternation is handed to the menu handler with
                        // the branch's position, and the parent is selected first.
                        if (ParentType == "Alternatives") //单独的一次匹配元素
                        {
                            RegTree.SelectedNode = nParent;
                            deletedText = builderMenuHandler.DeleteAlternative((Element)nParent.Tag, Node.Index);
                            // DeleteAlternative can return null, and then nothing is put on the
                            // clipboard.
                            if (editType == EditNodeType.Cut && deletedText != null)
                                Clipboard.SetText(deletedText);
                            return;
                        }
                        else if (ParentType == "Conditional" && Node.Index == 2)
                        { //条件语句，去掉否则部分 (?(name)yes|no)
                            RegTree.SelectedNode = nParent;
                            deletedText = builderMenuHandler.DeleteTheNoClause(nParent);
                            if (editType == EditNodeType.Cut && deletedText != null)
                                Clipboard.SetText(deletedText);
                            return;                        
                        }
                    }
                    //一般情况
                    deletedText = Delete(selectedElement);
                    // Delete returns "" for an empty span, so Cut leaves the clipboard unchanged
                    // in that case.
                    if (editType == EditNodeType.Cut && deletedText != "")
                        Clipboard.SetText(deletedText);
                }
                //代表选中的节点是一个分组
                else if (((Element)nParent.Tag).GetBaseElement().GetType().Name == "Group")
                {
                    GroupType Type = ((Group)nParent.Tag).Type;
                    // Only Delete reaches the editor, so Cut on a group label does nothing. The
                    // non-short-circuit | gives the same result as || for these two bools.
                    if (editType == EditNodeType.Delete && (Type == GroupType.Named | Type == GroupType.SingleQuoted))
                    {
                        RegTree.SelectedNode = nParent;
                        builderMenuHandler.Edit((Element)nParent.Tag);
                    }
                }
            }
        }


        /// <summary>
        /// The text selection is updated before the null check, so with no node selected the box
        /// selection is collapsed.
        /// </summary>
        private void EditNode()
        {
            TreeNode Node = RegTree.SelectedNode;
            SelectNodeInRegexBox(Node);
            if (Node != null)
            {
                // A group's label node has no Tag, so the group element on its parent is edited.
                if (Node.Tag == null) //代表这是一个分组，而分组对象没有被附加到这个节点Tag中
                    Node = Node.Parent;
                builderMenuHandler.Edit((Element)Node.Tag);
            }
        }

        /// <summary>
        /// Maps a caret index to the deepest element covering it, selects that node and returns its
        /// element. It returns null when no node covers the index.
        /// </summary>
        public Element GetInnermostElement(int index)
        {
            TreeNode node = GetInnermostNode(index);
            if (node != null)
            {
                node.EnsureVisible();
                // Setting SelectedNode raises AfterSelect, which also selects the element's text
                // in the regex box.
                RegTree.SelectedNode = node;
                return (Element)node.Tag;
            }
            return null;
        }
        /// <summary>
        /// Top-level nodes are tried in order, and the first one that yields a match wins.
        /// </summary>
        public TreeNode GetInnermostNode(int index)
        {
            TreeNode Result;

            foreach (TreeNode Node in RegTree.Nodes)
            {
                Result = GetInnermostNode(Node, index);
                if (Result != null)
                {
                    return Result;
                }
            }
            return null;
        }
        /// <summary>
        /// Children are searched before their parent, so the deepest node covering the index wins.
        /// Untagged nodes never match, but their children are still searched.
        /// </summary>
        private TreeNode GetInnermostNode(TreeNode node, int index)
        {
            if (node.Nodes.Count == 0)
            {
                if (IsIndexInNode(node, index))
                {
                    return node;
                }
                return null;
            }
            else
            {
                TreeNode Result;

                foreach (TreeNode child in node.Nodes)
                {
                    Result = GetInnermostNode(child, index);
                    if (Result != null)
                    {
                        return Result;
                    }
                }
                if (IsIndexInNode(node, index))
                {
                    return node;
                }
                return null;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegexTreeControl));
            this.RegTree = new System.Windows.Forms.TreeView();
            this.TreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPasteBelow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnEnclose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnInsertAbove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnInsertBelow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnShow = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.DecodeWorker = new System.ComponentModel.BackgroundWorker();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnCollapse = new System.Windows.Forms.ToolStripButton();
            this.btnExpand = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.TreeContextMenu.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // RegTree
            // 
            this.RegTree.ContextMenuStrip = this.TreeContextMenu;
            this.RegTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RegTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RegTree.HideSelection = false;
            this.RegTree.ImageIndex = 0;
            this.RegTree.ImageList = this.imageList;
            this.RegTree.Indent = 18;
            this.RegTree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(227)))));
            this.RegTree.Location = new System.Drawing.Point(0, 25);
            this.RegTree.Name = "RegTree";
            this.RegTree.SelectedImageIndex = 0;
            this.RegTree.Size = new System.Drawing.Size(402, 401);
            this.RegTree.TabIndex = 0;
            this.RegTree.Enter += new System.EventHandler(this.RegTree_Enter);
            this.RegTree.DoubleClick += new System.EventHandler(this.mnRegexEdit_Click);
            this.RegTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.RegTree_AfterSelect);
            this.RegTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RegTree_KeyPress);
            this.RegTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegTree_MouseDown);
            // 
            // TreeContextMenu
            // 
            this.TreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnUndo,
            this.mnRedo,
            this.toolStripSeparator8,
            this.mnCut,
            this.mnCopy,
            this.mnPaste,
            this.mnPasteBelow,
            this.mnDelete,
            this.toolStripSeparator3,
            this.mnEdit,
            this.mnEnclose,
            this.toolStripSeparator4,
            this.mnInsertAbove,
            this.mnInsertBelow,
            this.mnReplace,
            this.toolStripSeparator5,
            this.mnShow});
            this.TreeContextMenu.Name = "TreeContextMenu";
            this.TreeContextMenu.Size = new System.Drawing.Size(200, 314);
            this.TreeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.TreeContextMenu_Opening);
            // 
            // mnUndo
            // 
            this.mnUndo.Image = ((System.Drawing.Image)(resources.GetObject("mnUndo.Image")));
            this.mnUndo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnUndo.Name = "mnUndo";
            this.mnUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.mnUndo.Size = new System.Drawing.Size(199, 22);
            this.mnUndo.Text = "恢复(&U)";
            this.mnUndo.Click += new System.EventHandler(this.mnUndo_Click);
            // 
            // mnRedo
            // 
            this.mnRedo.Image = ((System.Drawing.Image)(resources.GetObject("mnRedo.Image")));
            this.mnRedo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnRedo.Name = "mnRedo";
            this.mnRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.mnRedo.Size = new System.Drawing.Size(199, 22);
            this.mnRedo.Text = "重做(&R)";
            this.mnRedo.Click += new System.EventHandler(this.mnRedo_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(196, 6);
            // 
            // mnCut
            // 
            this.mnCut.Image = ((System.Drawing.Image)(resources.GetObject("mnCut.Image")));
            this.mnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnCut.Name = "mnCut";
            this.mnCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.mnCut.Size = new System.Drawing.Size(199, 22);
            this.mnCut.Text = "剪切(&T)";
            this.mnCut.Click += new System.EventHandler(this.mnCut_Click);
            // 
            // mnCopy
            // 
            this.mnCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnCopy.Image")));
            this.mnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnCopy.Name = "mnCopy";
            this.mnCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.mnCopy.Size = new System.Drawing.Size(199, 22);
            this.mnCopy.Text = "复制(&C)";
            this.mnCopy.Click += new System.EventHandler(this.mnCopy_Click);
            // 
            // mnPaste
            // 
            this.mnPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnPaste.Image")));
            this.mnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnPaste.Name = "mnPaste";
            this.mnPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.mnPaste.Size = new System.Drawing.Size(199, 22);
            this.mnPaste.Text = "粘贴(&P)";
            this.mnPaste.Click += new System.EventHandler(this.mnPaste_Click);
            // 
            // mnPasteBelow
            // 
            this.mnPasteBelow.Name = "mnPasteBelow";
            this.mnPasteBelow.Size = new System.Drawing.Size(199, 22);
            this.mnPasteBelow.Text = "Paste &Below";
            this.mnPasteBelow.Click += new System.EventHandler(this.mnPasteBelow_Click);
            // 
            // mnDelete
            // 
            this.mnDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnDelete.Image")));
            this.mnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnDelete.Name = "mnDelete";
            this.mnDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnDelete.Size = new System.Drawing.Size(199, 22);
            this.mnDelete.Text = "删除(&D)";
            this.mnDelete.Click += new System.EventHandler(this.mnRegexDelete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // mnEdit
            // 
            this.mnEdit.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnEdit.Name = "mnEdit";
            this.mnEdit.ShortcutKeyDisplayString = "Enter or Ctrl+E";
            this.mnEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.mnEdit.Size = new System.Drawing.Size(199, 22);
            this.mnEdit.Text = "编辑(&E)";
            this.mnEdit.Click += new System.EventHandler(this.mnRegexEdit_Click);
            // 
            // mnEnclose
            // 
            this.mnEnclose.Name = "mnEnclose";
            this.mnEnclose.Size = new System.Drawing.Size(199, 22);
            this.mnEnclose.Text = "Enclose Selection in &Group";
            this.mnEnclose.Click += new System.EventHandler(this.mnEnclose_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
            // 
            // mnInsertAbove
            // 
            this.mnInsertAbove.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnInsertAbove.Name = "mnInsertAbove";
            this.mnInsertAbove.Size = new System.Drawing.Size(199, 22);
            this.mnInsertAbove.Text = "插入(&I)";
            this.mnInsertAbove.DropDownOpening += new System.EventHandler(this.InsertMenu_DropDownOpening);
            // 
            // mnInsertBelow
            // 
            this.mnInsertBelow.Name = "mnInsertBelow";
            this.mnInsertBelow.Size = new System.Drawing.Size(199, 22);
            this.mnInsertBelow.Text = "Insert Belo&w";
            this.mnInsertBelow.DropDownOpening += new System.EventHandler(this.InsertMenu_DropDownOpening);
            // 
            // mnReplace
            // 
            this.mnReplace.Name = "mnReplace";
            this.mnReplace.Size = new System.Drawing.Size(199, 22);
            this.mnReplace.Text = "替换(&P)";
            this.mnReplace.DropDownOpening += new System.EventHandler(this.InsertMenu_DropDownOpening);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);
            // 
            // mnShow
            // 
            this.mnShow.Name = "mnShow";
            this.mnShow.Size = new System.Drawing.Size(199, 22);
            this.mnShow.Text = "显示细节(&S)...";
            this.mnShow.Click += new System.EventHandler(this.mnRegexShow_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "warning.ico");
            this.imageList.Images.SetKeyName(1, "Critical.bmp");

            // 
            // DecodeWorker
            // 
            this.DecodeWorker.WorkerSupportsCancellation = true;
            this.DecodeWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DecodeWorker_DoWork);
            this.DecodeWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.DecodeWorker_RunWorkerCompleted);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCollapse,
            this.btnExpand,
            this.btnEdit,
            this.btnDelete});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(402, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnCollapse
            // 
            this.btnCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCollapse.Image = ((System.Drawing.Image)(resources.GetObject("btnCollapse.Image")));
            this.btnCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(51, 22);
            this.btnCollapse.Text = "折叠(&O)";
            this.btnCollapse.ToolTipText = "Collapse all tree nodes";
            this.btnCollapse.Click += new System.EventHandler(btnCollapse_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnExpand.Image = ((System.Drawing.Image)(resources.GetObject("btnExpand.Image")));
            this.btnExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(47, 22);
            this.btnExpand.Text = "展开(&N)";
            this.btnExpand.ToolTipText = "Expand all tree nodes";
            this.btnExpand.Click += new System.EventHandler(btnExpand_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(29, 22);
            this.btnEdit.Text = "编辑(&I)";
            this.btnEdit.ToolTipText = "Edit the selected node";
            this.btnEdit.Click += new System.EventHandler(mnRegexEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(42, 22);
            this.btnDelete.Text = "删除(&D)";
            this.btnDelete.ToolTipText = "Delete the selected node";
            this.btnDelete.Click += new System.EventHandler(this.mnRegexDelete_Click);
            // 
            // RegexTreeControl
            // 
            this.Controls.Add(this.RegTree);
            this.Controls.Add(this.toolStrip);
            this.Name = "RegexTreeControl";
            this.Size = new System.Drawing.Size(402, 426);
            this.TreeContextMenu.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void InsertMenu_DropDownOpening(object sender, EventArgs e)
        {
            // The three insert items share one drop-down, so its Text records the name of the item
            // that opened it.
            InsertMenu.Text = ((ToolStripMenuItem)sender).Name;
        }

        private bool IsIndexInNode(TreeNode node, int index)
        {
            if (node.Tag == null)
            {
                return false;
            }
            Element element = (Element)node.Tag;
            // The span is half-open. With Start 3 and End 6, indexes 3, 4 and 5 match and 6 does
            // not.
            return (element.Start <= index && element.End > index);
        }

        public string MakeRegex()
        {
            // Built from the last completed parse, so it is null until one succeeds.
            return sexp == null ? null : sexp.ToString();
        }

        /// <summary>
        /// Starts a fresh parse of the box text. The new tree only appears once the completion
        /// handler runs, not when this method returns.
        /// </summary>
        public void MakeTree()
        {
            if (enableUpdate)
            {
                if (DecodeWorker.IsBusy)
                {
                    DecodeWorker.CancelAsync();
                    // IsBusy only turns false once the completion is delivered on the UI thread,
                    // so messages must be pumped here or this loop would never end. The worker
                    // passes itself into Expression, which is where the cancel request is noticed.
                    while (DecodeWorker.IsBusy)
                        Application.DoEvents();
                }

                // Backreference numbers and names are static and shared between parses, so they
                // are cleared only after any earlier worker has stopped and before the new one
                // starts.
                Backreference.ClearNumbers();
                Backreference.ClearNames();

                // The completion handler appends with AddRange, so the old nodes must be gone
                // first. A cancelled run adds nothing and leaves the tree empty until the next run
                // completes.
                RegTree.Nodes.Clear();

                // RunWorkerAsync throws if the worker is still busy; the wait above rules that
                // out.
                DecodeWorker.RunWorkerAsync();
            }
        }

        private void mnCopy_Click(object sender, EventArgs e)
        {
            // The box selection is the selected node's span, because selecting or entering the
            // tree selects that text.
            Clipboard.SetText(RegexBox.SelectedText);
        }

        private void mnCut_Click(object sender, EventArgs e)
        {
            DeleteNode(EditNodeType.Cut);
        }

        /// <summary>
        /// The text to wrap is the box selection, which follows the selected node.
        /// </summary>
        private void mnEnclose_Click(object sender, EventArgs e)
        {
            builderMenuHandler.EncloseInGroup(RegexBox.SelectedText);
        }

        private void mnMainEdit_DropDownOpening(object sender, EventArgs e)
        {
            UpdateMenuStatus();
        }

        private void mnPaste_Click(object sender, EventArgs e)
        {
            Paste(EditMode.Insert);
        }

        private void mnPasteBelow_Click(object sender, EventArgs e)
        {
            Paste(EditMode.InsertBelow);
        }

        private void mnRedo_Click(object sender, EventArgs e)
        {
            RegBoxControl.Redo();
        }

        private void mnRegexDelete_Click(object sender, EventArgs e)
        {
            DeleteNode(EditNodeType.Delete);
        }

        private void mnRegexEdit_Click(object sender, EventArgs e)
        {
            EditNode();
        }

        private void mnRegexShow_Click(object sender, EventArgs e)
        {
            // One detail form is created on first use, reused afterwards and shown modally.
            if (showDetail == null)
            {
                showDetail = new ShowDetailForm();
            }
            if (RegTree.SelectedNode != null)
            {
                showDetail.SetNodeInfo(RegTree.SelectedNode);
            }
            showDetail.ShowDialog();
        }

        private void mnUndo_Click(object sender, EventArgs e)
        {
            RegBoxControl.Undo();
        }

        private string NodeToString(TreeNode node)
        {
            // Output has one line per node, depth first, e.g. an expanded A with collapsed
            // children B and C gives "- A\n+ B\n+ C".
            string Result = "";
            if (node.IsExpanded)
                Result += "- ";
            else
                Result += "+ ";
            Result += node.Text;
            foreach (TreeNode child in node.Nodes)
                Result += "\n" + NodeToString(child);
            return Result;
        }

        private void Paste(EditMode mode)
        {
            string s = Clipboard.GetText();
            if (s != String.Empty)
            {
                // The mode must be set before RegexInsert, which reads it. An empty clipboard does
                // nothing.
                builderMenuHandler.Mode = mode;
                RegBoxControl.RegexInsert(s, 0);
            }
        }


        private void RegTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectNodeInRegexBox(e.Node);
        }

        /// <summary>
        /// The selection is refreshed when the tree gains focus as well as on AfterSelect, so the
        /// box shows the node's span even when the node did not change.
        /// </summary>
        private void RegTree_Enter(object sender, EventArgs e)
        {
            SelectNodeInRegexBox(RegTree.SelectedNode);
        }

        private void RegTree_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                EditNode();
                // Marked handled so Enter only opens the editor and the tree does no default
                // processing of it.
                e.Handled = true;
            }
        }

        private void RegTree_MouseDown(object sender, MouseEventArgs e)
        {
            //When opening the context menu, right click needs to select the node first.
            if (e.Button == MouseButtons.Right)
            {
                // GetNodeAt returns null over empty space, which clears the selection.
                // UpdateButtons then disables Edit and Delete.
                RegTree.SelectedNode = RegTree.GetNodeAt(e.X, e.Y);
                UpdateButtons();
            }
        }

        /// <summary>
        /// SavedNodes must already have been set by SaveNodeExpansion before this runs.
        /// </summary>
        public void RestoreNodeExpansion()
        {
            SetExpansion(RegTree.Nodes, SavedNodes);
        }

        public void SaveNodeExpansion()
        {
            SavedNodes = CloneNodes(RegTree.Nodes);
        }

        private void SelectNodeInRegexBox(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                Element element = (Element)node.Tag;

                // Start and End must still lie within the current text, or Select moves them into
                // range.
                RegexBox.Select(element.Start, element.End - element.Start);
                RegexBox.ScrollToCaret();
            }
            else
            {
                // For a label node or no selection, the text selection is collapsed rather than
                // left pointing at a stale span.
                RegexBox.SelectionLength = 0;
            }
            // Buttons are refreshed on every selection change, so their state always follows the
            // current node.
            UpdateButtons();
        }

        /// <summary>
        /// Old and new nodes are matched by position, not by text. Only the overlapping children
        /// are restored, and extra new nodes keep their default state.
        /// </summary>
        private void SetExpansion(TreeNode NewNode, TreeNode OldNode)
        {
            if (OldNode.IsExpanded)
                NewNode.Expand();
            else
                NewNode.Collapse();
            for (int i = 0; i < Math.Min(NewNode.Nodes.Count, OldNode.Nodes.Count); i++)
                SetExpansion(NewNode.Nodes[i], OldNode.Nodes[i]);
        }

        /// <summary>
        /// Top-level nodes are also paired by index. For example, an old tree with three top nodes
        /// and a new one with two restores only the first two.
        /// </summary>
        private void SetExpansion(TreeNodeCollection NewNodes, ArrayList OldNodes)
        {
            for (int i = 0; i < Math.Min(NewNodes.Count, OldNodes.Count); i++)
                SetExpansion(NewNodes[i], (TreeNode)OldNodes[i]);
        }

        private void ShowWS_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is static on Expression, so it affects every parse. The tree is rebuilt
            // with its expansion kept.
            Expression.IsWhitespaceVisible = chkShowWhitespace.Checked;
            UpdateTree();
        }

        private void TreeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            UpdateMenuStatus();
        }

        /// <summary>
        /// Collapse and Expand need any nodes at all. Edit and Delete need a tagged selected node,
        /// so a group label disables them.
        /// </summary>
        public void UpdateButtons()
        {
            TreeNode node = RegTree.SelectedNode;

            bool enable = RegTree.Nodes.Count > 0;
            btnCollapse.Enabled = enable;
            btnExpand.Enabled = enable;

            enable = node != null && node.Tag != null;
            btnDelete.Enabled = enable;
            btnEdit.Enabled = enable;
        }

        /// <summary>
        /// Menu items follow the same tagged-node rule as the buttons. Undo and Redo follow the
        /// regex box's own history and do not depend on the selection.
        /// </summary>
        private void UpdateMenuStatus()
        {
            bool enable;
            TreeNode node = RegTree.SelectedNode;
            bool EmptyElement = true;
            if (node == null)
            {
                enable = false;
            }
            else if (node.Tag == null)
            {
                enable = false;
            }
            else
            {
                enable = true;
                // Cut and Copy are enabled only for an element whose Literal is not empty.
                EmptyElement = ((Element)node.Tag).Literal == "";
            }

            mnEdit.Enabled = enable;
            mnShow.Enabled = enable;
            mnDelete.Enabled = enable;
            mnReplace.Enabled = enable;
            mnInsertAbove.Enabled = enable;
            mnEnclose.Enabled = enable;
            mnPaste.Enabled = enable;

            // With no node or an untagged node, EmptyElement stays true, so Cut and Copy are
            // disabled there as well.
            enable = !EmptyElement;
            mnCut.Enabled = enable;
            mnCopy.Enabled = enable;

            mnUndo.Enabled = RegBoxControl.UndoPossible;
            mnRedo.Enabled = RegBoxControl.RedoPossible;
        }

        public void UpdateTree()
        {
            // The expansion snapshot must be taken before MakeTree clears the nodes.
            // RestoreNodeExpansion applies it once the new tree arrives.
            SaveNodeExpansion();
            MakeTree();
        }

        /// <summary>
        /// Write-only property. It takes references to the box's text box, menu handler and insert
        /// menu, so edits made through this tree act on that control.
        /// </summary>
        public RegexBoxControl Box
        {
            set
            {
                RegexBox = value.RegexBox;
                RegBoxControl = value;
                builderMenuHandler = value.builderMenuHandler;
                InsertMenu = value.InsertMenu;
                // All three items use the same InsertMenu taken from the regex box control. This
                // setter must run before the menus or buttons are used.
                mnInsertAbove.DropDown = InsertMenu;
                mnInsertBelow.DropDown = InsertMenu;
                mnReplace.DropDown = InsertMenu;
            }
        }

        //PropertyGrid needs get and set
        public bool EnableUpdate
        {
            get { return enableUpdate; }
            set { enableUpdate = value; }
        }

        /// <summary>
        /// DoWork reads this control for the whitespace and ECMAScript flags, so it must be set
        /// before MakeTree runs with updates enabled.
        /// </summary>
        public SetOptionsControl OptionsCtrl
        {
            set { optionsControl = value; }
        }

        /// <summary>
        /// Also switches the toolbar's own item tooltips. Control_MouseEnter reads this value to
        /// decide whether to refresh a tip.
        /// </summary>
        public bool ShowToolTips
        {
            get { return toolTip1.Active; }
            set
            {
                toolTip1.Active = value;
                toolStrip.ShowItemToolTips = value;
            }
        }


    }
}
