/*
 * Builds one replacement token from radio buttons: a group by number or by name, or one of six
 * fixed tokens. Every radio, number-box or name-box change leads to FormatResults, which writes
 * the chosen token into Results. Reset sets the defaults under Quietly, so one final format runs
 * instead of one per change. Set ignores its element and resets.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder
{
	/// <summary>
	/// Builds one substitution of a replacement string: a group by number or name, a dollar sign,
	/// the match, the text before or after it, the last group or the whole input.
	/// </summary>
	public class SubstitutionsControl : Dalnerix.Builder.BuilderBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton Numbered;
		private System.Windows.Forms.NumericUpDown NumberBox;
		private System.Windows.Forms.RadioButton Named;
		private System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.RadioButton Dollar;
		private System.Windows.Forms.RadioButton WholeMatch;
		private System.Windows.Forms.RadioButton Before;
		private System.Windows.Forms.RadioButton After;
		private System.Windows.Forms.RadioButton LastGroup;
		private System.Windows.Forms.RadioButton Input;

		/// <summary>
		/// Type is left to the page or mini tab that holds this control.
		/// </summary>
		public SubstitutionsControl()
		{
			InitializeComponent();
			Reset();
		}

		/// <summary>
		/// Every sender wired to this handler in InitializeComponent is a control, so the cast
		/// holds; the work is done by the base overload.
		/// </summary>
		private void Control_MouseEnter(object sender, System.EventArgs e)
		{
			Control_MouseEnter((Control) sender);
		}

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

		/// <summary>
		/// Group 2 gives "$2" and name "word" gives "${word}"; the others are fixed.
		/// </summary>
		protected override void FormatResults()
		{
			// Quietly is set while Reset changes several controls at once, so the in-between
			// states write no Results.
			if (Quietly)
				return;
			// The radios share one group box, so at most one is checked. If none is, Results keeps
			// its previous value.
			if (Numbered.Checked)
				Results = "$" + NumberBox.Value.ToString();
			else if (Named.Checked)
				Results = "${" + NameBox.Text + "}";
			else if (Dollar.Checked)
				Results = "$$";
			else if (WholeMatch.Checked)
				Results = "$&";
			else if (Before.Checked)
				Results = "$`";
			else if (After.Checked)
				Results = "$'";
			else if (LastGroup.Checked)
				Results = "$+";
			else if (Input.Checked)
				Results = "$_";
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Numbered = new System.Windows.Forms.RadioButton();
			this.NumberBox = new System.Windows.Forms.NumericUpDown();
			this.Named = new System.Windows.Forms.RadioButton();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.Dollar = new System.Windows.Forms.RadioButton();
			this.WholeMatch = new System.Windows.Forms.RadioButton();
			this.Before = new System.Windows.Forms.RadioButton();
			this.After = new System.Windows.Forms.RadioButton();
			this.LastGroup = new System.Windows.Forms.RadioButton();
			this.Input = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumberBox)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Numbered);
			this.groupBox1.Controls.Add(this.NumberBox);
			this.groupBox1.Controls.Add(this.Named);
			this.groupBox1.Controls.Add(this.NameBox);
			this.groupBox1.Controls.Add(this.Dollar);
			this.groupBox1.Controls.Add(this.WholeMatch);
			this.groupBox1.Controls.Add(this.Before);
			this.groupBox1.Controls.Add(this.After);
			this.groupBox1.Controls.Add(this.LastGroup);
			this.groupBox1.Controls.Add(this.Input);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(263, 197);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "替换项(&S)";
			// 
			// Numbered
			// 
			this.Numbered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Numbered.Location = new System.Drawing.Point(12, 18);
			this.Numbered.Name = "Numbered";
			this.Numbered.Size = new System.Drawing.Size(170, 21);
			this.Numbered.TabIndex = 0;
			this.Numbered.Text = "组序号 $1";
			this.toolTip.SetToolTip(this.Numbered, "按序号指定的组所捕捉的文本");
			this.Numbered.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Numbered.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// NumberBox
			// 
			this.NumberBox.Location = new System.Drawing.Point(188, 18);
			this.NumberBox.Maximum = new decimal(new int[] {
															   999,
															   0,
															   0,
															   0});
			this.NumberBox.Name = "NumberBox";
			this.NumberBox.Size = new System.Drawing.Size(60, 22);
			this.NumberBox.TabIndex = 1;
			this.NumberBox.Value = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			this.NumberBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.NumberBox.ValueChanged += new System.EventHandler(this.NumberBox_ValueChanged);
			// 
			// Named
			// 
			this.Named.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Named.Location = new System.Drawing.Point(12, 39);
			this.Named.Name = "Named";
			this.Named.Size = new System.Drawing.Size(170, 21);
			this.Named.TabIndex = 2;
			this.Named.Text = "组名 ${Name}";
			this.toolTip.SetToolTip(this.Named, "按名称指定的组所捕捉的文本");
			this.Named.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Named.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// NameBox
			// 
			this.NameBox.Location = new System.Drawing.Point(188, 39);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(60, 22);
			this.NameBox.TabIndex = 3;
			this.NameBox.Text = "Name";
			this.NameBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.NameBox.TextChanged += new System.EventHandler(this.NameBox_TextChanged);
			// 
			// Dollar
			// 
			this.Dollar.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Dollar.Location = new System.Drawing.Point(12, 60);
			this.Dollar.Name = "Dollar";
			this.Dollar.Size = new System.Drawing.Size(170, 21);
			this.Dollar.TabIndex = 4;
			this.Dollar.Text = "美元符号 $$";
			this.toolTip.SetToolTip(this.Dollar, "一个 $ 字符");
			this.Dollar.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Dollar.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// WholeMatch
			// 
			this.WholeMatch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.WholeMatch.Location = new System.Drawing.Point(12, 81);
			this.WholeMatch.Name = "WholeMatch";
			this.WholeMatch.Size = new System.Drawing.Size(170, 21);
			this.WholeMatch.TabIndex = 5;
			this.WholeMatch.Text = "整个匹配 $&";
			this.toolTip.SetToolTip(this.WholeMatch, "整个匹配的文本");
			this.WholeMatch.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.WholeMatch.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Before
			// 
			this.Before.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Before.Location = new System.Drawing.Point(12, 102);
			this.Before.Name = "Before";
			this.Before.Size = new System.Drawing.Size(170, 21);
			this.Before.TabIndex = 6;
			this.Before.Text = "匹配之前的文本 $`";
			this.toolTip.SetToolTip(this.Before, "输入中匹配之前的全部文本");
			this.Before.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Before.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// After
			// 
			this.After.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.After.Location = new System.Drawing.Point(12, 123);
			this.After.Name = "After";
			this.After.Size = new System.Drawing.Size(170, 21);
			this.After.TabIndex = 7;
			this.After.Text = "匹配之后的文本 $'";
			this.toolTip.SetToolTip(this.After, "输入中匹配之后的全部文本");
			this.After.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.After.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// LastGroup
			// 
			this.LastGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LastGroup.Location = new System.Drawing.Point(12, 144);
			this.LastGroup.Name = "LastGroup";
			this.LastGroup.Size = new System.Drawing.Size(170, 21);
			this.LastGroup.TabIndex = 8;
			this.LastGroup.Text = "最后捕捉的组 $+";
			this.toolTip.SetToolTip(this.LastGroup, "最后一个被捕捉的组");
			this.LastGroup.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.LastGroup.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Input
			// 
			this.Input.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Input.Location = new System.Drawing.Point(12, 165);
			this.Input.Name = "Input";
			this.Input.Size = new System.Drawing.Size(170, 21);
			this.Input.TabIndex = 9;
			this.Input.Text = "整个输入 $_";
			this.toolTip.SetToolTip(this.Input, "整个输入字符串");
			this.Input.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Input.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// SubstitutionsControl
			// 
			this.Caption = "a Substitution";
			this.Controls.Add(this.groupBox1);
			this.Name = "SubstitutionsControl";
			this.Size = new System.Drawing.Size(263, 197);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumberBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Changing the number or the name chooses that kind.
		/// </summary>
		private void NameBox_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a name selects the named kind; the same holds for the number box below.
			Choose(Named);
		}

		private void NumberBox_ValueChanged(object sender, System.EventArgs e)
		{
			Choose(Numbered);
		}

		public override void Reset()
		{
			// The three assignments would each raise a change event. Quietly turns those into
			// no-ops, and Numbered is checked last.
			Quietly = true;
			NumberBox.Value = 1;
			NameBox.Text = "Name";
			Numbered.Checked = true;
			Quietly = false;
			// Runs even when nothing changed, since no change event then fires.
			FormatResults();
		}

		/// <summary>
		/// A substitution is no part of the regex, so no element describes one: this resets.
		/// </summary>
		public override void Set(Element element)
		{
			Reset();
		}
	}
}
