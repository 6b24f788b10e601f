/*
 * Puts a SpecialControl and a RepetitionsControl on separate tabs and joins them into one builder.
 * Its Results is the special text followed by the repetitions text. A ResultsChanged event from
 * either child rebuilds that string. Reset and Set first switch back to the first tab, then pass
 * the call to the special child and then the repetitions child.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder {
	/// <summary> 
	/// Summary description for SpecialMiniTab.
	/// </summary>
	public class SpecialMiniTab : BuilderBase
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage LeftPage;
		private System.Windows.Forms.TabPage RepetitionsPage;
		private System.ComponentModel.Container components = null;
		RepetitionsControl repetitions;
		SpecialControl special;

		public SpecialMiniTab()
		{
			InitializeComponent();
			Caption = "Special Characters";
			CursorIndex = 0;
			special.ResultsChanged += new BuilderEventHandler(Page_ResultsChanged);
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

		private void FormatResults() {
			// The repetitions text always comes after the special text; for example, "ab" and "cd"
			// give "abcd".
			Results = special.Results + repetitions.Results;
		}
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.special = new Dalnerix.Builder.SpecialControl();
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
			this.tabControl1.Size = new System.Drawing.Size(342, 286);
			this.tabControl1.TabIndex = 0;
			// 
			// LeftPage
			// 
			this.LeftPage.Controls.Add(this.special);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(334, 257);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "Special Characters";
			// 
			// special
			// 
			this.special.Caption = "a Special Character";
			this.special.CursorIndex = 0;
			this.special.Location = new System.Drawing.Point(8, 25);
			this.special.Name = "special";
			this.special.Results = "";
			this.special.ShowToolTips = true;
			this.special.Size = new System.Drawing.Size(318, 207);
			this.special.TabIndex = 0;
			this.special.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// RepetitionsPage
			// 
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(334, 257);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			// 
			// repetitions
			// 
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(49, 3);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(237, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// SpecialMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "SpecialMiniTab";
			this.Size = new System.Drawing.Size(342, 286);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}






		private void Page_ResultsChanged(object sender, BuilderEventArgs e) {
			FormatResults();
		}

		public override void Reset() {
			tabControl1.SelectedIndex = 0;
			special.Reset();
			repetitions.Reset();
		}

		public override void Set(RegDecoder.Element element) {
			tabControl1.SelectedIndex = 0;
			special.Set(element);
			repetitions.Set(element);
		}

		public bool ShowMiniTabToolTips {
			// The getter reads only the repetitions child, while the setter updates both, so the
			// two children match only when set through this property.
			get {return repetitions.ShowToolTips;}
			set {
				special.ShowToolTips = value;
				repetitions.ShowToolTips = value;
			}
		}

	}
}
