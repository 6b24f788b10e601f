/*
 * Presents a character-class editor and a repetitions editor on two tabs and exposes their joined
 * text as this builder's Results. Either child's ResultsChanged event runs FormatResults, so
 * Results follows whichever tab was edited. Reset and Set return to the first tab and pass the
 * call to both children.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
	/// <summary>
	/// A compact builder combining a character class with repetitions
	/// </summary>
	public class CharactersMiniTab : Dalnerix.Builder.BuilderBase
	{
		private Dalnerix.Builder.CharactersControl characters;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage LeftPage;
		private Dalnerix.Builder.RepetitionsControl repetitions;
		private System.Windows.Forms.TabPage RepetitionsPage;
		private System.Windows.Forms.TabControl tabControl1;

		/// <summary>
		/// Initializes the form
		/// </summary>
		public CharactersMiniTab()
		{
			//Initialize
			InitializeComponent();

			//Customize the Builder
			this.Caption = "a Character Class";
			this.CursorIndex = 0;

			//Initialize the controls
			repetitions.Reset();
			// The children are reset before the handlers below are attached, so change events from
			// these resets do not reach this builder; the final FormatResults call fills Results
			// instead.
			characters.Reset();

			//Event Handlers
			characters.ResultsChanged += new BuilderEventHandler(this.Page_ResultsChanged);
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
			// The repetition text is appended after the class, so a quantifier applies to it:
			// "[a-z]" and "{2,3}" give "[a-z]{2,3}".
			Results = characters.Results + repetitions.Results;
		}

		/// <summary>
		/// This method initializes the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.characters = new Dalnerix.Builder.CharactersControl();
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
			this.tabControl1.Size = new System.Drawing.Size(313, 297);
			this.tabControl1.TabIndex = 0;
			//
			// LeftPage
			//
			this.LeftPage.Controls.Add(this.characters);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(305, 268);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "Characters";
			//
			// characters
			//
			this.characters.Caption = " Character Class";
			this.characters.CursorIndex = 0;
			this.characters.Location = new System.Drawing.Point(5, 6);
			this.characters.Name = "characters";
			this.characters.Results = "\\w";
			this.characters.ShowToolTips = true;
			this.characters.Size = new System.Drawing.Size(294, 257);
			this.characters.TabIndex = 0;
			this.characters.Type = Dalnerix.Builder.ResultsType.Regex;
			//
			// RepetitionsPage
			//
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(305, 268);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			//
			// repetitions
			//
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(35, 9);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(235, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = Dalnerix.Builder.ResultsType.Regex;
			//
			// CharactersMiniTab
			//
			this.Controls.Add(this.tabControl1);
			this.Name = "CharactersMiniTab";
			this.Size = new System.Drawing.Size(313, 297);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);
              
		}
        
		/// <summary>
		/// Eventhandler for characters.ResultsChanged and repetitions.ResultsChanged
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
			characters.Reset();
			repetitions.Reset();
		}

		/// <summary>
		/// Set the State
		/// </summary>
		public override void Set(RegDecoder.Element element)
		{
			//Reset Controls
			tabControl1.SelectedIndex = 0;
			characters.Set(element);
			repetitions.Set(element);
		}
		
		/// <summary>
		/// Gets/Sets if ToolTips should be shown
		/// </summary>
		public bool ShowMiniTabToolTips
		{
			// Only repetitions is read; the setter writes both children alike.
			get{return repetitions.ShowToolTips;}
			set
			{
				characters.ShowToolTips = value;
				repetitions.ShowToolTips = value;
			}
		}
	}
}
