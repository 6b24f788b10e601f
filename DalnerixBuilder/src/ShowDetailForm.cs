/*
 * A dialog that shows a ShowDetailControl above an OK button, which closes it with DialogResult.OK
 * and is also the AcceptButton, so Enter closes it too.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Dalnerix.Builder {
public class ShowDetailForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button btnOK;
	private System.ComponentModel.IContainer components;
	private Dalnerix.Builder.ShowDetailControl showDetailControl;

	/// <summary>
	/// Initializes the form
	/// </summary>
	public ShowDetailForm()
	{
		//Initialize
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
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// This method initializes the form.
	/// </summary>
	private void InitializeComponent()
	{
		this.btnOK = new System.Windows.Forms.Button();
		this.showDetailControl = new ShowDetailControl();
		this.SuspendLayout();
		//
		// btnOK
		//
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.Location = new System.Drawing.Point(183, 165);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 0;
		this.btnOK.Text = "确定(&O)";
		this.btnOK.UseVisualStyleBackColor = true;
		//
		// showDetailControl
		//
		this.showDetailControl.AutoSize = true;
		this.showDetailControl.Location = new System.Drawing.Point(7, 7);
		this.showDetailControl.Margin = new System.Windows.Forms.Padding(4);
		this.showDetailControl.Name = "showDetailControl";
		this.showDetailControl.Size = new System.Drawing.Size(416, 155);
		this.showDetailControl.TabIndex = 1;
		//
		// ShowDetailForm
		//
		this.AcceptButton = this.btnOK;
		this.ClientSize = new System.Drawing.Size(430, 194);
		this.Controls.Add(this.showDetailControl);
		this.Controls.Add(this.btnOK);
		this.Name = "ShowDetailForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Show Details";
		this.ResumeLayout(false);
		this.PerformLayout();
            
	}
	/// <summary>
	/// Passes the node unchanged to the inner control, which decides what is shown.
	/// </summary>
	public void SetNodeInfo(TreeNode node)
	{
		showDetailControl.SetNodeInfo(node);
	}
    }
}
