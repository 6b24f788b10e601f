/*
 * Wraps a single OptionsControl in a one-page tab control so the insert dialog can host
 * inline-option building. Set and Reset pass straight to the inner control, and Results mirrors
 * the inner control's results each time it raises ResultsChanged.
 */
namespace Dalnerix.Builder
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using RegDecoder;

	public class OptionsMiniTab : BuilderBase
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.TabPage LeftPage;
		private OptionsControl options;
		private System.Windows.Forms.TabControl tabControl1;


		public OptionsMiniTab()
		{
			InitializeComponent();
			this.Caption = "Inline Options";
			this.CursorIndex = 0;
			// Subscribing here keeps Results in step with every change in the inner control, and
			// the call after it seeds Results before the first change.
			options.ResultsChanged+=new BuilderEventHandler(this.Page_ResultsChanged);
			FormatResults();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void FormatResults()
		{
			this.Results = options.Results;
		}
		
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.LeftPage = new System.Windows.Forms.TabPage();
			this.options = new OptionsControl();
			this.tabControl1.SuspendLayout();
			this.LeftPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.LeftPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(322, 302);
			this.tabControl1.TabIndex = 0;
			// 
			// LeftPage
			// 
			this.LeftPage.Controls.Add(this.options);
			this.LeftPage.Location = new System.Drawing.Point(4, 25);
			this.LeftPage.Name = "LeftPage";
			this.LeftPage.Size = new System.Drawing.Size(314, 273);
			this.LeftPage.TabIndex = 0;
			this.LeftPage.Text = "Options";
			// 
			// options
			// 
			this.options.Caption = "an Inline Option";
			this.options.CursorIndex = 0;
			this.options.Location = new System.Drawing.Point(11, 9);
			this.options.Name = "options";
			this.options.Results = "";
			this.options.ShowToolTips = true;
			this.options.Size = new System.Drawing.Size(293, 254);
			this.options.TabIndex = 0;
			this.options.Type = ResultsType.Regex;
			// 
			// OptionsMiniTab
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "OptionsMiniTab";
			this.Size = new System.Drawing.Size(322, 302);
			this.tabControl1.ResumeLayout(false);
			this.LeftPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void Page_ResultsChanged(object sender, BuilderEventArgs e)
		{
			FormatResults();
		}

		public override void Reset()
		{
			options.Reset();
		}

		public override void Set(Element element)
		{
			options.Set(element);
		}

		public bool ShowMiniTabToolTips
		{
			set {options.ShowToolTips = value;}
			get {return options.ShowToolTips;}
		}
	}
}
