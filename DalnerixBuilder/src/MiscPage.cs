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
		private Dalnerix.Builder.BackreferenceControl back;
		private Dalnerix.Builder.CommentControl comment;
		private System.ComponentModel.Container components = null;
		private Dalnerix.Builder.ConditionalControl misc;

		/// <summary>
		/// Initializes the page
		/// </summary>
		public MiscPage()
		{
			//Initialize
			InitializeComponent();
              
			//Initialize the controls
			misc.Reset();

			//Initialize the variables			
			Type = ResultsType.Regex;
			// The box starts with the conditional item's text alone. Back and comment are added
			// only when FormatResults runs after a change.
			ResultsBox.Text = misc.Results;

			//Add Event Handlers
			misc.ResultsChanged += new BuilderEventHandler(Builder_ResultsChanged);
		}

		/// <summary>
		/// Event Handler for back.ResultsChanged
		/// </summary>
		private void back_ResultsChanged(object sender, Dalnerix.Builder.BuilderEventArgs e)
		{
			// The other two items are cleared before FormatResults reads all three.
			comment.Clear();
			misc.Clear();

			FormatResults();
		}

		/// <summary>
		/// Event Handler for comment.ResultsChanged
		/// </summary>
		private void comment_ResultsChanged(object sender, Dalnerix.Builder.BuilderEventArgs e)
		{
			back.Clear();
			misc.Clear();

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
			ResultsBox.Text = misc.Results + back.Results + comment.Results;
		}

		/// <summary>
		/// Initializes the page
		/// </summary>
		private void InitializeComponent()
		{
			//Create the controls			
			comment = new Dalnerix.Builder.CommentControl();
			back = new Dalnerix.Builder.BackreferenceControl();
			misc = new Dalnerix.Builder.ConditionalControl();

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

			//Customize back
			back.Caption = "a Miscellaneous Item";
			back.CursorIndex = 0;
			back.Location = new System.Drawing.Point(263, 33);
			back.Name = "back";
			back.Results = "\\1";
			back.ShowToolTips = true;
			back.Size = new System.Drawing.Size(228, 88);
			back.TabIndex = 15;
			back.Type = ResultsType.Regex;
			back.ResultsChanged += new BuilderEventHandler(this.back_ResultsChanged);

			//Customize misc
			misc.Caption = "a Miscellaneous Item";
			misc.CursorIndex = 0;
			misc.Location = new System.Drawing.Point(18, 54);
			misc.Name = "misc";
			misc.Results = "(?(expression)yes)";
			misc.ShowToolTips = true;
			misc.Size = new System.Drawing.Size(239, 246);
			misc.TabIndex = 16;
			misc.Type = ResultsType.Regex;
			misc.UsingNoClause = false;
			misc.ResultsChanged += new BuilderEventHandler(this.misc_ResultsChanged);
                      
			//Customize MiscPage
			this.Controls.Add(comment);
			this.Controls.Add(back);
			this.Controls.Add(misc);
			this.Name = "MiscPage";
			this.Size = new System.Drawing.Size(558, 322);
			
			//Move the ResultsBox to the top
			this.Controls.SetChildIndex(misc, 0);
			this.Controls.SetChildIndex(back, 0);
			this.Controls.SetChildIndex(comment, 0);
			this.Controls.SetChildIndex(ResultsBox, 0);

			this.ResumeLayout(false);
			this.PerformLayout();
		}
        
		/// <summary>
		/// Event Handler for misc.ResultsChanged
		/// </summary>
		private void misc_ResultsChanged(object sender, Dalnerix.Builder.BuilderEventArgs e)
		{
			back.Clear();
			comment.Clear();

			FormatResults();
		}

		/// <summary>
		/// Gets/Sets if ToolTips should be shown
		/// </summary>
		public bool ShowToolTips
		{
			// The getter reads misc only. The setter writes all three alike, so misc stands for
			// the others.
			get{return misc.ShowToolTips;}
			set
			{
				misc.ShowToolTips = value;
				comment.ShowToolTips = value;
				back.ShowToolTips = value;
			}
		}
	}
}
