/*
 * Turns either a fixed escape or a typed character code into a regex escape held in Results. Every
 * radio button and code box leads to FormatResults, directly or by choosing its button, and
 * FormatResults rebuilds Results from whichever button is checked. Reset and Set raise Quietly
 * while they change several controls, so the events fired along the way do nothing. They then
 * clear Quietly and call FormatResults once to publish the final state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder
{
	/// <summary>
	/// Builds an escaped special character: tab, escape, form feed, bell, a control character, or
	/// a character by its hexadecimal, octal or Unicode code.
	/// </summary>
	public class SpecialControl : Dalnerix.Builder.BuilderBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton Tab;
		private System.Windows.Forms.RadioButton Escape;
		private System.Windows.Forms.RadioButton FormFeed;
		private System.Windows.Forms.RadioButton Bell;
		private System.Windows.Forms.RadioButton ControlChar;
		private System.Windows.Forms.TextBox ControlBox;
		private System.Windows.Forms.RadioButton Hex;
		private System.Windows.Forms.TextBox HexBox;
		private System.Windows.Forms.RadioButton Octal;
		private System.Windows.Forms.TextBox OctalBox;
		private System.Windows.Forms.RadioButton Unicode;
		private System.Windows.Forms.TextBox UnicodeBox;

		public SpecialControl()
		{
			InitializeComponent();
			// Reset sets the defaults, so Results holds a valid escape from construction onward.
			Reset();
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
		/// Codes are padded with leading zeros to the length the escape needs, so hex "A" gives
		/// "\x0A", octal "7" gives "\007" and Unicode "A9" gives "\u00A9".
		/// </summary>
		protected override void FormatResults()
		{
			// Returning here leaves Results unchanged, so the caller must call FormatResults again
			// after clearing Quietly.
			if (Quietly)
				return;
			// If no button is checked, none of the branches runs and Results keeps its old value.
			if (Tab.Checked)
				Results = "\\t";
			else if (Escape.Checked)
				Results = "\\e";
			else if (FormFeed.Checked)
				Results = "\\f";
			else if (Bell.Checked)
				Results = "\\a";
			else if (ControlChar.Checked)
				Results = "\\c" + ControlBox.Text;
			else if (Hex.Checked)
				Results = "\\x" + HexBox.Text.PadLeft(2, '0');
			else if (Octal.Checked)
				Results = "\\" + OctalBox.Text.PadLeft(3, '0');
			else if (Unicode.Checked)
				Results = "\\u" + UnicodeBox.Text.PadLeft(4, '0');
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Tab = new System.Windows.Forms.RadioButton();
			this.Escape = new System.Windows.Forms.RadioButton();
			this.FormFeed = new System.Windows.Forms.RadioButton();
			this.Bell = new System.Windows.Forms.RadioButton();
			this.ControlChar = new System.Windows.Forms.RadioButton();
			this.ControlBox = new System.Windows.Forms.TextBox();
			this.Hex = new System.Windows.Forms.RadioButton();
			this.HexBox = new System.Windows.Forms.TextBox();
			this.Octal = new System.Windows.Forms.RadioButton();
			this.OctalBox = new System.Windows.Forms.TextBox();
			this.Unicode = new System.Windows.Forms.RadioButton();
			this.UnicodeBox = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Tab);
			this.groupBox1.Controls.Add(this.Escape);
			this.groupBox1.Controls.Add(this.FormFeed);
			this.groupBox1.Controls.Add(this.Bell);
			this.groupBox1.Controls.Add(this.ControlChar);
			this.groupBox1.Controls.Add(this.ControlBox);
			this.groupBox1.Controls.Add(this.Hex);
			this.groupBox1.Controls.Add(this.HexBox);
			this.groupBox1.Controls.Add(this.Octal);
			this.groupBox1.Controls.Add(this.OctalBox);
			this.groupBox1.Controls.Add(this.Unicode);
			this.groupBox1.Controls.Add(this.UnicodeBox);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(318, 207);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "特别字符(&S)";
			// 
			// Tab
			// 
			this.Tab.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Tab.Location = new System.Drawing.Point(12, 18);
			this.Tab.Name = "Tab";
			this.Tab.Size = new System.Drawing.Size(200, 22);
			this.Tab.TabIndex = 0;
			this.Tab.Text = "制表符(&T) \\t";
			this.toolTip.SetToolTip(this.Tab, "Tab, \\u0009");
			this.Tab.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Tab.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Escape
			// 
			this.Escape.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Escape.Location = new System.Drawing.Point(12, 40);
			this.Escape.Name = "Escape";
			this.Escape.Size = new System.Drawing.Size(200, 22);
			this.Escape.TabIndex = 1;
			this.Escape.Text = "Escape 字符(&E) \\e";
			this.toolTip.SetToolTip(this.Escape, "Escape, \\u001B");
			this.Escape.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Escape.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// FormFeed
			// 
			this.FormFeed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FormFeed.Location = new System.Drawing.Point(12, 62);
			this.FormFeed.Name = "FormFeed";
			this.FormFeed.Size = new System.Drawing.Size(200, 22);
			this.FormFeed.TabIndex = 2;
			this.FormFeed.Text = "换页符(&F) \\f";
			this.toolTip.SetToolTip(this.FormFeed, "Form feed, \\u000C");
			this.FormFeed.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.FormFeed.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Bell
			// 
			this.Bell.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Bell.Location = new System.Drawing.Point(12, 84);
			this.Bell.Name = "Bell";
			this.Bell.Size = new System.Drawing.Size(200, 22);
			this.Bell.TabIndex = 3;
			this.Bell.Text = "响铃符(&B) \\a";
			this.toolTip.SetToolTip(this.Bell, "Bell (alarm), \\u0007");
			this.Bell.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Bell.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// ControlChar
			// 
			this.ControlChar.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ControlChar.Location = new System.Drawing.Point(12, 106);
			this.ControlChar.Name = "ControlChar";
			this.ControlChar.Size = new System.Drawing.Size(200, 22);
			this.ControlChar.TabIndex = 4;
			this.ControlChar.Text = "控制字符(&C) \\cX";
			this.toolTip.SetToolTip(this.ControlChar, "Ctrl 加一个字母, 如 \\cM 是回车");
			this.ControlChar.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.ControlChar.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// ControlBox
			// 
			this.ControlBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.ControlBox.Location = new System.Drawing.Point(220, 106);
			this.ControlBox.MaxLength = 1;
			this.ControlBox.Name = "ControlBox";
			this.ControlBox.Size = new System.Drawing.Size(60, 22);
			this.ControlBox.TabIndex = 5;
			this.ControlBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.ControlBox.TextChanged += new System.EventHandler(this.ControlBox_TextChanged);
			// 
			// Hex
			// 
			this.Hex.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Hex.Location = new System.Drawing.Point(12, 128);
			this.Hex.Name = "Hex";
			this.Hex.Size = new System.Drawing.Size(200, 22);
			this.Hex.TabIndex = 6;
			this.Hex.Text = "十六进制字符(&X) \\xHH";
			this.toolTip.SetToolTip(this.Hex, "两位十六进制数字");
			this.Hex.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Hex.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// HexBox
			// 
			this.HexBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.HexBox.Location = new System.Drawing.Point(220, 128);
			this.HexBox.MaxLength = 2;
			this.HexBox.Name = "HexBox";
			this.HexBox.Size = new System.Drawing.Size(60, 22);
			this.HexBox.TabIndex = 7;
			this.HexBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.HexBox.TextChanged += new System.EventHandler(this.HexBox_TextChanged);
			// 
			// Octal
			// 
			this.Octal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Octal.Location = new System.Drawing.Point(12, 150);
			this.Octal.Name = "Octal";
			this.Octal.Size = new System.Drawing.Size(200, 22);
			this.Octal.TabIndex = 8;
			this.Octal.Text = "八进制字符(&O) \\NNN";
			this.toolTip.SetToolTip(this.Octal, "三位八进制数字");
			this.Octal.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Octal.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// OctalBox
			// 
			this.OctalBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.OctalBox.Location = new System.Drawing.Point(220, 150);
			this.OctalBox.MaxLength = 3;
			this.OctalBox.Name = "OctalBox";
			this.OctalBox.Size = new System.Drawing.Size(60, 22);
			this.OctalBox.TabIndex = 9;
			this.OctalBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.OctalBox.TextChanged += new System.EventHandler(this.OctalBox_TextChanged);
			// 
			// Unicode
			// 
			this.Unicode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Unicode.Location = new System.Drawing.Point(12, 172);
			this.Unicode.Name = "Unicode";
			this.Unicode.Size = new System.Drawing.Size(200, 22);
			this.Unicode.TabIndex = 10;
			this.Unicode.Text = "Unicode 字符(&U) \\uHHHH";
			this.toolTip.SetToolTip(this.Unicode, "四位十六进制数字");
			this.Unicode.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Unicode.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// UnicodeBox
			// 
			this.UnicodeBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.UnicodeBox.Location = new System.Drawing.Point(220, 172);
			this.UnicodeBox.MaxLength = 4;
			this.UnicodeBox.Name = "UnicodeBox";
			this.UnicodeBox.Size = new System.Drawing.Size(60, 22);
			this.UnicodeBox.TabIndex = 11;
			this.UnicodeBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.UnicodeBox.TextChanged += new System.EventHandler(this.UnicodeBox_TextChanged);
			// 
			// SpecialControl
			// 
			this.Caption = "a Special Character";
			this.Controls.Add(this.groupBox1);
			this.Name = "SpecialControl";
			this.Size = new System.Drawing.Size(318, 207);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Typing a code chooses the kind of that code.
		/// </summary>
		private void ControlBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(ControlChar);
		}

		private void HexBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Hex);
		}

		private void OctalBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Octal);
		}

		private void UnicodeBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Unicode);
		}

		public override void Reset()
		{
			Quietly = true;
			// Setting each box's text raises TextChanged, which chooses that box's button. Tab is
			// checked after the boxes so that it ends up as the selection.
			ControlBox.Text = "M";
			HexBox.Text = "FF";
			OctalBox.Text = "377";
			UnicodeBox.Text = "00A9";
			Tab.Checked = true;
			Quietly = false;
			// Runs even when nothing changed, since no change event then fires.
			FormatResults();
		}

		/// <summary>
		/// TheCharacter holds the digits of a hexadecimal, octal or Unicode code.
		/// </summary>
		public override void Set(Element element)
		{
			// An element of any other type throws InvalidCastException before Quietly is raised.
			SpecialCharacter sc = (SpecialCharacter) element;
			Quietly = true;
			switch (sc.CharacterType)
			{
				case CharType.Tab:
					Tab.Checked = true;
					break;
				case CharType.escapeChar:
					Escape.Checked = true;
					break;
				case CharType.formFeed:
					FormFeed.Checked = true;
					break;
				case CharType.bellAlarm:
					Bell.Checked = true;
					break;
				case CharType.hexAnyChar:
					// Each box is filled before its button is checked. The digits are copied
					// unpadded, and FormatResults pads them later.
					HexBox.Text = sc.TheCharacter;
					Hex.Checked = true;
					break;
				case CharType.octAnyChar:
					OctalBox.Text = sc.TheCharacter;
					Octal.Checked = true;
					break;
				case CharType.unicodeHex:
					UnicodeBox.Text = sc.TheCharacter;
					Unicode.Checked = true;
					break;
				default:
					// Quietly is still cleared and FormatResults still runs below, which
					// republishes the current selection.
					Utility.ExpressoError("Error trying to edit a Special Character");
					break;
			}
			Quietly = false;
			FormatResults();
		}
	}
}
