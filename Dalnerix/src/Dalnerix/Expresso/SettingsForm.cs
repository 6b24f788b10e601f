/*
 * Holds the settings for generated regex code and shows a live preview of that code for them. The
 * public fields are the settings themselves. Each time the dialog becomes visible, the fields are
 * copied into the controls under the loading flag, and the preview is then rebuilt once. After
 * that, every control's change handler writes its own field and calls UpdateCode, so the preview
 * always matches the fields. Save writes the preview text and remembers the path in
 * TargetFileName.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dalnerix.Expresso
{
	/// <summary>
	/// The Generate Code dialog: the public fields are the code settings (saved in projects);
	/// the code box shows Code.MakeCode for them and the current regex.
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Any value other than VB, Cpp or CppCLR is shown as the C# button and saved with the C#
		/// filter.
		/// </summary>
		public Language language;
		public string RegexName = "MyRegex";
		public string AccessLevel = "public";
		public string Description = "";
		public string TargetFileName = "";
		public bool Static = true;
		public bool Verbose = true;
		public bool AddExtraCode = true;
		/// <summary>
		/// Only checked for null here; while it is null the preview stays empty.
		/// </summary>
		public MainForm Main;
		/// <summary>
		/// No control edits this; it is passed unchanged to Code.MakeCode.
		/// </summary>
		public RegexOptions Options;

		// True while the fields are copied into the controls, so their change events do not
		// write back or regenerate the code for every control.
		private bool loading;

		private System.Windows.Forms.GroupBox grpLanguage;
		private System.Windows.Forms.RadioButton rbCSharp;
		private System.Windows.Forms.RadioButton rbVB;
		private System.Windows.Forms.RadioButton rbCpp;
		private System.Windows.Forms.RadioButton rbCppCLR;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblAccess;
		private System.Windows.Forms.ComboBox cmbAccess;
		private System.Windows.Forms.CheckBox chkStatic;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.CheckBox chkVerbose;
		private System.Windows.Forms.CheckBox chkExtraCode;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components;

		public SettingsForm(MainForm main)
		{
			InitializeComponent();
			Main = main;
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
			this.grpLanguage = new System.Windows.Forms.GroupBox();
			this.rbCSharp = new System.Windows.Forms.RadioButton();
			this.rbVB = new System.Windows.Forms.RadioButton();
			this.rbCpp = new System.Windows.Forms.RadioButton();
			this.rbCppCLR = new System.Windows.Forms.RadioButton();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblAccess = new System.Windows.Forms.Label();
			this.cmbAccess = new System.Windows.Forms.ComboBox();
			this.chkStatic = new System.Windows.Forms.CheckBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.chkVerbose = new System.Windows.Forms.CheckBox();
			this.chkExtraCode = new System.Windows.Forms.CheckBox();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.grpLanguage.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpLanguage
			// 
			this.grpLanguage.Controls.Add(this.rbCSharp);
			this.grpLanguage.Controls.Add(this.rbVB);
			this.grpLanguage.Controls.Add(this.rbCpp);
			this.grpLanguage.Controls.Add(this.rbCppCLR);
			this.grpLanguage.Location = new System.Drawing.Point(8, 8);
			this.grpLanguage.Name = "grpLanguage";
			this.grpLanguage.Size = new System.Drawing.Size(150, 124);
			this.grpLanguage.TabIndex = 0;
			this.grpLanguage.TabStop = false;
			this.grpLanguage.Text = "Language";
			// 
			// rbCSharp
			// 
			this.rbCSharp.Checked = true;
			this.rbCSharp.Location = new System.Drawing.Point(12, 20);
			this.rbCSharp.Name = "rbCSharp";
			this.rbCSharp.Size = new System.Drawing.Size(130, 22);
			this.rbCSharp.TabIndex = 0;
			this.rbCSharp.TabStop = true;
			this.rbCSharp.Text = "C&#";
			this.rbCSharp.CheckedChanged += new System.EventHandler(this.Language_CheckedChanged);
			// 
			// rbVB
			// 
			this.rbVB.Location = new System.Drawing.Point(12, 44);
			this.rbVB.Name = "rbVB";
			this.rbVB.Size = new System.Drawing.Size(130, 22);
			this.rbVB.TabIndex = 1;
			this.rbVB.Text = "&Visual Basic";
			this.rbVB.CheckedChanged += new System.EventHandler(this.Language_CheckedChanged);
			// 
			// rbCpp
			// 
			this.rbCpp.Location = new System.Drawing.Point(12, 68);
			this.rbCpp.Name = "rbCpp";
			this.rbCpp.Size = new System.Drawing.Size(130, 22);
			this.rbCpp.TabIndex = 2;
			this.rbCpp.Text = "&Managed C++";
			this.rbCpp.CheckedChanged += new System.EventHandler(this.Language_CheckedChanged);
			// 
			// rbCppCLR
			// 
			this.rbCppCLR.Location = new System.Drawing.Point(12, 92);
			this.rbCppCLR.Name = "rbCppCLR";
			this.rbCppCLR.Size = new System.Drawing.Size(130, 22);
			this.rbCppCLR.TabIndex = 3;
			this.rbCppCLR.Text = "C++/C&LI";
			this.rbCppCLR.CheckedChanged += new System.EventHandler(this.Language_CheckedChanged);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(170, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(94, 20);
			this.lblName.TabIndex = 1;
			this.lblName.Text = "Regex &name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(270, 9);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 20);
			this.txtName.TabIndex = 2;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// lblAccess
			// 
			this.lblAccess.Location = new System.Drawing.Point(170, 40);
			this.lblAccess.Name = "lblAccess";
			this.lblAccess.Size = new System.Drawing.Size(94, 20);
			this.lblAccess.TabIndex = 3;
			this.lblAccess.Text = "&Access level:";
			// 
			// cmbAccess
			// 
			this.cmbAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAccess.Items.AddRange(new object[] {
			"public",
			"protected",
			"internal",
			"private",
			"(None)"});
			this.cmbAccess.Location = new System.Drawing.Point(270, 37);
			this.cmbAccess.Name = "cmbAccess";
			this.cmbAccess.Size = new System.Drawing.Size(120, 21);
			this.cmbAccess.TabIndex = 4;
			this.cmbAccess.SelectedIndexChanged += new System.EventHandler(this.cmbAccess_SelectedIndexChanged);
			// 
			// chkStatic
			// 
			this.chkStatic.Location = new System.Drawing.Point(404, 37);
			this.chkStatic.Name = "chkStatic";
			this.chkStatic.Size = new System.Drawing.Size(90, 22);
			this.chkStatic.TabIndex = 5;
			this.chkStatic.Text = "&Static";
			this.chkStatic.CheckedChanged += new System.EventHandler(this.chkStatic_CheckedChanged);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(170, 68);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(94, 20);
			this.lblDescription.TabIndex = 6;
			this.lblDescription.Text = "&Description:";
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.Location = new System.Drawing.Point(270, 65);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(322, 46);
			this.txtDescription.TabIndex = 7;
			this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
			// 
			// chkVerbose
			// 
			this.chkVerbose.Location = new System.Drawing.Point(270, 116);
			this.chkVerbose.Name = "chkVerbose";
			this.chkVerbose.Size = new System.Drawing.Size(150, 22);
			this.chkVerbose.TabIndex = 8;
			this.chkVerbose.Text = "&Verbose description";
			this.chkVerbose.CheckedChanged += new System.EventHandler(this.chkVerbose_CheckedChanged);
			// 
			// chkExtraCode
			// 
			this.chkExtraCode.Location = new System.Drawing.Point(430, 116);
			this.chkExtraCode.Name = "chkExtraCode";
			this.chkExtraCode.Size = new System.Drawing.Size(150, 22);
			this.chkExtraCode.TabIndex = 9;
			this.chkExtraCode.Text = "Add e&xtra code";
			this.chkExtraCode.CheckedChanged += new System.EventHandler(this.chkExtraCode_CheckedChanged);
			// 
			// txtCode
			// 
			this.txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtCode.BackColor = System.Drawing.SystemColors.Window;
			this.txtCode.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtCode.Location = new System.Drawing.Point(8, 144);
			this.txtCode.Multiline = true;
			this.txtCode.Name = "txtCode";
			this.txtCode.ReadOnly = true;
			this.txtCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtCode.Size = new System.Drawing.Size(584, 326);
			this.txtCode.TabIndex = 10;
			this.txtCode.WordWrap = false;
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCopy.Location = new System.Drawing.Point(356, 480);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(75, 23);
			this.btnCopy.TabIndex = 11;
			this.btnCopy.Text = "&Copy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(437, 480);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 12;
			this.btnSave.Text = "Sa&ve...";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(518, 480);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 13;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(600, 512);
			this.Controls.Add(this.grpLanguage);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblAccess);
			this.Controls.Add(this.cmbAccess);
			this.Controls.Add(this.chkStatic);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.chkVerbose);
			this.Controls.Add(this.chkExtraCode);
			this.Controls.Add(this.txtCode);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(480, 360);
			this.Name = "SettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Generate Code";
			this.VisibleChanged += new System.EventHandler(this.SettingsForm_VisibleChanged);
			this.grpLanguage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Copies the fields into the controls (MainForm may have changed them from a project)
		/// and shows the code for them.
		/// </summary>
		private void SettingsForm_VisibleChanged(object sender, EventArgs e)
		{
			if (!Visible)
				return;
			// Setting Checked, Text or SelectedIndex below raises the change handlers, which
			// return early while loading is set.
			loading = true;
			switch (language)
			{
				case Language.VB: rbVB.Checked = true; break;
				case Language.Cpp: rbCpp.Checked = true; break;
				case Language.CppCLR: rbCppCLR.Checked = true; break;
				default: rbCSharp.Checked = true; break;
			}
			txtName.Text = RegexName;
			// An AccessLevel not in the list falls back to index 0. For example, "friend" gives
			// IndexOf -1, so "public" is selected.
			int access = cmbAccess.Items.IndexOf(AccessLevel);
			cmbAccess.SelectedIndex = access < 0 ? 0 : access;
			// The combo's handler is skipped while loading, so the fallback is written back here.
			// Otherwise the field would keep a value the combo does not show.
			AccessLevel = (string)cmbAccess.SelectedItem;
			chkStatic.Checked = Static;
			txtDescription.Text = Description;
			chkVerbose.Checked = Verbose;
			chkExtraCode.Checked = AddExtraCode;
			loading = false;
			// Called only after loading is cleared, because UpdateCode does nothing while the flag
			// is set.
			UpdateCode();
		}

		/// <summary>
		/// Shows the code for the current settings and regex.
		/// </summary>
		public void UpdateCode()
		{
			if (loading)
				return;
			txtCode.Text = Main == null ? "" : Code.MakeCode(this, Options);
			// Clears the selection and puts the caret at the start of the new text.
			txtCode.Select(0, 0);
		}

		private void Language_CheckedChanged(object sender, EventArgs e)
		{
			// Switching buttons raises CheckedChanged on both the old and the new button. Only the
			// newly checked one updates the language.
			if (loading || !((RadioButton)sender).Checked)
				return;
			if (sender == rbVB) language = Language.VB;
			else if (sender == rbCpp) language = Language.Cpp;
			else if (sender == rbCppCLR) language = Language.CppCLR;
			else language = Language.CSharp;
			UpdateCode();
		}

		private void txtName_TextChanged(object sender, EventArgs e)
		{
			if (loading)
				return;
			RegexName = txtName.Text;
			UpdateCode();
		}

		private void cmbAccess_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An index of -1 means nothing is selected, and casting SelectedItem would then give
			// null.
			if (loading || cmbAccess.SelectedIndex < 0)
				return;
			AccessLevel = (string)cmbAccess.SelectedItem;
			UpdateCode();
		}

		private void chkStatic_CheckedChanged(object sender, EventArgs e)
		{
			if (loading)
				return;
			Static = chkStatic.Checked;
			UpdateCode();
		}

		private void txtDescription_TextChanged(object sender, EventArgs e)
		{
			if (loading)
				return;
			Description = txtDescription.Text;
			UpdateCode();
		}

		private void chkVerbose_CheckedChanged(object sender, EventArgs e)
		{
			if (loading)
				return;
			Verbose = chkVerbose.Checked;
			UpdateCode();
		}

		private void chkExtraCode_CheckedChanged(object sender, EventArgs e)
		{
			if (loading)
				return;
			AddExtraCode = chkExtraCode.Checked;
			UpdateCode();
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			// Clipboard.SetText throws on an empty string, so an empty preview is not copied.
			if (txtCode.Text != "")
				Clipboard.SetText(txtCode.Text);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			switch (language)
			{
				case Language.VB:
					dialog.Filter = "Visual Basic files (*.vb)|*.vb|All files (*.*)|*.*";
					dialog.DefaultExt = "vb";
					break;
				case Language.Cpp:
				case Language.CppCLR:
					dialog.Filter = "C++ files (*.cpp)|*.cpp|All files (*.*)|*.*";
					dialog.DefaultExt = "cpp";
					break;
				default:
					dialog.Filter = "C# files (*.cs)|*.cs|All files (*.*)|*.*";
					dialog.DefaultExt = "cs";
					break;
			}
			dialog.AddExtension = true;
			dialog.Title = "Save Code";
			// With no earlier save, the dialog opens with its default folder and name.
			if (TargetFileName != "")
			{
				dialog.InitialDirectory = Path.GetDirectoryName(TargetFileName);
				dialog.FileName = Path.GetFileName(TargetFileName);
			}
			if (dialog.ShowDialog(this) == DialogResult.OK)
				SaveCode(dialog.FileName);
			// Runs whether the dialog was accepted or cancelled.
			dialog.Dispose();
		}

		/// <summary>
		/// Writes the code shown to the file and keeps its path in TargetFileName.
		/// </summary>
		public void SaveCode(string fileName)
		{
			try
			{
				File.WriteAllText(fileName, txtCode.Text);
				// Set only after the write succeeds, so a failed save keeps the earlier path.
				TargetFileName = fileName;
			}
			catch (Exception x)
			{
				// Any write failure is reported here instead of propagating, and the file path is
				// included in the message.
				MessageBox.Show("Could not save the code to " + fileName + "\n\n" + x.Message, "Expresso Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
