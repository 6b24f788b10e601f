namespace Dalnerix.Builder
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Table page for choosing an ASCII character from a character table.
	/// </summary>
	public class TablePage : BuilderTabPageBase
	{
		public event BuilderEventHandler RepetitionClicked;
		/// <summary>
		/// Initializes a new instance of the TablePage class.
		/// </summary>

		public TablePage() : base()
		{
			InitializeComponent();

			// Reset the table before reading its Results, so the box starts with the table's
			// default character, CR.
			table.Reset();
			Type = ResultsType.Regex;

			ResultsBox.Text = table.Results; 
			// Subscribe only after the initial copy, so setting up the box does not raise the
			// handler.
			table.ResultsChanged += new BuilderEventHandler(Builder_ResultsChanged);
		}

		private void InitializeComponent()
		{
			this.table = new TableControl();
			this.RepBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			this.table.Caption = "an ASCII Character";
			this.table.CursorIndex = 0;
			this.table.Location = new System.Drawing.Point(20, 47);
			this.table.Name = "table";
			this.table.Results = "";
			this.table.ShowToolTips = true;
			this.table.Size = new System.Drawing.Size(536, 225);
			this.table.TabIndex = 14;
			this.table.Type = Dalnerix.Builder.ResultsType.Regex;
			this.RepBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RepBtn.Location = new System.Drawing.Point(339, 259);
			this.RepBtn.Name = "RepBtn";
			this.RepBtn.Size = new System.Drawing.Size(100, 23);
			this.RepBtn.TabIndex = 15;
			this.RepBtn.Text = "设置重复次数 ...";
			this.RepBtn.Click += new System.EventHandler(this.RepBtn_Click);
			this.Controls.Add(this.RepBtn);
			this.Controls.Add(this.table);
			this.Name = "TablePage";
			this.Size = new System.Drawing.Size(599, 306);
			this.Controls.SetChildIndex(this.table, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.Controls.SetChildIndex(this.RepBtn, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#region Designer generated code

		/// <summary>
		/// Clean up any resources being used.

		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal frees the container; components may be null when nothing was
			// added.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion
		#region Event handlers

		private void RepBtn_Click(object sender, System.EventArgs e)
		{
			// With no subscriber the click does nothing.
			if(RepetitionClicked != null)
			{
				// Sends the box text, not table.Results, so any user edits reach the repetition
				// step.
				RepetitionClicked(this, new BuilderEventArgs(ResultsBox.Text, 0));
			}
		}
		#endregion
		
		#region Public
		/// <summary>
		/// Show tool tips as cursor hovers over the cells
		/// </summary>

		public bool ShowToolTips
		{
			get
			{
				// Delegates to the table, so the page keeps no separate copy of this setting.
				return table.ShowToolTips;
			}
			set
			{
				table.ShowToolTips = value;
			}
		}
		#endregion

		#region Data members
		/// <summary>

		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button RepBtn;

		private TableControl table;
		#endregion
	}
}
