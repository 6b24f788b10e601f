/*
 * Hosts an OptionsControl beside a read-only explanatory text box and mirrors the control's
 * Results into ResultsBox through Builder_ResultsChanged, in the same order as the other
 * single-builder pages: reset, copy once, then subscribe.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	/// <summary>
	/// Summary description for OptionsPage.
	/// </summary>
	public class OptionsPage : BuilderTabPageBase {
		private System.ComponentModel.Container components = null;
		private Dalnerix.Builder.OptionsControl options;
		private System.Windows.Forms.TextBox textBox1;

		public OptionsPage() {
			InitializeComponent();
			options.Reset();
			Type = ResultsType.Regex;
			ResultsBox.Text = options.Results;
			options.ResultsChanged +=new BuilderEventHandler(Builder_ResultsChanged);
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.options = new Dalnerix.Builder.OptionsControl();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// ResultsBox
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "You may edit this text before inserting it into the Regex");
			// 
			// options
			// 
			this.options.Caption = "an Inline Option";
			this.options.CursorIndex = 1;
      this.options.Location = new System.Drawing.Point(232, 35);
			this.options.Name = "options";
			this.options.Results = "(?-imsnx:)";
			this.options.ShowToolTips = true;
			this.options.Size = new System.Drawing.Size(294, 257);
			this.options.TabIndex = 14;
			this.options.Type = Dalnerix.Builder.ResultsType.Regex;
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox1.Location = new System.Drawing.Point(37, 105);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(169, 99);
			this.textBox1.TabIndex = 15;
			this.textBox1.Text = "\r\nUse this tab to insert options within the regex itself.\r\n\r\nGlobal options can" +
				" be set at the bottom of the Design tab.";
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// OptionsPage
			// 
			this.Controls.Add(this.options);
			this.Controls.Add(this.textBox1);
			this.Name = "OptionsPage";
			this.Size = new System.Drawing.Size(570, 309);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.Controls.SetChildIndex(this.options, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region properties
		/// <summary>
		/// Affects only the options builder's tips; the page's own tips are set through
		/// ShowPageToolTips.
		/// </summary>
		public bool ShowToolTips {
			set {
				options.ShowToolTips = value;
			}
			get {
				return options.ShowToolTips;
			}
		}
		#endregion
	}
}
