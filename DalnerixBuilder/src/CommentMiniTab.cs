/*
 * Presents one comment editor inside a single-tab panel and exposes that editor's Results as the
 * panel's own. The constructor builds the controls, resets the inner editor, subscribes to its
 * ResultsChanged event and copies its Results once. After that, every change event copies them
 * again. Reset and Set only pass through to the inner editor, so this panel's Results follow their
 * effect only when the editor raises ResultsChanged.
 */
using System;
using RegDecoder;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
    /// <summary>
    /// Wraps a single CommentControl in a one-tab panel and mirrors its Results as its own.
    /// </summary>
    public class CommentMiniTab : BuilderBase
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.TabPage LeftPage;
        private Dalnerix.Builder.CommentControl commentControl;
        private System.Windows.Forms.TabControl tabControl1;

        public CommentMiniTab()
        {
            this.InitializeComponent();
            base.Caption = "Comments";
            base.CursorIndex = 0;
            // The inner control is reset before the handler is attached so the initial reset does
            // not raise a change through this panel.
            this.commentControl.Reset();
            this.commentControl.ResultsChanged += new BuilderEventHandler(this.Page_ResultsChanged);
            // Copies the inner results once at start, because no change event has fired yet.
            this.FormatResults();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormatResults()
        {
            // Results always equal the inner control's; there is no separate state to keep in
            // sync.
            base.Results = this.commentControl.Results;
        }

        /// <summary>
        /// The inner editor's starting Results text and Regex type are set here, before the
        /// constructor's Reset runs, so Reset may replace that text before the first copy into this
        /// panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.LeftPage = new System.Windows.Forms.TabPage();
            this.commentControl = new Dalnerix.Builder.CommentControl();
            this.tabControl1.SuspendLayout();
            this.LeftPage.SuspendLayout();
            base.SuspendLayout();
            this.tabControl1.Controls.Add(this.LeftPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(301, 278);
            this.tabControl1.TabIndex = 0;
            this.LeftPage.Controls.Add(this.commentControl);
            this.LeftPage.Location = new System.Drawing.Point(4, 0x19);
            this.LeftPage.Name = "LeftPage";
            this.LeftPage.Size = new System.Drawing.Size(293, 249);
            this.LeftPage.TabIndex = 0;
            this.LeftPage.Text = "Comments";
            this.commentControl.Caption = "Alternatives or a Comment";
            this.commentControl.CursorIndex = 0;
            this.commentControl.Location = new System.Drawing.Point(7, 10);
            this.commentControl.Name = "commentControl";
            this.commentControl.Results = "#Comment";
            this.commentControl.ShowToolTips = true;
            this.commentControl.Size = new System.Drawing.Size(0x116, 0xe5);
            this.commentControl.TabIndex = 0;
            this.commentControl.Type = ResultsType.Regex;
            base.Controls.Add(this.tabControl1);
            base.Name = "CommentMiniTab";
            base.Size = new System.Drawing.Size(301, 278);
            this.tabControl1.ResumeLayout(false);
            this.LeftPage.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void Page_ResultsChanged(object sender, BuilderEventArgs e)
        {
            this.FormatResults();
        }

        public override void Reset()
        {
            this.commentControl.Reset();
        }

        public override void Set(Element element)
        {
            this.commentControl.Set(element);
        }

        /// <summary>
        /// Holds no value of its own; reads and writes go straight to the inner editor's
        /// ShowToolTips.
        /// </summary>
        public bool ShowMiniTabToolTips
        {
            get
            {
                return this.commentControl.ShowToolTips;
            }
            set
            {
                this.commentControl.ShowToolTips = value;
            }
        }
    }

}
