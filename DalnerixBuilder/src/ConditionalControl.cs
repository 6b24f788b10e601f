/*
 * Builds a .NET conditional regex group from a form with a test (a subexpression or a group name),
 * a "yes" branch and an optional "no" branch. Each text, radio and checkbox change handler ends in
 * FormatConditional, which rebuilds Results from the current state of the controls. Typing in a
 * test box selects that box's radio, so the chosen test follows the last-edited box. Set fills the
 * form from a parsed Conditional element. Reset restores the default texts and turns the no clause
 * on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;


namespace Dalnerix.Builder
{
	/// <summary>
	/// Summary description for ConditionalControl.
	/// </summary>
	public class ConditionalControl : BuilderBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton Expression;
		private System.Windows.Forms.TextBox ExpressionBox;
		private System.Windows.Forms.RadioButton Group;
		private System.Windows.Forms.TextBox GroupNameBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox NoBox;
		private System.Windows.Forms.CheckBox UseNoStringChk;
		private System.Windows.Forms.TextBox YesBox;
		/// <summary>
		/// Checking Expression raises Radio_CheckedChanged, which builds the first Results. The
		/// designer text assignments ran before any handler was attached.
		/// </summary>
		public ConditionalControl ()
		{
			InitializeComponent();
			Expression.Checked = true;
		}
		/// <summary>
		/// Unchecking both radios raises Radio_CheckedChanged, but neither sender is checked then,
		/// so nothing is reformatted before ClearResults.
		/// </summary>
		public void Clear()
		{
			Expression.Checked = false;
			Group.Checked = false;
			ClearResults();
		}
		
		private void Control_MouseEnter(object sender, System.EventArgs e)
		{
			Control_MouseEnter((Control)sender);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		/// <summary>
		/// If Expression was unchecked, checking it already reformats through Radio_CheckedChanged.
		/// The direct call below covers the case where it was already checked.
		/// </summary>
		private void ExpressionBox_TextChanged(object sender, System.EventArgs e)
		{
			Expression.Checked =true;
			FormatConditional();
		}
		
		/// <summary>
		/// Builds a conditional group, e.g. test "a", yes "b", no "c" gives "(?(a)b|c)", or
		/// "(?(a)b)" with the no clause unchecked.
		/// </summary>
		void FormatConditional()
		{
			if(Group.Checked)
				Results = "(?(" + GroupNameBox.Text + ")" + YesBox.Text;
			else
			{
				if(!Expression.Checked)
				{
					// Checking the radio raises Radio_CheckedChanged, which runs this method again
					// before the line below sets Results to the same text.
					Expression.Checked = true;
				}
				Results = "(?(" + ExpressionBox.Text + ")" + YesBox.Text;
			}
			if(UseNoStringChk.Checked)
				Results = Results + "|" + NoBox.Text + ")";
			else
				Results += ")";

		}


		/// <summary>
		/// Does the same for the group-name test that ExpressionBox_TextChanged does for the
		/// expression test.
		/// </summary>
		private void GroupNameBox_TextChanged(object sender, System.EventArgs e)
		{
			Group.Checked = true;
			FormatConditional();
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Group = new System.Windows.Forms.RadioButton();
			this.NoBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.YesBox = new System.Windows.Forms.TextBox();
			this.GroupNameBox = new System.Windows.Forms.TextBox();
			this.Expression = new System.Windows.Forms.RadioButton();
			this.ExpressionBox = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.UseNoStringChk = new System.Windows.Forms.CheckBox();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(27, 188);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 20);
			this.label2.TabIndex = 6;
			this.label2.Text = "成功(&Y):";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(52, 216);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(28, 20);
			this.label4.TabIndex = 8;
			this.label4.Text = "失败(&O):";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(27, 46);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 20);
			this.label5.TabIndex = 11;
			this.label5.Text = "表达式(&E):";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Group
			// 
			this.Group.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Group.Location = new System.Drawing.Point(16, 73);
			this.Group.Name = "Group";
			this.Group.Size = new System.Drawing.Size(217, 21);
			this.Group.TabIndex = 13;
			this.Group.Text = "匹配组 (组名或者分配的组序号)";
			this.Group.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Group.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// NoBox
			// 
			this.NoBox.Location = new System.Drawing.Point(88, 214);
			this.NoBox.Name = "NoBox";
			this.NoBox.Size = new System.Drawing.Size(117, 22);
			this.NoBox.TabIndex = 9;
			this.NoBox.Text = "";
			this.toolTip.SetToolTip(this.NoBox, "假如匹配失败时使用的子表达式");
			this.NoBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.NoBox.TextChanged += new System.EventHandler(this.YesBox_TextChanged);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(18, 102);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 20);
			this.label6.TabIndex = 14;
			this.label6.Text = "组(&u):";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// YesBox
			// 
			this.YesBox.Location = new System.Drawing.Point(88, 186);
			this.YesBox.Name = "YesBox";
			this.YesBox.Size = new System.Drawing.Size(117, 22);
			this.YesBox.TabIndex = 7;
			this.YesBox.Text = "";
			this.toolTip.SetToolTip(this.YesBox, "假如匹配成功时使用的子表达式");
			this.YesBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.YesBox.TextChanged += new System.EventHandler(this.YesBox_TextChanged);
			// 
			// GroupNameBox
			// 
			this.GroupNameBox.Location = new System.Drawing.Point(76, 100);
			this.GroupNameBox.Name = "GroupNameBox";
			this.GroupNameBox.Size = new System.Drawing.Size(129, 22);
			this.GroupNameBox.TabIndex = 15;
			this.GroupNameBox.Text = "Name";
			this.toolTip.SetToolTip(this.GroupNameBox, "Group used to test for match");
			this.GroupNameBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.GroupNameBox.TextChanged += new System.EventHandler(this.GroupNameBox_TextChanged);
			// 
			// Expression
			// 
			this.Expression.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Expression.Location = new System.Drawing.Point(16, 19);
			this.Expression.Name = "Expression";
			this.Expression.Size = new System.Drawing.Size(160, 24);
			this.Expression.TabIndex = 10;
			this.Expression.Text = "匹配一个表达式";
			this.Expression.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Expression.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// ExpressionBox
			// 
			this.ExpressionBox.Location = new System.Drawing.Point(105, 45);
			this.ExpressionBox.Name = "ExpressionBox";
			this.ExpressionBox.Size = new System.Drawing.Size(100, 22);
			this.ExpressionBox.TabIndex = 12;
			this.ExpressionBox.Text = "expression";
			this.toolTip.SetToolTip(this.ExpressionBox, "作为测试条件的子表达式");
			this.ExpressionBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.ExpressionBox.TextChanged += new System.EventHandler(this.ExpressionBox_TextChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.UseNoStringChk);
			this.groupBox3.Controls.Add(this.Group);
			this.groupBox3.Controls.Add(this.Expression);
			this.groupBox3.Controls.Add(this.NoBox);
			this.groupBox3.Controls.Add(this.ExpressionBox);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.YesBox);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.GroupNameBox);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(240, 246);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "条件表达式";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 129);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(223, 54);
			this.label1.TabIndex = 17;
			this.label1.Text = "基于前面的匹配成功决定接下来该匹配的项";
			// 
			// UseNoStringChk
			// 
			this.UseNoStringChk.AutoSize = true;
			this.UseNoStringChk.Location = new System.Drawing.Point(41, 217);
			this.UseNoStringChk.Name = "UseNoStringChk";
			this.UseNoStringChk.Size = new System.Drawing.Size(18, 17);
			this.UseNoStringChk.TabIndex = 16;
			this.UseNoStringChk.UseVisualStyleBackColor = true;
			this.UseNoStringChk.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.UseNoStringChk.CheckedChanged += new System.EventHandler(this.UseNoStringChk_CheckedChanged);
			// 
			// ConditionalControl
			// 
			this.Caption = "a Miscellaneous Item";
			this.Controls.Add(this.groupBox3);
			this.Name = "ConditionalControl";
			this.Size = new System.Drawing.Size(240, 246);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Switching radios raises CheckedChanged on both, once unchecking and once checking; only
		/// the checked one reformats.
		/// </summary>
		private void Radio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((RadioButton)sender).Checked)
			{
				FormatConditional();
			}
		}

		public override void Reset()
		{
			ExpressionBox.Text = "Expression";
			GroupNameBox.Text = "Name";
			Expression.Checked = true;
			YesBox.Text = "成功时的表达式";
			NoBox.Text = "失败时的表达式";
			UseNoStringChk.Checked = true;
			// Runs even when nothing changed, since no change event then fires.
			FormatConditional();
		}

		public override void Set(Element element)
		{
			// Any other element type throws InvalidCastException here; c.Yes is dereferenced, so
			// it must not be null.
			Conditional c = (Conditional)element;
			
			YesBox.Text = c.Yes.Literal;
			if(c.No != null)
			{
				NoBox.Text = c.No.Literal;
				UseNoStringChk.Checked = true;
			}

			else
			{
				NoBox.Text = "";
				UseNoStringChk.Checked = false;
			}
			if(c.Name != null)
			{
				// GroupNameBox_TextChanged checks Group only when the text actually changes, so the
				// radio is also checked here.
				GroupNameBox.Text = c.Name;
				Group.Checked = true;
			}
			else
			{
				// With no Name, the test is taken from c.Exp, which is dereferenced and so must
				// not be null.
				ExpressionBox.Text = c.Exp.Literal;
				Expression.Checked = true;
			}
		}

		/// <summary>
		/// Unchecking disables NoBox but keeps its text, so NoClause still returns it.
		/// FormatConditional then leaves that text out.
		/// </summary>
		private void UseNoStringChk_CheckedChanged(object sender, System.EventArgs e)
		{
			NoBox.Enabled = UseNoStringChk.Checked;
			FormatConditional();
		}

		/// <summary>
		/// NoBox.TextChanged is also wired here, so edits to either branch rebuild Results.
		/// </summary>
		private void YesBox_TextChanged(object sender, System.EventArgs e)
		{
			FormatConditional();
		}

		public string NoClause
		{
			get
			{
				return NoBox.Text;
			}
		}

		
		public bool UsingNoClause
		{
			get
			{
				return(UseNoStringChk.Checked);
			}
			// Assigning a value different from the current one raises
			// UseNoStringChk_CheckedChanged, which toggles NoBox and rebuilds Results.
			set
			{
				UseNoStringChk.Checked = value;
			}
		}

	}
}
