/*
 * Combines a conditional builder and a repetition builder on two inner tabs into one builder whose
 * Results is the conditional text followed by the repetition text. A change in either child
 * rebuilds Results, and the inherited setter raises ResultsChanged to this control's own listeners
 * only when the joined text differs.
 */
using System;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for ConditionalMiniTab.
	/// </summary>
	public class ConditionalMiniTab : BuilderBase {
		private System.ComponentModel.Container components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage LeftPage;
		private Dalnerix.Builder.ConditionalControl conditional;
		private System.Windows.Forms.TabPage RepetitionsPage;
		private Dalnerix.Builder.RepetitionsControl repetitions;

		public ConditionalMiniTab() {
			InitializeComponent();
			Caption			= "a Conditional";
			CursorIndex		= 0;
			repetitions.Reset();
			conditional.Reset();
			
			// Attached after both Resets, so the reset changes do not reach FormatResults until
			// the explicit call below.
			conditional.ResultsChanged	+=new BuilderEventHandler(Page_ResultsChanged);
			repetitions.ResultsChanged	+=new BuilderEventHandler(Page_ResultsChanged);
			
			FormatResults();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void FormatResults() {
			Results = conditional.Results + repetitions.Results;
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.conditional = new Dalnerix.Builder.ConditionalControl();
			this.RepetitionsPage = new System.Windows.Forms.TabPage();
			this.repetitions = new Dalnerix.Builder.RepetitionsControl();
			this.tabControl1.SuspendLayout();
			this.LeftPage.SuspendLayout();
			this.RepetitionsPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.LeftPage);
			this.tabControl1.Controls.Add(this.RepetitionsPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(268, 294);
			this.tabControl1.TabIndex = 0;
			// 
			// LeftPage
			// 
			this.LeftPage.Controls.Add(this.conditional);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(260, 265);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "Conditional";
			// 
			// conditional
			// 
			this.conditional.Caption = "a Miscellaneous Item";
			this.conditional.CursorIndex = 0;
			this.conditional.Location = new System.Drawing.Point(11, 9);
			this.conditional.Name = "conditional";
			this.conditional.Results = "(?(expression)yes|no)";
			this.conditional.ShowToolTips = true;
			this.conditional.Size = new System.Drawing.Size(239, 246);
			this.conditional.TabIndex = 0;
			this.conditional.Type = Dalnerix.Builder.ResultsType.Regex;
			this.conditional.UsingNoClause = false;
			// 
			// RepetitionsPage
			// 
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(260, 265);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "Repetitions";
			// 
			// repetitions
			// 
			this.repetitions.Caption = "a Repetition";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(13, 7);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(234, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// ConditionalMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "ConditionalMiniTab";
			this.Size = new System.Drawing.Size(268, 294);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region event handlers
		private void Page_ResultsChanged(object sender, BuilderEventArgs e) {
			FormatResults();
		}
		#endregion

		#region base class overrides
		/// <summary>
		/// Both overrides show the conditional tab first, then load each child; each child's change
		/// flows back through Page_ResultsChanged.
		/// </summary>
		public override void Reset() {
			tabControl1.SelectedIndex = 0;
			conditional.Reset();
			repetitions.Reset();
		}

		public override void Set(RegDecoder.Element element) {
			tabControl1.SelectedIndex = 0;
			conditional.Set(element);
			repetitions.Set(element);
		}
		#endregion

		#region properties
		public string NoClause {
			get {
				return conditional.NoClause;
			}
		}

		public bool ShowMiniTabToolTips {
			set {
				conditional.ShowToolTips = value;
				repetitions.ShowToolTips = value;
			}
			get {
				// Only the repetition builder's state is reported; the setter drives both.
				return repetitions.ShowToolTips;
			}
		}

		public bool UsingNoClause {
			set {
				conditional.UsingNoClause	= value;
			}
			get {
				return conditional.UsingNoClause;
			}
		}
		#endregion
	}
}
