/*
 * Lets the user pick a regular-expression quantifier and writes it as text into Results. Every
 * radio button's CheckedChanged event goes to RepetitionChanged. That handler records the choice
 * in Repetition, enables the n and m boxes and the Lazy box, then calls FormatResult. The n and m
 * handlers keep n no greater than m and recompute whether Lazy is allowed before rebuilding the
 * text. Set loads a decoded RegDecoder.Element by checking the matching button and filling n and
 * m, which fires the same handlers.
 */
namespace Dalnerix.Builder {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

/// <summary>
/// Grammar for specifying repetitions
/// </summary>
public class RepetitionsControl : Dalnerix.Builder.BuilderBase {
private System.Windows.Forms.GroupBox groupBox2;
private System.Windows.Forms.RadioButton ZeroOrOne;
private System.Windows.Forms.RadioButton OneOrMore;
private System.Windows.Forms.RadioButton Any;
private System.Windows.Forms.RadioButton Once;
private System.Windows.Forms.CheckBox Lazy;
private System.Windows.Forms.GroupBox groupBox1;
private System.Windows.Forms.Label label2;
private System.Windows.Forms.Label label1;
private System.Windows.Forms.RadioButton FromNtoM;
private System.Windows.Forms.RadioButton AtLeastN;
private System.Windows.Forms.NumericUpDown MBox;
private System.Windows.Forms.NumericUpDown NBox;
private System.Windows.Forms.RadioButton ExactlyN;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The last radio button that became checked. The buttons sit in two different group boxes,
        /// so WinForms does not uncheck across them; this field lets the code do it.
        /// </summary>
        private System.Windows.Forms.RadioButton PreviousButton;
        /// <summary>
        /// The current quantifier kind. Only RepetitionChanged writes it, and FormatResult reads
        /// it.
        /// </summary>
        private Repetitions Repetition;
        public string Value;
        /// <summary>
        /// Creates a new instance of RepetitionsControl, a control for specifiying repetitions
        /// </summary>
        public RepetitionsControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Display the regular expression for this grammar element
        /// </summary>
        private void FormatResult() {
            string text, n, m;
            string lazy;
            
            n = NBox.Value.ToString();
            m = MBox.Value.ToString();

            // The lazy suffix is added only when the box is both checked and enabled, so a checked
            // but disabled box adds nothing. Example: AtLeastN with n=2 and Lazy checked gives
            // "{2,}?".
            if (Lazy.Checked && Lazy.Enabled)
                lazy = "?";
            else
                lazy = "";

            switch (Repetition) {
                case Repetitions.One:       // matches one character
                    text = ""; break;

                case Repetitions.Any:       // matches any number of times
                    text = "*" + lazy; break;

                case Repetitions.OneOrMore: // matches at least once
                    text = "+" + lazy; break;

                case Repetitions.ZeroOrOne: // matches at most once, where text is optional
                    text = "?" + lazy; break;

                case Repetitions.N:         // matches strings of length n exactly
                    // An exact count never takes the lazy suffix, matching Lazy being disabled for
                    // ExactlyN.
                    text = "{" + n + "}"; break;

                case Repetitions.AtLeastN:  // matches strings whose length is at least n
                    text = "{" + n + ",}" + lazy; break;

                case Repetitions.FromNToM:  // matches strings whose length is from n to m, inclusive
                    // Example: n=1 and m=3 without Lazy gives "{1,3}".
                    text = "{" + n + "," + m + "}" + lazy; break;

                default:
                    text = "";
                    MessageBox.Show("Oops!"); break;
            }
            
            Results = text;
        }

