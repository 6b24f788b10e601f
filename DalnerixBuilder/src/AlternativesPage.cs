/*
 * Hosts an AlternativesControl on a builder tab page and mirrors the control's Results into the
 * inherited ResultsBox, so the page's insert button sends whatever the control last built.
 */
using System;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for AlternativesPage.
	/// </summary>
	public class AlternativesPage : BuilderTabPageBase {
		private Dalnerix.Builder.AlternativesControl alternatives;
		private System.ComponentModel.Container components;

		public AlternativesPage() {
			InitializeComponent();
			// Reset runs before the handler is attached, so its changes are not forwarded; two
			// lines down, the reset value is copied across once by hand.
			alternatives.Reset();
			Type = ResultsType.Regex;
			ResultsBox.Text = alternatives.Results;
			alternatives.ResultsChanged+=new BuilderEventHandler(Builder_ResultsChanged);
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.alternatives = new Dalnerix.Builder.AlternativesControl();
			this.SuspendLayout();
			// 
			// alternatives
			// 
			this.alternatives.Caption = "a List of Alternatives";
			this.alternatives.CursorIndex = 0;
			this.alternatives.IsNewGroup = false;
      this.alternatives.Location = new System.Drawing.Point(89, 35);
			this.alternatives.Name = "alternatives";
			this.alternatives.Results = "";
			this.alternatives.Size = new System.Drawing.Size(318, 270);
			this.alternatives.TabIndex = 14;
			this.alternatives.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// AlternativesPage
			// 
			this.Controls.Add(this.alternatives);
			this.Name = "AlternativesPage";
			this.Controls.SetChildIndex(this.alternatives, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region properties
		public bool ShowToolTips {
			set {
				alternatives.ShowToolTips = value;
			}
			get {
				return alternatives.ShowToolTips;
			}
		}
		#endregion
	}
}
