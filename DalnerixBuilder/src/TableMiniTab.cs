/*
 * Combines an ASCII table control and a repetitions control, on two tabs, into one builder. Its
 * Results is the table's Results followed by the repetitions' Results. Both children's
 * ResultsChanged events go to one handler that rebuilds this string. The constructor calls
 * FormatResults once so Results is filled in before any child changes. Reset and Set both return
 * to the first tab and pass the call to both children.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	public class TableMiniTab : BuilderBase {
		private TableControl table;
		private RepetitionsControl repetitions;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage LeftPage;
		private System.Windows.Forms.TabPage RepetitionsPage;
		private System.ComponentModel.Container components;

		public TableMiniTab() {
			InitializeComponent();

			this.Caption = "an ASCII Character";
			this.CursorIndex = 0;

			//Hook our children to our FormatResults() event
			table.ResultsChanged += new BuilderEventHandler(Page_ResultsChanged);
			repetitions.ResultsChanged += new BuilderEventHandler(Page_ResultsChanged);

			//Go ahead and refresh
			this.FormatResults();
		}

		protected override void Dispose(bool disposing) {
			if(disposing)  {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void FormatResults() {
			// Plain concatenation: table "A" with repetitions "+" gives "A+". An empty part just
			// leaves the other part.
			this.Results = table.Results + repetitions.Results;
		}

		private void InitializeComponent() {
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.table = new TableControl();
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
			this.tabControl1.Size = new System.Drawing.Size(554, 280);
			this.tabControl1.TabIndex = 0;
			// 
			// LeftPage
			// 
			this.LeftPage.Controls.Add(this.table);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(546, 251);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "ASCII Table";
			// 
			// table
			// 
			this.table.Caption = "an ASCII Character";
			this.table.CursorIndex = 0;
			this.table.Location = new System.Drawing.Point(5, 13);
			this.table.Name = "table";
			this.table.Results = "";
			this.table.ShowToolTips = true;
			this.table.Size = new System.Drawing.Size(536, 225);
			this.table.TabIndex = 0;
			this.table.Type = ResultsType.Regex;
			// 
			// RepetitionsPage
			// 
			this.RepetitionsPage.Controls.Add(this.repetitions);
			this.RepetitionsPage.Location = new System.Drawing.Point(4, 25);
			this.RepetitionsPage.Name = "RepetitionsPage";
			this.RepetitionsPage.Size = new System.Drawing.Size(546, 251);
			this.RepetitionsPage.TabIndex = 1;
			this.RepetitionsPage.Text = "重复性";
			// 
			// repetitions
			// 
			this.repetitions.Caption = "重复性";
			this.repetitions.CursorIndex = 0;
			this.repetitions.Location = new System.Drawing.Point(155, 0);
			this.repetitions.Name = "repetitions";
			this.repetitions.Results = "";
			this.repetitions.ShowToolTips = true;
			this.repetitions.Size = new System.Drawing.Size(237, 250);
			this.repetitions.TabIndex = 0;
			this.repetitions.Type = ResultsType.Regex;
			// 
			// TableMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "TableMiniTab";
			this.Size = new System.Drawing.Size(554, 280);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.RepetitionsPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Either child rebuilds the whole string, so the order in which they fire doesn't matter.
		/// </summary>
		private void Page_ResultsChanged(object sender, BuilderEventArgs e) {
			this.FormatResults();
		}

		public override void Reset() {
			tabControl1.SelectedIndex = 0;
			table.Reset();
			repetitions.Reset();
		}

		public override void Set(RegDecoder.Element element) {
			tabControl1.SelectedIndex = 0;
			table.Set(element);
			repetitions.Set(element);
		}

		public bool ShowMiniTabToolTips {
			// The getter reads only the repetitions control, while the setter writes both
			// controls.
			get { return repetitions.ShowToolTips; }
			set { table.ShowToolTips = value; repetitions.ShowToolTips = value; }
		}
	}
}
