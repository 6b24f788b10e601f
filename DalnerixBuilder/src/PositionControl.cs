/*
 * Shows the zero-width regex anchors as a set of radio buttons and keeps Results equal to the
 * token of the checked button. Every button is wired to ZeroWidth_CheckedChanged, which passes the
 * checked button's Name to FormatResult. Set maps a parsed SpecialCharacter back onto a button,
 * and Reset selects the start-of-line anchor. Set and Reset both work only by checking buttons, so
 * Results changes only through the CheckedChanged path.
 */
namespace Dalnerix.Builder
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using RegDecoder;

    public class PositionControl : BuilderBase
    {
        private System.Windows.Forms.RadioButton Begin;
        private System.Windows.Forms.RadioButton BeginAll;
        private System.Windows.Forms.RadioButton BeginSearch;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton End;
        private System.Windows.Forms.RadioButton EndAll;
        private System.Windows.Forms.RadioButton EndString;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton NotWord;
        private System.Windows.Forms.GroupBox PositionGrp;
        private System.Windows.Forms.RadioButton Word;

        private void Control_MouseEnter(object sender, System.EventArgs e)
        {
            // The cast holds because this handler is attached only to controls in
            // InitializeComponent.
            this.Control_MouseEnter((Control)sender);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cases match the radio buttons' Name values, so renaming a button breaks the mapping.
        /// An unknown name sets Results to an empty string.
        /// </summary>
        private void FormatResult(string name)
        {
            string result = "";
            switch (name)
            {                
                case "Begin":
                    result = "^";
                    break;
                case "End":
                    result = "$";
                    break;
                case "BeginAll":
                    // Verbatim strings keep the backslash, so Results receives the two characters
                    // of each escape, such as \A.
                    result = @"\A";
                    break;
                case "EndAll":
                    result = @"\Z";
                    break;
                case "EndString":
                    result = @"\z";
                    break;
                case "BeginSearch":
                    result = @"\G";
                    break;
                case "Word":
                    result = @"\b";
                    break;
                case "NotWord":
                    result = @"\B";
                    break;
                default:
                    MessageBox.Show("Oops!");
                    break;
            }

            this.Results = result;
        }
        
        /// <summary>
        /// All eight buttons sit in PositionGrp, so checking one clears the rest. Point is a
        /// struct, so each Location assignment stores pt's current value, and later changes to pt.X
        /// and pt.Y move only the controls assigned after them.
        /// </summary>
        private void InitializeComponent()
        {
            Word = new System.Windows.Forms.RadioButton();
            End = new System.Windows.Forms.RadioButton();
            Begin = new System.Windows.Forms.RadioButton();
            PositionGrp = new System.Windows.Forms.GroupBox();
            NotWord = new System.Windows.Forms.RadioButton();
            BeginSearch = new System.Windows.Forms.RadioButton();
            EndString = new System.Windows.Forms.RadioButton();
            EndAll = new System.Windows.Forms.RadioButton();
            BeginAll = new System.Windows.Forms.RadioButton();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            this.PositionGrp.SuspendLayout();
            this.SuspendLayout();

            Word.FlatStyle = System.Windows.Forms.FlatStyle.System;
            System.Drawing.Point pt = new System.Drawing.Point(16, 216);
            this.Word.Location = pt;
            this.Word.Name = "Word";
            this.Word.Size = new System.Drawing.Size(220, 24);
            this.Word.TabIndex = 34;
            this.Word.Text = @"单词边界 \b";
            this.toolTip.SetToolTip(this.Word, @"\b means backspace only within character class [] or replacement string");
            this.Word.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Word.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            End.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.X = 16;
            pt.Y = 64;
            this.End.Location = pt;
            this.End.Name = "End";
            this.End.Size = new System.Drawing.Size(160, 24);
            this.End.TabIndex = 28;
            this.End.Text = "字符串尾或者行尾 $";
            this.toolTip.SetToolTip(this.End, "End of line if multiline is set");
            this.End.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.End.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            Begin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.X = 16;
            pt.Y = 40;
            this.Begin.Location = pt;
            this.Begin.Name = "Begin";
            this.Begin.Size = new System.Drawing.Size(188, 24);
            this.Begin.TabIndex = 27;
            this.Begin.Text = "字符串头或者行头 ^";
            this.toolTip.SetToolTip(this.Begin, "Beginning of line if multiline is set");
            this.Begin.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Begin.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            this.PositionGrp.Controls.Add(this.NotWord);
            this.PositionGrp.Controls.Add(this.Word);
            this.PositionGrp.Controls.Add(this.BeginSearch);
            this.PositionGrp.Controls.Add(this.EndString);
            this.PositionGrp.Controls.Add(this.EndAll);
            this.PositionGrp.Controls.Add(this.BeginAll);
            this.PositionGrp.Controls.Add(this.End);
            this.PositionGrp.Controls.Add(this.Begin);
            this.PositionGrp.Controls.Add(label2);
            this.PositionGrp.Controls.Add(label1);
            this.PositionGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PositionGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PositionGrp.Location = new System.Drawing.Point(0, 0);
            this.PositionGrp.Name = "PositionGrp";
            this.PositionGrp.Size = new System.Drawing.Size(279, 272);
            this.PositionGrp.TabIndex = 5;
            this.PositionGrp.TabStop = false;
            this.PositionGrp.Text = "匹配指定位置";
            NotWord.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.X = 16;
            pt.Y = 240;
            this.NotWord.Location = pt;
            this.NotWord.Name = "NotWord";
            this.NotWord.Size = new System.Drawing.Size(232, 24);
            this.NotWord.TabIndex = 35;
            this.NotWord.Text = @"非单词边界 \B";
            this.NotWord.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.NotWord.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            this.BeginSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.Y = 192;
            pt.X = 16;
            this.BeginSearch.Location = pt;
            this.BeginSearch.Name = "BeginSearch";
            this.BeginSearch.Size = new System.Drawing.Size(220, 24);
            this.BeginSearch.TabIndex = 33;
            this.BeginSearch.Text = @"当前搜索开始 \G";
            this.BeginSearch.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.BeginSearch.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            this.EndString.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.Y = 168;
            pt.X = 16;
            this.EndString.Location = pt;
            this.EndString.Name = "EndString";
            this.EndString.Size = new System.Drawing.Size(120, 24);
            this.EndString.TabIndex = 32;
            this.EndString.Text = @"字符串尾 \&z";
            this.EndString.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.EndString.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            this.EndAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.Y = 144;
            pt.X = 16;
            this.EndAll.Location = pt;
            this.EndAll.Name = "EndAll";
            this.EndAll.Size = new System.Drawing.Size(257, 24);
            this.EndAll.TabIndex = 31;
            this.EndAll.Text = @"字符串结尾或者新行尾部前 \Z";
            this.EndAll.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.EndAll.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            this.BeginAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.Y = 120;
            pt.X = 16;
            this.BeginAll.Location = pt;
            this.BeginAll.Name = "BeginAll";
            this.BeginAll.Size = new System.Drawing.Size(208, 24);
            this.BeginAll.TabIndex = 30;
            this.BeginAll.Text = @"字符串开始 \A";
            this.BeginAll.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.BeginAll.CheckedChanged += new System.EventHandler(this.ZeroWidth_CheckedChanged);
            label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.Y = 24;
            pt.X = 8;
            label2.Location = pt;
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(168, 23);
            label2.TabIndex = 26;
            label2.Text = "依赖于多行选项:";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            pt.Y = 104;
            pt.X = 8;
            label1.Location = pt;
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(168, 23);
            label1.TabIndex = 29;
            label1.Text = "忽略多行选项的:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            base.Caption = "a Special Character";
            this.Controls.Add(this.PositionGrp);
            base.Name = "PositionControl";
            this.Size = new System.Drawing.Size(279, 272);
            this.PositionGrp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public PositionControl()
        {
            // No button is checked here, so Results keeps the base's initial value until Reset or
            // Set runs.
            this.InitializeComponent();
        }
                
        /// <summary>
        /// If Begin is already checked, no CheckedChanged fires and Results keeps its current
        /// value.
        /// </summary>
        public override void Reset() {
            this.Begin.Checked = true;
        }
        
        /// <summary>
        /// TheCharacter holds the bare letter for A, Z, G, z, b and B, but the literal symbol for ^
        /// and $. Checking a button here raises CheckedChanged, which also updates Results. An
        /// element that is not a SpecialCharacter throws InvalidCastException.
        /// </summary>
        public override void Set(Element element) {
            SpecialCharacter sc = (SpecialCharacter)element;

            // The match is case-sensitive, which is what tells "Z" from "z" and "b" from "B".
            switch (sc.TheCharacter) {
                case "^":
                    this.Begin.Checked = true;
                    break;
                case @"A":
                    BeginAll.Checked = true;
                    break;
                case "$":
                    this.End.Checked = true;
                    break;
                case "Z":
                    this.EndAll.Checked = true;
                    break;
                case "G":
                    this.BeginSearch.Checked = true;
                    break;
                case @"z":
                    this.EndString.Checked = true;
                    break;
                case "b":
                    this.Word.Checked = true;
                    break;
                case @"B":
                    this.NotWord.Checked = true;
                    break;
                default:
                    // No button changes on this path, so Results keeps its previous token.
                    Utility.ExpressoError("Error trying to edit a position character");
                    break;
            }
        }


        /// <summary>
        /// Every selection change raises this twice, once for the button losing its check and once
        /// for the button gaining it. Only the checked button writes Results, so Results always
        /// ends with the new token.
        /// </summary>
        private void ZeroWidth_CheckedChanged(object sender, System.EventArgs e) {
            // Only radio buttons are wired to this handler, so the cast holds.
            RadioButton src = (RadioButton)sender;

            if (src.Checked)
                FormatResult(src.Name);
        }
    }
}
