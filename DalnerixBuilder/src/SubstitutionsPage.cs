/*
 * Hosts a SubstitutionsControl on a builder tab page whose results type is Replace. The
 * constructor resets the control, copies its Results into ResultsBox, and then subscribes the base
 * page's handler to its later changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;

namespace Dalnerix.Builder {
	public class SubstitutionsPage : BuilderTabPageBase {
		private SubstitutionsControl substitutions;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components;

		public SubstitutionsPage() {
			InitializeComponent();

			this.substitutions.Reset();
			this.InsertionText = "&替换";
			this.InsertBtnToolTip = "将此字符串插入到主窗体中“替换字符串”输入项";
			this.Type = ResultsType.Replace;
			// This copies the result by hand because the handler is attached only on the next
			// line, after Reset has run.
			this.ResultsBox.Text = this.substitutions.Results;

			this.substitutions.ResultsChanged += new BuilderEventHandler(Builder_ResultsChanged);
		}

		protected override void Dispose(bool disposing) {
			if(disposing)  {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.substitutions = new SubstitutionsControl();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tabToolTip
			// 
			this.tabToolTip.SetToolTip(this.ResultsBox, "你可以编辑在插入到正则表达式之前");
			// 
			// substitutions 
			// 
			this.substitutions.Caption = "替换项";
			this.substitutions.CursorIndex = 0;
			this.substitutions.Location = new System.Drawing.Point (129, 48);
			this.substitutions.Name = "substitutions";
			this.substitutions.Results = "";
			this.substitutions.ShowToolTips = true;
			this.substitutions.Size = new System.Drawing.Size(263, 197);
			this.substitutions.TabIndex = 14;
			this.substitutions.Type = ResultsType.Regex;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(88, 254);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(344, 46);
			this.label1.TabIndex = 15;
			this.label1.Text = "替换项功能用于建立一个替换字符串。用于替换操作!";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SubstitutionsPage
			// 
			this.Controls.Add(this.substitutions);
			this.Controls.Add(this.label1);
			this.Name = "SubstitutionsPage";
			this.Size = new System.Drawing.Size(520, 306);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.substitutions, 0);
			this.Controls.SetChildIndex(this.ResultsBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Forwards to the private inner control.
		/// </summary>
		public bool ShowToolTips {
			get { return substitutions.ShowToolTips; }
			set { substitutions.ShowToolTips = value; }
		}
	}
}
