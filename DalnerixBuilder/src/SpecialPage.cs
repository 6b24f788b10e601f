/*
 * Shows a special-character builder beside a repetitions builder and keeps the page's results box
 * equal to the special text followed by the repetition text. Either child raising ResultsChanged
 * rebuilds that text.
 */
using System;
using System.Windows.Forms;
namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for SpecialPage.
	/// </summary>
	public class SpecialPage : BuilderTabPageBase {
		private Dalnerix.Builder.SpecialControl special;
		private System.ComponentModel.IContainer components;
		private Dalnerix.Builder.RepetitionsControl repetitions;

		public SpecialPage() {
			// Children are reset before subscribing. The text is then composed once.
			InitializeComponent();
			// The page's own kind is fixed to Regex, matching the Type the designer gives both
			// children.
			Type = ResultsType.Regex;
			repetitions.Reset();
			special.Reset();
			// One handler serves both children, so whichever one changes, the whole text is
			// rebuilt from both current Results.
			special.ResultsChanged+=new BuilderEventHandler(Page_ResultsChanged);
			repetitions.ResultsChanged+=new BuilderEventHandler(Page_ResultsChanged);
			FormatResults();
		}

		/// <summary>
		/// Only the designer container is disposed here; the child controls are disposed through
		/// the base class.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void FormatResults() {
			// "\t" followed by "+" gives "\t+". This overwrites manual edits, and CursorIndex is
			// not updated here.
			ResultsBox.Text = special.Results + repetitions.Results;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.special = new Dalnerix.Builder.SpecialControl();
			this.repetitions = new Dalnerix.Builder.RepetitionsControl();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// special
			// 
			this.special.Caption = "a Special Character";
			this.special.CursorIndex = 0;
			this.special.Location = new System.Drawing.Point(9, 45);
			this.special.Name = "special";
			this.special.Results = "\\t";
			this.special.ShowToolTips = true;
			this.special.Size = new System.Drawing.Size(318, 207);
			this.special.TabIndex = 14;
			this.special.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// repetitions
			// 
			this.repetitions.Caption = "a Repetition";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(340, 35);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(234, 250);
			this.repetitions.TabIndex = 15;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// SpecialPage
			// 
			this.Controls.Add(this.special);
			this.Controls.Add(this.repetitions);
			this.Name = "SpecialPage";
			this.Size = new System.Drawing.Size(583, 306);
			this.Controls.SetChildIndex(this.repetitions, 0);
			this.Controls.SetChildIndex(this.special, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region event handlers
		/// <summary>
		/// The sender is ignored because FormatResults always reads both children.
		/// </summary>
		private void Page_ResultsChanged(object sender, BuilderEventArgs e) {
			FormatResults();
		}
		#endregion

		#region properties
		public bool ShowToolTips {
			set {
				// The page ToolTip is untouched. The getter reports only the repetitions control.
				repetitions.ShowToolTips	= value;
				special.ShowToolTips		= value;
			}
			get {
				return repetitions.ShowToolTips;
			}
		}
		#endregion
	}
}
