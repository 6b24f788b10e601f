/*
 * Edits a regular expression backreference with two radio buttons: one for a group number from 1
 * to 999 and one for a group name. The chosen button becomes the Results text. Typing a number or
 * name chooses its button, Set loads a parsed Backreference, and Reset and Clear return the
 * control to fixed states. Quietly makes FormatResults return at once while these methods set
 * several controls, and one call at the end builds the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder
{
	/// <summary>
	/// Builds a backreference to a numbered group, \1, or to a named group, \k&lt;Name&gt;.
	/// </summary>
	public class BackreferenceControl : Dalnerix.Builder.BuilderBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton Numbered;
		private System.Windows.Forms.NumericUpDown NumberBox;
		private System.Windows.Forms.RadioButton Named;
		private System.Windows.Forms.TextBox NameBox;

		public BackreferenceControl()
		{
			InitializeComponent();
			// The designer leaves both buttons unchecked, so this makes a new control start on the
			// numbered kind.
			Numbered.Checked = true;
		}

		/// <summary>
		/// Leaves neither kind chosen, as CommentControl.Clear does; a later change chooses again.
		/// </summary>
		public void Clear()
		{
			Numbered.Checked = false;
			Named.Checked = false;
			ClearResults();
		}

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
		/// Number 2 gives "\2" and name "word" gives "\k&lt;word&gt;". With neither chosen Results
		/// stays as it is.
		/// </summary>
		protected override void FormatResults()
		{
			// While Set or Reset are changing controls, any FormatResults call leaves Results as
			// it was.
			if (Quietly)
				return;
			if (Numbered.Checked)
				Results = "\\" + NumberBox.Value.ToString();
			else if (Named.Checked)
				Results = "\\k<" + NameBox.Text + ">";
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
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(230, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "后向引用(&B)";
			// 
			// Numbered
			// 
			this.Numbered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Numbered.Location = new System.Drawing.Point(12, 20);
			this.Numbered.Name = "Numbered";
			this.Numbered.Size = new System.Drawing.Size(140, 24);
			this.Numbered.TabIndex = 0;
			this.Numbered.Text = "按组序号 \\1";
			this.toolTip.SetToolTip(this.Numbered, "匹配按序号指定的组所捕捉的文本");
			this.Numbered.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Numbered.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// NumberBox
			// 
			this.NumberBox.Location = new System.Drawing.Point(158, 21);
			this.NumberBox.Maximum = new decimal(new int[] {
															   999,
															   0,
															   0,
															   0});
			this.NumberBox.Minimum = new decimal(new int[] {
															   1,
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
			this.Named.Location = new System.Drawing.Point(12, 50);
			this.Named.Name = "Named";
			this.Named.Size = new System.Drawing.Size(140, 24);
			this.Named.TabIndex = 2;
			this.Named.Text = "按组名 \\k<Name>";
			this.toolTip.SetToolTip(this.Named, "匹配按名称指定的组所捕捉的文本");
			this.Named.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Named.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// NameBox
			// 
			this.NameBox.Location = new System.Drawing.Point(158, 51);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(60, 22);
			this.NameBox.TabIndex = 3;
			this.NameBox.Text = "Name";
			this.NameBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.NameBox.TextChanged += new System.EventHandler(this.NameBox_TextChanged);
			// 
			// BackreferenceControl
			// 
			this.Caption = "a Backreference";
			this.Controls.Add(this.groupBox1);
			this.Name = "BackreferenceControl";
			this.Size = new System.Drawing.Size(230, 88);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumberBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Changing the number or the name chooses that kind, also after Clear.
		/// </summary>
		private void NameBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Named);
		}

		private void NumberBox_ValueChanged(object sender, System.EventArgs e)
		{
			Choose(Numbered);
		}

		public override void Reset()
		{
			Quietly = true;
			NameBox.Text = "Name";
			NumberBox.Value = 1;
			Numbered.Checked = true;
			Quietly = false;
			// With Numbered chosen and the number 1, this gives "\1".
			FormatResults();
		}

		/// <summary>
		/// The backreference's Name is the group name, or the group number as text.
		/// </summary>
		public override void Set(Element element)
		{
			Backreference back = (Backreference) element;
			Quietly = true;
			int number;
			// Name "3" gives number 3 and "\3". "0" or "1000" lies outside NumberBox's range of 1
			// to 999, so it is kept as a name and gives "\k<0>" or "\k<1000>".
			bool isNumber = int.TryParse(back.Name, out number) && number >= NumberBox.Minimum && number <= NumberBox.Maximum;
			if (isNumber)
				NumberBox.Value = number;
			else
				NameBox.Text = back.Name;
			// Both buttons are set explicitly, so the chosen kind always matches the box that was
			// filled.
			Numbered.Checked = isNumber;
			Named.Checked = !isNumber;
			Quietly = false;
			FormatResults();
		}
	}
}
