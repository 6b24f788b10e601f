/*
 * Hosts a multiline text box holding a regular expression, with a right-click menu for clipboard
 * edits, undo and redo, and inserting fragments. Each text change is saved to an UndoRedo history
 * and then makes the linked RegexTreeControl rebuild its tree. When the context menu opens, the
 * Edit and Select submenus are rebuilt from the tree nodes around the caret. A click in the shared
 * insert menu sets builderMenuHandler.Mode and passes a one-letter code to it. RegexInsert then
 * applies a fragment using that mode and the current selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RegDecoder;

namespace Dalnerix.Builder {
	public class RegexBoxControl : UserControl {

        /// <summary>
        /// Public, and created in the constructor. Its Mode is written by mnBuilderControl_Click
        /// and read back by RegexInsert.
        /// </summary>
        public BuilderMenuHandler builderMenuHandler;

        IContainer components;
        public ContextMenuStrip InsertMenu;
        private ToolStripMenuItem mnAlternative;
        private ToolStripMenuItem mnArbitrary;
        private ToolStripMenuItem mnBackreference;
        private ToolStripMenuItem mnCharacters;
        private ToolStripMenuItem mnComment;
        private ToolStripMenuItem mnConditional;
        private ToolStripMenuItem mnGroups;
        private ToolStripMenuItem mnOptions;
        private ToolStripMenuItem mnPosition;
        private ToolStripMenuItem mnRepetitions;
        private ToolStripMenuItem mnSelect;
        private ToolStripMenuItem mnSelectAll;
        private ToolStripMenuItem mnSpecial;
        private ToolStripMenuItem mnTable;
        private ToolStripMenuItem mnTextCopy;
        private ToolStripMenuItem mnTextCut;
        private ToolStripMenuItem mnTextDelete;
        private ToolStripMenuItem mnTextEdit;
        private ToolStripMenuItem mnTextEnclose;
        private ToolStripMenuItem mnTextInsert;
        private ToolStripMenuItem mnTextPaste;
        private ToolStripMenuItem mnTextRedo;
        private ToolStripMenuItem mnTextReplace;
        private ToolStripMenuItem mnTextUndo;
        /// <summary>
        /// Its Text is the expression itself, and Exp reads and writes it directly.
        /// </summary>
        public TextBox RegexBox;
        /// <summary>
        /// RegTree and RegTreeControl are assigned only through the Tree setter.
        /// </summary>
        TreeView RegTree;
		RegexTreeControl RegTreeControl;
		public ContextMenuStrip TextContextMenu;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripSeparator toolStripSeparator7;
		private ToolTip toolTip1;
        /// <summary>
        /// 共通の箇所をUndo/Redoできるようにするためのフィールド
        /// </summary>
        private Dalnerix.Undo.UndoRedo undo;

        /// <summary>
        /// テキストボックスのテキスト
        /// </summary>
        public string Exp {
            get {
                return RegexBox.Text;
            }
            // Assigning here raises TextChanged, which saves an undo entry and rebuilds the tree
            // like any edit.
            set {
                RegexBox.Text = value;
            }
        }

		/// <summary>
		/// The handler and the undo history are created after InitializeComponent. Designer-time
		/// text assignment therefore runs before either exists.
		/// </summary>
		public RegexBoxControl() {
            InitializeComponent(); 
                        
            builderMenuHandler = new BuilderMenuHandler();
            undo = new Dalnerix.Undo.UndoRedo();
        }

		/// <summary>
		/// TextContextMenu, InsertMenu and toolTip1 are created with the components container, so
		/// disposing it releases all three.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// One InsertMenu strip serves as the DropDown of both mnTextInsert and mnTextReplace. Each
		/// insert item carries a one-letter Tag, and all of them share one click handler. mnSelect
		/// has no Click of its own, since its submenu is filled when the menu opens.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegexBoxControl));
			this.RegexBox = new System.Windows.Forms.TextBox();
			this.TextContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnTextUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTextRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnTextCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTextCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTextPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTextDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnTextEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTextEnclose = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnTextInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.InsertMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnCharacters = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSpecial = new System.Windows.Forms.ToolStripMenuItem();
			this.mnPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRepetitions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnBackreference = new System.Windows.Forms.ToolStripMenuItem();
			this.mnConditional = new System.Windows.Forms.ToolStripMenuItem();
			this.mnComment = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAlternative = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTable = new System.Windows.Forms.ToolStripMenuItem();
			this.mnArbitrary = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTextReplace = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.TextContextMenu.SuspendLayout();
			this.InsertMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// RegexBox
			// 
			this.RegexBox.ContextMenuStrip = this.TextContextMenu;
			this.RegexBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RegexBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.RegexBox.ForeColor = System.Drawing.Color.Black;
			this.RegexBox.HideSelection = false;
			this.RegexBox.Location = new System.Drawing.Point(0, 0);
			this.RegexBox.MaxLength = 0;
			this.RegexBox.Multiline = true;
			this.RegexBox.Name = "RegexBox";
			this.RegexBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.RegexBox.Size = new System.Drawing.Size(331, 409);
			this.RegexBox.TabIndex = 6;
			this.RegexBox.Text = "\\k<bill>(?<bill>)";
			this.toolTip1.SetToolTip(this.RegexBox, "Right-click here or in Analyzer to edit the regular expression");
			this.RegexBox.Leave += new System.EventHandler(this.RegexBox_Leave);
			this.RegexBox.MouseEnter += new System.EventHandler(this.RegexBox_MouseEnter);
			this.RegexBox.TextChanged += new System.EventHandler(this.RegexBox_TextChanged);
			// 
			// TextContextMenu
			// 
			this.TextContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnTextUndo,
            this.mnTextRedo,
            this.toolStripSeparator7,
            this.mnTextCut,
            this.mnTextCopy,
            this.mnTextPaste,
            this.mnTextDelete,
            this.toolStripSeparator1,
            this.mnTextEdit,
            this.mnTextEnclose,
            this.toolStripSeparator2,
            this.mnTextInsert,
            this.mnTextReplace,
            this.toolStripSeparator6,
            this.mnSelect,
            this.mnSelectAll});
			this.TextContextMenu.Name = "TreeContextMenu";
			this.TextContextMenu.Size = new System.Drawing.Size(200, 292);
			this.TextContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.TextContextMenu_Opening);
			// 
			// mnTextUndo
			// 
			this.mnTextUndo.Image = ((System.Drawing.Image)(resources.GetObject("mnTextUndo.Image")));
			this.mnTextUndo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.mnTextUndo.Name = "mnTextUndo";
			this.mnTextUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.mnTextUndo.Size = new System.Drawing.Size(199, 22);
			this.mnTextUndo.Text = "恢复(&U)";
			this.mnTextUndo.Click += new System.EventHandler(this.mnUndo_Click);
			// 
			// mnTextRedo
			// 
			this.mnTextRedo.Image = ((System.Drawing.Image)(resources.GetObject("mnTextRedo.Image")));
			this.mnTextRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextRedo.Name = "mnTextRedo";
			this.mnTextRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.mnTextRedo.Size = new System.Drawing.Size(199, 22);
			this.mnTextRedo.Text = "重做(&R)";
			this.mnTextRedo.Click += new System.EventHandler(this.mnRedo_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(196, 6);
			// 
			// mnTextCut
			// 
			this.mnTextCut.Image = ((System.Drawing.Image)(resources.GetObject("mnTextCut.Image")));
			this.mnTextCut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextCut.Name = "mnTextCut";
			this.mnTextCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.mnTextCut.Size = new System.Drawing.Size(199, 22);
			this.mnTextCut.Text = "剪切(&T)";
			this.mnTextCut.Click += new System.EventHandler(this.mnTextCut_Click);
			// 
			// mnTextCopy
			// 
			this.mnTextCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnTextCopy.Image")));
			this.mnTextCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextCopy.Name = "mnTextCopy";
			this.mnTextCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.mnTextCopy.Size = new System.Drawing.Size(199, 22);
			this.mnTextCopy.Text = "复制(&C)";
			this.mnTextCopy.Click += new System.EventHandler(this.mnTextCopy_Click);
			// 
			// mnTextPaste
			// 
			this.mnTextPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnTextPaste.Image")));
			this.mnTextPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextPaste.Name = "mnTextPaste";
			this.mnTextPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.mnTextPaste.Size = new System.Drawing.Size(199, 22);
			this.mnTextPaste.Text = "粘贴(&P)";
			this.mnTextPaste.Click += new System.EventHandler(this.mnTextPaste_Click);
			// 
			// mnTextDelete
			// 
			this.mnTextDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnTextDelete.Image")));
			this.mnTextDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextDelete.Name = "mnTextDelete";
			this.mnTextDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnTextDelete.Size = new System.Drawing.Size(199, 22);
			this.mnTextDelete.Text = "删除(&D)";
			this.mnTextDelete.Click += new System.EventHandler(this.mnTextDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(196, 6);
			// 
			// mnTextEdit
			// 
			this.mnTextEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextEdit.Name = "mnTextEdit";
			this.mnTextEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.mnTextEdit.Size = new System.Drawing.Size(199, 22);
			this.mnTextEdit.Text = "编辑(&E)";
			this.mnTextEdit.Click += new System.EventHandler(this.mnEditItem_Click);
			// 
			// mnTextEnclose
			// 
			this.mnTextEnclose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextEnclose.Name = "mnTextEnclose";
			this.mnTextEnclose.Size = new System.Drawing.Size(199, 22);
			this.mnTextEnclose.Text = "在组中关闭选中项(&G)";
			this.mnTextEnclose.Click += new System.EventHandler(this.mnEnclose_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
			// 
			// mnTextInsert
			// 
			this.mnTextInsert.DropDown = this.InsertMenu;
			this.mnTextInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnTextInsert.Name = "mnTextInsert";
			this.mnTextInsert.Size = new System.Drawing.Size(199, 22);
			this.mnTextInsert.Text = "插入(&I)";
			this.mnTextInsert.DropDownOpening += new System.EventHandler(this.InsertMenu_DropDownOpening);
			// 
			// InsertMenu
			// 
			this.InsertMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnCharacters,
            this.mnSpecial,
            this.mnPosition,
            this.mnRepetitions,
            this.mnGroups,
            this.mnOptions,
            this.mnBackreference,
            this.mnConditional,
            this.mnComment,
            this.mnAlternative,
            this.mnTable,
            this.mnArbitrary});
			this.InsertMenu.Name = "InsertMenu";
			this.InsertMenu.OwnerItem = this.mnTextReplace;
			this.InsertMenu.ShowImageMargin = false;
			this.InsertMenu.Size = new System.Drawing.Size(163, 246);
			// 
			// mnCharacters
			// 
			this.mnCharacters.Name = "mnCharacters";
			this.mnCharacters.Size = new System.Drawing.Size(162, 22);
			this.mnCharacters.Tag = "C";
			this.mnCharacters.Text = "字符分类(&C)...";
			this.mnCharacters.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnSpecial
			// 
			this.mnSpecial.Name = "mnSpecial";
			this.mnSpecial.ShortcutKeyDisplayString = "";
			this.mnSpecial.Size = new System.Drawing.Size(162, 22);
			this.mnSpecial.Tag = "S";
			this.mnSpecial.Text = "特别字符(&S)...";
			this.mnSpecial.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnPosition
			// 
			this.mnPosition.Name = "mnPosition";
			this.mnPosition.Size = new System.Drawing.Size(162, 22);
			this.mnPosition.Tag = "P";
			this.mnPosition.Text = "指定位置(&P) ...";
			this.mnPosition.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnRepetitions
			// 
			this.mnRepetitions.Name = "mnRepetitions";
			this.mnRepetitions.Size = new System.Drawing.Size(162, 22);
			this.mnRepetitions.Tag = "R";
			this.mnRepetitions.Text = "重复(&R)...";
			this.mnRepetitions.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnGroups
			// 
			this.mnGroups.Name = "mnGroups";
			this.mnGroups.Size = new System.Drawing.Size(162, 22);
			this.mnGroups.Tag = "G";
			this.mnGroups.Text = "组(&G) ...";
			this.mnGroups.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnOptions
			// 
			this.mnOptions.Name = "mnOptions";
			this.mnOptions.Size = new System.Drawing.Size(162, 22);
			this.mnOptions.Tag = "I";
			this.mnOptions.Text = "内联选项(&I) ...";
			this.mnOptions.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnBackreference
			// 
			this.mnBackreference.Name = "mnBackreference";
			this.mnBackreference.Size = new System.Drawing.Size(162, 22);
			this.mnBackreference.Tag = "B";
			this.mnBackreference.Text = "后向引用(&B)...";
			this.mnBackreference.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnConditional
			// 
			this.mnConditional.Name = "mnConditional";
			this.mnConditional.Size = new System.Drawing.Size(162, 22);
			this.mnConditional.Tag = "D";
			this.mnConditional.Text = "条件(&D)...";
			this.mnConditional.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnComment
			// 
			this.mnComment.Name = "mnComment";
			this.mnComment.Size = new System.Drawing.Size(162, 22);
			this.mnComment.Tag = "M";
			this.mnComment.Text = "注释(&M)...";
			this.mnComment.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnAlternative
			// 
			this.mnAlternative.Name = "mnAlternative";
			this.mnAlternative.Size = new System.Drawing.Size(162, 22);
			this.mnAlternative.Tag = "T";
			this.mnAlternative.Text = "可替代性(&T)...";
			this.mnAlternative.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnTable
			// 
			this.mnTable.Name = "mnTable";
			this.mnTable.Size = new System.Drawing.Size(162, 22);
			this.mnTable.Tag = "A";
			this.mnTable.Text = "ASCII表(&A) ...";
			this.mnTable.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnArbitrary
			// 
			this.mnArbitrary.Name = "mnArbitrary";
			this.mnArbitrary.Size = new System.Drawing.Size(162, 22);
			this.mnArbitrary.Tag = "E";
			this.mnArbitrary.Text = "任意表达式(&E)...";
			this.mnArbitrary.Click += new System.EventHandler(this.mnBuilderControl_Click);
			// 
			// mnTextReplace
			// 
			this.mnTextReplace.DropDown = this.InsertMenu;
			this.mnTextReplace.Name = "mnTextReplace";
			this.mnTextReplace.Size = new System.Drawing.Size(199, 22);
			this.mnTextReplace.Text = "替换(&P)";
			this.mnTextReplace.DropDownOpening += new System.EventHandler(this.InsertMenu_DropDownOpening);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(196, 6);
			// 
			// mnSelect
			// 
			this.mnSelect.Name = "mnSelect";
			this.mnSelect.Size = new System.Drawing.Size(199, 22);
			this.mnSelect.Text = "选择(&S)";
			// 
			// mnSelectAll
			// 
			this.mnSelectAll.Name = "mnSelectAll";
			this.mnSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnSelectAll.Size = new System.Drawing.Size(199, 22);
			this.mnSelectAll.Text = "全选(&A)";
			this.mnSelectAll.Click += new System.EventHandler(this.mnSelectAll_Click);
			// 
			// RegexBoxControl
			// 
			this.Controls.Add(this.RegexBox);
			this.Name = "RegexBoxControl";
			this.Size = new System.Drawing.Size(331, 409);
			this.TextContextMenu.ResumeLayout(false);
			this.InsertMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        private void InsertMenu_DropDownOpening(object sender, EventArgs e) {
            // Records which item opened the shared drop-down by writing its Name into
            // InsertMenu.Text, because Insert and Replace both use InsertMenu as their DropDown.
            // mnBuilderControl_Click reads this text back to pick the edit mode, so renaming
            // either menu item breaks that switch.
            InsertMenu.Text = (((ToolStripMenuItem)sender)).Name;
        }

		private void mnBuilderControl_Click(object sender, EventArgs e) {
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			// The parent strip's Text holds the Name of the item that opened it, as written by
			// InsertMenu_DropDownOpening. Any text not matched here falls back to EditMode.Edit,
			// which RegexInsert treats like Replace.
			switch (menuItem.GetCurrentParent().Text) {
                case "mnInsertAbove":
					builderMenuHandler.Mode = EditMode.Insert;
					break;
                case "mnInsertBelow":
                    builderMenuHandler.Mode = EditMode.InsertBelow;
					break;
                case "mnReplace":
					builderMenuHandler.Mode = EditMode.Replace;
					break;
                // These two cases match the names of this control's own Insert and Replace items,
                // giving Insert and Replace modes.
                case "mnTextInsert":
                    builderMenuHandler.Mode = EditMode.Insert;
                    break;
                    case "mnTextReplace":
                    builderMenuHandler.Mode = EditMode.Replace;
                    break;
                case "mnAlternative":
					builderMenuHandler.Mode = EditMode.AddAlternative;
					break;
				default:
					builderMenuHandler.Mode = EditMode.Edit;
					break;
			}
            // Tag must be a non-empty string, and only its first character is passed on. An item
            // with no Tag or an empty Tag throws here.
            builderMenuHandler.MenuClick(((string)menuItem.Tag).ToCharArray()[0]);
		}

		/// <summary>
		/// Runs for entries that SetSelectMenu adds, whose Tag is a TreeNode whose own Tag is an
		/// Element. The designer also wires mnTextEdit itself here, but its Tag is never set, so
		/// clicking the parent item does nothing.
		/// </summary>
		private void mnEditItem_Click(object sender, EventArgs e) {
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			TreeNode tagNode = (TreeNode)menuItem.Tag;
			if (tagNode != null) {
				tagNode.EnsureVisible();
				// The selection is cleared first so that setting the same node again still counts
				// as a change and the tree reacts to it.
				RegTree.SelectedNode = null;
				RegTree.SelectedNode = tagNode;
                builderMenuHandler.Edit((Element)tagNode.Tag);
			}
		}

		/// <summary>
		/// The item is enabled only when text is selected, so the handler receives a non-empty
		/// string from the menu.
		/// </summary>
		private void mnEnclose_Click(object sender, EventArgs e) {
            builderMenuHandler.EncloseInGroup(RegexBox.SelectedText);
        }

		private void mnRedo_Click(object sender, EventArgs e) {
			Redo();
		}

		private void mnSelectAll_Click(object sender, EventArgs e) {
			RegexBox.SelectAll();
		}

		/// <summary>
		/// Does the same as mnEditItem_Click without opening the editor, so it only moves the tree
		/// selection to the chosen level.
		/// </summary>
		private void mnSelectItem_Click(object sender, EventArgs e) {
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			TreeNode tagNode = (TreeNode)menuItem.Tag;
			if (tagNode != null) {
				tagNode.EnsureVisible();
				RegTree.SelectedNode = null;
				RegTree.SelectedNode = tagNode;
			}
		}

		private void mnTextCopy_Click(object sender, EventArgs e) {
			RegexBox.Copy();
		}

		private void mnTextCut_Click(object sender, EventArgs e) {
			RegexBox.Cut();
		}

        private void mnTextDelete_Click(object sender, EventArgs e) {
            if (RegexBox.SelectionLength == 0) {
                // 選択長さゼロの時は後ろ一文字削除する
                if (RegexBox.Text.Length > RegexBox.SelectionStart) {
                    // For text "a\r\nb" with the caret at 1, the length grows to 2 and both
                    // characters are removed.
                    RegexBox.SelectionLength = 1;
                    // A CRLF pair is deleted as a unit so that a lone '\r' or '\n' is never left
                    // behind in the multiline box.
                    if (RegexBox.Text[RegexBox.SelectionStart] == '\r') {
                        if (RegexBox.Text.Length > RegexBox.SelectionStart + 1 && RegexBox.Text[RegexBox.SelectionStart + 1] == '\n') {
                            RegexBox.SelectionLength = 2;
                        }
                    }
                    RegexBox.SelectedText = "";
                }
            } else {
                RegexBox.SelectedText = "";
            }
        }

		private void mnTextPaste_Click(object sender, EventArgs e) {
			RegexBox.Paste();
		}

		private void mnUndo_Click(object sender, EventArgs e) {
			Undo();
		}

		/// <summary>
		/// The whole text is replaced by what the history returns, and the caret and selection are
		/// not restored here.
		/// </summary>
		public void Redo() {
			RegexBox.Text = undo.Redo();
		}

		/// <summary>
		/// Leaving the box also saves the current text to the history.
		/// </summary>
		private void RegexBox_Leave(object sender, EventArgs e) {
			UndoSave();
		}

		private void RegexBox_MouseEnter(object sender, EventArgs e) {
			Control control = (Control)sender;
			
            // initial form load does not show tooltips that are activated before
			if (ShowToolTips) {
				// Setting the tip to empty and then back to the same text makes the tool tip
				// register it again.
				string t = toolTip1.GetToolTip(control);
				toolTip1.SetToolTip(control, "");
				toolTip1.SetToolTip(control, t);
			}
		}

		private void RegexBox_TextChanged(object sender, EventArgs e) {
			// Every text change is saved to the undo history before the tree is rebuilt. Undo and
			// Redo assign Text, so they also pass through here.
			UndoSave();
			RegTreeControl.UpdateTree();
		}

		/// <summary>
		/// The fragment goes at the current selection, placed according to builderMenuHandler.Mode.
		/// CursorIndex is the number of characters back from the fragment's end. Each branch
		/// assigns Text once, so one TextChanged follows. Any mode other than the four handled
		/// leaves the box unchanged. The parameter named Text hides the control's own Text property
		/// inside this method.
		/// </summary>
		public void RegexInsert(string Text, int CursorIndex) {
			//how much selected
			int start = RegexBox.SelectionStart;
			int length = RegexBox.SelectionLength;
			int end = start + length;

			//replace/insert/insert below/add alternative
            EditMode mode = builderMenuHandler.Mode;
			if (mode == EditMode.Replace || mode == EditMode.Edit) {
				//replace
				RegexBox.Text = RegexBox.Text.Remove(start, length).Insert(start, Text);
				// CursorIndex counts back from the end of the inserted text. For example, start 4,
				// Text "(?:)" and CursorIndex 1 put the caret at 7, between the parentheses.
				RegexBox.Select(start + Text.Length - CursorIndex, 0);
			} else {
				switch (mode) {
					// Insert places the fragment before the selection without removing it. With
					// start 2, Text "\d" and CursorIndex 0, the caret lands at 4.
					case EditMode.Insert:
						RegexBox.Text = RegexBox.Text.Insert(start, Text);
						RegexBox.Select(start + Text.Length - CursorIndex, 0);
						break;
					case EditMode.InsertBelow:
						// InsertBelow and AddAlternative insert after the selection, so the
						// selected text is kept unchanged.
						RegexBox.Text = RegexBox.Text.Insert(end, Text);
						RegexBox.Select(end + Text.Length - CursorIndex, 0);
						break;
					case EditMode.AddAlternative:
						RegexBox.Text = RegexBox.Text.Insert(end, "|" + Text);
						// The extra 1 steps over the "|" inserted before Text. With end 5, Text
						// "ab" and CursorIndex 0, the caret lands at 8.
						RegexBox.Select(end + 1 + Text.Length - CursorIndex, 0);
						break;
				}
			}
		}

		private void SetSelectMenu(ToolStripMenuItem menuItem, EventHandler handler) {
			// Walks outward from the innermost node at the caret and adds one submenu entry per
			// ancestor level, innermost first. Each entry's Tag holds its TreeNode for the click
			// handler.
			TreeNode treeNode = RegTreeControl.GetInnermostNode(RegexBox.SelectionStart);
			// The old entries are cleared on every opening, because the caret may have moved since
			// the menu was last built.
			menuItem.DropDownItems.Clear();
			if (treeNode != null) {
				while (treeNode != null) {
					ToolStripMenuItem subItem = new ToolStripMenuItem();
					RegDecoder.Element element = (RegDecoder.Element)treeNode.Tag;
					// The entry is labelled with the element's runtime type name.
					subItem.Text = element.GetType().Name;
					subItem.Tag = treeNode;
					subItem.Click += handler;
					menuItem.DropDownItems.Add(subItem);
					treeNode = treeNode.Parent;
				}
			}
		}

		/// <summary>
		/// Runs on every opening, so both submenus and the enabled states always reflect the
		/// caret's current position.
		/// </summary>
		private void TextContextMenu_Opening(object sender, CancelEventArgs e) {
			SetSelectMenu(mnTextEdit, new System.EventHandler(mnEditItem_Click));
			SetSelectMenu(mnSelect, new System.EventHandler(mnSelectItem_Click));
			UpdateTextMenuStatus();
		}

		/// <summary>
		/// The current text is handed to the history, and whatever it returns becomes the box text.
		/// </summary>
		public void Undo() {
			RegexBox.Text = undo.Undo(RegexBox.Text);
		}

		/// <summary>
		/// Public, so code outside the control can also record the present text.
		/// </summary>
		public void UndoSave() {
			undo.Save(RegexBox.Text);
		}

		private void UpdateTextMenuStatus() {
			bool isSelection = RegexBox.SelectionLength > 0;
			mnTextEnclose.Enabled = isSelection;
			mnTextReplace.Enabled = isSelection;
			mnTextCut.Enabled = isSelection;
			mnTextCopy.Enabled = isSelection;
			// Paste depends only on the clipboard holding text, not on the selection.
			mnTextPaste.Enabled = Clipboard.ContainsText();
			mnTextUndo.Enabled = undo.UndoPossible;
			mnTextRedo.Enabled = undo.RedoPossible;
			// Select and Edit are only enabled when the caret lies inside a parsed element.
			isSelection = RegTreeControl.GetInnermostNode(RegexBox.SelectionStart) != null;
			mnSelect.Enabled = isSelection;
			mnTextEdit.Enabled = isSelection;
		}

		public bool RedoPossible {
			get {
				return undo.RedoPossible;
			}
		}

		/// <summary>
		/// Besides switching the tool tip on and off, this flag gates the refresh in
		/// RegexBox_MouseEnter.
		/// </summary>
		public bool ShowToolTips {
			get {
				return toolTip1.Active;
			}
			set {
				toolTip1.Active = value;
			}
		}

		/// <summary>
		/// This must be set before the text changes or the context menu opens, since those handlers
		/// use RegTreeControl and RegTree without a null check.
		/// </summary>
		public RegexTreeControl Tree {
			set {
				RegTree = value.RegTree;
				RegTreeControl = value;
			}
		}

		public bool UndoPossible {
			get {
				return undo.UndoPossible;
			}
		}
	}
}
