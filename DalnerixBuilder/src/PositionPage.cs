using System;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for PositionPage.
	/// </summary>
	public class PositionPage : BuilderTabPageBase {
		private Dalnerix.Builder.PositionControl position;
		private System.ComponentModel.Container components;

		public PositionPage() {
			// Reset runs before the handler is attached, so the initial text is copied by hand.
			// A position matches no text, so the page has no repetitions control.
			InitializeComponent();
			position.Reset();
			Type = ResultsType.Regex;
			ResultsBox.Text = position.Results;
			position.ResultsChanged+=new BuilderEventHandler(Builder_ResultsChanged);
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
			this.position = new Dalnerix.Builder.PositionControl();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// position
			// 
			this.position.Caption = "a Position";
			this.position.CursorIndex = 0;
			this.position.Location = new System.Drawing.Point(120, 33);
			this.position.Name = "position";
			this.position.Results = "^";
			this.position.ShowToolTips = true;
			this.position.Size = new System.Drawing.Size(279, 272);
			this.position.TabIndex = 14;
			this.position.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// PositionPage
			// 
			this.Controls.Add(this.position);
			this.Name = "PositionPage";
			this.Size = new System.Drawing.Size(520, 306);
			this.Controls.SetChildIndex(this.position, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region properties
		/// <summary>
		/// Touches only the child control's tips, not the page ToolTip.
		/// </summary>
		public bool ShowToolTips {
			set {
				position.ShowToolTips = value;
			}
			get {
				return position.ShowToolTips;
			}
		}
		#endregion
	}
}
