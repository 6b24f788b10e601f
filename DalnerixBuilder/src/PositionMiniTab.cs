using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
	/// <summary>
	/// A compact builder holding a position (an anchor); a position matches no text, so it has no repetitions page.
	/// </summary>
	public class PositionMiniTab : Dalnerix.Builder.BuilderBase
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage LeftPage;
		private Dalnerix.Builder.PositionControl position;
		private System.Windows.Forms.TabControl tabControl1;

		/// <summary>
		/// Initializes the form
		/// </summary>
		public PositionMiniTab()
		{
			//Initialize
			InitializeComponent();

			//Customize the Builder
			this.Caption = "a Position";
			this.CursorIndex = 0;

			//Initialize the controls
			position.Reset();

			//Event Handlers
			position.ResultsChanged += new BuilderEventHandler(this.Page_ResultsChanged);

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
			Results = position.Results;
		}

		/// <summary>
		/// This method initializes the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.position = new Dalnerix.Builder.PositionControl();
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
			this.tabControl1.Size = new System.Drawing.Size(297, 313);
			this.tabControl1.TabIndex = 0;
			//
			// LeftPage
			//
			this.LeftPage.Controls.Add(this.position);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(289, 284);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "位置";
			//
			// position
			//
			this.position.Caption = "a Position";
			this.position.CursorIndex = 0;
			this.position.Location = new System.Drawing.Point(5, 6);
			this.position.Name = "position";
			this.position.Results = "^";
			this.position.ShowToolTips = true;
			this.position.Size = new System.Drawing.Size(279, 272);
			this.position.TabIndex = 0;
			this.position.Type = Dalnerix.Builder.ResultsType.Regex;
			//
			// PositionMiniTab
			//
			this.Controls.Add(this.tabControl1);
			this.Name = "PositionMiniTab";
			this.Size = new System.Drawing.Size(297, 313);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Eventhandler for position.ResultsChanged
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
			position.Reset();
		}

		/// <summary>
		/// Set the State
		/// </summary>
		public override void Set(RegDecoder.Element element)
		{
			//Reset Controls
			tabControl1.SelectedIndex = 0;
			position.Set(element);
		}

		/// <summary>
		/// Gets/Sets if ToolTips should be shown
		/// </summary>
		public bool ShowMiniTabToolTips
		{
			get{return position.ShowToolTips;}
			set{position.ShowToolTips = value;}
		}
	}
}