        private void InitializeComponent() {
            groupBox2 = new System.Windows.Forms.GroupBox();
            ZeroOrOne = new System.Windows.Forms.RadioButton();
            OneOrMore = new System.Windows.Forms.RadioButton();
            Any = new System.Windows.Forms.RadioButton();
            Once = new System.Windows.Forms.RadioButton();
            Lazy = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            FromNtoM = new System.Windows.Forms.RadioButton();
            AtLeastN = new System.Windows.Forms.RadioButton();
            MBox = new System.Windows.Forms.NumericUpDown();
            NBox = new System.Windows.Forms.NumericUpDown();
            ExactlyN = new System.Windows.Forms.RadioButton();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(MBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(NBox)).BeginInit();
            this.SuspendLayout();
            groupBox2.Controls.Add(this.ZeroOrOne);
            groupBox2.Controls.Add(this.OneOrMore);
            groupBox2.Controls.Add(this.Any);
            groupBox2.Controls.Add(this.Once);
            groupBox2.Controls.Add(this.Lazy);
            groupBox2.Controls.Add(this.groupBox1);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            groupBox2.Location = new System.Drawing.Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(233, 250);
            groupBox2.TabIndex = 5;
            groupBox2.TabStop = false;
            groupBox2.Text = "重复(&T)";
            toolTip.SetToolTip(groupBox2, "Set the number of repetitions");
            this.ZeroOrOne.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ZeroOrOne.Location = new System.Drawing.Point(24, 120);
            this.ZeroOrOne.Name = "ZeroOrOne";
            this.ZeroOrOne.Size = new System.Drawing.Size(122, 24);
            this.ZeroOrOne.TabIndex = 3;
            this.ZeroOrOne.TabStop = true;
            this.ZeroOrOne.Text = "最多匹配一次(&Z) ?";
            toolTip.SetToolTip(ZeroOrOne, "Matches zero or one occurrence");
            this.ZeroOrOne.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ZeroOrOne.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            this.OneOrMore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OneOrMore.Location = new System.Drawing.Point(24, 94);
            this.OneOrMore.Name = "OneOrMore";
            this.OneOrMore.Size = new System.Drawing.Size(104, 24);
            this.OneOrMore.TabIndex = 2;
            this.OneOrMore.TabStop = true;
            this.OneOrMore.Text = "至少一次(&M) +";
            toolTip.SetToolTip(OneOrMore, "至少匹配一次");
            this.OneOrMore.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.OneOrMore.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            this.Any.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Any.Location = new System.Drawing.Point(24, 68);
            this.Any.Name = "Any";
            this.Any.Size = new System.Drawing.Size(104, 24);
            this.Any.TabIndex = 1;
            this.Any.TabStop = true;
            this.Any.Text = "任意次数 *";
            toolTip.SetToolTip(Any, "任意次数（包括未匹配到）");
            this.Any.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Any.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            this.Once.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Once.Location = new System.Drawing.Point(24, 42);
            this.Once.Name = "Once";
            this.Once.Size = new System.Drawing.Size(104, 24);
            this.Once.TabIndex = 0;
            this.Once.TabStop = true;
            this.Once.Text = "仅一次";
            toolTip.SetToolTip(Once, "Matches only a single character");
            this.Once.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Once.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            this.Lazy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Lazy.Location = new System.Drawing.Point(8, 16);
            this.Lazy.Name = "Lazy";
            this.Lazy.Size = new System.Drawing.Size(152, 24);
            this.Lazy.TabIndex = 7;
            this.Lazy.Text = "尽可能少匹配 ?";
            toolTip.SetToolTip(Lazy, "懒匹配");
            this.Lazy.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.Lazy.CheckedChanged += new System.EventHandler(this.CheckChanged);
            groupBox1.Controls.Add(MBox);
            groupBox1.Controls.Add(NBox);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(FromNtoM);
            groupBox1.Controls.Add(AtLeastN);
            groupBox1.Controls.Add(ExactlyN);
            groupBox1.Location = new System.Drawing.Point(8, 144);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(219, 96);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(120, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 23);
            this.label2.TabIndex = 10;
            this.label2.Text = "&m";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(120, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 23);
            this.label1.TabIndex = 8;
            this.label1.Text = "&n";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FromNtoM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.FromNtoM.Location = new System.Drawing.Point(8, 64);
            this.FromNtoM.Name = "FromNtoM";
            this.FromNtoM.Size = new System.Drawing.Size(169, 24);
            this.FromNtoM.TabIndex = 6;
            this.FromNtoM.TabStop = true;
            this.FromNtoM.Text = "出现n次到m次之间";
            toolTip.SetToolTip(FromNtoM, "出现n次到m次之间");
            this.FromNtoM.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.FromNtoM.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            this.AtLeastN.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AtLeastN.Location = new System.Drawing.Point(8, 40);
            this.AtLeastN.Name = "AtLeastN";
            this.AtLeastN.Size = new System.Drawing.Size(104, 24);
            this.AtLeastN.TabIndex = 5;
            this.AtLeastN.TabStop = true;
            this.AtLeastN.Text = "至少(&L) n {n,}";
            toolTip.SetToolTip(AtLeastN, "至少出现N次");
            this.AtLeastN.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.AtLeastN.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            MBox.Enabled = false;
            MBox.Location = new System.Drawing.Point(156, 41);
            MBox.Minimum = new decimal(new int[] {
                                                     1,
                                                     0,
                                                     0,
                                                     0});
            MBox.Name = "MBox";
            MBox.Size = new System.Drawing.Size(48, 22);
            MBox.TabIndex = 11;
            MBox.Value = new decimal(new int[] {
                                                   3,
                                                   0,
                                                   0,
                                                   0});
            MBox.ValueChanged += new System.EventHandler(this.MBox_ValueChanged);
            MBox.Validated += new System.EventHandler(this.MBox_Validated);
            NBox.Enabled = false;
            NBox.Location = new System.Drawing.Point(156, 17);
            NBox.Name = "NBox";
            NBox.Size = new System.Drawing.Size(48, 22);
            NBox.TabIndex = 9;
            NBox.Value = new decimal(new int[] {
                                                   1,
                                                   0,
                                                   0,
                                                   0});
            NBox.ValueChanged += new System.EventHandler(this.NBox_ValueChanged);
            NBox.Validated += new System.EventHandler(this.NBox_Validated);
            ExactlyN.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ExactlyN.Location = new System.Drawing.Point(8, 16);
            ExactlyN.Name = "ExactlyN";
            ExactlyN.Size = new System.Drawing.Size(104, 24);
            ExactlyN.TabIndex = 4;
            ExactlyN.TabStop = true;
            ExactlyN.Text = "精确次数(&X) n {n}";
            toolTip.SetToolTip(ExactlyN, "Matches a string of n repetitions of the character");
            ExactlyN.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            ExactlyN.CheckedChanged += new System.EventHandler(this.RepetitionChanged);
            this.Caption = "a Repetition";
            this.Controls.Add(groupBox2);
            this.Name = "RepetitionsControl";
            this.Size = new System.Drawing.Size(233, 250);
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(MBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(NBox)).EndInit();
            this.ResumeLayout(false);
        }
        #region Event handlers
        private void Control_MouseEnter(object sender, System.EventArgs e) {
            Control_MouseEnter((Control)sender);
        }
        private void MBox_ValueChanged(object sender, System.EventArgs e) {
            // Keeps n no greater than m. Lowering NBox here fires NBox_ValueChanged, which formats
            // once more. Lazy is turned off when the range has collapsed to a single count or
            // ExactlyN is chosen, because a fixed count leaves nothing for laziness to change.
            if (MBox.Value < NBox.Value) NBox.Value = MBox.Value;
            if ((NBox.Value == MBox.Value && FromNtoM.Checked) || ExactlyN.Checked)
                Lazy.Enabled = false;
            else
                Lazy.Enabled = true;
            FormatResult();
        }
        private void NBox_ValueChanged(object sender, System.EventArgs e) {
            // Mirrors MBox_ValueChanged: raising n above m drags m up with it.
            if (NBox.Value > MBox.Value) MBox.Value = NBox.Value;
            if ((NBox.Value == MBox.Value && FromNtoM.Checked) || ExactlyN.Checked)
                Lazy.Enabled = false;
            else
                Lazy.Enabled = true;
            FormatResult();
        }
        private void NBox_Validated(object sender, System.EventArgs e) {
            NBox.Value.ToString();
        }
        private void MBox_Validated(object sender, System.EventArgs e) {
            MBox.Value.ToString();
        }
        private void RepetitionChanged(object sender, System.EventArgs e) {
            RadioButton r = (RadioButton)sender;

            // This runs for both the unchecking and the checking event. The boxes are enabled only
            // for the three count modes.
            NBox.Enabled = ExactlyN.Checked | AtLeastN.Checked | FromNtoM.Checked;
            MBox.Enabled = NBox.Enabled;

            // The event from the button being unchecked stops here after refreshing which controls
            // are enabled.
            if (r.Checked) {
                // Unchecking the previous button fires this handler again, with r.Checked false.
                if (PreviousButton != null) PreviousButton.Checked = false;
                PreviousButton = r;

                // Resets Lazy to enabled before the switch, so a mode that disabled it earlier
                // does not leave it disabled.
                Lazy.Enabled = true;

                // These cases match on control Name values, which must agree with the names set in
                // InitializeComponent.
                switch(r.Name) {
                    case "Once":
                        Repetition = Repetitions.One;
                        Lazy.Enabled = false;
                        break;
                    case "Any":
                        Repetition = Repetitions.Any;
                        break;
                    case "OneOrMore":
                        Repetition = Repetitions.OneOrMore;
                        break;
                    case "ZeroOrOne":
                        Repetition = Repetitions.ZeroOrOne;
                        break;
                    case "ExactlyN":
                        Repetition = Repetitions.N;
                        Lazy.Enabled = false;
                        break;
                    case "AtLeastN":
                        Repetition = Repetitions.AtLeastN;
                        break;
                    case "FromNtoM":
                        Repetition = Repetitions.FromNToM;
                        // Example: n=3 and m=3 gives "{3,3}" with Lazy disabled.
                        if (NBox.Value == MBox.Value) Lazy.Enabled = false;
                        break;
                    default:
                        MessageBox.Show("Oops!");
                        break;
                }
                FormatResult();
            }
        }
        private void CheckChanged(object sender, System.EventArgs e) {
            FormatResult();
        }
        #endregion

