/*
 * A dialog that steps through numbered tips read, when the form loads, from an XML file and its
 * schema beside the executable. TipNumber starts at 1 and wraps in both directions over the rows
 * of the Tip table. The table is null until the Load event, so ShowTip, ShowNext and ShowPrev need
 * the form loaded first. ShowOnStartup reads and writes the checkbox directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;


#pragma warning disable 0168



namespace TipsClass
{
public class TipForm : System.Windows.Forms.Form
{

	// Tip support
	private System.Windows.Forms.TextBox TipBox;
	private System.Data.DataSet ds;
	private System.Data.DataTable Tips;
	public int TipNumber;
	private Button BtnExit;
	public CheckBox chkTips;
	private Button BtnNext;
	private Button BtnPrev;
	private System.ComponentModel.Container components;

	public TipForm()
	{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			TipBox.SelectionLength = 0;
	}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TipForm));
			this.TipBox = new System.Windows.Forms.TextBox();
			this.BtnNext = new System.Windows.Forms.Button();
			this.chkTips = new System.Windows.Forms.CheckBox();
			this.BtnExit = new System.Windows.Forms.Button();
			this.BtnPrev = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TipBox
			// 
			this.TipBox.AcceptsReturn = true;
			this.TipBox.AcceptsTab = true;
			this.TipBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TipBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.TipBox.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TipBox.Location = new System.Drawing.Point(8, 38);
			this.TipBox.Multiline = true;
			this.TipBox.Name = "TipBox";
			this.TipBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TipBox.Size = new System.Drawing.Size(433, 323);
			this.TipBox.TabIndex = 2;
			// 
			// BtnNext
			// 
			this.BtnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BtnNext.Location = new System.Drawing.Point(273, 9);
			this.BtnNext.Name = "BtnNext";
			this.BtnNext.Size = new System.Drawing.Size(69, 23);
			this.BtnNext.TabIndex = 3;
			this.BtnNext.Text = "&Next >";
			this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
			// 
			// chkTips
			// 
			this.chkTips.Checked = true;
			this.chkTips.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTips.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkTips.Location = new System.Drawing.Point(30, 9);
			this.chkTips.Name = "chkTips";
			this.chkTips.Size = new System.Drawing.Size(130, 24);
			this.chkTips.TabIndex = 4;
			this.chkTips.Text = "&Show Hints on Startup";
			// 
			// BtnExit
			// 
			this.BtnExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BtnExit.Location = new System.Drawing.Point(348, 9);
			this.BtnExit.Name = "BtnExit";
			this.BtnExit.Size = new System.Drawing.Size(69, 23);
			this.BtnExit.TabIndex = 5;
			this.BtnExit.Text = "&Close Hints";
			this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
			// 
			// BtnPrev
			// 
			this.BtnPrev.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BtnPrev.Location = new System.Drawing.Point(198, 9);
			this.BtnPrev.Name = "BtnPrev";
			this.BtnPrev.Size = new System.Drawing.Size(69, 23);
			this.BtnPrev.TabIndex = 6;
			this.BtnPrev.Text = "< &Previous";
			this.BtnPrev.Click += new System.EventHandler(this.BtnPrev_Click);
			// 
			// TipForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(447, 371);
			this.Controls.Add(this.BtnPrev);
			this.Controls.Add(this.BtnExit);
			this.Controls.Add(this.chkTips);
			this.Controls.Add(this.BtnNext);
			this.Controls.Add(this.TipBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(370, 230);
			this.Name = "TipForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Getting Started";
			this.VisibleChanged += new System.EventHandler(this.TipForm_VisibleChanged);
			this.Load += new System.EventHandler(this.TipForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		public bool ShowOnStartup
		{
			get { return chkTips.Checked; }
			set { chkTips.Checked = value; }
		}

		private void BtnNext_Click(object sender, EventArgs e) {
			ShowNext();
		}
		private void BtnPrev_Click(object sender, EventArgs e) {
			ShowPrev();
		}

		public void ShowNext()
		{
			TipNumber++;
			// Wraps past the last row back to 1: with 10 rows, 10 becomes 11 and then 1.
			if(TipNumber > Tips.Rows.Count) TipNumber = 1;
			ShowTip(TipNumber);
		}
		public void ShowPrev()
		{
			TipNumber--;
			// Wraps below 1 to the last row: with 10 rows, tip 1 goes to 10.
			if (TipNumber < 1) TipNumber = Tips.Rows.Count;
			ShowTip(TipNumber);

		}
		public void ShowTip(int tipNumber)
		{
			TipNumber = tipNumber;
			// Rows count from 0 while tips count from 1, so tip 1 is row 0; a number outside 1 to
			// Rows.Count throws.
			DataRow dr = Tips.Rows[TipNumber-1];
			TipBox.Text = "#" + TipNumber.ToString() + "\r\n";
			// A DBNull cell's ToString gives an empty string, so the tip shows only its number
			// line.
			TipBox.Text += dr["Text"]?.ToString();
			TipBox.SelectionLength = 0;
		}
		private void TipForm_Load(object sender, EventArgs e) {

			System.IO.FileInfo fi = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath);
			string xmlPathSchema = fi.DirectoryName + "\\XMLTips.xsd";
			string xmlPath = fi.DirectoryName + "\\XMLTips.xml";

			ds = new DataSet();
			// The schema is read before the data so ReadXml fills the tables the schema defines
			// instead of inferring them.
			FileStream fss = new FileStream( xmlPathSchema, FileMode.Open, FileAccess.Read, FileShare.Read );
			ds.ReadXmlSchema( fss );
			fss.Close();
			FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			ds.ReadXml(fs);
			fs.Close();
			Tips = ds.Tables["Tip"];
		}

		private void BtnExit_Click(object sender, EventArgs e) {
			// Advances without displaying, so after closing TipNumber points to the tip after the
			// one last shown.
			IncrementTipNumber();
			Close();
		}

		private void IncrementTipNumber() {
			TipNumber++;
			if(TipNumber > Tips.Rows.Count)
				TipNumber = 1;
		}

		private void TipForm_VisibleChanged(object sender, EventArgs e) {
			TipBox.SelectionLength = 0;
		}

	} // end of TipForm
} // end of namespace
