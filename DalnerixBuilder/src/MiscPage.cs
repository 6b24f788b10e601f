using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
	/// <summary>
	/// A TabPage for the miscellaneous items
	/// </summary>
	public class MiscPage : Dalnerix.Builder.BuilderTabPageBase
	{
		private Dalnerix.Builder.BackreferenceControl backreference;
		private Dalnerix.Builder.CommentControl comment;
		private System.ComponentModel.Container components = null;
		private Dalnerix.Builder.ConditionalControl conditional;

		/// <summary>
		/// Initializes the page
		/// </summary>
		public MiscPage()
		{
			//Initialize
			InitializeComponent();
              
			//Initialize the controls
			conditional.Reset();

			//Initialize the variables			
			Type = ResultsType.Regex;
			// The box starts with the conditional item's text alone. The backreference and comment
			// are added only when FormatResults runs after a change.
			ResultsBox.Text = conditional.Results;

			//Add Event Handlers
			conditional.ResultsChanged += new BuilderEventHandler(Builder_ResultsChanged);
		}

		/// <summary>
		/// Event Handler for backreference.ResultsChanged
		/// </summary>
		private void backreference_ResultsChanged(object sender, Dalnerix.Builder.BuilderEventArgs e)
		{
			// The other two items are cleared before FormatResults reads all three.
			comment.Clear();
			conditional.Clear();

			FormatResults();
		}

		/// <summary>
		/// Event Handler for comment.ResultsChanged
		/// </summary>
		private void comment_ResultsChanged(object sender, Dalnerix.Builder.BuilderEventArgs e)
		{
			backreference.Clear();
			conditional.Clear();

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
		/// Formats the Results
		/// </summary>
		private void FormatResults()
		{
			// The items are joined in this fixed order. The box stays editable, but any hand edit
			// is overwritten on the next change.
			ResultsBox.Text = conditional.Results + backreference.Results + comment.Results;
		}

		/// <summary>
		/// Initializes the page
		/// </summary>
		private void InitializeComponent()
		{
			//Create the controls			
			comment = new Dalnerix.Builder.CommentControl();
			backreference = new Dalnerix.Builder.BackreferenceControl();
			conditional = new Dalnerix.Builder.ConditionalControl();

			this.SuspendLayout();
            
			//Customize ResultsBox
			tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");

			//Customize comment
			comment.Caption = "a Miscellaneous Item";
			comment.CursorIndex = 0;
			comment.Location = new System.Drawing.Point(263, 121);
			comment.Name = "comment";
			comment.Results = " #Comment\r\n";
			comment.ShowToolTips = true;
			comment.Size = new System.Drawing.Size(278, 193);
			comment.TabIndex = 14;
			comment.Type = ResultsType.Regex;
			comment.ResultsChanged += new BuilderEventHandler(this.comment_ResultsChanged);

			//Customize backreference
			backreference.Caption = "a Miscellaneous Item";
			backreference.CursorIndex = 0;
			backreference.Location = new System.Drawing.Point(263, 33);
			backreference.Name = "backreference";
			backreference.Results = "\\1";
			backreference.ShowToolTips = true;
			backreference.Size = new System.Drawing.Size(228, 88);
			backreference.TabIndex = 15;
			backreference.Type = ResultsType.Regex;
			backreference.ResultsChanged += new BuilderEventHandler(this.backreference_ResultsChanged);

			//Customize conditional
			conditional.Caption = "a Miscellaneous Item";
			conditional.CursorIndex = 0;
			conditional.Location = new System.Drawing.Point(18, 54);
			conditional.Name = "conditional";
			conditional.Results = "(?(expression)yes)";
			conditional.ShowToolTips = true;
			conditional.Size = new System.Drawing.Size(239, 246);
			conditional.TabIndex = 16;
			conditional.Type = ResultsType.Regex;
			conditional.UsingNoClause = false;
			conditional.ResultsChanged += new BuilderEventHandler(this.conditional_ResultsChanged);
                      
			//Customize MiscPage
			this.Controls.Add(comment);
			this.Controls.Add(backreference);
			this.Controls.Add(conditional);
			this.Name = "MiscPage";
			this.Size = new System.Drawing.Size(558, 322);
			
			//Move the ResultsBox to the top
			this.Controls.SetChildIndex(conditional, 0);
			this.Controls.SetChildIndex(backreference, 0);
			this.Controls.SetChildIndex(comment, 0);
			this.Controls.SetChildIndex(ResultsBox, 0);

			this.ResumeLayout(false);
			this.PerformLayout();
		}
        
		/// <summary>
		/// Event Handler for conditional.ResultsChanged
		/// </summary>
		private void conditional_ResultsChanged(object sender, Dalnerix.Builder.BuilderEventArgs e)
		{
			backreference.Clear();
			comment.Clear();

			FormatResults();
		}

		/// <summary>
		/// Gets/Sets if ToolTips should be shown
		/// </summary>
		public bool ShowToolTips
		{
			// The getter reads conditional only. The setter writes all three alike, so conditional
			// stands for the others.
			get{return conditional.ShowToolTips;}
			set
			{
				conditional.ShowToolTips = value;
				comment.ShowToolTips = value;
				backreference.ShowToolTips = value;
			}
		}
	}
}
