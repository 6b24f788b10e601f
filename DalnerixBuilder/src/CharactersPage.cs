/*
 * Joins a character-class builder and a repetition builder on one tab page, rebuilding ResultsBox
 * from both whenever either reports a change.
 */
using System;
using System.Windows.Forms;
namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for CharactersPage.
	/// </summary>
	public class CharactersPage : BuilderTabPageBase {
		private Dalnerix.Builder.CharactersControl characters;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private Dalnerix.Builder.RepetitionsControl repetitions;

		public CharactersPage() {
			InitializeComponent();
			Type = ResultsType.Regex;
			repetitions.Reset();
			characters.Reset();
			// Both children are reset before these handlers are attached, so the explicit
			// FormatResults below builds the first text.
			characters.ResultsChanged+=new BuilderEventHandler(Page_ResultsChanged);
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
			// Writes the box directly rather than through Builder_ResultsChanged, so CursorIndex
			// is left unchanged; for example, \w from characters and + from repetitions give \w+.
			ResultsBox.Text = characters.Results + repetitions.Results;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.characters = new Dalnerix.Builder.CharactersControl();
			this.repetitions = new Dalnerix.Builder.RepetitionsControl();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// characters
			// 
			this.characters.Caption = " Character Class";
			this.characters.CursorIndex = 0;
			this.characters.Location = new System.Drawing.Point(9, 31);
			this.characters.Name = "characters";
			this.characters.Results = "\\w";
			this.characters.ShowToolTips = true;
			this.characters.Size = new System.Drawing.Size(297, 259);
			this.characters.TabIndex = 14;
			this.characters.Type = Dalnerix.Builder.ResultsType.Regex;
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
			// CharactersPage
			// 
			this.Controls.Add(this.characters);
			this.Controls.Add(this.repetitions);
			this.Name = "CharactersPage";
			this.Size = new System.Drawing.Size(555, 306);
			this.Controls.SetChildIndex(this.repetitions, 0);
			this.Controls.SetChildIndex(this.characters, 0);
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
				repetitions.ShowToolTips	= value;
				characters.ShowToolTips		= value;
			}
			get {
				return repetitions.ShowToolTips;
			}
		}
		#endregion
	}
}
