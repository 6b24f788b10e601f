/*
 * Builds a context menu of eleven insert choices, one item per kind of element, each with an
 * ampersand access key and a one-letter Tag. No click handlers are attached in this class. Apart
 * from its visible text, the Tag is the only value on an item that tells the choices apart.
 */
using System.Collections.Generic;
using RegDecoder;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
    /// <summary>
    /// Holds the context menu of insert choices; each item carries a one-letter Tag naming the page
    /// it stands for.
    /// </summary>
    public class InsertMenuControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The context menu is created with this container, so disposing the container in Dispose
        /// releases the menu too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip InsertMenu;
        private System.Windows.Forms.ToolStripMenuItem mnAlternative;
        private System.Windows.Forms.ToolStripMenuItem mnArbitrary;
        private System.Windows.Forms.ToolStripMenuItem mnBackreference;
        private System.Windows.Forms.ToolStripMenuItem mnCharacters;
        private System.Windows.Forms.ToolStripMenuItem mnComment;
        private System.Windows.Forms.ToolStripMenuItem mnConditional;
        private System.Windows.Forms.ToolStripMenuItem mnGroups;
        private System.Windows.Forms.ToolStripMenuItem mnOptions;
        private System.Windows.Forms.ToolStripMenuItem mnPosition;
        private System.Windows.Forms.ToolStripMenuItem mnSpecial;
        private System.Windows.Forms.ToolStripMenuItem mnTable;

        public InsertMenuControl()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each Tag is the upper-case form of the item's access-key letter, e.g. &amp;d gives D,
        /// and no two items share a letter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.InsertMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnCharacters = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSpecial = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.mnGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConditional = new System.Windows.Forms.ToolStripMenuItem();
            this.mnBackreference = new System.Windows.Forms.ToolStripMenuItem();
            this.mnComment = new System.Windows.Forms.ToolStripMenuItem();
            this.mnAlternative = new System.Windows.Forms.ToolStripMenuItem();
            this.mnTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnArbitrary = new System.Windows.Forms.ToolStripMenuItem();
            this.InsertMenu.SuspendLayout();
            base.SuspendLayout();
            this.InsertMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnCharacters, this.mnSpecial, this.mnPosition, this.mnGroups, this.mnOptions, this.mnConditional, this.mnBackreference, this.mnComment, this.mnAlternative, this.mnTable, this.mnArbitrary });
            this.InsertMenu.Name = "InsertMenu";
            this.InsertMenu.ShowImageMargin = false;
            this.InsertMenu.Size = new System.Drawing.Size(163, 268);
            this.mnCharacters.Name = "mnCharacters";
            this.mnCharacters.Size = new System.Drawing.Size(162, 22);
            this.mnCharacters.Tag = "C";
            this.mnCharacters.Text = "字符分类(&C)...";
            this.mnSpecial.Name = "mnSpecial";
            this.mnSpecial.ShortcutKeyDisplayString = "";
            this.mnSpecial.Size = new System.Drawing.Size(162, 22);
            this.mnSpecial.Tag = "S";
            this.mnSpecial.Text = "特别字符(&S)...";
            this.mnPosition.Name = "mnPosition";
            this.mnPosition.Size = new System.Drawing.Size(162, 22);
            this.mnPosition.Tag = "P";
            this.mnPosition.Text = "Specify a &Position ...";
            this.mnGroups.Name = "mnGroups";
            this.mnGroups.Size = new System.Drawing.Size(162, 22);
            this.mnGroups.Tag = "G";
            this.mnGroups.Text = "组(&G) ...";
            this.mnOptions.Name = "mnOptions";
            this.mnOptions.Size = new System.Drawing.Size(162, 22);
            this.mnOptions.Tag = "I";
            this.mnOptions.Text = "内联选项(&I)...";
            this.mnConditional.Name = "mnConditional";
            this.mnConditional.Size = new System.Drawing.Size(162, 22);
            this.mnConditional.Tag = "D";
            this.mnConditional.Text = "条件(&d)...";
            this.mnBackreference.Name = "mnBackreference";
            this.mnBackreference.Size = new System.Drawing.Size(162, 22);
            this.mnBackreference.Tag = "B";
            this.mnBackreference.Text = "后向引用(&B)...";
            this.mnComment.Name = "mnComment";
            this.mnComment.Size = new System.Drawing.Size(162, 22);
            this.mnComment.Tag = "M";
            this.mnComment.Text = "注释(&M) ...";
            this.mnAlternative.Name = "mnAlternative";
            this.mnAlternative.Size = new System.Drawing.Size(162, 22);
            this.mnAlternative.Tag = "T";
            this.mnAlternative.Text = "可替代性(&t)...";
            this.mnTable.Name = "mnTable";
            this.mnTable.Size = new System.Drawing.Size(162, 22);
            this.mnTable.Tag = "A";
            this.mnTable.Text = "ASCII 表(&A)...";
            this.mnArbitrary.Name = "mnArbitrary";
            this.mnArbitrary.Size = new System.Drawing.Size(162, 22);
            this.mnArbitrary.Tag = "E";
            this.mnArbitrary.Text = "任意表达式(&E)...";
            base.Name = "InsertMenuControl";
            this.InsertMenu.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }

}
