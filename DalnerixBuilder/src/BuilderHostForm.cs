using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
	/// <summary>
	/// Summary description for BuilderHostForm.
	/// </summary>
	public class BuilderHostForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private RegBuilder regBuilder1;

		public BuilderHostForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuilderHostForm));
			this.regBuilder1 = new RegBuilder();
			this.SuspendLayout();
			// 
			// regBuilder1
			// 
			this.regBuilder1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.regBuilder1.Location = new System.Drawing.Point(0, 0);
			this.regBuilder1.Name = "regBuilder1";
			this.regBuilder1.ShowToolTips = true;
			this.regBuilder1.Size = new System.Drawing.Size(562, 322);
			this.regBuilder1.TabIndex = 0;
			// 
			// BuilderHostForm
			// 
			this.ClientSize = new System.Drawing.Size(562, 322);
			this.Controls.Add(this.regBuilder1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BuilderHostForm";
			this.Text = "BuilderHostForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BuilderHostForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		private void BuilderHostForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a user close is cancelled, so the form hides and keeps its builder state.
			// Closes for other reasons, such as application exit or Windows shutdown, go ahead so
			// the process can end.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				//Cancel the Closure and hide the form instead
				e.Cancel = true;
				this.Visible = false;
			}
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

	}
}
