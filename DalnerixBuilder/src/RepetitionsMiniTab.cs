/*
 * Wraps one RepetitionsControl on a single-page tab control and copies its Results into this
 * builder's own Results. The constructor builds the layout, subscribes to the child's
 * ResultsChanged event and copies the starting value. Reset, Set and the tooltip property all pass
 * straight through to the child.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder {
	/// <summary> 
	/// Summary description for RepetitionsMiniTab.
	/// </summary>
	public class RepetitionsMiniTab : BuilderBase
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage RepetitionsPage;
		private System.ComponentModel.Container components = null;
		RepetitionsControl repetitions;

		public RepetitionsMiniTab()
		{
			InitializeComponent();
			Caption = "重复性";
			CursorIndex = 0;
			repetitions.ResultsChanged += new BuilderEventHandler(Page_ResultsChanged);
			FormatResults();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Results holds a copy of the child's text, so it has to be refreshed after every change
		/// of the child, which Page_ResultsChanged does.
		/// </summary>
		private void FormatResults() {
			Results = repetitions.Results;
		}
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.RepetitionsPage = new System.Windows.Forms.TabPage();
			this.repetitions = new Dalnerix.Builder.RepetitionsControl();
			this.tabControl1.SuspendLayout();
			this.RepetitionsPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.RepetitionsPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(264, 293);
			this.tabControl1.TabIndex = 0;
			// 
			// RepetitionsPage
			// 
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(256, 264);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			// 
			// repetitions
			// 
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(10, 7);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(237, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// RepetitionsMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "RepetitionsMiniTab";
			this.Size = new System.Drawing.Size(264, 293);
			this.tabControl1.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}







		private void Page_ResultsChanged(object sender, BuilderEventArgs e) {
			FormatResults();
		}

		public override void Reset() {
			repetitions.Reset();
		}
		public override void Set(RegDecoder.Element element) {
			repetitions.Set(element);
		}

		public bool ShowMiniTabToolTips {
			get {return repetitions.ShowToolTips;}
			set {
				repetitions.ShowToolTips = value;
			}
		}

	}
}
