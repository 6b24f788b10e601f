/*
 * Asks for a user name and registration code, and closes with OK only after the Registration
 * passed to the constructor accepts them; it then stores both on that Registration. The
 * instruction text is set from outside through the public Instruction field. Each time that text
 * changes or the dialog becomes visible, only the words "click here" are made a link, and clicking
 * them opens the registration topic of the Registration's help file. TheApp names the program in
 * every message box title.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Dalnerix.RegistrationForm
{
	/// <summary>
	/// The register dialog of a Registration: takes a user name and registration code and
	/// accepts them only when the registration finds them valid.
	/// </summary>
	public class RegCheck : System.Windows.Forms.Form
	{
		private const string LinkText = "click here";

		/// <summary>
		/// Read to check the entry and to find the help file, and written only when OK succeeds.
		/// </summary>
		private Registration registration;
		public string TheApp;

		public System.Windows.Forms.LinkLabel Instruction;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblCode;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components;

		public RegCheck(Registration registration)
		{
			InitializeComponent();
			this.registration = registration;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.Instruction = new System.Windows.Forms.LinkLabel();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblCode = new System.Windows.Forms.Label();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Instruction
			// 
			this.Instruction.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.Instruction.Location = new System.Drawing.Point(12, 12);
			this.Instruction.Name = "Instruction";
			this.Instruction.Size = new System.Drawing.Size(360, 60);
			this.Instruction.TabIndex = 0;
			this.Instruction.TabStop = true;
			this.Instruction.TextChanged += new System.EventHandler(this.Instruction_TextChanged);
			this.Instruction.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Instruction_LinkClicked);
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(12, 84);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(110, 20);
			this.lblUserName.TabIndex = 1;
			this.lblUserName.Text = "&User Name:";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(128, 81);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(244, 20);
			this.txtUserName.TabIndex = 2;
			// 
			// lblCode
			// 
			this.lblCode.Location = new System.Drawing.Point(12, 112);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(110, 20);
			this.lblCode.TabIndex = 3;
			this.lblCode.Text = "Registration &Code:";
			// 
			// txtCode
			// 
			this.txtCode.Location = new System.Drawing.Point(128, 109);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(244, 20);
			this.txtCode.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(216, 144);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 144);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// RegCheck
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 180);
			this.Controls.Add(this.Instruction);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.lblCode);
			this.Controls.Add(this.txtCode);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegCheck";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register";
			this.VisibleChanged += new System.EventHandler(this.RegCheck_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Only the words "click here" of the instruction are the link.
		/// </summary>
		private void SetLinkArea()
		{
			// For "To get a code, click here." start is 15, giving LinkArea(15, 10). Text without
			// the words gets LinkArea(0, 0), so nothing is clickable.
			int start = Instruction.Text.IndexOf(LinkText);
			Instruction.LinkArea = start < 0 ? new LinkArea(0, 0) : new LinkArea(start, LinkText.Length);
		}

		private void Instruction_TextChanged(object sender, EventArgs e)
		{
			SetLinkArea();
		}

		private void RegCheck_VisibleChanged(object sender, EventArgs e)
		{
			// Re-applied each time the dialog is shown, not only when the text changes.
			if (Visible)
				SetLinkArea();
		}

		/// <summary>
		/// Opens the registration topic of the help file, or says that the help file is missing.
		/// </summary>
		private void Instruction_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string helpFile = registration.HelpFilePath;
			try
			{
				// A null path also ends up here and shows as empty in the message.
				if (helpFile == null || !File.Exists(helpFile))
				{
					MessageBox.Show("The help file " + helpFile + " was not found.", TheApp + " Registration",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				Help.ShowHelp(this, helpFile, registration.HelpTopicFile);
			}
			catch (Exception x)
			{
				// Any failure from the file check or from Help.ShowHelp ends here, so a link click
				// never throws out of the dialog.
				MessageBox.Show("Could not open the help file " + helpFile + "\n\n" + x.Message, TheApp + " Registration",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Accepts only a name and code that the registration finds valid; otherwise says so and
		/// stays open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			string name = txtUserName.Text.Trim();
			string code = txtCode.Text.Trim();
			// A name or code that is empty after trimming fails before IsValid is asked. Because
			// DialogResult is left unset, the modal dialog stays open for another try.
			if (name == "" || code == "" || !registration.IsValid(name, code))
			{
				MessageBox.Show("The User Name or Registration Code is not valid. Please check that both are entered exactly as given to you.",
					TheApp + " Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Stored only after validation and before DialogResult closes the dialog, so a caller
			// that sees OK finds both values set.
			registration.UserName = name;
			registration.RegistrationCode = code;
			DialogResult = DialogResult.OK;
		}
	}
}
