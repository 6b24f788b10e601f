/*
 * Builds a regex group followed by an optional repetition suffix and shows the combined text, with
 * a caret position, in the page's ResultsBox. GroupsControl and RepetitionsControl each raise
 * ResultsChanged. Every change rebuilds the whole text through FormatResults, so the box always
 * matches the current choice in both controls.
 */
using System;
using System.Windows.Forms;
namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for GroupsPage.
	/// </summary>
	public class GroupsPage : BuilderTabPageBase {
		private Dalnerix.Builder.GroupsControl groups;
		private System.ComponentModel.IContainer components;
		private Dalnerix.Builder.RepetitionsControl repetitions;

		public GroupsPage() {
			// Children are reset before subscribing. The text is then composed once.
			InitializeComponent();
			Type = ResultsType.Regex;
			repetitions.Reset();
			groups.Reset();
			groups.ResultsChanged+=new BuilderEventHandler(Page_ResultsChanged);
			repetitions.ResultsChanged+=new BuilderEventHandler(Page_ResultsChanged);
			FormatResults();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void FormatResults() {
			// "(?:)" followed by "+" gives "(?:)+", and the caret goes back over "+" and ")" so
			// that Insert leaves it inside the parentheses.
			ResultsBox.Text = groups.Results + repetitions.Results;
			// CursorIndex counts back from the end of the text, so the repetition's length is
			// added to the group's count. For example, "(?<Name>)" with caret 1 followed by "*"
			// gives caret 2, which is just before ")".
			CursorIndex = groups.CursorIndex + repetitions.Results.Length;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.groups = new Dalnerix.Builder.GroupsControl();
			this.repetitions = new Dalnerix.Builder.RepetitionsControl();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// groups
			// 
			this.groups.Caption = "a Group";
			this.groups.CursorIndex = 1;
			this.groups.Location = new System.Drawing.Point(9, 31);
			this.groups.Name = "groups";
			this.groups.Results = "(?<Name>)";
			this.groups.ShowToolTips = true;
			this.groups.Size = new System.Drawing.Size(289, 270);
			this.groups.TabIndex = 14;
			this.groups.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// repetitions
			// 
			this.repetitions.Caption = "a Repetition";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(312, 35);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(234, 250);
			this.repetitions.TabIndex = 15;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// GroupsPage
			// 
			this.Controls.Add(this.groups);
			this.Controls.Add(this.repetitions);
			this.Name = "GroupsPage";
			this.Size = new System.Drawing.Size(555, 306);
			this.Controls.SetChildIndex(this.repetitions, 0);
			this.Controls.SetChildIndex(this.groups, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region event handlers
		private void Page_ResultsChanged(object sender, BuilderEventArgs e) {
			FormatResults();
		}
		#endregion

		#region properties
		public bool ShowToolTips {
			set {
				// The page ToolTip is untouched. The getter reports only the repetitions control.
				repetitions.ShowToolTips	= value;
				groups.ShowToolTips			= value;
			}
			get {
				return repetitions.ShowToolTips;
			}
		}
		#endregion
	}
}
