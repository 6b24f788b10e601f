using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
	/// <summary>
	/// A compact builder holding a substitution; a substitution is replacement text, which is not repeated, so it has no repetitions page.
	/// </summary>
	public class SubstitutionsMiniTab : Dalnerix.Builder.BuilderBase
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage LeftPage;
		private Dalnerix.Builder.SubstitutionsControl substitutions;
		private System.Windows.Forms.TabControl tabControl1;

		/// <summary>
		/// Initializes the form
		/// </summary>
		public SubstitutionsMiniTab()
		{
			//Initialize
			InitializeComponent();

			//Customize the Builder
			this.Caption = "a Substitution";
			this.CursorIndex = 0;
			// The built text goes to the replacement string, not to the regex.
			this.Type = ResultsType.Replace;

			//Initialize the controls
			substitutions.Reset();

			//Event Handlers
			substitutions.ResultsChanged += new BuilderEventHandler(this.Page_ResultsChanged);

			//Initialize the results Box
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Formats the new results
		/// </summary>
		private void FormatResults()
		{
			Results = substitutions.Results;
		}

		/// <summary>
		/// This method initializes the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.substitutions = new Dalnerix.Builder.SubstitutionsControl();
			this.tabControl1.SuspendLayout();
			this.LeftPage.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.LeftPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(281, 240);
			this.tabControl1.TabIndex = 0;
			//
			// LeftPage
			//
			this.LeftPage.Controls.Add(this.substitutions);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(273, 211);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "替换";
			//
			// substitutions
			//
			this.substitutions.Caption = "a Substitution";
			this.substitutions.CursorIndex = 0;
			this.substitutions.Location = new System.Drawing.Point(5, 6);
			this.substitutions.Name = "substitutions";
			this.substitutions.Results = "$1";
			this.substitutions.ShowToolTips = true;
			this.substitutions.Size = new System.Drawing.Size(263, 197);
			this.substitutions.TabIndex = 0;
			this.substitutions.Type = Dalnerix.Builder.ResultsType.Replace;
			//
			// SubstitutionsMiniTab
			//
			this.Controls.Add(this.tabControl1);
			this.Name = "SubstitutionsMiniTab";
			this.Size = new System.Drawing.Size(281, 240);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Eventhandler for substitutions.ResultsChanged
		/// </summary>
		private void Page_ResultsChanged(object sender, BuilderEventArgs e)
		{
			FormatResults();
		}

		/// <summary>
		/// Reset the State
		/// </summary>
		public override void Reset()
		{
			//Reset Controls
			tabControl1.SelectedIndex = 0;
			substitutions.Reset();
		}

		/// <summary>
		/// Set the State
		/// </summary>
		public override void Set(RegDecoder.Element element)
		{
			//Reset Controls
			tabControl1.SelectedIndex = 0;
			substitutions.Set(element);
		}

		/// <summary>
		/// Gets/Sets if ToolTips should be shown
		/// </summary>
		public bool ShowMiniTabToolTips
		{
			get{return substitutions.ShowToolTips;}
			set{substitutions.ShowToolTips = value;}
		}
	}
}
