/*
 * Provides the shared frame for builder tab pages: a ResultsBox holding the text to insert, plus
 * insert and dock buttons that raise static events. Derived pages feed ResultsBox either through
 * Builder_ResultsChanged, which also records the cursor index, or by writing it directly. Clicking
 * insert sends the box's current text, including any hand edits, with the stored CursorIndex to
 * RegexInsert or ReplaceInsert, depending on Type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for BuilderTabPageBase.
	/// </summary>
	public class BuilderTabPageBase : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label InsertLabel;
		public System.Windows.Forms.TextBox ResultsBox;
		private System.Windows.Forms.Button InsertBtn;
		private System.Windows.Forms.Button DockBtn;
		private System.Windows.Forms.Button HideBtn;
		protected System.Windows.Forms.ToolTip tabToolTip;

		/// <summary>
		/// These events are static, so one subscription receives them from every page; the page
		/// that raised one is the sender.
		/// </summary>
		public static event BuilderEventHandler DockBuilder;
		public static event BuilderEventHandler HideBuilder;
		public static event BuilderEventHandler RegexInsert;
		public static event BuilderEventHandler ReplaceInsert;

		/// <summary>
		/// Builder_ResultsChanged sets this; a page that builds its ResultsBox text itself, such as
		/// GroupsPage, sets it there.
		/// </summary>
		protected int CursorIndex;
		protected ResultsType Type;

		public BuilderTabPageBase() {
			InitializeComponent();

			ResultsBox.Text		= "";
			Type				= ResultsType.Regex;
		}

		/// <summary>
		/// Wired to a child builder's ResultsChanged; it overwrites any hand edits in ResultsBox
		/// with the child's new text.
		/// </summary>
		public void Builder_ResultsChanged(object sender, BuilderEventArgs e) {
			ResultsBox.Text = e.Text;
			CursorIndex		= e.CursorIndex;
		}
        
		/// <summary>
		/// Only while page tips are active, this blanks and then restores the control's own tip
		/// text, registering the same text with the ToolTip again.
		/// </summary>
		public void Control_MouseEnter(Control control) {
			if (ShowPageToolTips) {
				string tempTip = tabToolTip.GetToolTip(control);
				tabToolTip.SetToolTip(control, "");
				tabToolTip.SetToolTip(control, tempTip);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void DockBtn_Click(object sender, System.EventArgs e) {
			OnDockBuilder();
		}

		private void HideBtn_Click(object sender, System.EventArgs e) {
			OnHideBuilder();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.HideBtn = new System.Windows.Forms.Button();
			this.InsertBtn = new System.Windows.Forms.Button();
			this.InsertLabel = new System.Windows.Forms.Label();
			this.ResultsBox = new System.Windows.Forms.TextBox();
			this.tabToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.DockBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// HideBtn
			// 
			this.HideBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.HideBtn.Location = new System.Drawing.Point(481, 277);
			this.HideBtn.Name = "HideBtn";
			this.HideBtn.Size = new System.Drawing.Size(36, 23);
			this.HideBtn.TabIndex = 13;
			this.HideBtn.Text = "隐藏(&H)";
			this.tabToolTip.SetToolTip(this.HideBtn, "Hide this form");
			this.HideBtn.Visible = false;
			this.HideBtn.Click += new System.EventHandler(this.HideBtn_Click);
			// 
			// InsertBtn
			// 
			this.InsertBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.InsertBtn.Location = new System.Drawing.Point(409, 6);
			this.InsertBtn.Name = "InsertBtn";
			this.InsertBtn.Size = new System.Drawing.Size(49, 23);
			this.InsertBtn.TabIndex = 12;
			this.InsertBtn.Text = "插入(&I)";
					
			this.tabToolTip.SetToolTip(this.InsertBtn, "插入正则表达式到主窗体表达式输入框中vc");
			this.InsertBtn.Click += new System.EventHandler(this.InsertBtn_Click);
			// 
			// InsertLabel
			// 
			this.InsertLabel.Location = new System.Drawing.Point(3, 6);
			this.InsertLabel.Name = "InsertLabel";
			this.InsertLabel.Size = new System.Drawing.Size(88, 20);
			this.InsertLabel.TabIndex = 10;
			this.InsertLabel.Text = "正则表达式(&R)";
			this.InsertLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ResultsBox
			// 
			this.ResultsBox.Location = new System.Drawing.Point(97, 6);
			this.ResultsBox.Name = "ResultsBox";
			this.ResultsBox.Size = new System.Drawing.Size(307, 20);
			this.ResultsBox.TabIndex = 11;
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// DockBtn
			// 
			this.DockBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DockBtn.Location = new System.Drawing.Point(464, 6);
			this.DockBtn.Name = "DockBtn";
			this.DockBtn.Size = new System.Drawing.Size(53, 23);
			this.DockBtn.TabIndex = 14;
			this.DockBtn.Text = "浮动(&D)";
			this.tabToolTip.SetToolTip(this.DockBtn, "浮动生成器");
			this.DockBtn.Click += new System.EventHandler(this.DockBtn_Click);
			// 
			// BuilderTabPageBase
			// 
			this.Controls.Add(this.DockBtn);
			this.Controls.Add(this.HideBtn);
			this.Controls.Add(this.InsertBtn);
			this.Controls.Add(this.InsertLabel);
			this.Controls.Add(this.ResultsBox);
			this.Name = "BuilderTabPageBase";
			this.Size = new System.Drawing.Size(520, 320);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Any Type other than Regex goes to ReplaceInsert.
		/// </summary>
		private void InsertBtn_Click(object sender, System.EventArgs e) {
			if (Type == ResultsType.Regex) {
				OnRegexInsert(ResultsBox.Text, CursorIndex);
			} else {
				OnReplaceInsert(ResultsBox.Text, CursorIndex);
			}
		}

		#region properties
		/// <summary>
		/// Dock and hide carry no text: an empty string and cursor index 0.
		/// </summary>
		protected void OnDockBuilder() {
			if (DockBuilder != null) {
				DockBuilder(this, new BuilderEventArgs("", 0));
			}
		}

		protected void OnHideBuilder() {
			if (HideBuilder != null) {
				HideBuilder(this, new BuilderEventArgs("", 0));
			}
		}

		protected void OnRegexInsert(string Text, int CursorIndex) {
			if (RegexInsert != null) {
				RegexInsert(this, new BuilderEventArgs(Text, CursorIndex));
			}
		}
		protected void OnReplaceInsert(string Text, int CursorIndex) {
			if (ReplaceInsert != null) {
				ReplaceInsert(this, new BuilderEventArgs(Text, CursorIndex));
			}
		}

		public string InsertBtnToolTip {
			set {
				tabToolTip.SetToolTip(InsertBtn, value);
			}
		}

		public string InsertionText {
			set {
				InsertLabel.Text		= value;
			}
		}

		public bool SaysDock {
			set {
				if (value) {
					DockBtn.Text		= "停靠(&D)";
				} else {
					DockBtn.Text		= "浮动(&D)";
				}
			}
			get {
				// True only when the button shows exactly the text the setter writes for true; any
				// other text reads as false.
				return DockBtn.Text == "停靠(&D)";
			}
		}

		public bool ShowPageToolTips {
			set {
				tabToolTip.Active = value;
			}
			get {
				return tabToolTip.Active;
			}
		}
		#endregion
	}
}
