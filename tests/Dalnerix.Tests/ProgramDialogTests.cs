/*
 * Drives two WinForms dialogs through their real controls: the code-generation dialog built on a
 * fresh main window, and the registration dialog. Each test creates the form, shows it modelessly
 * with Show or modally inside Dialogs.Expect, and changes controls found by name with
 * Dialogs.Find. It then checks the form's public fields, the generated text, the clipboard, a
 * written file or the current-user registry. Modal windows and the message boxes that follow are
 * handled by the callbacks passed to Dialogs.Expect. Every test disposes both the dialog and its
 * main form in finally, so no window outlives the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dalnerix.Expresso;
using Dalnerix.RegistrationForm;
using Microsoft.Win32;
using Xunit;

namespace Dalnerix.Tests
{
	public class ProgramDialogTests
	{
		// ---- Generate Code (SettingsForm) ----

		static SettingsForm NewSettings()
		{
			// The dialog is given a main form built with no command-line arguments; tests reach
			// that owner again through form.Main to set the expression and to dispose it.
			return new SettingsForm(new MainForm(new string[0]));
		}

		static string Code(Form form)
		{
			// Assertions read the generated code from the txtCode box, so they check what the user
			// actually sees.
			return Dialogs.Find<TextBox>(form, "txtCode").Text;
		}

		/// <summary>
		/// Walks the control tree depth first, yielding each control before its children, so
		/// controls nested in panels of a dialog not built here can still be found by type.
		/// </summary>
		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		[Fact]
		public void GenerateCode_ShowsTheCodeForTheFieldsWhenShown()
		{
			// The fields are set before Show, so this checks that showing the dialog copies them
			// into the controls and generates the code from them.
			SettingsForm form = NewSettings();
			form.Main.Expression = @"\d+";
			form.Options = RegexOptions.IgnoreCase;
			form.language = Language.VB;
			form.RegexName = "Digits";
			form.AccessLevel = "private";
			form.Description = "Finds digits";
			try
			{
				form.Show();
				Assert.True(Dialogs.Find<RadioButton>(form, "rbVB").Checked);
				Assert.Equal("Digits", Dialogs.Find<TextBox>(form, "txtName").Text);
				Assert.Equal("private", Dialogs.Find<ComboBox>(form, "cmbAccess").Text);
				Assert.Contains("private Dim Digits As Regex = New Regex(", Code(form));
				Assert.Contains("'  Finds digits", Code(form));
				// VB continues the statement with " _", CRLF and a four-space indent; the pattern
				// appears as "\d+" because VB strings have no backslash escapes.
				Assert.Contains("\"\\d+\", _\r\n    RegexOptions.IgnoreCase", Code(form));

				// MainForm may change the fields (a project) while the dialog is hidden.
				form.Hide();
				// These changes are made while the dialog is hidden, so the second Show must
				// reload the fields and regenerate, not only the first.
				form.language = Language.CppCLR;
				form.RegexName = "Number";
				form.Static = false;
				form.Show();
				Assert.True(Dialogs.Find<RadioButton>(form, "rbCppCLR").Checked);
				Assert.False(Dialogs.Find<CheckBox>(form, "chkStatic").Checked);
				Assert.Contains("Regex^ Number = gcnew Regex(", Code(form));
				// In C++/CLI the backslash is escaped, so the generated literal reads "\\d+" where
				// VB wrote "\d+".
				Assert.Contains(@"""\\d+"",", Code(form));
				Assert.Contains("RegexOptions::IgnoreCase", Code(form));
			}
			finally { form.Dispose(); form.Main.Dispose(); }
		}

		[Fact]
		public void GenerateCode_LanguageButtonsSetTheLanguageAndTheCode()
		{
			SettingsForm form = NewSettings();
			form.language = Language.VB;
			try
			{
				form.Show();
				// Setting Checked raises the button's change handler, which writes form.language
				// and regenerates the code without a real click.
				Dialogs.Find<RadioButton>(form, "rbCSharp").Checked = true;
				Assert.Equal(Language.CSharp, form.language);
				// A fresh dialog produces a public static field named MyRegex, the defaults later
				// tests also rely on.
				Assert.Contains("public static Regex MyRegex = new Regex(", Code(form));
				Assert.Contains("// string result = MyRegex.Replace(", Code(form));

				Dialogs.Find<RadioButton>(form, "rbVB").Checked = true;
				Assert.Equal(Language.VB, form.language);
				Assert.Contains("public Dim MyRegex As Regex = New Regex(", Code(form));

				// C++ has no access modifier nor static.
				Dialogs.Find<RadioButton>(form, "rbCpp").Checked = true;
				Assert.Equal(Language.Cpp, form.language);
				// The leading CRLF ties the match to the start of a line, so nothing may precede
				// the declaration.
				Assert.Contains("\r\nRegex* MyRegex = new Regex(", Code(form));
				Assert.Contains("// String* result = MyRegex->Replace(", Code(form));

				Dialogs.Find<RadioButton>(form, "rbCppCLR").Checked = true;
				Assert.Equal(Language.CppCLR, form.language);
				Assert.Contains("\r\nRegex^ MyRegex = gcnew Regex(", Code(form));
			}
			finally { form.Dispose(); form.Main.Dispose(); }
		}

		[Fact]
		public void GenerateCode_ControlsWriteTheFieldsAndRegenerate()
		{
			SettingsForm form = NewSettings();
			try
			{
				form.Show();
				Dialogs.Find<TextBox>(form, "txtName").Text = "Words";
				Assert.Equal("Words", form.RegexName);
				Assert.Contains("public static Regex Words = new Regex(", Code(form));

				// Choosing "(None)" removes the access keyword, so the line then begins with
				// static.
				Dialogs.Find<ComboBox>(form, "cmbAccess").SelectedItem = "(None)";
				Assert.Equal("(None)", form.AccessLevel);
				Assert.Contains("\r\nstatic Regex Words", Code(form));

				Dialogs.Find<CheckBox>(form, "chkStatic").Checked = false;
				Assert.False(form.Static);
				Assert.Contains("\r\nRegex Words = new Regex(", Code(form));

				Dialogs.Find<TextBox>(form, "txtDescription").Text = "Finds words";
				Assert.Equal("Finds words", form.Description);
				Assert.Contains("///  Finds words", Code(form));

				// Verbose and extra code start switched on; unchecking each removes its block from
				// the output.
				Assert.Contains("A description of the regular expression", Code(form));
				Dialogs.Find<CheckBox>(form, "chkVerbose").Checked = false;
				Assert.False(form.Verbose);
				Assert.DoesNotContain("A description of the regular expression", Code(form));

				Assert.Contains("Words.Split(InputText)", Code(form));
				Dialogs.Find<CheckBox>(form, "chkExtraCode").Checked = false;
				Assert.False(form.AddExtraCode);
				Assert.DoesNotContain("Words.Split(InputText)", Code(form));
			}
			finally { form.Dispose(); form.Main.Dispose(); }
		}

		[Fact]
		public void GenerateCode_CopyPutsTheCodeOnTheClipboard()
		{
			SettingsForm form = NewSettings();
			try
			{
				form.Show();
				// The clipboard is seeded first so that content left over from earlier runs cannot
				// satisfy the equality.
				Clipboard.SetText("old");
				Dialogs.Find<Button>(form, "btnCopy").PerformClick();
				Assert.Equal(Code(form), Clipboard.GetText());
			}
			finally { form.Dispose(); form.Main.Dispose(); }
		}

		[Fact]
		public void GenerateCode_SaveWritesTheCodeAndKeepsThePath()
		{
			// A unique temporary folder keeps other runs' files out of the single-file check and
			// is deleted recursively in finally.
			string dir = Path.Combine(Path.GetTempPath(), "ProgramDialogTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			SettingsForm form = NewSettings();
			form.language = Language.VB;
			// Only the file-name part of this path is offered as the initial name; old.vb itself
			// is never created.
			form.TargetFileName = Path.Combine(dir, "old.vb");
			string target = Path.Combine(dir, "new.vb");
			try
			{
				form.Show();
				// Mono's save dialog: an editable combo for the file name, a list for the type.
				Dialogs.Expect(() => Dialogs.Find<Button>(form, "btnSave").PerformClick(), save =>
				{
					List<ComboBox> combos = All(save).OfType<ComboBox>().ToList();
					Assert.Contains(combos, c => c.Text == "Visual Basic files (*.vb)");
					// The editable DropDown combo holds the file name; the type filter is a
					// non-editable list.
					ComboBox name = combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
					Assert.Equal("old.vb", name.Text);
					name.Text = target;
					// The "&" mnemonic marker is stripped before comparing the button caption.
					All(save).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
				});
				Assert.Equal(target, form.TargetFileName);
				Assert.Equal(Code(form), File.ReadAllText(target));

				// Cancelled: nothing written, the path stays.
				Dialogs.Expect(() => Dialogs.Find<Button>(form, "btnSave").PerformClick(),
					save => All(save).OfType<Button>().First(b => b.Text == "Cancel").PerformClick());
				Assert.Equal(target, form.TargetFileName);
				// One file means the cancelled save wrote nothing besides new.vb.
				Assert.Single(Directory.GetFiles(dir));
			}
			finally
			{
				form.Dispose();
				form.Main.Dispose();
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void GenerateCode_CloseEndsTheModalDialog()
		{
			SettingsForm form = NewSettings();
			try
			{
				string shown = null;
				// ShowDialog blocks while the callback runs inside the modal loop; btnClose ends
				// that loop, so afterwards the form is hidden.
				Dialogs.Expect(() => form.ShowDialog(), f =>
				{
					shown = Code(f);
					Dialogs.Find<Button>(f, "btnClose").PerformClick();
				});
				Assert.Contains("Regex MyRegex = new Regex(", shown);
				Assert.False(form.Visible);
			}
			finally { form.Dispose(); form.Main.Dispose(); }
		}

		// ---- Register (RegCheck) ----

		static void AssertNothingStored(Registration registration)
		{
			Assert.False(registration.IsRegistered());
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\" + registration.RegistryNode))
				Assert.Null(key?.GetValue("UserName"));
		}

		[Fact]
		public void Register_CancelClosesAndStoresNothing()
		{
			var registration = new Registration("Expresso");
			string message = null;
			Dialogs.Expect(() => registration.Register(), dialog =>
			{
				Assert.Equal("Register Expresso", dialog.Text);
				LinkLabel instruction = ((RegCheck)dialog).Instruction;
				LinkArea link = instruction.LinkArea;
				Assert.Equal("click here", instruction.Text.Substring(link.Start, link.Length));
				// No help file beside the test host: the link says so instead of failing.
				MethodInfo click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
				click.Invoke(instruction, new object[] { new LinkLabelLinkClickedEventArgs(instruction.Links[0]) });
				// A typed name followed by Cancel must still leave the registry untouched.
				Dialogs.Find<TextBox>(dialog, "txtUserName").Text = "Someone";
				Dialogs.Find<Button>(dialog, "btnCancel").PerformClick();
			}, box => { message = Dialogs.MessageText(box); box.Close(); });
			Assert.Contains("was not found", message);
			AssertNothingStored(registration);
		}

		[Fact]
		public void Register_RefusesWrongAndEmptyEntriesAndStaysOpen()
		{
			var registration = new Registration("Expresso");
			var messages = new List<string>();
			bool stayedOpen = true;
			Action<Form> readMessage = box => { messages.Add(Dialogs.MessageText(box)); box.Close(); };
			Dialogs.Expect(() => registration.Register(), dialog =>
			{
				TextBox name = Dialogs.Find<TextBox>(dialog, "txtUserName");
				TextBox code = Dialogs.Find<TextBox>(dialog, "txtCode");
				// Three refused entries: a name with a wrong code, a name with an empty code, and
				// an empty name with a code.
				foreach (var entry in new[] { new[] { "Someone", "0123456789AB" }, new[] { "Someone", "" }, new[] { "", "0123456789AB" } })
				{
					name.Text = entry[0];
					code.Text = entry[1];
					Dialogs.Find<Button>(dialog, "btnOK").PerformClick();
					// The &= accumulates, so the test fails if any single refusal closes the
					// dialog.
					stayedOpen &= dialog.Visible;
				}
				Dialogs.Find<Button>(dialog, "btnCancel").PerformClick();
			}, readMessage, readMessage, readMessage);
			Assert.True(stayedOpen);
			Assert.Equal(3, messages.Count);
			Assert.All(messages, m => Assert.Contains("not valid", m));
			AssertNothingStored(registration);
		}
	}
}
