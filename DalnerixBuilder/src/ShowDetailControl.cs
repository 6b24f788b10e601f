/*
 * SetNodeInfo is the only place the boxes receive text. It takes the description from the node's
 * Text and reads every other value from an Element stored in the node's Tag.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RegDecoder;
namespace Dalnerix.Builder {
/// <summary>
/// Shows one analyzer node: its description and, for a node that holds an element, the kind of
/// element, where it starts and ends in the regex and its text. All boxes are read-only.
/// </summary>
public class ShowDetailControl : System.Windows.Forms.UserControl
{
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox DescriptionBox;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.TextBox KindBox;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.TextBox StartBox;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.TextBox EndBox;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.TextBox LengthBox;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.TextBox LiteralBox;

	public ShowDetailControl()
	{
		InitializeComponent();
	}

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

	private void InitializeComponent()
	{
		this.label1 = new System.Windows.Forms.Label();
		this.DescriptionBox = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.KindBox = new System.Windows.Forms.TextBox();
		this.label3 = new System.Windows.Forms.Label();
		this.StartBox = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.EndBox = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.LengthBox = new System.Windows.Forms.TextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.LiteralBox = new System.Windows.Forms.TextBox();
		this.SuspendLayout();
		//
		// label1
		//
		this.label1.Location = new System.Drawing.Point(3, 6);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(62, 16);
		this.label1.TabIndex = 0;
		this.label1.Text = "描述:";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		// DescriptionBox
		//
		this.DescriptionBox.Location = new System.Drawing.Point(70, 3);
		this.DescriptionBox.Multiline = true;
		this.DescriptionBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.DescriptionBox.Name = "DescriptionBox";
		this.DescriptionBox.ReadOnly = true;
		this.DescriptionBox.Size = new System.Drawing.Size(340, 40);
		this.DescriptionBox.TabIndex = 1;
		//
		// label2
		//
		this.label2.Location = new System.Drawing.Point(3, 50);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(62, 16);
		this.label2.TabIndex = 2;
		this.label2.Text = "元素类型:";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		// KindBox
		//
		this.KindBox.Location = new System.Drawing.Point(70, 47);
		this.KindBox.Name = "KindBox";
		this.KindBox.ReadOnly = true;
		this.KindBox.Size = new System.Drawing.Size(340, 20);
		this.KindBox.TabIndex = 3;
		//
		// label3
		//
		this.label3.Location = new System.Drawing.Point(3, 74);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(62, 16);
		this.label3.TabIndex = 4;
		this.label3.Text = "开始:";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		// StartBox
		//
		this.StartBox.Location = new System.Drawing.Point(70, 71);
		this.StartBox.Name = "StartBox";
		this.StartBox.ReadOnly = true;
		this.StartBox.Size = new System.Drawing.Size(60, 20);
		this.StartBox.TabIndex = 5;
		//
		// label4
		//
		this.label4.Location = new System.Drawing.Point(136, 74);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(52, 16);
		this.label4.TabIndex = 6;
		this.label4.Text = "结束:";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		// EndBox
		//
		this.EndBox.Location = new System.Drawing.Point(190, 71);
		this.EndBox.Name = "EndBox";
		this.EndBox.ReadOnly = true;
		this.EndBox.Size = new System.Drawing.Size(60, 20);
		this.EndBox.TabIndex = 7;
		//
		// label5
		//
		this.label5.Location = new System.Drawing.Point(296, 74);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(52, 16);
		this.label5.TabIndex = 8;
		this.label5.Text = "长度:";
		this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		// LengthBox
		//
		this.LengthBox.Location = new System.Drawing.Point(350, 71);
		this.LengthBox.Name = "LengthBox";
		this.LengthBox.ReadOnly = true;
		this.LengthBox.Size = new System.Drawing.Size(60, 20);
		this.LengthBox.TabIndex = 9;
		//
		// label6
		//
		this.label6.Location = new System.Drawing.Point(3, 98);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(62, 16);
		this.label6.TabIndex = 10;
		this.label6.Text = "文本:";
		this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		// LiteralBox
		//
		this.LiteralBox.Location = new System.Drawing.Point(70, 95);
		this.LiteralBox.Multiline = true;
		this.LiteralBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.LiteralBox.Name = "LiteralBox";
		this.LiteralBox.ReadOnly = true;
		this.LiteralBox.Size = new System.Drawing.Size(340, 56);
		this.LiteralBox.TabIndex = 11;
		//
		// ShowDetailControl
		//
		this.Controls.Add(this.label1);
		this.Controls.Add(this.DescriptionBox);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.KindBox);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.StartBox);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.EndBox);
		this.Controls.Add(this.label5);
		this.Controls.Add(this.LengthBox);
		this.Controls.Add(this.label6);
		this.Controls.Add(this.LiteralBox);
		this.Name = "ShowDetailControl";
		this.Size = new System.Drawing.Size(416, 155);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// A node without an element (such as a group's name) shows its text and leaves the rest
	/// empty. End is exclusive, so the length is End - Start.
	/// </summary>
	public void SetNodeInfo(TreeNode node)
	{
		DescriptionBox.Text = node.Text;
		// The as operator yields null for a missing Tag or a Tag that is not an Element, which
		// sends the node to the branch that clears the boxes.
		Element element = node.Tag as Element;
		if (element != null)
		{
			// GetType().Name reports the runtime class, so a subclass shows its own name rather
			// than Element.
			KindBox.Text = element.GetType().Name;
			StartBox.Text = element.Start.ToString();
			EndBox.Text = element.End.ToString();
			// For example, an element with Start 3 and End 7 shows a length of 4.
			LengthBox.Text = (element.End - element.Start).ToString();
			LiteralBox.Text = element.Literal;
		}
		else
		{
			// Clearing every box stops values from the previously shown node from staying on
			// screen.
			KindBox.Text = "";
			StartBox.Text = "";
			EndBox.Text = "";
			LengthBox.Text = "";
			LiteralBox.Text = "";
		}
	}
}
}
