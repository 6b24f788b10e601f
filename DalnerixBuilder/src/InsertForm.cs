/*
 * Hosts a builder control inside a dialog and shows the builder's results in an editable box with
 * Insert and Cancel buttons. SetBuilderControl places the builder in the fill-docked panel, sizes
 * the form around it and subscribes to its ResultsChanged event. Each results change, and each
 * user edit of the optional subexpression box, runs FormatResults. FormatResults copies the
 * builder's results and splices the subexpression text in at a position counted back from their
 * end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	public class InsertForm : System.Windows.Forms.Form {
		private int BorderX;
		private int BorderY;
		private int OriginalWidth;
		private bool useBox;
		private bool Quietly;
		public BuilderBase builderControl;
		private ResultsType Type;
		private int CursorIndex;
		private System.Windows.Forms.Panel UpperPanel;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Panel InsidePanel;
		private System.Windows.Forms.Panel ControlPanel;
		private System.Windows.Forms.TextBox InsideBox;
		private System.Windows.Forms.Label InsideLabel;
		private System.Windows.Forms.Button InsertBtn;
		private System.Windows.Forms.TextBox ResultsBox;
		private const int Spacer = 5;
		private System.ComponentModel.Container components;

		public InsertForm() {
			InitializeComponent();

			// BorderX and BorderY are the form's size minus the fill-docked ControlPanel, measured
			// before any builder is added, so later sizing can add them back to a builder's
			// dimensions.
			BorderX = this.Width - ControlPanel.Width;
			BorderY = this.Height - ControlPanel.Height;
			// SetBuilderControl treats this starting width as the least width the form takes.
			OriginalWidth = this.Width;
		}

		/// <summary>
		/// Only the event handler and the panel child are removed; builderControl still refers to
		/// the old builder, so FormatResults keeps reading it until SetBuilderControl runs.
		/// </summary>
		public void ClearBuilderControl() {
			if (builderControl != null) {
				builderControl.ResultsChanged -= new BuilderEventHandler(Builder_ResultsChanged);
				ControlPanel.Controls.Remove(builderControl);
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing)  {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public void FormatResults()
		{
			// With no builder, ResultsBox keeps its previous text.
			if (builderControl == null) {
				MessageBox.Show("The builder control is null!", "Expresso Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			string s = builderControl.Results;
			// CursorIndex counts back from the end of the builder's results. With results "(?:)"
			// and CursorIndex 1, the subexpression goes in at index 3, just before the closing
			// parenthesis.
			int insertionIndex = s.Length - builderControl.CursorIndex;

			// A negative index means CursorIndex is longer than the results; then the inside text
			// is left out instead of passed to Insert.
			if (insertionIndex >= 0 && UseTextBox) {
				s = s.Insert(insertionIndex, InsideBox.Text);
			}

			ResultsBox.Text = s;
			// Puts the caret at the start with nothing selected, so the box shows the beginning of
			// long results.
			ResultsBox.Select(0, 0);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertForm));
			this.ResultsBox = new System.Windows.Forms.TextBox();
			this.InsertBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.UpperPanel = new System.Windows.Forms.Panel();
			this.InsidePanel = new System.Windows.Forms.Panel();
			this.InsideBox = new System.Windows.Forms.TextBox();
			this.InsideLabel = new System.Windows.Forms.Label();
			this.ControlPanel = new System.Windows.Forms.Panel();
			this.UpperPanel.SuspendLayout();
			this.InsidePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.ResultsBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ResultsBox.Location = new System.Drawing.Point(8, 7);
			this.ResultsBox.Name = "ResultsBox";
			this.ResultsBox.Size = new System.Drawing.Size(129, 20);
			this.ResultsBox.TabIndex = 0;
			this.ResultsBox.Text = "";
			// 
			// InsertBtn
			// 
			this.InsertBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.InsertBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.InsertBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.InsertBtn.Location = new System.Drawing.Point(145, 5);
			this.InsertBtn.Name = "InsertBtn";
			this.InsertBtn.Size = new System.Drawing.Size(56, 23);
			this.InsertBtn.TabIndex = 1;
			this.InsertBtn.Text = "插入(&I)";
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(201, 5);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(48, 23);
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Text = "取消(&C)";
			// 
			// UpperPanel
			// 
			this.UpperPanel.Controls.Add(this.ResultsBox);
			this.UpperPanel.Controls.Add(this.InsertBtn);
			this.UpperPanel.Controls.Add(this.CancelBtn);
			this.UpperPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.UpperPanel.Location = new System.Drawing.Point(0, 0);
			this.UpperPanel.Name = "UpperPanel";
			this.UpperPanel.Size = new System.Drawing.Size(257, 32);
			this.UpperPanel.TabIndex = 3;
			// 
			// InsidePanel
			// 
			this.InsidePanel.Controls.Add(this.InsideBox);
			this.InsidePanel.Controls.Add(this.InsideLabel);
			this.InsidePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.InsidePanel.Location = new System.Drawing.Point(0, 32);
			this.InsidePanel.Name = "InsidePanel";
			this.InsidePanel.Size = new System.Drawing.Size(257, 26);
			this.InsidePanel.TabIndex = 2;
			// 
			// InsideBox
			// 
			this.InsideBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.InsideBox.Location = new System.Drawing.Point(91, 3);
			this.InsideBox.Name = "InsideBox";
			this.InsideBox.Size = new System.Drawing.Size(159, 20);
			this.InsideBox.TabIndex = 0;
			this.InsideBox.Text = "";
			this.InsideBox.Visible = false;
			this.InsideBox.TextChanged += new System.EventHandler(this.InsideBox_TextChanged);
			// 
			// InsideLabel
			// 
			this.InsideLabel.AutoSize = true;
			this.InsideLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.InsideLabel.Location = new System.Drawing.Point(-1, 7);
			this.InsideLabel.Name = "InsideLabel";
			this.InsideLabel.Size = new System.Drawing.Size(79, 13);
			this.InsideLabel.TabIndex = 1;
			this.InsideLabel.Text = "Subexpression:";
			this.InsideLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ControlPanel
			// 
			this.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ControlPanel.Location = new System.Drawing.Point(0, 58);
			this.ControlPanel.Name = "ControlPanel";
			this.ControlPanel.Size = new System.Drawing.Size(257, 260);
			this.ControlPanel.TabIndex = 4;
			// 
			// InsertForm
			// 
			this.AcceptButton = this.InsertBtn;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(257, 318);
			this.ControlBox = false;
			this.Controls.Add(this.ControlPanel);
			this.Controls.Add(this.InsidePanel);
			this.Controls.Add(this.UpperPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "InsertForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "InsertForm";
			this.UpperPanel.ResumeLayout(false);
			this.UpperPanel.PerformLayout();
			this.InsidePanel.ResumeLayout(false);
			this.InsidePanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InsideBox_TextChanged(object sender, System.EventArgs e)
		{
			// Quietly is set while InsideBoxText is assigned, so setting the text from code does
			// not rebuild the results.
			if (!Quietly)
				FormatResults();
		}

		private void MiniTab_ResultsChanged(object sender, BuilderEventArgs e) 
		{
			FormatResults();
		}

		public void Builder_ResultsChanged(object sender, BuilderEventArgs e) 
		{
			FormatResults();
		}

		public void SetBuilderControl(BuilderBase builder) 
		{
			SetBuilderControl(builder, false, "");
		}

		/// <summary>
		/// Handlers from an earlier builder are not removed here; ClearBuilderControl must run
		/// first to stop it driving this form.
		/// </summary>
		public void SetBuilderControl(BuilderBase builder, bool useTextBox, string textBoxLabel)
		{
			//Show/hide the inside textbox
			if (useTextBox) {
				// This height of 30 matches the 30 subtracted in the height calculation below, so
				// the form grows only when the box is hidden.
				InsidePanel.Height = 30;
				InsideLabel.Text = textBoxLabel;
			}
			else
				InsidePanel.Height = 0;

			UseTextBox = useTextBox;

			//Declare some variables to represent the control's dimensions
			int newWidth = 0;
			int newHeight = 0;

			//Set the control
			builderControl = builder;
			if (builder != null) {
				//Copy the new control's data
				newWidth = builderControl.Width;
				newHeight = builderControl.Height;
				CursorIndex = builderControl.CursorIndex;
				Type = builderControl.Type;

				//Subscribe to the new control's ResultsChanged event
				builderControl.ResultsChanged += new BuilderEventHandler(Builder_ResultsChanged);
			}
			else {
				//Reset to some defaults
				CursorIndex = 0;
				// Without a builder the height stays 0, so the form is only as tall as its borders
				// and the 10-pixel margin.
				newWidth = 350;
				Type = ResultsType.Regex;
			}

			//Calculate the new width
			if ((newWidth + BorderX + 10 - OriginalWidth) / 2 < 0) {
				this.Width = OriginalWidth;
				if (builder != null)
					builderControl.Left = Spacer - (newWidth + BorderX + 10 - OriginalWidth) / 2;
			}
			else {
				this.Width = newWidth + BorderX + 10;
				if (builder != null)
					builderControl.Left = Spacer;
			}

			//The height is easy
			this.Height = newHeight + BorderY + 10 + (InsidePanel.Height - 30);

			//Add the control to the panel
			if (builder != null)
				ControlPanel.Controls.Add(builderControl);
		}

		public string InsertBtnText {
			set { InsertBtn.Text = value; }
		}

		public string InsideBoxText {
			get { return InsideBox.Text; }
			set { 
				Quietly = true;
				InsideBox.Text = value; 
				Quietly = false;
			}
		}

		public string Results {
			get { return ResultsBox.Text; }
			// Writing here skips FormatResults, so the next results change or subexpression edit
			// replaces this text.
			set { ResultsBox.Text = value; ResultsBox.Select(0, 0); }
		}

		public bool UseTextBox {
			get { return useBox; }
			set {
				// Only visibility changes here; InsidePanel's height is set separately in
				// SetBuilderControl.
				InsideBox.Visible = value;
				InsideLabel.Visible = value;
				useBox = value;
			}
		}
	}
}
