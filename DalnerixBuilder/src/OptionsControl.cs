/*
 * Builds a regex inline-option construct, either "(?opts:content)" or "(?opts)", from five
 * three-state check boxes, and stores it in Results. Any change to a check box, to the content
 * text or to the Within choice runs FormatResult. FormatResult rebuilds the option lists through
 * AddOption and picks the wrapped or bare form. Set loads the boxes and the mode from an existing
 * modifier Group, so the same panel can edit that group.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using RegDecoder;

namespace Dalnerix.Builder
{
	public class OptionsControl : BuilderBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox Singleline;
		private System.Windows.Forms.RadioButton Until;
		private System.Windows.Forms.RadioButton Within;
		private System.Windows.Forms.CheckBox Multiline;
		private System.Windows.Forms.CheckBox IgnoreCase;
		private System.Windows.Forms.CheckBox IgnorePattern;
		private System.Windows.Forms.Label ExplicitLabel;
		private System.Windows.Forms.Label WSLabel;
		private System.Windows.Forms.Label SingleLabel;
		private System.Windows.Forms.Label MultLabel;
		private System.Windows.Forms.Label IgnoreLabel;
		private System.Windows.Forms.CheckBox ExplicitCapture;
		private System.Windows.Forms.TextBox ContentsBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox OptionBox;
		private System.Windows.Forms.GroupBox groupBox2;

		/// <summary>
		/// Letters of options turned on and off. FormatResult clears both and refills them on every
		/// call, so they never keep letters from an earlier pass.
		/// </summary>
		string PosOptions;
		string NegOptions;
	
		public OptionsControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.OptionBox = new System.Windows.Forms.GroupBox();
            this.WSLabel = new System.Windows.Forms.Label();
            this.ExplicitLabel = new System.Windows.Forms.Label();
            this.SingleLabel = new System.Windows.Forms.Label();
            this.MultLabel = new System.Windows.Forms.Label();
            this.IgnoreLabel = new System.Windows.Forms.Label();
            this.IgnorePattern = new System.Windows.Forms.CheckBox();
            this.ExplicitCapture = new System.Windows.Forms.CheckBox();
            this.Singleline = new System.Windows.Forms.CheckBox();
            this.Multiline = new System.Windows.Forms.CheckBox();
            this.IgnoreCase = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ContentsBox = new System.Windows.Forms.TextBox();
            this.Until = new System.Windows.Forms.RadioButton();
            this.Within = new System.Windows.Forms.RadioButton();
            this.OptionBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // OptionBox
            // 
            this.OptionBox.Controls.Add(this.WSLabel);
            this.OptionBox.Controls.Add(this.ExplicitLabel);
            this.OptionBox.Controls.Add(this.SingleLabel);
            this.OptionBox.Controls.Add(this.MultLabel);
            this.OptionBox.Controls.Add(this.IgnoreLabel);
            this.OptionBox.Controls.Add(this.IgnorePattern);
            this.OptionBox.Controls.Add(this.ExplicitCapture);
            this.OptionBox.Controls.Add(this.Singleline);
            this.OptionBox.Controls.Add(this.Multiline);
            this.OptionBox.Controls.Add(this.IgnoreCase);
            this.OptionBox.Enabled = false;
            this.OptionBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OptionBox.Location = new System.Drawing.Point(8, 98);
            this.OptionBox.Name = "OptionBox";
            this.OptionBox.Size = new System.Drawing.Size(274, 147);
            this.OptionBox.TabIndex = 6;
            this.OptionBox.TabStop = false;
            this.OptionBox.Text = "设置“打开/关闭/未改变状态”";
            // 
            // WSLabel
            // 
            this.WSLabel.Location = new System.Drawing.Point(4, 123);
            this.WSLabel.Name = "WSLabel";
            this.WSLabel.Size = new System.Drawing.Size(83, 13);
            this.WSLabel.TabIndex = 9;
            this.WSLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExplicitLabel
            // 
            this.ExplicitLabel.Location = new System.Drawing.Point(4, 99);
            this.ExplicitLabel.Name = "ExplicitLabel";
            this.ExplicitLabel.Size = new System.Drawing.Size(83, 13);
            this.ExplicitLabel.TabIndex = 8;
            this.ExplicitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SingleLabel
            // 
            this.SingleLabel.Location = new System.Drawing.Point(4, 75);
            this.SingleLabel.Name = "SingleLabel";
            this.SingleLabel.Size = new System.Drawing.Size(83, 13);
            this.SingleLabel.TabIndex = 7;
            this.SingleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MultLabel
            // 
            this.MultLabel.Location = new System.Drawing.Point(4, 51);
            this.MultLabel.Name = "MultLabel";
            this.MultLabel.Size = new System.Drawing.Size(83, 13);
            this.MultLabel.TabIndex = 6;
            this.MultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // IgnoreLabel
            // 
            this.IgnoreLabel.Location = new System.Drawing.Point(4, 27);
            this.IgnoreLabel.Name = "IgnoreLabel";
            this.IgnoreLabel.Size = new System.Drawing.Size(83, 13);
            this.IgnoreLabel.TabIndex = 5;
            this.IgnoreLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // IgnorePattern
            // 
            this.IgnorePattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.IgnorePattern.Location = new System.Drawing.Point(93, 117);
            this.IgnorePattern.Name = "IgnorePattern";
            this.IgnorePattern.Size = new System.Drawing.Size(175, 24);
            this.IgnorePattern.TabIndex = 4;
            this.IgnorePattern.Text = "忽略空白符 &x";
            this.IgnorePattern.ThreeState = true;
            this.toolTip.SetToolTip(this.IgnorePattern, "Unescaped whitespace is ignored (allows use of X-mode comments)");
            this.IgnorePattern.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.IgnorePattern.CheckStateChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // ExplicitCapture
            // 
            this.ExplicitCapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ExplicitCapture.Location = new System.Drawing.Point(93, 93);
            this.ExplicitCapture.Name = "ExplicitCapture";
            this.ExplicitCapture.Size = new System.Drawing.Size(138, 24);
            this.ExplicitCapture.TabIndex = 3;
            this.ExplicitCapture.Text = "显式捕捉&n";
            this.ExplicitCapture.ThreeState = true;
            this.toolTip.SetToolTip(this.ExplicitCapture, "没有命名的组或者编号的即组不被捕捉！即只有(?...)这种形式的组才捕捉");
            this.ExplicitCapture.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ExplicitCapture.CheckStateChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Singleline
            // 
            this.Singleline.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Singleline.Location = new System.Drawing.Point(93, 69);
            this.Singleline.Name = "Singleline";
            this.Singleline.Size = new System.Drawing.Size(112, 24);
            this.Singleline.TabIndex = 2;
            this.Singleline.Text = "单行 &s";
            this.Singleline.ThreeState = true;
            this.toolTip.SetToolTip(this.Singleline, "Period (.) matches every character including new line");
            this.Singleline.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Singleline.CheckStateChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Multiline
            // 
            this.Multiline.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Multiline.Location = new System.Drawing.Point(93, 45);
            this.Multiline.Name = "Multiline";
            this.Multiline.Size = new System.Drawing.Size(112, 24);
            this.Multiline.TabIndex = 1;
            this.Multiline.Text = "多行 &m";
            this.Multiline.ThreeState = true;
            this.toolTip.SetToolTip(this.Multiline, "^ and $ match at beginning and end of each line");
            this.Multiline.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Multiline.CheckStateChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // IgnoreCase
            // 
            this.IgnoreCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.IgnoreCase.Location = new System.Drawing.Point(93, 21);
            this.IgnoreCase.Name = "IgnoreCase";
            this.IgnoreCase.Size = new System.Drawing.Size(112, 24);
            this.IgnoreCase.TabIndex = 0;
            this.IgnoreCase.Text = "忽略大小写 &i";
            this.IgnoreCase.ThreeState = true;
            this.toolTip.SetToolTip(this.IgnoreCase, "不区分大小写");
            this.IgnoreCase.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.IgnoreCase.CheckStateChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.OptionBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.ContentsBox);
            this.groupBox2.Controls.Add(this.Until);
            this.groupBox2.Controls.Add(this.Within);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(290, 253);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "内联选项";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "内容：";
            // 
            // ContentsBox
            // 
            this.ContentsBox.Location = new System.Drawing.Point(96, 45);
            this.ContentsBox.Name = "ContentsBox";
            this.ContentsBox.Size = new System.Drawing.Size(157, 20);
            this.ContentsBox.TabIndex = 2;
            this.ContentsBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ContentsBox.TextChanged += new System.EventHandler(this.ContentsBox_TextChanged);
            // 
            // Until
            // 
            this.Until.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Until.Location = new System.Drawing.Point(16, 68);
            this.Until.Name = "Until";
            this.Until.Size = new System.Drawing.Size(264, 24);
            this.Until.TabIndex = 1;
            this.Until.Text = "&直到组关闭 (?imsnx)";
            this.toolTip.SetToolTip(this.Until, "Changes the options for the rest of the current group");
            this.Until.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            // 
            // Within
            // 
            this.Within.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Within.Location = new System.Drawing.Point(15, 21);
            this.Within.Name = "Within";
            this.Within.Size = new System.Drawing.Size(273, 24);
            this.Within.TabIndex = 0;
            this.Within.Text = "&在一个非捕捉项组内部 (?imsnx:)";
            this.toolTip.SetToolTip(this.Within, "Creates a group within which new options apply");
            this.Within.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Within.CheckedChanged += new System.EventHandler(this.Within_CheckedChanged);
            // 
            // OptionsControl
            // 
            this.Caption = "一个内联选项";
            this.Controls.Add(this.groupBox2);
            this.Name = "OptionsControl";
            this.Size = new System.Drawing.Size(290, 253);
            this.OptionBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The designer disables OptionBox, and only Within_CheckedChanged and Set enable it, so
		/// Reset must check Within.
		/// </summary>
		public override void Reset() {
			Within.Checked = true;
		}

		/// <summary>
		/// Runs both when Within becomes checked and when it loses its check to Until. In the
		/// second case only the content box is disabled, since the bare form has no content;
		/// OptionBox stays enabled.
		/// </summary>
		private void Within_CheckedChanged(object sender, EventArgs e) {

			if(Within.Checked) {
				Until.Checked  = false;
				OptionBox.Enabled = true;
				ContentsBox.Enabled = true;
			} else {
				ContentsBox.Enabled = false;
			}
			FormatResult();
		}

		private void Control_MouseEnter(object sender, System.EventArgs e) {
			base.Control_MouseEnter((Control)sender);
		}

		private void FormatResult() {

			// Until has no handler of its own, so this runs only once a mode is chosen. Until then
			// Results keeps its previous value.
			if(!(Within.Checked || Until.Checked)) {
				return;
			}
			PosOptions = "";
			NegOptions = "";
			
			// Each call also rewrites the label beside its box, so the labels always match the
			// states read here.
			AddOption(IgnoreCase, IgnoreLabel, "i");
			AddOption(Multiline, MultLabel, "m");
			AddOption(Singleline, SingleLabel, "s");
			AddOption(ExplicitCapture, ExplicitLabel, "n");
			AddOption(IgnorePattern, WSLabel, "x");

			string res;
			// Letters are ordered i, m, s, n, x by the AddOption calls above. For example, i on,
			// m off and the rest unchanged gives "i-m", so Within writes "(?i-m:abc)". The "-" is
			// written even when no option is off.
			string opt = PosOptions + "-" + NegOptions;
			if(Within.Checked) {
				CursorIndex = 1;
				// ContentsBox text is inserted as typed, with no escaping. With every box
				// indeterminate and no text, this gives "(?-:)".
				res = "(?" + opt + ":" + ContentsBox.Text + ")";
			} else {
				CursorIndex = 0;
				// The bare form ends at the closing parenthesis, with no content. For example,
				// only x checked gives "(?x-)".
				res = "(?" + opt + ")";
			}

			Results = res;
		}

		private void Option_CheckedChanged(object sender, System.EventArgs e) {
			FormatResult();	
		}

		/// <summary>
		/// An indeterminate box adds to neither list and only relabels, so that option is left
		/// unchanged.
		/// </summary>
		private void AddOption(CheckBox chk, Label lbl, string code) {
			if(chk.CheckState == CheckState.Checked) {
				PosOptions += code;
				lbl.Text = "打开";
				} else if(chk.CheckState == CheckState.Unchecked) {
				NegOptions += code;
				lbl.Text = "关闭";
				}
				else {
				lbl.Text = "无改变";
			}
		}
		
		private void ContentsBox_TextChanged(object sender, EventArgs e) {
			FormatResult();
		}

		/// <summary>
		/// Other elements, and groups of other types, leave the panel and Results as they were.
		/// </summary>
		public override void Set(Element element) {
			if(!(element is Group))
				return; 

			Group g = (Group)element;
			// Each CheckState assignment raises CheckStateChanged, so the result is rebuilt after
			// every line.
			if(g.Type == GroupType.TempModifierMethodGroup || g.Type == GroupType.ModifierMethodGroup) {
				IgnoreCase.CheckState = g.SetI;
				IgnorePattern.CheckState = g.SetX;
				ExplicitCapture.CheckState = g.SetN;
				Singleline.CheckState = g.SetS;
				Multiline.CheckState = g.SetM;

				//只有(?:..)这种形式的可以编辑内容
				if(g.Type == GroupType.TempModifierMethodGroup) {
                Within.Checked = true;
                    ContentsBox.Text = g.Content.Literal;
					}
				else {
					// Until has no handler, so the mode is shown and the result formatted here.
					Until.Checked = true;
					// Enabled here because the designer starts OptionBox disabled and
					// Within_CheckedChanged does not run in this branch.
					OptionBox.Enabled = true;
					ContentsBox.Enabled = false;
					FormatResult();
				}
				}
			
		}
	}
}
