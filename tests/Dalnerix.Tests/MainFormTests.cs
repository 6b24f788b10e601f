/*
 * Runs the main window as the program builds it and checks matching, replacing, export, the
 * analyzer, builder inserts, docking, the library, projects, recent files, tips and the saved view
 * settings. Each test starts with a fresh settings key and an empty temporary folder, and Dispose
 * closes every open form and removes the key, so nothing one test writes reaches another. Private
 * controls and menu items are reached by field name through reflection. Restart closes a window so
 * that its settings are written and opens a new one that reads them, which is how each kind of
 * persistence is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dalnerix.Builder;
using Dalnerix.Expresso;
using Dalnerix.RegistrationForm;
using Microsoft.Win32;
using TipsClass;
using Xunit;

namespace Dalnerix.Tests
{
	/// <summary>
	/// The program's features, through MainForm as the program builds it. Settings go to a key of
	/// their own, removed before and after each test.
	/// </summary>
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// The constructor hands this key to MainForm.SettingsKeyName, so the window reads and
		/// writes its settings under this subkey of the current user's hive.
		/// </summary>
		const string Key = "Software\\Dalnerix\\Expresso\\TestSettings";
		readonly string dir = Path.Combine(Path.GetTempPath(), "dalnerix-tests");

		public MainFormTests()
		{
			MainForm.SettingsKeyName = Key;
			// With false as the second argument a missing key does not throw, so the first run of
			// a test also works.
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
			// The folder is recreated empty so that exports and projects left by earlier runs
			// cannot satisfy an assertion.
			Directory.CreateDirectory(dir);
			// The tips window reads its data beside the running program: here, the test host.
			string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
			// Under a test runner ExecutablePath is the host's, so the tips files are copied from
			// the working directory there, only when they are missing.
			foreach (string name in new[] { "XMLTips.xml", "XMLTips.xsd" })
				if (!File.Exists(Path.Combine(exeDir, name)))
					File.Copy(name, Path.Combine(exeDir, name));
		}

		public void Dispose()
		{
			// ToArray takes a snapshot, because disposing a form removes it from OpenForms while
			// that collection is being walked.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		}

		static MainForm Open(params string[] args)
		{
			MainForm form = new MainForm(args);
			form.Show();
			// Processes the messages that Show queued before the test reads the window.
			Application.DoEvents();
			return form;
		}

		/// <summary>Closes the window (saving the settings) and starts a new one.</summary>
		static MainForm Restart(MainForm form, params string[] args)
		{
			form.Close();
			form.Dispose();
			return Open(args);
		}

		static T Get<T>(object owner, string name)
		{
			// GetField returns null for an unknown name, so a misspelt field fails here with an
			// exception rather than reaching a wrong control.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		static void Click(object owner, string button)
		{
			Control control = owner as Control;
			// A private Button field of that name is used when the owner has one; otherwise the
			// name is searched among the owner's child controls, as for the buttons inside builder
			// pages.
			Button b = owner.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Instance) != null
				? Get<Button>(owner, button) : Dialogs.Find<Button>(control, button);
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
		}

		static void Menu(MainForm form, string name)
		{
			Get<ToolStripMenuItem>(form, name).PerformClick();
		}

		static string[] Texts(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		static void SetRegex(MainForm form, string regex, string input)
		{
			Get<ComboBox>(form, "cmbRegex").Text = regex;
			Get<TextBox>(form, "txtInput").Text = input;
		}

		static TreeView AnalyzerTree(MainForm form)
		{
			TreeView tree = Get<RegexTreeControl>(form, "regexTree").RegTree;
			// The analyzer is filled by a background parse, so this waits for its first nodes.
			Dialogs.Pump(() => tree.Nodes.Count > 0);
			return tree;
		}

		// The trial check runs before the window, and Cancel ends the program.
		[Fact]
		public void StartShowsTheExpiredTrialAndEndsOnCancel()
		{
			// The entry point is found by reflection and run like a program start.
			MethodInfo main = typeof(MainForm).Assembly.GetType("Dalnerix.Expresso.MainApplication").GetMethod("Main");
			string message = null;
			// The first dialog opened is the expiry message box, the second the registration form,
			// which is cancelled.
			Dialogs.Expect(() => main.Invoke(null, new object[] { new string[0] }),
				box => { message = Dialogs.MessageText(box); box.Close(); },
				register => { Assert.IsType<RegCheck>(register); register.DialogResult = DialogResult.Cancel; });
			Assert.Contains("has expired", message);
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainForm);
		}

		[Fact]
		public void OpensWithMenusTabsAndTips()
		{
			MainForm form = Open();
			Assert.Equal(new[] { "&File", "&View", "&Tools", "&Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
			Assert.Equal(new[] { "Test", "Design", "Library" }, Get<TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
			TipForm tips = Application.OpenForms.OfType<TipForm>().Single();
			Assert.StartsWith("#1", Get<TextBox>(tips, "TipBox").Text);
			// The tips window keeps its place, number and check box for the next start.
			tips.Location = new System.Drawing.Point(120, 130);
			// The place and the unticked check box are saved on Exit, so after the restart no tips
			// window opens, and the menu shows tip #2 where the window was left.
			tips.ShowOnStartup = false;
			Click(tips, "BtnExit");
			form = Restart(form);
			Assert.Empty(Application.OpenForms.OfType<TipForm>());
			Menu(form, "mnTips");
			tips = Application.OpenForms.OfType<TipForm>().Single();
			Assert.StartsWith("#2", Get<TextBox>(tips, "TipBox").Text);
			Assert.Equal(new System.Drawing.Point(120, 130), tips.Location);
		}

		[Fact]
		public void RunMatchListsMatchesGroupsAndCapturesAndKeepsRecentExpressions()
		{
			MainForm form = Open();
			SetOptionsControl options = Get<SetOptionsControl>(form, "optionsControl");
			// IgnoreCase lets CD3 match as well; in ab12 group 1 captures 1 at index 2 and then 2
			// at index 3, and the group's value is its last capture, "2".
			SetRegex(form, @"(?<word>[a-z]+)(\d)+", "ab12 CD3");
			options.Options = RegexOptions.IgnoreCase;
			// Auto-expand opens each match node as it is added.
			Get<ToolStripMenuItem>(form, "mnAutoExpand").Checked = true;
			Click(form, "btnRunMatch");

			TreeView results = Get<TreeView>(form, "tvResults");
			Assert.Equal(new[] { "\"ab12\" at 0, length 4", "\"CD3\" at 5, length 3" }, Texts(results.Nodes));
			TreeNode first = results.Nodes[0];
			Assert.Equal(new[] { "1: \"2\" at 3, length 1", "word: \"ab\" at 0, length 2" }, Texts(first.Nodes));
			Assert.Equal(new[] { "\"1\" at 2, length 1", "\"2\" at 3, length 1" }, Texts(first.Nodes[0].Nodes));
			Assert.True(first.IsExpanded);
			Assert.Equal("2 matches", Get<Label>(form, "lblMatchCount").Text);

			// Without IgnoreCase the second match goes; each run is kept with its options.
			SetRegex(form, "[a-z]", "ab12 CD3");
			options.Options = RegexOptions.Multiline;
			// [a-z] on its own matches a and then b, so the count is still 2.
			Click(form, "btnRunMatch");
			Assert.Equal("2 matches", Get<Label>(form, "lblMatchCount").Text);
			ComboBox regex = Get<ComboBox>(form, "cmbRegex");
			Assert.Equal(new object[] { "[a-z]", @"(?<word>[a-z]+)(\d)+" }, regex.Items.Cast<object>());
			// Choosing an older entry brings back its expression and the options saved with it,
			// IgnoreCase on and Multiline off.
			regex.SelectedIndex = 1;
			Assert.Equal(@"(?<word>[a-z]+)(\d)+", form.Expression);
			Assert.True(options.IgnoreCase);
			Assert.False(options.Multiline);
			// Run again, the chosen entry stays in the box and goes first, with its options.
			Click(form, "btnRunMatch");
			Click(form, "btnRunMatch");
			Assert.Equal("2 matches", Get<Label>(form, "lblMatchCount").Text);
			Assert.Equal(@"(?<word>[a-z]+)(\d)+", form.Expression);
			// A rerun of an entry moves it to the front without adding a second copy.
			Assert.Equal(new object[] { @"(?<word>[a-z]+)(\d)+", "[a-z]" }, regex.Items.Cast<object>());
			regex.SelectedIndex = 1;
			regex.SelectedIndex = 0;
			Assert.True(options.IgnoreCase);
		}

		[Fact]
		public void RunMatchReportsABadRegexAndCopesWithEmptyText()
		{
			MainForm form = Open();
			// "(a" has an unclosed group, so the run reports an error and fills no results.
			SetRegex(form, "(a", "aaa");
			string message = null;
			Dialogs.Expect(() => Click(form, "btnRunMatch"), box => { message = Dialogs.MessageText(box); box.Close(); });
			Assert.Contains("not valid", message);
			Assert.Empty(Get<TreeView>(form, "tvResults").Nodes);

			SetRegex(form, "a", "");
			Click(form, "btnRunMatch");
			Assert.Equal("0 matches", Get<Label>(form, "lblMatchCount").Text);
			// An empty pattern matches once, at position 0 of the empty input, and the label uses
			// the singular form.
			SetRegex(form, "", "");
			Click(form, "btnRunMatch");
			Assert.Equal("1 match", Get<Label>(form, "lblMatchCount").Text);
		}

		[Fact]
		public void ReplaceAppliesTheReplacementString()
		{
			MainForm form = Open();
			// $2:$1 swaps the two words around each @.
			SetRegex(form, @"(\w+)@(\w+)", "joe@home, ann@work");
			Get<TextBox>(form, "txtReplace").Text = "$2:$1";
			Click(form, "btnReplace");
			Assert.Equal("home:joe, work:ann", Get<TextBox>(form, "txtOutput").Text);
		}

		[Fact]
		public void ExportWritesTheLastResults()
		{
			MainForm form = Open();
			string message = null;
			// Before any run the export reports that there is nothing to write.
			Dialogs.Expect(() => Menu(form, "mnExportXML"), box => { message = Dialogs.MessageText(box); box.Close(); });
			Assert.Contains("no results", message);

			SetRegex(form, @"(?<n>\d)x", "1x 2x");
			Click(form, "btnRunMatch");
			Get<SaveFileDialog>(form, "exportFileDialog").InitialDirectory = dir;
			string xml = Path.Combine(dir, "results.xml"), csv = Path.Combine(dir, "results.csv"), txt = Path.Combine(dir, "results.txt");
			Dialogs.Expect(() => Menu(form, "mnExportXML"), d => Dialogs.ChooseFile(d, xml));
			Dialogs.Expect(() => Menu(form, "mnExportCSV"), d => Dialogs.ChooseFile(d, csv));
			Dialogs.Expect(() => Menu(form, "mnExportMatches"), d => Dialogs.ChooseFile(d, txt));
			// The XML row with ID 1 holds the second match, 2x, and its group n; the bars stand
			// for line breaks.
			Assert.Contains("<row>|        <ID>1</ID>|        <Match>2x</Match>|        <n>2</n>".Replace("|", Environment.NewLine), File.ReadAllText(xml));
			// The CSV numbers matches from 0 and gives the named group its own column.
			Assert.Equal("Match Number,Match Text,n|0,\"1x\",\"1\"|1,\"2x\",\"2\"|".Replace("|", Environment.NewLine), File.ReadAllText(csv));
			Assert.Equal("1x|2x|".Replace("|", Environment.NewLine), File.ReadAllText(txt));
		}

		[Fact]
		public void ViewChoicesAndTheWindowComeBackAtTheNextStart()
		{
			MainForm form = Open();
			Menu(form, "mnWrapInput");
			Menu(form, "mnWrapRegex");
			Menu(form, "mnToolTips");
			Assert.True(Get<TextBox>(form, "txtInput").WordWrap);
			Assert.False(Get<TextBox>(form, "txtReplace").WordWrap);
			Assert.False(Get<RegexTreeControl>(form, "regexTree").ShowToolTips);
			Assert.False(Get<RegexBoxControl>(form, "regexBox").ShowToolTips);
			// The font dialog is accepted as it stands.
			Dialogs.Expect(() => Menu(form, "mnFont"), d => d.DialogResult = DialogResult.OK);
			form.Location = new System.Drawing.Point(40, 30);
			form.Size = new System.Drawing.Size(800, 640);
			Get<SplitContainer>(form, "splitTest").SplitterDistance = 150;
			Get<TabControl>(form, "tabControl").SelectedIndex = 2;

			form = Restart(form);
			Assert.True(Get<TextBox>(form, "txtInput").WordWrap);
			// mnWrapRegex turned wrapping on for the regex box, which the new window shows.
			Assert.True(Get<RegexBoxControl>(form, "regexBox").RegexBox.WordWrap);
			Assert.False(Get<TextBox>(form, "txtOutput").WordWrap);
			Assert.False(Get<ToolStripMenuItem>(form, "mnToolTips").Checked);
			Assert.False(Get<RegexTreeControl>(form, "regexTree").ShowToolTips);
			Assert.Equal(new System.Drawing.Point(40, 30), form.Location);
			Assert.Equal(new System.Drawing.Size(800, 640), form.Size);
			Assert.Equal(150, Get<SplitContainer>(form, "splitTest").SplitterDistance);
			Assert.Equal(2, Get<TabControl>(form, "tabControl").SelectedIndex);
		}

		// The code for the current regex, through Tools > Generate Code.
		[Fact]
		public void GenerateCodeShowsTheCodeForTheCurrentRegex()
		{
			MainForm form = Open();
			// The verbatim "" is a single quote, so the pattern is \d+"x; the generated code
			// escapes the backslash and the quote, and carries the analyzer's description of \d+.
			SetRegex(form, @"\d+""x", "");
			Get<SetOptionsControl>(form, "optionsControl").Options = RegexOptions.IgnoreCase;
			AnalyzerTree(form);
			string code = null;
			Dialogs.Expect(() => Menu(form, "mnGenerateCode"), d =>
			{
				code = Dialogs.Find<TextBox>(d, "txtCode").Text;
				d.Close();
			});
			Assert.Contains("public static Regex MyRegex = new Regex(\r\n      \"\\\\d+\\\"x\",\r\n    RegexOptions.IgnoreCase", code);
			Assert.Contains("Any digit, one or more repetitions", code);
		}

		[Fact]
		public void AnalyzerDescribesTheRegexAndFollowsParsingOptions()
		{
			MainForm form = Open();
			Get<SetOptionsControl>(form, "optionsControl").Options = RegexOptions.None;
			SetRegex(form, @"a b\d+", "");
			TreeView tree = AnalyzerTree(form);
			string plain = form.MakeAnalyze();
			Assert.Contains("Any digit, one or more repetitions", plain);
			Get<SetOptionsControl>(form, "optionsControl").IgnorePatternWhitespace = true;
			// The analysis must change once whitespace is ignored, and the literal "a b" must no
			// longer appear in it.
			Dialogs.Pump(() => tree.Nodes.Count > 0 && form.MakeAnalyze() != plain);
			Assert.DoesNotContain("a b", form.MakeAnalyze());
		}

		[Fact]
		public void BuilderFragmentsLandAtTheCaretAndInTheReplacement()
		{
			MainForm form = Open();
			SetRegex(form, "ab", "a1b a2b");
			RegexBoxControl box = Get<RegexBoxControl>(form, "regexBox");
			// With the caret after a, inserting \d gives a\db in both the regex box and the Test
			// tab's combo box, which then matches a1b and a2b.
			box.RegexBox.Select(1, 0);
			RegBuilder builder = Get<RegBuilder>(form, "regBuilder");
			BuilderTabPageBase characters = Dialogs.Find<BuilderTabPageBase>(builder, "charactersPage1");
			characters.ResultsBox.Text = @"\d";
			Click(characters, "InsertBtn");
			Assert.Equal(@"a\db", form.Expression);
			Assert.Equal(@"a\db", Get<ComboBox>(form, "cmbRegex").Text);
			Click(form, "btnRunMatch");
			Assert.Equal("2 matches", Get<Label>(form, "lblMatchCount").Text);
			Dialogs.Pump(() => AnalyzerTree(form).Nodes.Cast<TreeNode>().Any(n => n.Text.Contains("Any digit")));

			BuilderTabPageBase substitutions = Dialogs.Find<BuilderTabPageBase>(builder, "substitutionsPage");
			substitutions.ResultsBox.Text = "$&";
			Get<TextBox>(form, "txtReplace").Text = "<>";
			// The caret sits between < and >, so $& lands there.
			Get<TextBox>(form, "txtReplace").Select(1, 0);
			Click(substitutions, "InsertBtn");
			Assert.Equal("<$&>", form.ReplacementString);
		}

		// Edit a node through the tree, then undo, in both tabs.
		[Fact]
		public void EditingThroughTheTreeChangesTheRegexInBothTabs()
		{
			MainForm form = Open();
			SetRegex(form, @"(a)x", "");
			RegexTreeControl tree = Get<RegexTreeControl>(form, "regexTree");
			TreeView treeView = AnalyzerTree(form);
			treeView.SelectedNode = treeView.Nodes[0];
			Dialogs.Expect(() => tree.TreeContextMenu.Items.Find("mnEdit", false)[0].PerformClick(), d =>
			{
				Dialogs.Find<RadioButton>(d, "Noncapturing").Checked = true;
				// Noncapturing turns (a) into (?:a), which shows in the Test tab's combo box.
				d.AcceptButton.PerformClick();
			});
			Assert.Equal("(?:a)x", Get<ComboBox>(form, "cmbRegex").Text);
			// The edited text is reparsed, so the tree must show its two nodes again before x is
			// selected and deleted.
			Dialogs.Pump(() => AnalyzerTree(form).Nodes.Count == 2);
			treeView.SelectedNode = treeView.Nodes[1];
			tree.TreeContextMenu.Items.Find("mnDelete", false)[0].PerformClick();
			Assert.Equal("(?:a)", form.Expression);
			tree.TreeContextMenu.Items.Find("mnUndo", false)[0].PerformClick();
			Assert.Equal("(?:a)x", Get<ComboBox>(form, "cmbRegex").Text);
		}

		[Fact]
		public void BuilderDocksFloatsHidesAndKeepsItsPlace()
		{
			MainForm form = Open();
			RegBuilder builder = Get<RegBuilder>(form, "regBuilder");
			BuilderTabPageBase page = Dialogs.Find<BuilderTabPageBase>(builder, "groupsPage");
			// SaysDock is false on the docked page and true on the floating host's copy, so the
			// same DockBtn switches between the two places.
			Assert.False(page.SaysDock);
			Click(page, "DockBtn");
			BuilderHostForm host = Application.OpenForms.OfType<BuilderHostForm>().Single();
			Assert.True(host.Visible);
			// Floating the builder collapses the panel that held it; docking opens that panel
			// again and hides the host.
			Assert.True(Get<SplitContainer>(form, "splitDesignLeft").Panel2Collapsed);
			BuilderTabPageBase floating = Dialogs.Find<BuilderTabPageBase>(host, "groupsPage");
			Assert.True(floating.SaysDock);
			Click(floating, "DockBtn");
			Assert.False(host.Visible);
			Assert.False(Get<SplitContainer>(form, "splitDesignLeft").Panel2Collapsed);
			Menu(form, "mnHidden");
			Assert.True(Get<SplitContainer>(form, "splitDesignLeft").Panel2Collapsed);
			Menu(form, "mnFloating");
			// Floating brings back the host, and its place is kept for the next start.
			host.Location = new System.Drawing.Point(210, 220);

			form = Restart(form);
			host = Application.OpenForms.OfType<BuilderHostForm>().Single();
			Assert.True(host.Visible);
			Assert.Equal(new System.Drawing.Point(210, 220), host.Location);
			Assert.True(Get<ToolStripMenuItem>(form, "mnFloating").Checked);
		}

		[Fact]
		public void LibraryAddsUpdatesDeletesUsesAndComesBack()
		{
			MainForm form = Open();
			Get<TabControl>(form, "tabControl").SelectedIndex = 2;
			ListView library = Get<ListView>(form, "lvLibrary");
			TextBox description = Get<TextBox>(form, "txtLibDescription");
			SetOptionsControl options = Get<SetOptionsControl>(form, "optionsControl");
			SetRegex(form, @"\d+", "");
			options.Multiline = true;
			description.Text = "digits";
			Click(form, "btnLibAdd");
			SetRegex(form, "[a-z]+", "");
			options.Multiline = false;
			description.Text = "letters";
			Click(form, "btnLibAdd");
			// The third Add stores a second "letters" entry; Update renames entry 1 and Delete
			// removes that copy at entry 2.
			Click(form, "btnLibAdd");
			library.Items[1].Selected = true;
			description.Text = "lower case";
			Click(form, "btnLibUpdate");
			library.Items[2].Selected = true;
			Click(form, "btnLibDelete");
			Assert.Equal(new[] { "digits", "lower case" }, library.Items.Cast<ListViewItem>().Select(i => i.Text));

			form = Restart(form);
			library = Get<ListView>(form, "lvLibrary");
			Assert.Equal(2, Get<TabControl>(form, "tabControl").SelectedIndex);
			// The second column holds each entry's pattern.
			Assert.Equal(new[] { @"\d+", "[a-z]+" }, library.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
			library.Items[0].Selected = true;
			Click(form, "btnLibUse");
			Assert.Equal(@"\d+", form.Expression);
			// Use brings back the expression and the Multiline option saved with it.
			Assert.True(Get<SetOptionsControl>(form, "optionsControl").Multiline);
		}

		[Fact]
		public void ProjectSavesAndOpensEverythingAndRefusesAnUnreadableFile()
		{
			string file = Path.Combine(dir, "project.xso");
			MainForm form = Open();
			SetRegex(form, @"(\w)\1", "aabb");
			Get<TextBox>(form, "txtReplace").Text = "<$1>";
			Get<SetOptionsControl>(form, "optionsControl").Singleline = true;
			SettingsForm settings = Get<SettingsForm>(form, "settingsForm");
			settings.language = Language.VB;
			settings.RegexName = "Doubles";
			Get<TextBox>(form, "txtLibDescription").Text = "pairs";
			Click(form, "btnLibAdd");
			Get<SaveFileDialog>(form, "saveFileDialog").InitialDirectory = dir;
			Dialogs.Expect(() => Menu(form, "mnSaveAs"), d => Dialogs.ChooseFile(d, file));
			Assert.Equal("Expresso - project.xso", form.Text);
			form.Close();
			form.Dispose();
			// The settings key is removed so that everything checked after reopening comes from
			// the project file alone.
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);

			form = Open(file);
			Assert.Equal(@"(\w)\1", form.Expression);
			Assert.Equal("aabb", Get<TextBox>(form, "txtInput").Text);
			Assert.Equal("<$1>", form.ReplacementString);
			Assert.True(Get<SetOptionsControl>(form, "optionsControl").Singleline);
			settings = Get<SettingsForm>(form, "settingsForm");
			Assert.Equal(Language.VB, settings.language);
			Assert.Equal("Doubles", settings.RegexName);
			Assert.Equal("pairs", Get<ListView>(form, "lvLibrary").Items[0].Text);

			string bad = Path.Combine(dir, "bad.xso");
			File.WriteAllText(bad, "not a project");
			string message = null;
			Dialogs.Expect(() => form.OpenProject(bad), box => { message = Dialogs.MessageText(box); box.Close(); });
			Assert.Contains("could not be opened", message);
			// A file that cannot be read leaves the current project, its regex and the window
			// title, unchanged.
			Assert.Equal(@"(\w)\1", form.Expression);
			Assert.Equal("Expresso - project.xso", form.Text);
		}

		[Fact]
		public void RecentProjectsListNewestFirstAndDropStaleEntries()
		{
			string first = Path.Combine(dir, "first.xso"), second = Path.Combine(dir, "second.xso");
			MainForm form = Open();
			form.SaveProject(first);
			form.SaveProject(second);
			// Opening first after saving second moves first to the top of the list.
			form.OpenProject(first);
			form = Restart(form);
			ToolStripMenuItem recent = Get<ToolStripMenuItem>(form, "mnRecent");
			Assert.Equal(new[] { first, second }, recent.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag));

			File.Delete(second);
			string message = null;
			// Clicking the entry for a deleted file reports it and removes it from the list.
			Dialogs.Expect(() => recent.DropDownItems[1].PerformClick(), box => { message = Dialogs.MessageText(box); box.Close(); });
			Assert.Contains("no longer exists", message);
			Assert.Equal(new[] { first }, recent.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag));
		}
	}
}
