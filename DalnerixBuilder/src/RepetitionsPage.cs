/*
 * Builds a quantified regex item: the text typed in ElementBox followed by the quantifier that the
 * embedded RepetitionsControl reports, optionally wrapped in a non-capturing group. Edits to the
 * element, toggling Enclose and each ResultsChanged from the child all call FormatResults, which
 * rebuilds the inherited ResultsBox from scratch. The base page's Insert button then sends that
 * text as a Regex insertion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for RepetitionsPage.
	/// </summary>
	public class RepetitionsPage : BuilderTabPageBase {
		private System.ComponentModel.Container components = null;
		private Dalnerix.Builder.RepetitionsControl repetitions;

		#region local vars
		private System.Windows.Forms.TextBox ElementBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox Enclose;
		private System.Windows.Forms.TextBox textBox1;
		#endregion
		
		/// <summary>
		/// Reset runs before FormatResults so the first text shows the reset repetition.
		/// </summary>
		public RepetitionsPage() {
			InitializeComponent();
			repetitions.Reset();
			// Regex makes the inherited Insert button raise RegexInsert rather than ReplaceInsert.
			Type = ResultsType.Regex;
			FormatResults();
		}

		#region event handlers
		/// <summary>
		/// Reads repetitions.Results instead of e, so the child's CursorIndex is not carried over
		/// to the page.
		/// </summary>
		private void repetitions_ResultsChanged(object sender, BuilderEventArgs e) {
			FormatResults();
		}

		/// <summary>
		/// Adapts the EventHandler signature to the base Control overload.
		/// </summary>
		private void Control_MouseEnter(object sender, System.EventArgs e) {
			Control_MouseEnter((Control)sender);
		}

		private void ElementOrEnclose_Changed(object sender, System.EventArgs e) {
			FormatResults();
		}
		#endregion

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Overwrites manual edits and leaves CursorIndex unchanged. Element "ab" with "+" gives
		/// "(?:ab)+" when grouped, or "ab+" otherwise, where the quantifier binds only to "b".
		/// </summary>
		private void FormatResults() {
			if (UseNonCapturingGroup) {
				ResultsBox.Text = "(?:" + ElementBox.Text + ")" + repetitions.Results;
			} else {
				ResultsBox.Text = ElementBox.Text + repetitions.Results;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepetitionsPage));
			this.repetitions = new Dalnerix.Builder.RepetitionsControl();
			this.ElementBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.Enclose = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// repetitions
			// 
			this.repetitions.Caption = "a Repetition";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(34, 48);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(234, 250);
			this.repetitions.TabIndex = 14;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			this.repetitions.ResultsChanged += new BuilderEventHandler(this.repetitions_ResultsChanged);
			// 
			// ElementBox
			// 
			this.ElementBox.Location = new System.Drawing.Point(292, 208);
			this.ElementBox.Name = "ElementBox";
			this.ElementBox.Size = new System.Drawing.Size(160, 22);
			this.ElementBox.TabIndex = 15;
			this.ElementBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.ElementBox.TextChanged += new System.EventHandler(this.ElementOrEnclose_Changed);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(292, 190);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "需要重复的表达式项 ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(292, 56);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
      this.textBox1.Size = new System.Drawing.Size(176, 112);
			this.textBox1.TabIndex = 17;
			this.textBox1.Text = resources.GetString("textBox1.Text");
			// 
			// Enclose
			// 
			this.Enclose.Location = new System.Drawing.Point(292, 234);
			this.Enclose.Name = "Enclose";
			this.Enclose.Size = new System.Drawing.Size(192, 24);
			this.Enclose.TabIndex = 18;
			this.Enclose.Text = "&使用不捕捉组";
			this.tabToolTip.SetToolTip(this.Enclose, "Check this if you wish to repeat a subexpression");
			this.Enclose.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.Enclose.CheckedChanged += new System.EventHandler(this.ElementOrEnclose_Changed);
			// 
			// RepetitionsPage
			// 
			this.Controls.Add(this.Enclose);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ElementBox);
			this.Controls.Add(this.repetitions);
			this.Name = "RepetitionsPage";
			this.Controls.SetChildIndex(this.repetitions, 0);
			this.Controls.SetChildIndex(this.ElementBox, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.Controls.SetChildIndex(this.Enclose, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties
		public string Element {
			set {
				// TextChanged does not fire when the text is unchanged, so the explicit refresh
				// below is still needed.
				ElementBox.Text = value;
				FormatResults();
			}
			get {
				return ElementBox.Text;
			}
		}

		public bool ShowToolTips {
			set {
				// Sets both the child's tips and the page's own ToolTip.
				repetitions.ShowToolTips = value;
				ShowPageToolTips = value;
			}
			get {
				// Reports only the child's setting; the page ToolTip can differ if
				// ShowPageToolTips is set on its own.
				return repetitions.ShowToolTips;
			}
		}

		public bool UseNonCapturingGroup {
			set {
				// Checked raises CheckedChanged only on a real change, which reformats through
				// ElementOrEnclose_Changed.
				Enclose.Checked = value;
			}
			get {
				return Enclose.Checked;
			}
		}
		#endregion
	}
}
