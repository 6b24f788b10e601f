using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
	/// <summary>
	/// A compact builder combining a group with repetitions
	/// </summary>
	public class GroupsMiniTab : Dalnerix.Builder.BuilderBase
	{
		private Dalnerix.Builder.GroupsControl groups;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage LeftPage;
		private Dalnerix.Builder.RepetitionsControl repetitions;
		private System.Windows.Forms.TabPage RepetitionsPage;
		private System.Windows.Forms.TabControl tabControl1;

		/// <summary>
		/// Initializes the form
		/// </summary>
		public GroupsMiniTab()
		{
			//Initialize
			InitializeComponent();

			//Customize the Builder
			this.Caption = "a Group";

			//Initialize the controls
			repetitions.Reset();
			groups.Reset();

			//Event Handlers
			groups.ResultsChanged += new BuilderEventHandler(this.Page_ResultsChanged);
			repetitions.ResultsChanged += new BuilderEventHandler(this.Page_ResultsChanged);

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
			// The inside text goes before the group's closing parenthesis, so the cursor counts
			// that parenthesis and the repetition back from the end: "(?:)+" has CursorIndex 2.
			// "No group" has no text, and the inside text then goes before the repetition alone.
			// CursorIndex is set first because the ResultsChanged that Results raises reads it.
			if (groups.Results == "")
				CursorIndex = repetitions.Results.Length;
			else
				CursorIndex = groups.CursorIndex + repetitions.Results.Length;
			Results = groups.Results + repetitions.Results;
		}

		/// <summary>
		/// This method initializes the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.groups = new Dalnerix.Builder.GroupsControl();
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
			this.tabControl1.Size = new System.Drawing.Size(308, 310);
			this.tabControl1.TabIndex = 0;
			//
			// LeftPage
			//
			this.LeftPage.Controls.Add(this.groups);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(300, 281);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "组";
			//
			// groups
			//
			this.groups.Caption = "a Group";
			this.groups.CursorIndex = 1;
			this.groups.Location = new System.Drawing.Point(5, 6);
			this.groups.Name = "groups";
			this.groups.Results = "(?<Name>)";
			this.groups.ShowToolTips = true;
			this.groups.Size = new System.Drawing.Size(289, 270);
			this.groups.TabIndex = 0;
			this.groups.Type = Dalnerix.Builder.ResultsType.Regex;
			//
			// RepetitionsPage
			//
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(300, 281);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			//
			// repetitions
			//
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(33, 15);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(235, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			//
			// GroupsMiniTab
			//
			this.Controls.Add(this.tabControl1);
			this.Name = "GroupsMiniTab";
			this.Size = new System.Drawing.Size(308, 310);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Eventhandler for groups.ResultsChanged and repetitions.ResultsChanged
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
			groups.Reset();
			repetitions.Reset();
		}

		/// <summary>
		/// Set the State
		/// </summary>
		public override void Set(RegDecoder.Element element)
		{
			//Reset Controls
			tabControl1.SelectedIndex = 0;
			// Both controls read the same element: the group's kind and its repetition.
			groups.Set(element);
			repetitions.Set(element);
		}

		/// <summary>
		/// Gets/Sets if the "no group" choice is offered, for editing an existing group
		/// </summary>
		public bool ShowNoGroup
		{
			get{return groups.ShowNoGroup;}
			set{groups.ShowNoGroup = value;}
		}

		/// <summary>
		/// Gets/Sets if ToolTips should be shown
		/// </summary>
		public bool ShowMiniTabToolTips
		{
			get{return repetitions.ShowToolTips;}
			set
			{
				groups.ShowToolTips = value;
				repetitions.ShowToolTips = value;
			}
		}
	}
}
