using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder{
	/// <summary> 
	/// Summary description for TableControl.
	/// </summary>
	public class TableControl : BuilderBase
	{
		/// <summary>
		/// Digit lookup for values 0 to 15; BuildTable uses it to build each button's two-digit hex
		/// tooltip.
		/// </summary>
		public static string[] HexCode = new string[16]{
			"0", "1", "2", "3", "4", "5", "6", "7", "8", "9",
			"A", "B", "C", "D", "E", "F"
		};

		private Font RegFont;
		private Font SmallFont;
		private System.Drawing.Point Origin;
		/// <summary>
		/// The highlighted button, or null before the first selection; chkCode_CheckedChanged reads
		/// it to recompute Results when the format changes.
		/// </summary>
		private ASCIIBtn OldBtn;
		private System.Windows.Forms.Label OctalLb;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label DecimalLb;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label HexLb;
		private System.Windows.Forms.RadioButton chkUnicode;
		private System.Windows.Forms.RadioButton chkHex;
		private System.Windows.Forms.RadioButton chkOctal;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set in BuildTable to the button labelled "CR"; Reset selects it.
		/// </summary>
		private ASCIIBtn ResetBtn;

		public TableControl()
		{
			InitializeComponent();

			BuildTable();
			RegFont = Control.DefaultFont;
			SmallFont = new Font(RegFont.Name, 7F);
			Origin = new Point(0,0);
		}

		private void ASCIIBtn_Click(object sender, EventArgs e) {
			ASCIIBtn btn = (ASCIIBtn)sender;
			Results = DecodeBtn(btn);

			// Only one button is highlighted at a time; the previous one is restored to the normal
			// look.
			if (OldBtn != null) {
				OldBtn.FlatStyle = FlatStyle.System;
				OldBtn.BackColor = SystemColors.Control;
				OldBtn.Font = RegFont;
			}
			OldBtn = btn;
			btn.FlatStyle = FlatStyle.Flat;
			btn.BackColor = SystemColors.ControlDark;
			btn.Font = SmallFont;
		}

		private void ASCIIMouseEnter(object sender, EventArgs e) {
			ASCIIBtn btn = (ASCIIBtn)sender;
			int code = btn.Code;
			// Three octal digits, e.g. 65 gives 65/64=1, (65-64)/8=0 and 1, so "101"; codes stay
			// under 128, so the first digit is at most 1.
			int OctalFirst = code/64;
			int OctalSecond = (code-(64*OctalFirst))/8;
			string OctalCode = OctalFirst.ToString() + OctalSecond.ToString() + ((code)-(64*OctalFirst)-(8*OctalSecond)).ToString();
			DecimalLb.Text = code.ToString();
			OctalLb.Text = OctalCode;
			HexLb.Text = btn.Result;
			// Hands the hover to the base class handler, then gives the button focus.
			Control_MouseEnter(btn);
			btn.Focus();
		}

		private void BuildTable() {
			int width = 35;
			int height = 20;
			System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

			this.SuspendLayout();
			int cols =12;
			for (int x=0; x<cols; x++) {
				// Fills column by column with 12 columns; 128 codes need 11 rows, the last row
				// holding only codes 120 to 127.
				for (int y=0; (cols*y + x < 128); y++) {
					int n = cols*y + x;
					string s;
					byte[] b = {(byte)n};
					// Codes covered by Utility.ASCIILabels take that label, and the rest show
					// their own character; codes 127 and 38 are then overridden below.
					if (n < Utility.ASCIILabels.Length) {
						s = Utility.ASCIILabels[n];
					}
					else {
						s = ascii.GetString(b);
					}
					switch (n) {
						case 127:
							s = "DEL"; break;
						case 38:
							// A single ampersand would be taken as a mnemonic marker on the button
							// text.
							s = "&&"; break;
					}

					// Two hex digits from the code, e.g. 65 gives 65/16=4 and 65%16=1, so "41".
					string hex = HexCode[n/16] + HexCode[n%16];
					// x and y are the grid column and row; n becomes the button's Code, which
					// ClickButton and DecodeBtn use.
					ASCIIBtn btn = new ASCIIBtn(Origin, x, y, width, height, s, n);
					toolTip.SetToolTip(btn, @"\x" + hex);
					btn.Click += new EventHandler(this.ASCIIBtn_Click);
					btn.MouseEnter += new EventHandler(this.ASCIIMouseEnter);
					btn.FlatStyle = FlatStyle.System;
					// The button whose label is "CR" becomes the default that Reset selects.
					if (s == "CR")
						ResetBtn = btn;
					Controls.Add(btn);
				}
			}
			// Pairs with SuspendLayout so layout runs once, after all 128 buttons are added.
			this.ResumeLayout();
		}

		/// <summary>
		/// Shared by all three radio buttons; it decodes the highlighted button again so Results
		/// matches the new format, and does nothing before any selection.
		/// </summary>
		private void chkCode_CheckedChanged(object sender, System.EventArgs e) {
			if (OldBtn != null)
				Results = DecodeBtn(OldBtn);
		}

		/// <summary>
		/// Searches Controls in order, compares only ASCIIBtn entries and clicks the first one
		/// whose Code matches.
		/// </summary>
		private void ClickButton(int code) {
			foreach (Control c in Controls) {
				if (c is ASCIIBtn) {
					ASCIIBtn btn = (ASCIIBtn)c;
					if (btn.Code == code) {
						ASCIIBtn_Click(btn, new EventArgs());
						break;
					}
				}
			}
		}

		/// <summary>
		/// Adapts the event signature so the radio buttons' MouseEnter reaches the base method that
		/// takes a Control.
		/// </summary>
		private void Control_MouseEnter(object sender, EventArgs e) {
			base.Control_MouseEnter((Control)sender);
		}

		/// <summary>
		/// The checked radio button picks the format, and octal is the fallback when neither hex
		/// nor Unicode is checked. Example: code 10 gives digits 0, 1 and 2, so "\012".
		/// </summary>
		private string DecodeBtn(ASCIIBtn btn) {
			if (chkHex.Checked) {
				return @"\x" + btn.Result;
			}
			else if (chkUnicode.Checked) {
				return @"\u00" + btn.Result;
			}
			else {
				int code = btn.Code;
				int OctalFirst = code/64;
				int OctalSecond = (code-(64*OctalFirst))/8;
				int OctalThird = (code-(64*OctalFirst)-(8*OctalSecond));
				return @"\" + OctalFirst.ToString() + OctalSecond.ToString() + OctalThird.ToString();
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkOctal = new System.Windows.Forms.RadioButton();
			this.chkHex = new System.Windows.Forms.RadioButton();
			this.chkUnicode = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.OctalLb = new System.Windows.Forms.Label();
			this.DecimalLb = new System.Windows.Forms.Label();
			this.HexLb = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// chkOctal
			// 
			this.chkOctal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkOctal.Location = new System.Drawing.Point(432, 32);
			this.chkOctal.Name = "chkOctal";
			this.chkOctal.Size = new System.Drawing.Size(64, 24);
			this.chkOctal.TabIndex = 4;
			this.chkOctal.Text = "&十进制";
			this.chkOctal.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.chkOctal.CheckedChanged += new System.EventHandler(this.chkCode_CheckedChanged);
			// 
			// chkHex
			// 
			this.chkHex.Checked = true;
			this.chkHex.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkHex.Location = new System.Drawing.Point(432, 56);
			this.chkHex.Name = "chkHex";
			this.chkHex.Size = new System.Drawing.Size(103, 24);
			this.chkHex.TabIndex = 5;
			this.chkHex.TabStop = true;
			this.chkHex.Text = "&十六进制";
			this.chkHex.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.chkHex.CheckedChanged += new System.EventHandler(this.chkCode_CheckedChanged);
			// 
			// chkUnicode
			// 
			this.chkUnicode.BackColor = System.Drawing.SystemColors.Control;
			this.chkUnicode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkUnicode.Location = new System.Drawing.Point(432, 80);
			this.chkUnicode.Name = "chkUnicode";
			this.chkUnicode.Size = new System.Drawing.Size(72, 24);
			this.chkUnicode.TabIndex = 6;
			this.chkUnicode.Text = "双字节(&U)";
			this.chkUnicode.UseVisualStyleBackColor = false;
			this.chkUnicode.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.chkUnicode.CheckedChanged += new System.EventHandler(this.chkCode_CheckedChanged);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(433, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 17);
			this.label1.TabIndex = 7;
			this.label1.Text = "十进制:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(419, 137);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 17);
			this.label2.TabIndex = 9;
			this.label2.Text = "数字:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(442, 162);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(36, 17);
			this.label4.TabIndex = 11;
			this.label4.Text = "十六进制:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// OctalLb
			// 
			this.OctalLb.Location = new System.Drawing.Point(484, 112);
			this.OctalLb.Name = "OctalLb";
			this.OctalLb.Size = new System.Drawing.Size(32, 17);
			this.OctalLb.TabIndex = 8;
			this.OctalLb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DecimalLb
			// 
			this.DecimalLb.Location = new System.Drawing.Point(484, 137);
			this.DecimalLb.Name = "DecimalLb";
			this.DecimalLb.Size = new System.Drawing.Size(32, 17);
			this.DecimalLb.TabIndex = 10;
			this.DecimalLb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HexLb
			// 
			this.HexLb.Location = new System.Drawing.Point(484, 162);
			this.HexLb.Name = "HexLb";
			this.HexLb.Size = new System.Drawing.Size(32, 17);
			this.HexLb.TabIndex = 12;
			this.HexLb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TableControl
			// 
			this.Caption = "ASCII字符";
			this.Controls.Add(this.HexLb);
			this.Controls.Add(this.DecimalLb);
			this.Controls.Add(this.OctalLb);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkUnicode);
			this.Controls.Add(this.chkHex);
			this.Controls.Add(this.chkOctal);
			this.Name = "TableControl";
			this.Size = new System.Drawing.Size(536, 225);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Goes through the same click path, so the highlight and Results change together.
		/// </summary>
		public override void Reset() {
			ASCIIBtn_Click(ResetBtn, null);
		}

		/// <summary>
		/// Expects a SpecialCharacter. Checking a radio button here fires chkCode_CheckedChanged
		/// first, which may decode the old button before ClickButton selects the new code.
		/// </summary>
		public override void Set(RegDecoder.Element element) {
			SpecialCharacter sc = (SpecialCharacter)element;
			int n = 0;
			switch (sc.CharacterType) {
				case CharType.octAnyChar:
					chkOctal.Checked = true;
					// -1 marks a failed parse and maps to code 0.
					n = Utility.ParseOctal(sc.TheCharacter);
					if (n == -1) n = 0;
					break;
				case CharType.unicodeHex:
					chkUnicode.Checked = true;
					n = Utility.ParseHex(sc.TheCharacter);
					// Values that fail to parse, or above 0x7F, fall back to code 0.
					if (n == -1 || n > Utility.ParseHex("7F")) n = 0;
					break;
				case CharType.bellAlarm:
				case CharType.hexAnyChar:
					chkHex.Checked = true;
					n = Utility.ParseHex(sc.TheCharacter);
					if (n == -1 || n > Utility.ParseHex("7F")) n = 0;
					break;
				// Other character types leave n at 0, so code 0 is selected and the format stays
				// as it was.
				default:
					break;
			}

			// Clicking the matching button updates both the highlight and Results; if nothing
			// matches, nothing changes.
			ClickButton(n);
		}
	}
}
