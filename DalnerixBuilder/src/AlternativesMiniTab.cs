using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;


namespace Dalnerix.Builder
{
	/// <summary>
	/// Summary description for AlternativesMiniTab.
	/// </summary>
	public class AlternativesMiniTab : BuilderBase
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage LeftPage;
		private AlternativesControl alternatives;
		private RepetitionsControl repetitions;
		private System.Windows.Forms.TabPage RepetitionsPage;

		private System.ComponentModel.Container components = null;
		public AlternativesMiniTab()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Caption = "a list of alternatives";
			CursorIndex = 0;
			// The handlers are attached before the FormatResults call below, so later child
			// changes rebuild Results. The children are not reset here.
			alternatives.ResultsChanged +=new BuilderEventHandler(Page_ResultsChanged);
			repetitions.ResultsChanged +=new BuilderEventHandler(Page_ResultsChanged);
			FormatResults();
		}
			
		public string DeleteItem(int index)
		{
			return alternatives.DeleteItem(index);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void FormatResults()
		{
			// Repetitions apply only to a new group. Otherwise their text is left out of Results
			// and the page is disabled and relabelled, but its settings are not reset.
			if(alternatives.IsNewGroup)
			{
				repetitions.Enabled = true;
				Results = alternatives.Results + repetitions.Results;
				RepetitionsPage.Text = "重复";
			}
			else
			{
				Results = alternatives.Results;
				RepetitionsPage.Text = "重复 (disabled)";
				repetitions.Enabled = false;
			}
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
			this.alternatives = new AlternativesControl();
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
			this.tabControl1.Size = new System.Drawing.Size(346, 313);
			this.tabControl1.TabIndex = 0;
			// 
			// LeftPage
			// 
			this.LeftPage.BackColor = System.Drawing.SystemColors.Control;
			this.LeftPage.Controls.Add(this.alternatives);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(338, 284);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "Alternatives";
			// 
			// alternatives
			// 
			this.alternatives.Caption = "a List of Alternatives";
			this.alternatives.CursorIndex = 0;
			this.alternatives.IsNewGroup = false;
			this.alternatives.Location = new System.Drawing.Point(3, 3);
			this.alternatives.Name = "alternatives";
			this.alternatives.Results = "";
			this.alternatives.ShowToolTips = true;
			this.alternatives.Size = new System.Drawing.Size(329, 277);
			this.alternatives.TabIndex = 0;
			this.alternatives.Type = ResultsType.Regex;
			// 
			// RepetitionsPage
			// 
			this.RepetitionsPage.BackColor = System.Drawing.SystemColors.Control;
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(338, 284);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			// 
			// repetitions
			// 
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(53, 17);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(232, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = ResultsType.Regex;
			// 
			// AlternativesMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "AlternativesMiniTab";
			this.Size = new System.Drawing.Size(346, 313);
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
			tabControl1.SelectedIndex = 0;
			// Results is rebuilt only through the children's ResultsChanged events.
			alternatives.Reset();
			repetitions.Reset();
		}

		/// <summary>
		/// Sets the items on the control to the Regex parser's values of the last element. -RegDecoder
		/// </summary>
		/// <param name="element">The Element object which represents the current Regex pattern element created by RegDecoder.</param>
		public override void Set(Element element)
		{
			tabControl1.SelectedIndex = 0;
			alternatives.Set(element);	
			repetitions.Set(element);
		}

		/// <summary>
		/// Whether the alternatives are enclosed in a non-capturing group.
		/// </summary>
		public bool IsNewGroup
		{
			get
			{
				return alternatives.IsNewGroup;
			}
			// Setting this does not call FormatResults; Results changes only if alternatives
			// raises ResultsChanged.
			set
			{
				alternatives.IsNewGroup = value;
			}
		}

		/// <summary>
		/// Determines if the tooltips should be displayed for this control.
		/// </summary>
		public bool ShowMiniTabToolTips
		{
			get
			{
				// The getter reads alternatives only; the setter keeps both children in step.
				return alternatives.ShowToolTips;
			}
			set
			{
				alternatives.ShowToolTips = value;
				repetitions.ShowToolTips = value;
			}
		}
	}
}
