using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder
{
	/// <summary>
	/// Edits one regular-expression comment: the typed text becomes Results, written either as an
	/// X-mode line comment or as an inline comment group, depending on which radio button is
	/// checked.
	/// </summary>
	public class CommentControl : Dalnerix.Builder.BuilderBase
	{
		private System.Windows.Forms.RadioButton Comment;
		private System.Windows.Forms.TextBox CommentBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton XMode;

		public CommentControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			XMode.Checked = true;
		}

		public void Clear()
		{
			// Leaves neither mode checked, so FormatResults writes nothing until Reset or a text
			// edit checks X-mode again.
			XMode.Checked = false;
			Comment.Checked = false;
			ClearResults();
		}
		private void CommentBox_TextChanged(object sender, System.EventArgs e)
		{
		
			// Falls back to X-mode after Clear, so that typing always produces a result.
			if (!XMode.Checked && !Comment.Checked)
			{
				XMode.Checked = true;
			}
			FormatResults();
		}

		private void Control_MouseEnter(object sender, System.EventArgs e)
		{
			Control_MouseEnter((Control) sender);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void FormatResults()
		{
			if (this.XMode.Checked)
			{
				// The comment runs to the end of the line, so the line break ends it; for example,
				// "abc" gives " #abc\r\n".
				this.Results = " #" + this.CommentBox.Text + "\r\n";
			}
			else if (this.Comment.Checked)
			{
				// For example, "abc" gives "(?#abc)".
				this.Results = "(?#" + this.CommentBox.Text + ")";
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.XMode = new System.Windows.Forms.RadioButton();
			this.CommentBox = new System.Windows.Forms.TextBox();
			this.Comment = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// XMode
			// 
			this.XMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.XMode.Location = new System.Drawing.Point(60, 139);
			this.XMode.Name = "XMode";
			this.XMode.Size = new System.Drawing.Size(161, 27);
			this.XMode.TabIndex = 3;
			this.XMode.Text = "&X-mode 注释 #";
			this.toolTip.SetToolTip(this.XMode, "在忽略空白符选项打开的情况下,在一个正则表达式尾部放置一个注释");
			this.XMode.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.XMode.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// CommentBox
			// 
			this.CommentBox.Location = new System.Drawing.Point(27, 111);
			this.CommentBox.Name = "CommentBox";
			this.CommentBox.Size = new System.Drawing.Size(227, 22);
			this.CommentBox.TabIndex = 4;
			this.CommentBox.Text = "Comment";
			this.CommentBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.CommentBox.TextChanged += new System.EventHandler(this.CommentBox_TextChanged);
			// 
			// Comment
			// 
			this.Comment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Comment.Location = new System.Drawing.Point(60, 162);
			this.Comment.Name = "Comment";
			this.Comment.Size = new System.Drawing.Size(151, 23);
			this.Comment.TabIndex = 10;
			this.Comment.Text = "注释组(&M)(?#)";
			this.toolTip.SetToolTip(this.Comment, "注释是可以被插入和忽略的");
			this.Comment.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Comment.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label1,
																					this.Comment,
																					this.XMode,
																					this.CommentBox});
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox4.Location = new System.Drawing.Point(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(280, 200);
			this.groupBox4.TabIndex = 18;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Comments";
			// 
			// label1
			// 
			this.label1.AutoEllipsis = true;
			this.label1.Location = new System.Drawing.Point(8, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(265, 92);
			this.label1.TabIndex = 11;
			this.label1.Text = "假如入忽略空白符选项打开, 任何一个在 # 号后面/行结束之前的字符都被解释为注视 (X-mode), 或者你可以在组内任何位置关闭注释.";
			// 
			// CommentControl
			// 
			this.Caption = "a Miscellaneous Item";
			this.Controls.Add(this.groupBox4);
			this.Name = "CommentControl";
			this.Size = new System.Drawing.Size(280, 200);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void Radio_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on both the button losing its check and the one gaining it, so
			// only the newly checked button reformats.
			if (((RadioButton) sender).Checked)
			{
				FormatResults();
			}
		}

		public override void Reset()
		{
			// After Clear neither mode is checked; Reset restores the default X-mode.
			if (!XMode.Checked && !Comment.Checked)
			{
				XMode.Checked = true;
			}
			FormatResults();
		}

		public override void Set(Element element)
		{
			if (element is RegDecoder.Comment)
			{
				XMode.Checked = true;
				CommentBox.Text = ((RegDecoder.Comment)element).Contents;
			}
			else if (element is Group)
			{
				Comment.Checked = true;
				CommentBox.Text = ((Group)element).Content.Literal;
			}
			// Formats explicitly because events may not fire if the mode and text are already the
			// same.
			FormatResults();
		}

	}
}
