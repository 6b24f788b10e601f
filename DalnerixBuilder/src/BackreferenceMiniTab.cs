using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;


namespace Dalnerix.Builder
{
	/// <summary>
	/// Summary description for BackreferenceMiniTab.
	/// </summary>
	public class BackreferenceMiniTab : BuilderBase
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage LeftPage;
		private BackreferenceControl backreference;
		private RepetitionsControl repetitions;
		private System.Windows.Forms.TabPage RepetitionsPage;

		private System.ComponentModel.Container components = null;
		public BackreferenceMiniTab()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Caption = "a Backreference";
			CursorIndex = 0;
			repetitions.Reset();
			backreference.Reset();
			// The children are reset before these handlers are attached, so their reset events do
			// not reformat. The single FormatResults call below builds the first Results.
			backreference.ResultsChanged +=new BuilderEventHandler(Page_ResultsChanged);
			repetitions.ResultsChanged +=new BuilderEventHandler(Page_ResultsChanged);
			FormatResults();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void FormatResults()
		{
			// Backreference text followed by the repetition text; with repetitions empty the
			// result is the backreference alone.
			Results = backreference.Results + repetitions.Results;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.backreference = new BackreferenceControl();
			this.RepetitionsPage = new System.Windows.Forms.TabPage();
			this.repetitions = new RepetitionsControl();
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
			this.tabControl1.Size = new System.Drawing.Size(249, 288);
			this.tabControl1.TabIndex = 0;
			// 
			// LeftPage
			// 
			this.LeftPage.Controls.Add(this.backreference);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(241, 259);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "Backreference";
			// 
			// backreference
			// 
			this.backreference.Caption = "a Miscellaneous Item";
			this.backreference.CursorIndex = 0;
			this.backreference.Location = new System.Drawing.Point(5, 17);
			this.backreference.Name = "backreference";
			this.backreference.Results = "\\1";
			this.backreference.ShowToolTips = true;
			this.backreference.Size = new System.Drawing.Size(230, 88);
			this.backreference.TabIndex = 0;
			this.backreference.Type = ResultsType.Regex;
			// 
			// RepetitionsPage
			// 
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(241, 259);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			// 
			// repetitions
			// 
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(5, 4);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(230, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = ResultsType.Regex;
			// 
			// BackreferenceMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "BackreferenceMiniTab";
			this.Size = new System.Drawing.Size(249, 288);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void Page_ResultsChanged(object sender, BuilderEventArgs e)
		{
			FormatResults();
		}

		/// <summary>
		/// Resets all items so that they are in a 'blank' or default state.
		/// </summary>
		public override void Reset()
		{
			// Results is rebuilt only through the children's ResultsChanged events.
			tabControl1.SelectedIndex = 0;
			backreference.Reset();
			repetitions.Reset();
		}

		/// <summary>
		/// Sets the items on the control to the Regex parser's values of the last element. -RegDecoder
		/// </summary>
		/// <param name="element">The Element object which represents the current Regex pattern element created by RegDecoder.</param>
		public override void Set(Element element)
		{
			tabControl1.SelectedIndex = 0;
			// Both children read the same element, each taking its own part.
			backreference.Set(element);
			repetitions.Set(element);
		}

		/// <summary>
		/// Determines if the tooltips should be displayed for this control.
		/// </summary>
		public bool ShowMiniTabToolTips
		{
			get
			{
				// The getter reads repetitions only; the setter keeps both children in step.
				return repetitions.ShowToolTips;
			}
			set
			{
				backreference.ShowToolTips = value;
				repetitions.ShowToolTips = value;
			}
		}
	}
}
