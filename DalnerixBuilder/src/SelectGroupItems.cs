/*
 * A small centered dialog that asks the user to click the last item of a new group. Its only
 * button is Cancel, set both as the button's DialogResult and as the form's CancelButton, so
 * clicking it or pressing Escape closes the dialog with DialogResult.Cancel.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalnerix.Builder{
	/// <summary>
	/// Summary description for SelectGroupItems.
	/// </summary>
	public class SelectGroupItems : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button CancelBtn;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;

		public SelectGroupItems()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(45, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please click the last item in the new group.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(76, 58);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 1;
			this.CancelBtn.Text = "取消(&C)";
			this.CancelButton = this.CancelBtn;
			// 
			// SelectGroupItems
			// 
			this.ClientSize = new System.Drawing.Size(226, 90);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.label1);
			this.Name = "SelectGroupItems";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Group Items";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
