/*
 * Builds one regular expression character class from a set of radio buttons, their text boxes and
 * a Not check box. The Choice property turns the checked button into a CharacterClasses value.
 * FormatResults switches on that value to write Results, putting the box text into the matching
 * syntax and using Not to pick the negated form. Typing in a box chooses its button, Set loads a
 * parsed element into the controls, and Reset restores defaults. Both Set and Reset raise Quietly
 * while changing controls, so only their final FormatResults call builds the text.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder
{
	/// <summary>
	/// Builds one character or character class, one choice of the CharacterClasses enum.
	/// </summary>
	public class CharactersControl : Dalnerix.Builder.BuilderBase
	{
		/// <summary>
		/// Unicode general categories and named blocks offered for \p{Name}; any other name may be
		/// typed.
		/// </summary>
		private static readonly string[] NamedClasses = new string[] {
			"L", "Lu", "Ll", "Lt", "Lm", "Lo", "M", "Mn", "Mc", "Me", "N", "Nd", "Nl", "No",
			"P", "Pc", "Pd", "Ps", "Pe", "Pi", "Pf", "Po", "S", "Sm", "Sc", "Sk", "So",
			"Z", "Zs", "Zl", "Zp", "C", "Cc", "Cf", "Cs", "Co", "Cn",
			"IsBasicLatin", "IsLatin-1Supplement", "IsLatinExtended-A", "IsGreek", "IsCyrillic",
			"IsHebrew", "IsArabic", "IsThai", "IsHangulJamo", "IsGeneralPunctuation",
			"IsCurrencySymbols", "IsArrows", "IsMathematicalOperators", "IsBoxDrawing",
			"IsCJKSymbolsandPunctuation", "IsHiragana", "IsKatakana", "IsCJKUnifiedIdeographs",
			"IsHangulSyllables", "IsHalfwidthandFullwidthForms" };

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton Anything;
		private System.Windows.Forms.RadioButton Alphanumeric;
		private System.Windows.Forms.RadioButton Digit;
		private System.Windows.Forms.RadioButton Whitespace;
		private System.Windows.Forms.RadioButton Specific;
		private System.Windows.Forms.TextBox SpecificBox;
		private System.Windows.Forms.RadioButton Named;
		private System.Windows.Forms.ComboBox NamedBox;
		private System.Windows.Forms.RadioButton Specified;
		private System.Windows.Forms.TextBox SpecifiedBox;
		private System.Windows.Forms.RadioButton Subtraction;
		private System.Windows.Forms.TextBox BaseBox;
		private System.Windows.Forms.TextBox SubtractedBox;
		private System.Windows.Forms.RadioButton None;
		private System.Windows.Forms.CheckBox Negated;

		public CharactersControl()
		{
			InitializeComponent();
			// Filled before Reset so the list holds the offered names. NamedBox is an editable
			// combo box, so other names can still be typed.
			NamedBox.Items.AddRange(NamedClasses);
			// Leaves the control on Alphanumeric without Not, so a new control shows "\w".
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
		/// The chosen button as a CharacterClasses value.
		/// </summary>
		private CharacterClasses Choice
		{
			get
			{
				// Buttons are tested in a fixed order and the first checked one wins. With no
				// button checked this falls through to None, which FormatResults turns into empty
				// text.
				if (Anything.Checked) return CharacterClasses.Anything;
				if (Alphanumeric.Checked) return CharacterClasses.Alphanumeric;
				if (Digit.Checked) return CharacterClasses.Digit;
				if (Whitespace.Checked) return CharacterClasses.Whitespace;
				if (Specific.Checked) return CharacterClasses.Specific;
				if (Named.Checked) return CharacterClasses.Named;
				if (Specified.Checked) return CharacterClasses.Specified;
				if (Subtraction.Checked) return CharacterClasses.Subtraction;
				return CharacterClasses.None;
			}
		}

		/// <summary>
		/// For example Digit gives "\d", or "\D" with Not; Specified "a-z" gives "[a-z]" or
		/// "[^a-z]"; Subtraction "a-z" less "aeiou" gives "[a-z-[aeiou]]".
		/// </summary>
		protected override void FormatResults()
		{
			if (Quietly)
				return;
			// Read before Enabled is updated. The cases where Not means nothing ignore this value,
			// so a checked but disabled box has no effect.
			bool not = Negated.Checked;
			// "Not" means nothing for a single character, for "." or for no class.
			Negated.Enabled = !(Anything.Checked || Specific.Checked || None.Checked);
			string text;
			switch (Choice)
			{
				case CharacterClasses.Anything:
					text = ".";
					break;
				case CharacterClasses.Alphanumeric:
					text = not ? "\\W" : "\\w";
					break;
				case CharacterClasses.Digit:
					text = not ? "\\D" : "\\d";
					break;
				case CharacterClasses.Whitespace:
					text = not ? "\\S" : "\\s";
					break;
				case CharacterClasses.Specific:
					// Escape keeps a plain letter as it is and turns a metacharacter such as "."
					// into "\.". An empty box gives empty text.
					text = Regex.Escape(SpecificBox.Text);
					break;
				case CharacterClasses.Named:
					// The name is used as typed, with no check against NamedClasses: "Lu" with Not
					// gives "\P{Lu}".
					text = (not ? "\\P{" : "\\p{") + NamedBox.Text + "}";
					break;
				case CharacterClasses.Specified:
					// The box holds class syntax such as "a-z0-9" and is inserted unescaped.
					text = (not ? "[^" : "[") + SpecifiedBox.Text + "]";
					break;
				case CharacterClasses.Subtraction:
					// Not negates the base set, not the subtracted one.
					text = (not ? "[^" : "[") + BaseBox.Text + "-[" + SubtractedBox.Text + "]]";
					break;
				default:
					text = "";
					break;
			}
			Results = text;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Anything = new System.Windows.Forms.RadioButton();
			this.Alphanumeric = new System.Windows.Forms.RadioButton();
			this.Digit = new System.Windows.Forms.RadioButton();
			this.Whitespace = new System.Windows.Forms.RadioButton();
			this.Specific = new System.Windows.Forms.RadioButton();
			this.SpecificBox = new System.Windows.Forms.TextBox();
			this.Named = new System.Windows.Forms.RadioButton();
			this.NamedBox = new System.Windows.Forms.ComboBox();
			this.Specified = new System.Windows.Forms.RadioButton();
			this.SpecifiedBox = new System.Windows.Forms.TextBox();
			this.Subtraction = new System.Windows.Forms.RadioButton();
			this.BaseBox = new System.Windows.Forms.TextBox();
			this.SubtractedBox = new System.Windows.Forms.TextBox();
			this.None = new System.Windows.Forms.RadioButton();
			this.Negated = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Anything);
			this.groupBox1.Controls.Add(this.Alphanumeric);
			this.groupBox1.Controls.Add(this.Digit);
			this.groupBox1.Controls.Add(this.Whitespace);
			this.groupBox1.Controls.Add(this.Specific);
			this.groupBox1.Controls.Add(this.SpecificBox);
			this.groupBox1.Controls.Add(this.Named);
			this.groupBox1.Controls.Add(this.NamedBox);
			this.groupBox1.Controls.Add(this.Specified);
			this.groupBox1.Controls.Add(this.SpecifiedBox);
			this.groupBox1.Controls.Add(this.Subtraction);
			this.groupBox1.Controls.Add(this.BaseBox);
			this.groupBox1.Controls.Add(this.SubtractedBox);
			this.groupBox1.Controls.Add(this.None);
			this.groupBox1.Controls.Add(this.Negated);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(294, 257);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "字符分类(&C)";
			// 
			// Anything
			// 
			this.Anything.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Anything.Location = new System.Drawing.Point(12, 16);
			this.Anything.Name = "Anything";
			this.Anything.Size = new System.Drawing.Size(200, 22);
			this.Anything.TabIndex = 0;
			this.Anything.Text = "任意字符 .";
			this.toolTip.SetToolTip(this.Anything, "除换行符外的任意字符(单行选项打开时包括换行符)");
			this.Anything.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Anything.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Alphanumeric
			// 
			this.Alphanumeric.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Alphanumeric.Location = new System.Drawing.Point(12, 38);
			this.Alphanumeric.Name = "Alphanumeric";
			this.Alphanumeric.Size = new System.Drawing.Size(200, 22);
			this.Alphanumeric.TabIndex = 1;
			this.Alphanumeric.Text = "字母数字字符 \\w";
			this.toolTip.SetToolTip(this.Alphanumeric, "字母、数字或下划线");
			this.Alphanumeric.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Alphanumeric.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Digit
			// 
			this.Digit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Digit.Location = new System.Drawing.Point(12, 60);
			this.Digit.Name = "Digit";
			this.Digit.Size = new System.Drawing.Size(200, 22);
			this.Digit.TabIndex = 2;
			this.Digit.Text = "数字 \\d";
			this.Digit.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Digit.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Whitespace
			// 
			this.Whitespace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Whitespace.Location = new System.Drawing.Point(12, 82);
			this.Whitespace.Name = "Whitespace";
			this.Whitespace.Size = new System.Drawing.Size(200, 22);
			this.Whitespace.TabIndex = 3;
			this.Whitespace.Text = "空白符 \\s";
			this.toolTip.SetToolTip(this.Whitespace, "空格、制表符、换行符等");
			this.Whitespace.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Whitespace.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Specific
			// 
			this.Specific.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Specific.Location = new System.Drawing.Point(12, 104);
			this.Specific.Name = "Specific";
			this.Specific.Size = new System.Drawing.Size(130, 22);
			this.Specific.TabIndex = 4;
			this.Specific.Text = "指定字符(&S)";
			this.toolTip.SetToolTip(this.Specific, "一个字符，需要时自动转义");
			this.Specific.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Specific.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// SpecificBox
			// 
			this.SpecificBox.Location = new System.Drawing.Point(148, 104);
			this.SpecificBox.MaxLength = 1;
			this.SpecificBox.Name = "SpecificBox";
			this.SpecificBox.Size = new System.Drawing.Size(30, 22);
			this.SpecificBox.TabIndex = 5;
			this.SpecificBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.SpecificBox.TextChanged += new System.EventHandler(this.SpecificBox_TextChanged);
			// 
			// Named
			// 
			this.Named.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Named.Location = new System.Drawing.Point(12, 126);
			this.Named.Name = "Named";
			this.Named.Size = new System.Drawing.Size(130, 22);
			this.Named.TabIndex = 6;
			this.Named.Text = "命名类 \\p{Name}";
			this.toolTip.SetToolTip(this.Named, "Unicode 类别或命名块");
			this.Named.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Named.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// NamedBox
			// 
			this.NamedBox.Location = new System.Drawing.Point(148, 126);
			this.NamedBox.MaxDropDownItems = 12;
			this.NamedBox.Name = "NamedBox";
			this.NamedBox.Size = new System.Drawing.Size(136, 22);
			this.NamedBox.TabIndex = 7;
			this.NamedBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.NamedBox.TextChanged += new System.EventHandler(this.NamedBox_TextChanged);
			// 
			// Specified
			// 
			this.Specified.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Specified.Location = new System.Drawing.Point(12, 148);
			this.Specified.Name = "Specified";
			this.Specified.Size = new System.Drawing.Size(130, 22);
			this.Specified.TabIndex = 8;
			this.Specified.Text = "字符集合(&E) [...]";
			this.toolTip.SetToolTip(this.Specified, "其中任意一个字符，如 a-z0-9");
			this.Specified.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Specified.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// SpecifiedBox
			// 
			this.SpecifiedBox.Location = new System.Drawing.Point(148, 148);
			this.SpecifiedBox.Name = "SpecifiedBox";
			this.SpecifiedBox.Size = new System.Drawing.Size(136, 22);
			this.SpecifiedBox.TabIndex = 9;
			this.SpecifiedBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.SpecifiedBox.TextChanged += new System.EventHandler(this.SpecifiedBox_TextChanged);
			// 
			// Subtraction
			// 
			this.Subtraction.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Subtraction.Location = new System.Drawing.Point(12, 170);
			this.Subtraction.Name = "Subtraction";
			this.Subtraction.Size = new System.Drawing.Size(130, 22);
			this.Subtraction.TabIndex = 10;
			this.Subtraction.Text = "集合减集合 [-[]]";
			this.toolTip.SetToolTip(this.Subtraction, "左边集合中除去右边集合的字符");
			this.Subtraction.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Subtraction.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// BaseBox
			// 
			this.BaseBox.Location = new System.Drawing.Point(148, 170);
			this.BaseBox.Name = "BaseBox";
			this.BaseBox.Size = new System.Drawing.Size(66, 22);
			this.BaseBox.TabIndex = 11;
			this.BaseBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.BaseBox.TextChanged += new System.EventHandler(this.SubtractionBox_TextChanged);
			// 
			// SubtractedBox
			// 
			this.SubtractedBox.Location = new System.Drawing.Point(218, 170);
			this.SubtractedBox.Name = "SubtractedBox";
			this.SubtractedBox.Size = new System.Drawing.Size(66, 22);
			this.SubtractedBox.TabIndex = 12;
			this.SubtractedBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.SubtractedBox.TextChanged += new System.EventHandler(this.SubtractionBox_TextChanged);
			// 
			// None
			// 
			this.None.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.None.Location = new System.Drawing.Point(12, 192);
			this.None.Name = "None";
			this.None.Size = new System.Drawing.Size(200, 22);
			this.None.TabIndex = 13;
			this.None.Text = "无";
			this.None.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.None.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
			// 
			// Negated
			// 
			this.Negated.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Negated.Location = new System.Drawing.Point(12, 222);
			this.Negated.Name = "Negated";
			this.Negated.Size = new System.Drawing.Size(272, 24);
			this.Negated.TabIndex = 14;
			this.Negated.Text = "非(&N): \\W \\D \\S \\P{} [^]";
			this.toolTip.SetToolTip(this.Negated, "匹配所选类别以外的任意字符");
			this.Negated.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Negated.CheckedChanged += new System.EventHandler(this.Negated_CheckedChanged);
			// 
			// CharactersControl
			// 
			this.Caption = " Character Class";
			this.Controls.Add(this.groupBox1);
			this.Name = "CharactersControl";
			this.Size = new System.Drawing.Size(294, 257);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void Negated_CheckedChanged(object sender, System.EventArgs e)
		{
			// Not is not a radio button and has no box, so a change to it rebuilds the text
			// directly.
			FormatResults();
		}

		/// <summary>
		/// Typing in a box chooses the box's kind of class.
		/// </summary>
		private void NamedBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Named);
		}

		private void SpecificBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Specific);
		}

		private void SpecifiedBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Specified);
		}

		private void SubtractionBox_TextChanged(object sender, System.EventArgs e)
		{
			Choose(Subtraction);
		}

		public override void Reset()
		{
			Quietly = true;
			SpecificBox.Text = "a";
			NamedBox.Text = "L";
			SpecifiedBox.Text = "a-z";
			BaseBox.Text = "a-z";
			SubtractedBox.Text = "aeiou";
			Negated.Checked = false;
			Alphanumeric.Checked = true;
			Quietly = false;
			// Runs even when nothing changed, since no change event then fires.
			FormatResults();
		}

		/// <summary>
		/// Takes a Character, a SpecialCharacter of CharType.specificChar ("." or one of the
		/// letters w W d D s S), a CharacterClass or a NamedClass.
		/// </summary>
		public override void Set(Element element)
		{
			Quietly = true;
			// Cleared first because the Character branch never sets it, so a Character is not left
			// negated from an earlier element.
			Negated.Checked = false;
			if (element is SpecialCharacter)
			{
				string c = ((SpecialCharacter) element).TheCharacter;
				// Lowercased so that "D" and "d" both pick Digit; anything else, such as ".",
				// picks Anything.
				switch (c.ToLower())
				{
					case "w":
						Alphanumeric.Checked = true;
						break;
					case "d":
						Digit.Checked = true;
						break;
					case "s":
						Whitespace.Checked = true;
						break;
					default:
						Anything.Checked = true;
						break;
				}
				// The capital letter is the negated class.
				Negated.Checked = c != c.ToLower();
			}
			else if (element is CharacterClass)
			{
				CharacterClass cc = (CharacterClass) element;
				// A non-null Subtracted selects subtraction, with Contents as the base set.
				if (cc.Subtracted != null)
				{
					BaseBox.Text = cc.Contents;
					SubtractedBox.Text = cc.Subtracted;
					Subtraction.Checked = true;
				}
				else
				{
					SpecifiedBox.Text = cc.Contents;
					Specified.Checked = true;
				}
				Negated.Checked = cc.Negated;
			}
			else if (element is NamedClass)
			{
				NamedBox.Text = ((NamedClass) element).Name;
				Named.Checked = true;
				Negated.Checked = ((NamedClass) element).Negated;
			}
			else if (element is Character)
			{
				string c = ((Character) element).TheCharacter;
				// An escaped character such as \. is shown as the character itself.
				if (c.Length == 2 && c[0] == '\\')
					c = c.Substring(1);
				// For "\." the box gets ".", which FormatResults escapes back to "\.". A
				// two-character "\\" likewise comes back through a single backslash.
				SpecificBox.Text = c;
				Specific.Checked = true;
			}
			else
			{
				// Other element kinds only report the error. The code below still clears Quietly
				// and rebuilds Results from the unchanged choice, now with Not cleared.
				Utility.ExpressoError("Error trying to edit a character class");
			}
			Quietly = false;
			// One rebuild after all controls are set, since any FormatResults call made while
			// Quietly was on returned at once.
			FormatResults();
		}
	}
}