        /// <summary>
        /// Re-initializes the control
        /// </summary>
        public override void Reset() {
            // Checking Once fires RepetitionChanged, which leaves Results empty.
            Once.Checked = true;
        }
		public override void Set(RegDecoder.Element element) {
			
			// Setting Lazy first fires CheckChanged, which formats using the old Repetition; the
			// later steps overwrite that text.
			Lazy.Checked = element.AsFewAsPossible;
			
			switch(element.RepeatType) {
				
				case RegDecoder.Repeat.Any:
					Any.Checked = true;
					break;
					
				case RegDecoder.Repeat.AtLeastOnce:
					AtLeastN.Checked = true;
					
					// NumericUpDown throws ArgumentOutOfRangeException if element.n lies outside
					// the box's Minimum and Maximum.
					NBox.Value = element.n;
					break;
					
				case RegDecoder.Repeat.Range:
					FromNtoM.Checked = true;
				
					// NBox is set before MBox. If element.n is above the current m,
					// NBox_ValueChanged raises MBox before it receives element.m.
					NBox.Value = element.n;
					MBox.Value = element.m;
					break;

				case RegDecoder.Repeat.Specific:
					ExactlyN.Checked = true;
				
					NBox.Value = element.n;
					break;
					
				case RegDecoder.Repeat.Once:
					Once.Checked = true;
					break;


				case RegDecoder.Repeat.One_Or_None:
					ZeroOrOne.Checked = true;
					break;
				
				case RegDecoder.Repeat.Some:
					OneOrMore.Checked = true;
					break;

			}


			// A final format covers the case where the target button was already checked, so no
			// CheckedChanged event fired.
			FormatResult();
		}
    }
}
